/*
 * Holds a keyword node, a required SQL data type and an optional TdDataTypeAttribute as an
 * immutable compound node. The public constructors check that the keyword and the data type are
 * not null, while the Serializer and the error factories use overloads that skip that check.
 * GetSlot, WriteChildren and CreateObject all list the children in the same order: keyword, data
 * type, attribute. The nested Builder gathers a data type and an attribute, and BuildImpl either
 * copies its origin node through Copy or asks TdEmit.Instance for a new node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdAsDataType : SqlCompound, IT12DataAst, ISqlPostArgument
	{
		public const string NodeName = "AsDataType";
		/// <summary>
		/// Set once by the static constructor from TdLanguageServices.InitToken; each instance
		/// constructor reads it, so TdLanguageServices is initialized before any node of this type
		/// exists.
		/// </summary>
		private static readonly Nil InitToken;

		public readonly SqlKeyword Aas;
		public readonly SqlDataType DataType;
		public readonly Option<TdDataTypeAttribute> DataTypeAttribute;

		#region Construction get-only properties and factories
		private static NodeFactory factory;
		/// <summary>
		/// Identifies this node type to the serializer through Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723623934002L;

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null keyword or data type
		/// throws before the base constructor runs; on success it returns true and aas passes
		/// through unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdAsDataType(SqlKeyword aas, SqlDataType dataType, Option<TdDataTypeAttribute> dataTypeAttribute)
			: this(MemberValidation(aas, dataType) ? aas : null, dataType, dataTypeAttribute, 0)
		{
		}

		/// <summary>
		/// The keyword is checked first, so when both members are null the exception names Aas;
		/// DataTypeAttribute is not checked because an absent Option is allowed.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword aas, SqlDataType dataType)
		{
			string key = null;
			if (aas == null) key = nameof(Aas);
			else if (dataType == null) key = nameof(DataType);

			if (key != null) throw new System.ArgumentNullException(key, "TdAsDataType must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unvalidated overload used by the validating constructor and by Serializer.CreateObject;
		/// the unused int parameter only separates its signature from the internal three-argument
		/// constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdAsDataType(SqlKeyword aas, SqlDataType dataType, Option<TdDataTypeAttribute> dataTypeAttribute, int __filler) : base(0)
		{
			_ = InitToken;
			this.Aas = aas;
			this.DataType = dataType;
			this.DataTypeAttribute = dataTypeAttribute;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdAsDataType(SqlKeyword aas, SqlDataType dataType, Option<TdDataTypeAttribute> dataTypeAttribute, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(aas, dataType) ? aas : null, dataType, dataTypeAttribute)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdAsDataType(ref LocationInfo locationInfo, SqlKeyword aas, SqlDataType dataType, Option<TdDataTypeAttribute> dataTypeAttribute)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Aas = aas;
			this.DataType = dataType;
			this.DataTypeAttribute = dataTypeAttribute;
		}
		/// <summary>
		/// This constructor and the ones below leave Aas, DataType and DataTypeAttribute at their
		/// default values; NodeFactory uses the location and text overloads to build error nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdAsDataType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdAsDataType(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdAsDataType(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdAsDataType(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.AsDataType;

		/// <summary>
		/// Maps a child index to a member for generic traversal: 0 is the keyword, 1 the data type
		/// and 2 the optional attribute, matching SlotCount of 3; any other index throws
		/// ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Aas);
				case 1: return slot.Fill(DataType);
				// The Option fills the slot itself, so it decides how an absent attribute is
				// reported.
				case 2: return DataTypeAttribute.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TdAsDataType, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Builds a new node through TdEmit.Instance that always keeps this node's keyword. A null
		/// dataType keeps the current data type, and the nullable Option tells "not given" apart
		/// from a given Option. For example, Copy() keeps both members, while
		/// Copy(dataTypeAttribute: someOption) replaces the attribute even when someOption holds no
		/// value.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdAsDataType Copy(SqlDataType dataType = null, Option<TdDataTypeAttribute>? dataTypeAttribute = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdAsDataType copy = TdEmit.Instance.CreateAsDataType(Aas, dataType ?? this.DataType, dataTypeAttribute.HasValue ? dataTypeAttribute.Value : this.DataTypeAttribute);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Applies the replacer context to each of the three children and rebuilds the node from
		/// the results through TdEmit.Instance.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateAsDataType(ctx.Apply(Aas), ctx.Apply(DataType), ctx.Apply(DataTypeAttribute));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdAsDataType, Builder>
		{
			protected override TdAsDataType CreateErrorNode(ref LocationInfo location)
			{
				return new TdAsDataType(ref location);
			}
			protected override TdAsDataType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdAsDataType(text);
			}
			public override Builder CreateBuilder(TdAsDataType node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Writes the keyword, the data type and the attribute in that order, and CreateObject
		/// reads them back in the same order, so the two methods must change together.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdAsDataType>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(TdAsDataType node, SerializerContext ctx)
			{
				ctx.Write(node.Aas);
				ctx.Write(node.DataType);
				node.DataTypeAttribute.Serialize(ctx);
			}

			protected override TdAsDataType CreateObject(SerializerContext ctx)
			{
				// Uses the unvalidated constructor, so children read from storage are not checked
				// for null.
				return new TdAsDataType((SqlKeyword)ctx.Read(), (SqlDataType)ctx.Read(), Option<TdDataTypeAttribute>.Read(ctx), 0);
			}
		}

		#endregion // Construction get-only properties and factories
		#region Builder

		/// <summary>
		/// Mutable counterpart of TdAsDataType that holds the data type and the attribute, each as
		/// a plain value or as a nested builder; the keyword is not held here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdAsDataType>
		{
			private BaseBuilder.Member<SqlDataType> dataType;
			private BaseBuilder.Member<TdDataTypeAttribute> dataTypeAttribute;

			public Builder(TdAsDataType origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.dataType.Value = origin.DataType;
					if (origin.DataTypeAttribute.HasValue) this.dataTypeAttribute.Value = origin.DataTypeAttribute.Value;
				}
			}

			public override int TypeId => TdConstants.AsDataType;

			public SqlDataType DataType
			{
				get => dataType.Value;
				set
				{
					// The data type is required, so null is rejected here, while the
					// DataTypeAttribute setter below accepts null because the attribute is
					// optional.
					if (value == null) throw new System.ArgumentNullException(nameof(value), $"{nameof(DataType)} value can't be null.");
					dataType.SetValue(value, this);
				}
			}
			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref dataType);
			}
			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
			{
				dataType.SetBuilder((IAstBuilder<SqlDataType>)builder, this);
			}
			/// <summary>
			/// The static lambda returns a reference to the dataType field, so the proxy reads and
			/// writes the builder's own member rather than a copy.
			/// </summary>
			public MemberProxy<SqlDataType> GetDataTypeSlot()
			{
				return CreateMemberProxy<TdAsDataType.Builder, SqlDataType>(this, static builder => ref builder.dataType);
			}

			public TdDataTypeAttribute DataTypeAttribute
			{
				get => dataTypeAttribute.Value;
				set
				{
					dataTypeAttribute.SetValue(value, this);
				}
			}
			public TBuilder GetDataTypeAttributeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdDataTypeAttribute where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdDataTypeAttribute, TNode, TBuilder>(factory, ref dataTypeAttribute);
			}
			public void SetDataTypeAttributeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdDataTypeAttribute
			{
				dataTypeAttribute.SetBuilder((IAstBuilder<TdDataTypeAttribute>)builder, this);
			}
			public MemberProxy<TdDataTypeAttribute> GetDataTypeAttributeSlot()
			{
				return CreateMemberProxy<TdAsDataType.Builder, TdDataTypeAttribute>(this, static builder => ref builder.dataTypeAttribute);
			}

			/// <summary>
			/// With an origin, Origin.Copy produces the node and keeps the origin's keyword.
			/// Without one, TdEmit.Instance.AsDataType creates it from the data type, the attribute
			/// and the builder's Comments. For the attribute, a nested builder's result wins when
			/// one is set, and the stored value is used only when that result is null.
			/// </summary>
			protected override TdAsDataType BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(dataType: dataType.GetValue(),
					                   dataTypeAttribute: Option.New(this.dataTypeAttribute.Builder?.Build() ?? this.dataTypeAttribute.Value),
					                   trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdEmit.Instance.AsDataType(dataType.GetValue(),
						                                    this.dataTypeAttribute.Builder?.Build() ?? this.dataTypeAttribute.Value,
						                                    Comments);
					}
					catch (System.ArgumentNullException e)
					{
						// Reports a null argument rejected by the emitter as the builder's
						// missing-member exception.
						throw GetMissingMemberException(e);
					}
				}
			}
		}
		#endregion // Builder
				static TdAsDataType()
		{
			InitToken = TdLanguageServices.InitToken;

		}
	}
}
