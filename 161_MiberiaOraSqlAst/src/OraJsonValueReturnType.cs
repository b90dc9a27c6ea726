/*
 * Models a syntax-tree node with one SqlDataType child and gives it the shared node machinery:
 * null-checked and unchecked constructors, slot access, copying, replacement, binary serialization
 * and a mutable Builder. Copy, Replace and the Builder all create nodes through OraEmit.Instance
 * rather than calling a constructor. Copy goes through the virtual CopyJsonValueReturnType, so a
 * subclass can return its own type. The Serializer writes the single child and reads it back
 * through the constructor that skips null checks. Slot index 0, the serialized child and the
 * Replace argument all refer to the same DataType member.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
	public class OraJsonValueReturnType : OraCompound
	{
		/// <summary>
		/// The only child. The validating constructors reject null here, but the filler and
		/// error-node constructors do not check it.
		/// </summary>
		public readonly SqlDataType DataType;

		public const string NodeName = "JsonValueReturnType";

		/// <summary>
		/// Filled on first read of the Factory property and reused after that.
		/// </summary>
		private static OraJsonValueReturnType.NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public OraJsonValueReturnType Copy(SqlDataType dataType = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			return this.CopyJsonValueReturnType(dataType, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected virtual OraJsonValueReturnType CopyJsonValueReturnType(SqlDataType dataType, ICopyTrackerTokenSource trackerTokenSource)
		{
			// Builds through OraEmit, then records the copy against the tracker token source,
			// which may be null.
			OraJsonValueReturnType oraJsonValueReturnType = OraEmit.Instance.CreateJsonValueReturnType(dataType ?? this.DataType);
			base.TrackCopy(oraJsonValueReturnType, trackerTokenSource);
			return oraJsonValueReturnType;
		}

		[ExcludeFromCodeCoverage]
		internal OraJsonValueReturnType(SqlDataType dataType) : this((OraJsonValueReturnType.MemberValidation(dataType) ? dataType : null), 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlDataType dataType)
		{
			// Picks the name of the null member to use as ArgumentNullException's parameter name;
			// DataType is the only candidate here.
			string nullArgMessage = (dataType == null) ? "DataType" : null;
			if (nullArgMessage != null)
			{
				throw new ArgumentNullException(nullArgMessage, "OraJsonValueReturnType must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonValueReturnType(SqlDataType dataType, int __filler) : base(0)
		{
			this.DataType = dataType;
		}

		[ExcludeFromCodeCoverage]
		internal OraJsonValueReturnType(SqlDataType dataType, ref LocationInfo locationInfo) : this(ref locationInfo, (OraJsonValueReturnType.MemberValidation(dataType) ? dataType : default(SqlDataType)))
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonValueReturnType(ref LocationInfo locationInfo, SqlDataType dataType) : base(ref locationInfo, false)
		{
			this.DataType = dataType;
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonValueReturnType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraJsonValueReturnType(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error-node constructor used by NodeFactory. It passes true where the (ref LocationInfo,
		/// bool isError) overload passes isError, and it leaves DataType unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraJsonValueReturnType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonValueReturnType(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.JsonValueReturnType;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(this.DataType);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraJsonValueReturnType, OraJsonValueReturnType.Builder> Factory
		{
			get
			{
				return OraJsonValueReturnType.factory ?? (OraJsonValueReturnType.factory = new OraJsonValueReturnType.NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node with the replacer applied to its only child.
			return OraEmit.Instance.CreateJsonValueReturnType(ctx.Apply<SqlDataType>(this.DataType));
		}

		/// <summary>
		/// Returned as Serializer.Key. The subclass uses a different value, so each node type keeps
		/// its own key.
		/// </summary>
		private const long uniqueKey = 639276723779775033L;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraJsonValueReturnType, OraJsonValueReturnType.Builder>
		{
			protected override OraJsonValueReturnType CreateErrorNode(ref LocationInfo location)
			{
				return new OraJsonValueReturnType(ref location);
			}

			protected override OraJsonValueReturnType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraJsonValueReturnType(text);
			}

			public override OraJsonValueReturnType.Builder CreateBuilder(OraJsonValueReturnType node)
			{
				return new OraJsonValueReturnType.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraJsonValueReturnType>
		{
			public override long Key
			{
				get
				{
					return OraJsonValueReturnType.uniqueKey;
				}
			}

			protected override void WriteChildren(OraJsonValueReturnType node, SerializerContext ctx)
			{
				ctx.Write<SqlDataType>(node.DataType);
			}

			protected override OraJsonValueReturnType CreateObject(SerializerContext ctx)
			{
				// Reads the child in the order WriteChildren wrote it and uses the filler
				// constructor, so no null check runs here.
				return new OraJsonValueReturnType((SqlDataType)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraJsonValueReturnType>
		{
			/// <summary>
			/// Holds either a value or a nested builder for the data type; the constructor seeds it
			/// from origin.
			/// </summary>
			private BaseBuilder.Member<SqlDataType> dataType;

			public Builder(OraJsonValueReturnType origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.dataType.Value = origin.DataType;
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.JsonValueReturnType;
				}
			}

			public SqlDataType DataType
			{
				get
				{
					return this.dataType.Value;
				}
				set
				{
					// Null is rejected, so this property cannot clear the member.
					this.dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this);
				}
			}

			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return base.GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref this.dataType);
			}

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
			{
				this.dataType.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDataType> GetDataTypeSlot()
			{
				// The ref-returning lambda lets the proxy reach the builder's field itself by
				// reference.
				return BaseBuilder.CreateMemberProxy<OraJsonValueReturnType.Builder, SqlDataType>(this, (OraJsonValueReturnType.Builder builder) => ref builder.dataType);
			}

			protected override OraJsonValueReturnType BuildImpl()
			{
				// With an origin, the result is a copy of it carrying the current data type. Copy
				// dispatches virtually, so the copy keeps the origin's own subtype.
				if (base.Origin != null)
				{
					return base.Origin.Copy(this.dataType.GetValue(), base.CopyTrackerToken);
				}
				OraJsonValueReturnType result;
				try
				{
					// An ArgumentNullException from the emit call is rethrown as the builder's
					// missing-member exception.
					result = OraEmit.Instance.JsonValueReturnType(this.dataType.GetValue());
				}
				catch (ArgumentNullException ex)
				{
					throw base.GetMissingMemberException(ex);
				}
				return result;
			}
		}
	}
}
