// Added: the first commit uses this node class (the parser builds it; the emitter, delegate provider, matchers
// and converter take it) but does not hold it; written from its callers, in the form of the other node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// One column of the RETURNS list of STRTOK_SPLIT_TO_TABLE: a name, its data type and optional data-type attributes.
	/// </summary>
	public class TdReturnsElements : SqlCompound, IT12DataAst
	{
		/// <summary>
		/// Holds the column name of this RETURNS entry as a SqlName. It and DataType are required,
		/// while DataTypeAttribute may be empty.
		/// </summary>
		public readonly SqlName ReturnsKeyword;
		public readonly SqlDataType DataType;
		/// <summary>
		/// Optional child that MemberValidation does not check. In GetSlot and in serialization it
		/// fills the slot and writes itself, whether or not it has a value.
		/// </summary>
		public readonly Option<TdDataTypeAttribute> DataTypeAttribute;
		public const string NodeName = "ReturnsElements";
		/// <summary>
		/// Every constructor reads this field, so this class's static initialization, including its
		/// access to TdLanguageServices, has run before a node is created.
		/// </summary>
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Used only as the Serializer's Key.
		/// </summary>
		private const long uniqueKey = 639276739353052812L;

		/// <summary>
		/// MemberValidation runs before chaining and either returns true or throws, so
		/// returnsKeyword always passes through. The attribute is never validated.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdReturnsElements(SqlName returnsKeyword, SqlDataType dataType, Option<TdDataTypeAttribute> dataTypeAttribute) : this(MemberValidation(returnsKeyword, dataType) ? returnsKeyword : default, dataType, dataTypeAttribute, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		internal TdReturnsElements(SqlName returnsKeyword, SqlDataType dataType, Option<TdDataTypeAttribute> dataTypeAttribute, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(returnsKeyword, dataType) ? returnsKeyword : default, dataType, dataTypeAttribute)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName returnsKeyword, SqlDataType dataType)
		{
			// Only the two required members are checked, in order. For example, with both null,
			// the exception names ReturnsKeyword.
			string missingMember =
				returnsKeyword == null ? "ReturnsKeyword" :
				dataType == null ? "DataType" :
				null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "TdReturnsElements must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Stores the children without checks. CreateObject uses this constructor, so deserialized
		/// nodes are not validated.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdReturnsElements(SqlName returnsKeyword, SqlDataType dataType, Option<TdDataTypeAttribute> dataTypeAttribute, int __filler) : base(0)
		{
			_ = InitToken;
			ReturnsKeyword = returnsKeyword;
			DataType = dataType;
			DataTypeAttribute = dataTypeAttribute;
		}

		[ExcludeFromCodeCoverage]
		protected TdReturnsElements(ref LocationInfo locationInfo, SqlName returnsKeyword, SqlDataType dataType, Option<TdDataTypeAttribute> dataTypeAttribute) : base(ref locationInfo, false)
		{
			_ = InitToken;
			ReturnsKeyword = returnsKeyword;
			DataType = dataType;
			DataTypeAttribute = dataTypeAttribute;
		}

		/// <summary>
		/// This and the error-node constructors below leave all three children at their default
		/// values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdReturnsElements(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdReturnsElements(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdReturnsElements(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdReturnsElements(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.ReturnsElements;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots follow source order: name, data type, then the optional attribute, which fills
			// the slot itself. Indexes outside 0–2 throw, which matches SlotCount of 3.
			return index switch
			{
				0 => slot.Fill(ReturnsKeyword),
				1 => slot.Fill(DataType),
				2 => DataTypeAttribute.Fill(ref slot),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		public static Factory<TdReturnsElements, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Null arguments keep the current children. For the attribute, null keeps the current one,
		/// while any non-null Option replaces it, even one with no value. For example,
		/// Copy(dataType: t) keeps the name and attribute and swaps in t. The result comes from
		/// TdEmit and is linked by TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdReturnsElements Copy(SqlName returnsKeyword = null, SqlDataType dataType = null, Option<TdDataTypeAttribute>? dataTypeAttribute = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdReturnsElements copy = TdEmit.Instance.CreateReturnsElements(returnsKeyword ?? ReturnsKeyword, dataType ?? DataType, dataTypeAttribute ?? DataTypeAttribute);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds through the emitter with the replacer applied to each child, the Option
			// included.
			return TdEmit.Instance.CreateReturnsElements(ctx.Apply(ReturnsKeyword), ctx.Apply(DataType), ctx.Apply(DataTypeAttribute));
		}

		/// <summary>
		/// Gives the generic Factory its childless error nodes and builders seeded from an existing
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdReturnsElements, Builder>
		{
			protected override TdReturnsElements CreateErrorNode(ref LocationInfo location)
			{
				return new TdReturnsElements(ref location);
			}

			protected override TdReturnsElements CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdReturnsElements(text);
			}

			public override Builder CreateBuilder(TdReturnsElements node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate. ReturnsKeyword, DataType and
		/// DataTypeAttribute must be written and read in the same order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdReturnsElements>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdReturnsElements node, SerializerContext ctx)
			{
				ctx.Write(node.ReturnsKeyword);
				ctx.Write(node.DataType);
				node.DataTypeAttribute.Serialize(ctx);
			}

			protected override TdReturnsElements CreateObject(SerializerContext ctx)
			{
				// Reads the two nodes and then the Option in the order WriteChildren wrote them,
				// into the constructor that does not validate.
				return new TdReturnsElements((SqlName)ctx.Read(), (SqlDataType)ctx.Read(), Option<TdDataTypeAttribute>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdReturnsElements>
		{
			private BaseBuilder.Member<SqlName> returnsKeywordMember;
			private BaseBuilder.Member<SqlDataType> dataTypeMember;
			/// <summary>
			/// Unlike the two required members, this one's setter accepts null, so the attribute
			/// can be cleared.
			/// </summary>
			private BaseBuilder.Member<TdDataTypeAttribute> dataTypeAttributeMember;

			public Builder(TdReturnsElements origin = null) : base(origin)
			{
				if (origin != null)
				{
					returnsKeywordMember.Value = origin.ReturnsKeyword;
					dataTypeMember.Value = origin.DataType;
					// Copies the attribute only when the origin has one. An origin without an
					// attribute leaves this member unset.
					if (origin.DataTypeAttribute.HasValue)
						dataTypeAttributeMember.Value = origin.DataTypeAttribute.Value;
				}
			}

			public override int TypeId => TdConstants.ReturnsElements;

			public SqlName ReturnsKeyword
			{
				get => returnsKeywordMember.Value;
				// Rejects null, as DataType's setter also does; the DataTypeAttribute setter
				// accepts null.
				set => returnsKeywordMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ReturnsKeyword value can't be null."), this);
			}

			public TBuilder GetReturnsKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes the member by reference, so the returned builder is kept in it for
				// BuildImpl.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref returnsKeywordMember);
			}

			public void SetReturnsKeywordBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				returnsKeywordMember.SetBuilder(builder, this);
			}

			public SqlDataType DataType
			{
				get => dataTypeMember.Value;
				set => dataTypeMember.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DataType value can't be null."), this);
			}

			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDataType
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref dataTypeMember);
			}

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
			{
				dataTypeMember.SetBuilder(builder, this);
			}

			public TdDataTypeAttribute DataTypeAttribute
			{
				get => dataTypeAttributeMember.Value;
				set => dataTypeAttributeMember.SetValue(value, this);
			}

			public TBuilder GetDataTypeAttributeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdDataTypeAttribute
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdDataTypeAttribute, TNode, TBuilder>(factory, ref dataTypeAttributeMember);
			}

			public void SetDataTypeAttributeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdDataTypeAttribute
			{
				dataTypeAttributeMember.SetBuilder(builder, this);
			}

			protected override TdReturnsElements BuildImpl()
			{
				try
				{
					// Required members left null fall back to the origin's through Copy. The
					// attribute is wrapped with Option.New and passed as an Option rather than
					// null, so Copy uses it instead of the origin's. Because the constructor
					// seeded the member from the origin, an untouched builder still yields the
					// origin's attribute.
					if (Origin != null)
						return Origin.Copy(returnsKeywordMember.GetValue(), dataTypeMember.GetValue(), Option.New(dataTypeAttributeMember.GetValue()), CopyTrackerToken);
					return TdEmit.Instance.CreateReturnsElements(returnsKeywordMember.GetValue(), dataTypeMember.GetValue(), Option.New(dataTypeAttributeMember.GetValue()));
				}
				catch (ArgumentNullException exception)
				{
					// An ArgumentNullException from either path is rethrown as the exception that
					// GetMissingMemberException builds from it.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
