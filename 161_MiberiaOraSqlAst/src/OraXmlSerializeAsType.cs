/*
 * Represents the AS datatype clause of XMLSERIALIZE as an immutable syntax-tree node that holds
 * the AS keyword and a data type. Nodes come from the validating internal constructors, from the
 * error constructors used by NodeFactory, from the Serializer, or from the Builder; Copy and
 * Replace both create new instances through OraEmit.Instance. GetSlot and SlotCount expose the two
 * children in a fixed order, 0 = Aas and 1 = DataType, and the Serializer writes and reads them in
 * that same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

/// <summary>
/// Defines the AS clause type. When this clause is omitted, SQLX_BINARY_XML is the
/// default type if the xmlTypeName is sqlx:binary.
/// </summary>
/// <conceptualLink name="XMLSERIALIZE Syntax"> https://docs.oracle.com/en/database/oracle/oracle-database/19/adxdb/xmlserialize.html#GUID-47B9FE37-F4E3-4755-9A09-41912052CF98 </conceptualLink>
/// <nodeId name="OraXmlSerializeAsType.NodeName"/>
/// <hierarchy>AS datatype</hierarchy>
public class OraXmlSerializeAsType : SqlCompound, IOraAst
{
    public readonly SqlKeyword Aas;
    public readonly SqlDataType DataType;

	public const string NodeName = "XmlSerializeAsType";

	private static readonly Zenletia.Common.Nil InitToken;

	/// <summary>
	/// Reading OraLanguageServices.InitToken here makes that type run its static initialization
	/// before the first node of this class is built.
	/// </summary>
	static OraXmlSerializeAsType()
	{
		InitToken = OraLanguageServices.InitToken;
	}
	
	/// <summary>
	/// MemberValidation runs inside the chaining expression, so nulls are rejected before any field
	/// is set; it either throws or returns true, so the ternary always passes aas on unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraXmlSerializeAsType(SqlKeyword aas, SqlDataType dataType) 
		: this(
			MemberValidation(aas, dataType)
			? aas
			: default,
			dataType,
			default
			)
	{
	}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword aas, SqlDataType dataType)
	{
		// Aas is checked first, so when both members are null the exception names only Aas.
		string? error =
		aas is null ? "Aas"
		: dataType is null ? "DataType"
		: default;
		if (error is not null)
			throw new ArgumentNullException(error, $"{nameof(OraXmlSerializeAsType)} must not contain null members.");
		return true;
	}

	/// <summary>
	/// This constructor does no validation; the int parameter only sets it apart from the
	/// validating overload with the same members, and the Serializer reaches it by passing default.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraXmlSerializeAsType(
		SqlKeyword aas, SqlDataType dataType,
		int __filler
		)
		: base(0)
	{
		_ = InitToken;
		this.Aas = aas;
		this.DataType = dataType;
	}

	[ExcludeFromCodeCoverage]
	internal OraXmlSerializeAsType(
		SqlKeyword aas, SqlDataType dataType,
		ref LocationInfo locationInfo) 
		: this(
			ref locationInfo,
			MemberValidation(aas, dataType)
			? aas
			: default,
			dataType
			)
	{
	}

	[ExcludeFromCodeCoverage]
	protected OraXmlSerializeAsType(
		ref LocationInfo locationInfo,
		SqlKeyword aas, SqlDataType dataType
		)
		: base(ref locationInfo, false)
	{
		_ = InitToken;
		this.Aas = aas;
		this.DataType = dataType;
	}

	/// <summary>
	/// Error-node constructor: no members are assigned, so Aas and DataType stay null, and isError
	/// goes to the base.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraXmlSerializeAsType(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected internal OraXmlSerializeAsType(Sequence<PlainAtom> text)
		: base(text)
	{ _ = InitToken; }

	[ExcludeFromCodeCoverage]
	protected internal OraXmlSerializeAsType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{ _ = InitToken; }

	[ExcludeFromCodeCoverage]
	protected OraXmlSerializeAsType(PlainAtom node) : base(node)
	{ _ = InitToken; }
	
	[ExcludeFromCodeCoverage]
	protected override int AstType => OraConstants.XmlSerializeAsType;
	/// <summary>
	/// Index 0 returns Aas and 1 returns DataType; any other index, including a negative one,
	/// throws ArgumentException, in line with SlotCount of 2.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		return index switch {
			0 => slot.Fill(this.Aas),
			1 => slot.Fill(this.DataType),
			_ => throw new ArgumentException("Index out of bounds"),
		};
	}
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 2;
	
	/// <summary>
	/// Created on the first read of Factory and reused after that.
	/// </summary>
	private static Factory<OraXmlSerializeAsType, Builder>? factory = default;
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<OraXmlSerializeAsType, Builder>
	{
		protected override OraXmlSerializeAsType CreateErrorNode(ref LocationInfo location) =>
			new OraXmlSerializeAsType(ref location);
		protected override OraXmlSerializeAsType CreateErrorNode(Sequence<PlainAtom> text) => new OraXmlSerializeAsType(text);
		public override Builder CreateBuilder(OraXmlSerializeAsType node) => new Builder(node);
	}
	[ExcludeFromCodeCoverage]
	public static Factory<OraXmlSerializeAsType, Builder> Factory =>
		factory ?? (factory = new NodeFactory());

	/// <summary>
	/// Only DataType can be replaced, and Aas is always carried over; a null dataType keeps this
	/// node's DataType, so Copy() gives a node with the same two children, which TrackCopy then
	/// links to this one through the optional token source.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraXmlSerializeAsType Copy(SqlDataType? dataType = default, ICopyTrackerTokenSource? trackerTokenSource = default)
	{
		var copy = OraEmit.Instance.CreateXmlSerializeAsType(
			this.Aas,
			dataType ?? this.DataType
			);
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	/// <summary>
	/// The Serializer returns this as its Key; WriteChildren and CreateObject must keep the same
	/// child order, Aas then DataType.
	/// </summary>
	private const long uniqueKey = 639276723779857264L;
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<OraXmlSerializeAsType>
	{
		public override long Key => uniqueKey;
		protected override void WriteChildren(OraXmlSerializeAsType node, SerializerContext ctx)
		{
			ctx.Write<SqlKeyword>(node.Aas);
			ctx.Write<SqlDataType>(node.DataType);
		}

		/// <summary>
		/// Children are read in write order and passed to the unvalidated constructor, so no null
		/// check runs on this path.
		/// </summary>
		protected override OraXmlSerializeAsType CreateObject(SerializerContext ctx) =>
			new OraXmlSerializeAsType(
				(SqlKeyword)(object)ctx.Read(),
				(SqlDataType)(object)ctx.Read(),
				default
				);
	}

	/// <summary>
	/// The node is rebuilt through OraEmit from whatever ctx.Apply returns for each child.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) =>
		OraEmit.Instance.CreateXmlSerializeAsType(
			ctx.Apply<SqlKeyword>(this.Aas),
			ctx.Apply<SqlDataType>(this.DataType)
			);

	[ExcludeFromCodeCoverage]
	public override LanguageServices Services => OraLanguageServices.Instance;

	/// <summary>
	/// Builder for <see cref="OraXmlSerializeAsType"/> that allows setting member values before
	/// constructing the node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<OraXmlSerializeAsType>
	{
        /// <summary>
        /// Only DataType is seeded from the origin; the builder holds no AS keyword, and Copy takes
        /// it from the origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Builder(OraXmlSerializeAsType? origin = default) : base(origin)
        {
			if (origin is not null)
			{
				this.dataType.Value = origin.DataType;
			}
		}

		public override int TypeId => OraConstants.XmlSerializeAsType;

        private Member<SqlDataType> dataType;
		/// <summary>
		/// A null assignment throws at once instead of failing at Build time.
		/// </summary>
		public SqlDataType DataType { get => dataType.Value; set => dataType.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(DataType)} value can't be null."), this); }
        public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlDataType
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref this.dataType);

        public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlDataType
            => this.dataType.SetBuilder(builder, this);

        private static readonly BaseBuilder.MemberAccessor<SqlDataType, Builder> dataTypeAccessor = new BaseBuilder.MemberAccessor<SqlDataType, Builder>(builder => ref builder.dataType);
        /// <summary>
		/// A <see cref="MemberProxy{TMember}"/> for the value `DataType`. Can be used
		/// by subclasses to set values regardless of whether a constructor argument
		/// or object initializer is used to set values.
		/// </summary>
        [ExcludeFromCodeCoverage]
        public MemberProxy<SqlDataType> GetDataTypeSlot() =>
			CreateMemberProxy(this, dataTypeAccessor);

        [ExcludeFromCodeCoverage]
        protected override OraXmlSerializeAsType BuildImpl()
		{
			// With an origin, building becomes a Copy, so a data type that was never set falls
			// back to the origin's through Copy's null-coalescing.
			if (this.Origin is not null)
				return this.Origin.Copy(
					this.dataType.GetValue(),
					CopyTrackerToken
					);
			try
			{
				return OraEmit.Instance.XmlSerializeAsType(
					this.dataType.GetValue(),
					this.Comments
				);
			}
			catch (ArgumentNullException e)
			{
				// An ArgumentNullException from OraEmit is turned into the builder's
				// missing-member exception.
				throw this.GetMissingMemberException(e);
			}
		}
	}
}
