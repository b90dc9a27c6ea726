/*
 * Extends the single-data-type return-type node with five token children: Using, Case, Minus,
 * Sensitive and Mapping, stored after DataType. All six children share one order, used by slot
 * indices 0 to 5, the serializer's write and read sequence, the MemberValidation checks, and the
 * arguments passed to OraEmit in Copy and Replace. The class overrides the base
 * CopyJsonValueReturnType, so copying through a base-typed reference still yields this type with
 * its tokens kept. Its Builder exposes only DataType; the tokens come either from the origin node
 * being copied or from the emit call in BuildImpl.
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
	public class OraJsonValueReturnUserDefinedType : OraJsonValueReturnType
	{
		/// <summary>
		/// The five token children follow DataType. The validating constructors reject null for any
		/// of them, while the filler and error-node constructors do not check.
		/// </summary>
		public readonly SqlKeyword Using;

		public readonly SqlKeyword Case;

		public readonly SqlOperator Minus;

		public readonly SqlKeyword Sensitive;

		public readonly OraKeyword Mapping;

		public const string NodeName = "JsonValueReturnUserDefinedType";

		/// <summary>
		/// Filled on first read of the Factory property and reused after that.
		/// </summary>
		private static OraJsonValueReturnUserDefinedType.NodeFactory factory;

		[ExcludeFromCodeCoverage]
		internal OraJsonValueReturnUserDefinedType(SqlDataType dataType, SqlKeyword @using, SqlKeyword @case, SqlOperator minus, SqlKeyword sensitive, OraKeyword mapping) : this((OraJsonValueReturnUserDefinedType.MemberValidation(dataType, @using, @case, minus, sensitive, mapping) ? dataType : null), @using, @case, minus, sensitive, mapping, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlDataType dataType, SqlKeyword @using, SqlKeyword @case, SqlOperator minus, SqlKeyword sensitive, OraKeyword mapping)
		{
			// The nested conditionals report only the first null member in declaration order. For
			// example, with a DataType present but Case and Mapping both null, the exception names
			// Case.
			string nullArgMessage = (dataType == null) ? "DataType" : ((@using == null) ? "Using" : ((@case == null) ? "Case" : ((minus == null) ? "Minus" : ((sensitive == null) ? "Sensitive" : ((mapping == null) ? "Mapping" : null)))));
			if (nullArgMessage != null)
			{
				throw new ArgumentNullException(nullArgMessage, "OraJsonValueReturnUserDefinedType must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonValueReturnUserDefinedType(SqlDataType dataType, SqlKeyword @using, SqlKeyword @case, SqlOperator minus, SqlKeyword sensitive, OraKeyword mapping, int __filler) : base(dataType, 0)
		{
			this.Using = @using;
			this.Case = @case;
			this.Minus = minus;
			this.Sensitive = sensitive;
			this.Mapping = mapping;
		}

		[ExcludeFromCodeCoverage]
		internal OraJsonValueReturnUserDefinedType(SqlDataType dataType, SqlKeyword @using, SqlKeyword @case, SqlOperator minus, SqlKeyword sensitive, OraKeyword mapping, ref LocationInfo locationInfo) : this(ref locationInfo, (OraJsonValueReturnUserDefinedType.MemberValidation(dataType, @using, @case, minus, sensitive, mapping) ? dataType : default(SqlDataType)), @using, @case, minus, sensitive, mapping)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonValueReturnUserDefinedType(ref LocationInfo locationInfo, SqlDataType dataType, SqlKeyword @using, SqlKeyword @case, SqlOperator minus, SqlKeyword sensitive, OraKeyword mapping) : base(ref locationInfo, dataType)
		{
			this.Using = @using;
			this.Case = @case;
			this.Minus = minus;
			this.Sensitive = sensitive;
			this.Mapping = mapping;
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonValueReturnUserDefinedType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraJsonValueReturnUserDefinedType(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraJsonValueReturnUserDefinedType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonValueReturnUserDefinedType(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.JsonValueReturnUserDefinedType;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices follow declaration order and must match SlotCount's 6. Index 6 or any
			// negative index throws.
			switch (index)
			{
			case 0:
				return slot.Fill(this.DataType);
			case 1:
				return slot.Fill(this.Using);
			case 2:
				return slot.Fill(this.Case);
			case 3:
				return slot.Fill(this.Minus);
			case 4:
				return slot.Fill(this.Sensitive);
			case 5:
				return slot.Fill(this.Mapping);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 6;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraJsonValueReturnUserDefinedType, OraJsonValueReturnUserDefinedType.Builder> Factory
		{
			get
			{
				return OraJsonValueReturnUserDefinedType.factory ?? (OraJsonValueReturnUserDefinedType.factory = new OraJsonValueReturnUserDefinedType.NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		protected override OraJsonValueReturnType CopyJsonValueReturnType(SqlDataType dataType, ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(dataType, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public OraJsonValueReturnUserDefinedType Copy(SqlDataType dataType = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraJsonValueReturnUserDefinedType oraJsonValueReturnUserDefinedType = OraEmit.Instance.CreateJsonValueReturnUserDefinedType(dataType ?? this.DataType, this.Using, this.Case, this.Minus, this.Sensitive, this.Mapping);
			base.TrackCopy(oraJsonValueReturnUserDefinedType, trackerTokenSource);
			return oraJsonValueReturnUserDefinedType;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer to every child in slot order, so any token can be swapped here
			// even though Copy cannot swap them.
			return OraEmit.Instance.CreateJsonValueReturnUserDefinedType(ctx.Apply<SqlDataType>(this.DataType), ctx.Apply<SqlKeyword>(this.Using), ctx.Apply<SqlKeyword>(this.Case), ctx.Apply<SqlOperator>(this.Minus), ctx.Apply<SqlKeyword>(this.Sensitive), ctx.Apply<OraKeyword>(this.Mapping));
		}

		/// <summary>
		/// Serializer key for this type, distinct from the base class's key.
		/// </summary>
		private const long uniqueKey = 639276723779778396L;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraJsonValueReturnUserDefinedType, OraJsonValueReturnUserDefinedType.Builder>
		{
			protected override OraJsonValueReturnUserDefinedType CreateErrorNode(ref LocationInfo location)
			{
				return new OraJsonValueReturnUserDefinedType(ref location);
			}

			protected override OraJsonValueReturnUserDefinedType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraJsonValueReturnUserDefinedType(text);
			}

			public override OraJsonValueReturnUserDefinedType.Builder CreateBuilder(OraJsonValueReturnUserDefinedType node)
			{
				return new OraJsonValueReturnUserDefinedType.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraJsonValueReturnUserDefinedType>
		{
			public override long Key
			{
				get
				{
					return OraJsonValueReturnUserDefinedType.uniqueKey;
				}
			}

			protected override void WriteChildren(OraJsonValueReturnUserDefinedType node, SerializerContext ctx)
			{
				ctx.Write<SqlDataType>(node.DataType);
				ctx.Write<SqlKeyword>(node.Using);
				ctx.Write<SqlKeyword>(node.Case);
				ctx.Write<SqlOperator>(node.Minus);
				ctx.Write<SqlKeyword>(node.Sensitive);
				ctx.Write<OraKeyword>(node.Mapping);
			}

			protected override OraJsonValueReturnUserDefinedType CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so each Read takes the next child in
				// write order. The filler constructor means no null check runs.
				return new OraJsonValueReturnUserDefinedType((SqlDataType)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraJsonValueReturnUserDefinedType>
		{
			/// <summary>
			/// Only DataType is tracked; this builder has no members for the five tokens.
			/// </summary>
			private BaseBuilder.Member<SqlDataType> dataType;

			public Builder(OraJsonValueReturnUserDefinedType origin = null) : base(origin)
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
					return OraConstants.JsonValueReturnUserDefinedType;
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
				// The ref-returning lambda lets the proxy reach this builder's field itself by
				// reference.
				return BaseBuilder.CreateMemberProxy<OraJsonValueReturnUserDefinedType.Builder, SqlDataType>(this, (OraJsonValueReturnUserDefinedType.Builder builder) => ref builder.dataType);
			}

			protected override OraJsonValueReturnUserDefinedType BuildImpl()
			{
				if (base.Origin != null)
				{
					// With an origin, Copy keeps the origin's tokens and replaces only DataType.
					return base.Origin.Copy(this.dataType.GetValue(), base.CopyTrackerToken);
				}
				OraJsonValueReturnUserDefinedType result;
				try
				{
					// Without an origin, only the data type and the builder's Comments are passed,
					// so the new node's tokens come from this emit call. An ArgumentNullException
					// from it becomes the missing-member exception.
					result = OraEmit.Instance.JsonValueReturnUserDefinedType(this.dataType.GetValue(), base.Comments);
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
