/*
 * Represents a JSON value return clause that pairs a data type, held by the base class, with a
 * truncate keyword, and supplies what the shared AST framework expects from each node. Nodes are
 * immutable: changes go through Copy, Replace or the nested Builder, and each of these creates a
 * new instance through OraEmit. The internal constructors check that both members are non-null,
 * while the filler-tagged constructor called by the serializer skips that check. GetSlot, Replace
 * and the serializer all visit the same two children in the same order, DataType then Truncate, so
 * that order must stay aligned across them.
 */
namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;

	public class OraJsonValueReturnVarchar : OraJsonValueReturnType
	{
		/// <summary>
		/// Validation runs inside the argument expression because C# allows no statements before a
		/// this(...) initializer; the ternary always yields dataType, since MemberValidation either
		/// returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraJsonValueReturnVarchar(SqlDataType dataType, SqlKeyword truncate) : this(MemberValidation(dataType, truncate) ? dataType : default(SqlDataType), truncate, 0)
		{
		}

		/// <summary>
		/// Reports only the first null member, checked in order: if both arguments are null, the
		/// exception names "DataType".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlDataType dataType, SqlKeyword truncate)
		{
			var __missingMemberName = dataType is null ? "DataType" : truncate is null ? "Truncate" : default(string);
			if(!(__missingMemberName is null))
			{
				throw new ArgumentNullException(__missingMemberName, "OraJsonValueReturnVarchar must not contain null members.");
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// The unused int only makes this signature differ from the validating two-argument
		/// constructor; it assigns the members without any null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraJsonValueReturnVarchar(SqlDataType dataType, SqlKeyword truncate, int __filler) : base(dataType, 0)
		{
			this.Truncate = truncate;
		}

		/// <summary>
		/// Uses the same validation trick as the first constructor, then records the source
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraJsonValueReturnVarchar(SqlDataType dataType, SqlKeyword truncate, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dataType, truncate) ? dataType : default(SqlDataType), truncate)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonValueReturnVarchar(ref LocationInfo locationInfo, SqlDataType dataType, SqlKeyword truncate) : base(ref locationInfo, dataType)
		{
			this.Truncate = truncate;
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonValueReturnVarchar(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraJsonValueReturnVarchar(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Creates an error node at the given location by passing true for isError.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraJsonValueReturnVarchar(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraJsonValueReturnVarchar(PlainAtom node) : base(node)
		{
		}

		public const string NodeName = "JsonValueReturnVarchar";

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.JsonValueReturnVarchar; }
		}

		/// <summary>
		/// Maps child index 0 to DataType and index 1 to Truncate; any other index throws, so
		/// SlotCount must stay 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
			{
				return slot.Fill(this.DataType);
			}
			if(index == 1)
			{
				return slot.Fill(this.Truncate);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		public readonly SqlKeyword Truncate;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraJsonValueReturnVarchar, OraJsonValueReturnVarchar.Builder>
		{
			protected override OraJsonValueReturnVarchar CreateErrorNode(ref LocationInfo location)
			{
				return new OraJsonValueReturnVarchar(ref location);
			}

			protected override OraJsonValueReturnVarchar CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraJsonValueReturnVarchar(text);
			}

			public override OraJsonValueReturnVarchar.Builder CreateBuilder(OraJsonValueReturnVarchar node)
			{
				return new OraJsonValueReturnVarchar.Builder(node);
			}
		}

		private static NodeFactory factory;

		/// <summary>
		/// The factory is created on first access and then reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraJsonValueReturnVarchar, OraJsonValueReturnVarchar.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Copies made through the base return type keep this subtype and its Truncate keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override OraJsonValueReturnType CopyJsonValueReturnType(SqlDataType dataType, ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(dataType, trackerTokenSource);
		}

		/// <summary>
		/// A null dataType keeps the current one, and Truncate is always carried over; the new node
		/// is then passed to TrackCopy with the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraJsonValueReturnVarchar Copy(SqlDataType dataType = default(SqlDataType), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OraEmit.Instance.CreateJsonValueReturnVarchar(dataType ?? this.DataType, this.Truncate);
			base.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Builds a new node from each child after ctx.Apply and leaves this one unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateJsonValueReturnVarchar(ctx.Apply(DataType), ctx.Apply(Truncate));
		}

		/// <summary>
		/// Identifies this node type's serializer through Key.
		/// </summary>
		private const long uniqueKey = 639276723779780738;

		/// <summary>
		/// Exported to MEF as an ISerializerDelegate so that composition can find it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraJsonValueReturnVarchar>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraJsonValueReturnVarchar node, SerializerContext ctx)
			{
				ctx.Write(node.DataType);
				ctx.Write(node.Truncate);
			}

			/// <summary>
			/// C# evaluates arguments left to right, so the first Read yields DataType and the
			/// second Truncate, matching WriteChildren; because the filler constructor is used, the
			/// values read are not null-checked.
			/// </summary>
			protected override OraJsonValueReturnVarchar CreateObject(SerializerContext ctx)
			{
				return new OraJsonValueReturnVarchar((SqlDataType)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Only DataType can be edited here; Truncate is not stored in the builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraJsonValueReturnVarchar>
		{
			private BaseBuilder.Member<SqlDataType> dataType;

			/// <summary>
			/// When an origin is given, the data type member starts from the origin's value.
			/// </summary>
			public Builder(OraJsonValueReturnVarchar origin = default(OraJsonValueReturnVarchar)) : base(origin)
			{
				if(!(origin is null))
				{
					dataType.Value = origin.DataType;
				}
			}

			public override int TypeId
			{
				get { return OraConstants.JsonValueReturnVarchar; }
			}

			public SqlDataType DataType
			{
				get
				{
					return dataType.Value;
				}
				set
				{
					// Null is rejected here, before it reaches the member.
					this.dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can\'t be null."), this);
				}
			}

			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref this.dataType);
			}

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
			{
				this.dataType.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDataType> GetDataTypeSlot()
			{
				// The lambda returns the dataType field by reference, so edits made through the
				// proxy change this builder's own member.
				return BaseBuilder.CreateMemberProxy<OraJsonValueReturnVarchar.Builder, SqlDataType>(this, new MemberAccessor<SqlDataType, OraJsonValueReturnVarchar.Builder>((OraJsonValueReturnVarchar.Builder builder) => ref builder.dataType));
			}

			/// <summary>
			/// With an origin, the result is a copy that takes the builder's data type and the
			/// origin's Truncate. Without an origin, a node is emitted from the data type and
			/// comments only. An ArgumentNullException for a missing member is rethrown as the
			/// builder's missing-member exception.
			/// </summary>
			protected override OraJsonValueReturnVarchar BuildImpl()
			{
				if(!(this.Origin is null))
				{
					return this.Origin.Copy(this.dataType.GetValue(), this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.JsonValueReturnVarchar(this.dataType.GetValue(), this.Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
