/*
 * Represents an immutable syntax-tree node with four members: an optional Including keyword, an
 * optional column name, a required Overflow keyword and a required sequence of segment attribute
 * clauses. The internal constructors null-check the two required members and then delegate to
 * protected constructors that store all four fields. The serializer and the error-node paths reach
 * storage without that check. GetSlot, Replace, Copy and the serializer all walk the members in
 * the same fixed order: Including, ColumnName, Overflow, SegmentAttributeClause. The nested
 * Builder collects edits and either emits a fresh node through OraEmit or, when it started from an
 * existing node, returns a Copy of that node.
 */
namespace Miberia.Ora.Sql.Ast;

using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

public class OraIndexOrgOverflowClause : OraCompound
{
    /// <summary>
    /// Empty when the Including keyword is absent; Copy and the Builder reduce it to a yes/no flag,
    /// so only its presence matters to them.
    /// </summary>
    public readonly Option<SqlKeyword> Including;
    public readonly Option<SqlName> ColumnName;
    /// <summary>
    /// Required: the validating constructors throw ArgumentNullException when it is null, and
    /// neither Copy nor the Builder can change it, so a copy carries its origin's keyword.
    /// </summary>
    public readonly SqlKeyword Overflow;
    /// <summary>
    /// Required like Overflow; the validating constructors reject a null sequence.
    /// </summary>
    public readonly Sequence<SqlClause> SegmentAttributeClause;

    public const string NodeName = "IndexOrgOverflowClause";

    /// <summary>
    /// MemberValidation either returns true or throws, so the conditional always passes including
    /// through and only serves to run the null checks before delegation. The trailing 0 selects the
    /// non-validating storage constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraIndexOrgOverflowClause(Option<SqlKeyword> including, Option<SqlName> columnName, SqlKeyword overflow, Sequence<SqlClause> segmentAttributeClause) : this(MemberValidation(overflow, segmentAttributeClause) ? including : default, columnName, overflow, segmentAttributeClause, 0) { }

    [ExcludeFromCodeCoverage]
    internal OraIndexOrgOverflowClause(Option<SqlKeyword> including, Option<SqlName> columnName, SqlKeyword overflow, Sequence<SqlClause> segmentAttributeClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(overflow, segmentAttributeClause) ? including : default, columnName, overflow, segmentAttributeClause) { }

    /// <summary>
    /// The unused int parameter only separates this storing overload from the validating internal
    /// one that has the same member list. It performs no null checks, which is why the serializer
    /// calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraIndexOrgOverflowClause(Option<SqlKeyword> including, Option<SqlName> columnName, SqlKeyword overflow, Sequence<SqlClause> segmentAttributeClause, int __filler) : base(0)
    {
        this.Including = including;
        this.ColumnName = columnName;
        this.Overflow = overflow;
        this.SegmentAttributeClause = segmentAttributeClause;
    }

    [ExcludeFromCodeCoverage]
    protected OraIndexOrgOverflowClause(ref LocationInfo locationInfo, Option<SqlKeyword> including, Option<SqlName> columnName, SqlKeyword overflow, Sequence<SqlClause> segmentAttributeClause) : base(ref locationInfo, false)
    {
        this.Including = including;
        this.ColumnName = columnName;
        this.Overflow = overflow;
        this.SegmentAttributeClause = segmentAttributeClause;
    }

    [ExcludeFromCodeCoverage]
    protected OraIndexOrgOverflowClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Overflow is checked first, so when both members are null the exception names Overflow rather
    /// than SegmentAttributeClause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword overflow, Sequence<SqlClause> segmentAttributeClause) =>
            overflow is not null? segmentAttributeClause is not null? true: throw new ArgumentNullException(nameof(SegmentAttributeClause), "OraIndexOrgOverflowClause must not contain null members."): throw new ArgumentNullException(nameof(Overflow), "OraIndexOrgOverflowClause must not contain null members.");

    [ExcludeFromCodeCoverage]
    protected internal OraIndexOrgOverflowClause(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraIndexOrgOverflowClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.IndexOrgOverflowClause;

    /// <summary>
    /// Exposes members by position: 0 Including, 1 ColumnName, 2 Overflow, 3
    /// SegmentAttributeClause. Any other index, negative ones included, throws ArgumentException.
    /// This order must stay in step with SlotCount, Replace and the serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch(index)
        {
            case 0: return this.Including.Fill(ref slot);
            case 1: return this.ColumnName.Fill(ref slot);
            case 2: return slot.Fill(this.Overflow);
            case 3: return this.SegmentAttributeClause.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    [ExcludeFromCodeCoverage]
    protected OraIndexOrgOverflowClause(PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// Filled lazily by the Factory property below; the first read creates the NodeFactory and
    /// later reads reuse it.
    /// </summary>
    static Factory<OraIndexOrgOverflowClause, Builder>? factory;

    [ExcludeFromCodeCoverage]
    new public static Factory<OraIndexOrgOverflowClause, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// Each null argument keeps the current member. including maps true to the Including keyword
    /// and false to an empty option, so Copy(including: false) on a node with INCLUDING yields one
    /// without it. Overflow cannot be changed here. The result is created through OraEmit, and
    /// TrackCopy then links it to this node via the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraIndexOrgOverflowClause Copy(bool? including = default, Option<SqlName>? columnName = default, Sequence<SqlClause>? segmentAttributeClause = default, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        OraIndexOrgOverflowClause result = OraEmit.Instance.CreateIndexOrgOverflowClause(including is not null ? including.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Including : Option.Empty : this.Including, columnName is not null ? columnName.Value : this.ColumnName, this.Overflow, segmentAttributeClause ?? this.SegmentAttributeClause);
        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Emits a new node with each member passed through ctx.Apply in slot order; this node's
    /// readonly fields stay as they are.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
            OraEmit.Instance.CreateIndexOrgOverflowClause(ctx.Apply(this.Including), ctx.Apply(this.ColumnName), ctx.Apply(this.Overflow), ctx.Apply(this.SegmentAttributeClause));

    /// <summary>
    /// Supplies error nodes built from a location or from raw text, and wraps an existing node in a
    /// Builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<OraIndexOrgOverflowClause, Builder>
    {
        protected override OraIndexOrgOverflowClause CreateErrorNode(ref LocationInfo location) =>
            new (ref location);

        protected override OraIndexOrgOverflowClause CreateErrorNode(Sequence<PlainAtom> text) =>
            new (text);

        public override Builder CreateBuilder(OraIndexOrgOverflowClause node) => new (node);
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraIndexOrgOverflowClause>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// Writes members in slot order. CreateObject must read them back in exactly this order, so
        /// a change to one needs the same change to the other.
        /// </summary>
        protected override void WriteChildren(OraIndexOrgOverflowClause node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            node.Including.Serialize(ctx);
            node.ColumnName.Serialize(ctx);
            ctx.Write(node.Overflow);
            node.SegmentAttributeClause.Serialize(ctx);
        }

        /// <summary>
        /// Reads members in write order and calls the storing constructor through its trailing 0,
        /// so MemberValidation is not run on deserialized data.
        /// </summary>
        protected override OraIndexOrgOverflowClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) =>
            new (
                Option<SqlKeyword>.Read(ctx),
                Option<SqlName>.Read(ctx),
                (SqlKeyword)ctx.Read(),
                Sequence<SqlClause>.Read(ctx), 0
            );
    }

    /// <summary>
    /// Returned as the serializer's Key to identify this node type; it differs from the constant
    /// used by OraIndexOrgTableClause.
    /// </summary>
    const long uniqueKey = 639276723778719575;

    /// <summary>
    /// This class is derived from
    /// <see cref="Miberia.Ora.Sql.Ast.OraIndexOrgOverflowClause"/> and supports
    /// incremental creation using individual edits and copies.
    /// </summary>
    [ExcludeFromCodeCoverage]
    new public class Builder : CompoundBuilder<OraIndexOrgOverflowClause>
    {
        /// <summary>
        /// Null means the builder has not set Including; in the copy path Copy then keeps the
        /// origin's value, while true or false force the keyword on or off.
        /// </summary>
        bool? including = default;

        Member<SqlName> columnName = default;

        Sequence<SqlClause> segmentAttributeClause = default;

        /// <summary>
        /// Cached editor for the segment sequence; when present, BuildImpl builds from it instead
        /// of the plain segmentAttributeClause field.
        /// </summary>
        SequenceBuilder<SqlClause>? segmentAttributeClauseBuilder = default;

        public Builder(OraIndexOrgOverflowClause? origin = null) : base(origin)
        {
            if (origin is not null)
            {
                // new bool?(HasValue) is always true inside this branch, so a builder made from a
                // node without INCLUDING starts at null, not false.
                if (origin.Including.HasValue)
                {
                    this.including = new bool?(origin.Including.HasValue);
                }
                if (origin.ColumnName.HasValue)
                {
                    this.columnName.Value = origin.ColumnName.Value;
                }
                // Copied as-is, without the HasValue check used for the optional members.
                this.segmentAttributeClause = origin.SegmentAttributeClause;
            }
        }

        override public int TypeId => OraConstants.IndexOrgOverflowClause;

        public bool? Including { get => this.including; set { this.including = value; this.SetModified(); } }

        /// <summary>
        /// Column name to be used as the border between index and overflow data. 
        /// </summary>
        public SqlName ColumnName { get => this.columnName.Value; set => this.columnName.SetValue(value, this); }

        /// <summary>
        /// Gets a builder for the ColumnName if it is compound.
        /// Returns <c>null</c> if ColumnName is not a compound.
        /// </summary>
        /// <returns>A builder or <c>null</c></returns>
        public TBuilder? GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => 
            this.GetBuilder(factory, ref this.columnName);
        
        /// <summary>
        /// Sets the ColumnName member to be represented by the provided
        /// builder. This is useful for incremental creation of complex member
        /// trees.
        /// </summary>
        public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => 
            this.columnName.SetBuilder(builder, this);

        /// <summary>
        /// Creates a proxy that can be passed by reference as an argument for
        /// mutation. The entire proxy must be disposed before reading the
        /// touched member.
        /// </summary>
        /// <remarks>
        /// The reason for this API is that C# does not allow ref properties as
        /// method arguments.
        /// The consequence is that a proxy wrapping the member of interest must be
        /// used for by reference calls.
        /// </remarks>
        public MemberProxy<SqlName> GetColumnNameSlot() =>
            BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.columnName);
        
        /// <summary>
        /// Gets a <see cref="Sequence{T}"/> builder created from the Sequence built or
        /// otherwise referenced by this builder.
        /// </summary>
        public SequenceBuilder<SqlClause> SegmentAttributeClauseBuilder => 
            this.segmentAttributeClauseBuilder ??= this.CreateSequenceBuilder(this.segmentAttributeClause);

        /// <summary>
        /// Optional attributes of the <c>overflow</c> data segment are
        /// specified by the <c>segment_attributes_clause</c> parameter of
        /// these clauses.
        /// </summary>
        public Sequence<SqlClause> SegmentAttributeClause
        {
            get => this.segmentAttributeClause;
            set 
            { 
                this.segmentAttributeClause = value; 
                this.SetModified();
                // Drops the cached sequence builder; otherwise BuildImpl would still prefer that
                // builder's contents and discard the value just set.
                this.segmentAttributeClauseBuilder = null;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override OraIndexOrgOverflowClause BuildImpl() {
            #pragma warning disable CS8629 // Nullable member is null. We assume that the AST builder has null checks in the set accessors.

            // Also true when Origin is null, so a builder created without a node takes the
            // fresh-construction path.
            if (this.Origin is not OraIndexOrgOverflowClause _)
            {
                try
                {
                    // Builder contents take precedence over plain values for both ColumnName and
                    // the segment sequence, and the collected comments are forwarded. No Overflow
                    // is passed, since the builder holds no such member.
                    return OraEmit.Instance.IndexOrgOverflowClause(this.including, this.columnName.Builder?.Build() ?? this.columnName.Value!, this.segmentAttributeClauseBuilder?.Build() ?? this.segmentAttributeClause, base.Comments);
                }
                catch (ArgumentNullException exc)
                {
                    // A missing required member surfaces from OraEmit as ArgumentNullException and
                    // is rethrown in the builder's own missing-member form.
                    throw GetMissingMemberException(exc);
                }
            }
            else
            {
                // Copy
                return this.Origin.Copy(this.including, Option.New(this.columnName.Builder?.Build() ?? this.columnName.Value), this.segmentAttributeClauseBuilder?.Build() ?? this.segmentAttributeClause, base.CopyTrackerToken);
            }

            #pragma warning restore CS8629
        }
    }
}
