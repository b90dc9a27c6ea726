/*
 * Represents an Oracle physical-properties organization body as an immutable AST node with four
 * children: a required index keyword, an optional prefix compression, a sequence of
 * segment-attribute clauses and a required index-organized-table clause. Nodes come from several
 * sources: the validating internal constructors, Copy and Replace (both through OraEmit), the
 * Serializer, and the Builder. The Builder's BuildImpl either copies its Origin or emits a fresh
 * node. GetSlot and SlotCount expose the children to generic tree code in the same fixed order
 * that the Serializer writes and reads them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public class OraPhysicalPropertiesOrgIndex : OraPhysicalPropertyOrganizationBody
{
    /// <summary>
    /// Required keyword. Copy always passes the current keyword on, and the Builder has no member
    /// for it, so a copy or rebuilt node always keeps the origin's keyword.
    /// </summary>
    public readonly SqlKeyword Index;

    /// <summary>
    /// May hold no value. GetSlot, the Serializer and Copy all handle the empty case through the
    /// Option itself rather than through a null check.
    /// </summary>
    public readonly Option<OraPrefixCompression> PrefixCompression;

    /// <summary>
    /// Checked only against null, so an empty sequence passes validation.
    /// </summary>
    public readonly Sequence<SqlClause> SegmentAttributeClause;
    
    public readonly OraIndexOrgTableClause IndexOrgTableClause;

    public const string NodeName = "PhysicalPropertiesOrgIndex";

    #region Factory

    private static NodeFactory factory;

    /// <summary>
    /// Identity returned by Serializer.Key. OraPrefixCompressionCompress returns a different
    /// constant.
    /// </summary>
    private const long uniqueKey = 639276723778774265L;

    /// <summary>
    /// MemberValidation runs inside the chained call, so a null required member throws before the
    /// base constructor runs. Validation either throws or returns true, so the conditional always
    /// forwards index itself.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPhysicalPropertiesOrgIndex(SqlKeyword index, Option<OraPrefixCompression> prefixCompression, Sequence<SqlClause> segmentAttributeClause, OraIndexOrgTableClause indexOrgTableClause)
        : this(MemberValidation(index, segmentAttributeClause, indexOrgTableClause) ? index : null, prefixCompression, segmentAttributeClause, indexOrgTableClause, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword index, Sequence<SqlClause> segmentAttributeClause, OraIndexOrgTableClause indexOrgTableClause)
    {
        // Members are checked in declaration order and only the first null is reported. For
        // example, with both Index and IndexOrgTableClause null, the exception names "Index".
        var paramName = index == null ? "Index" : segmentAttributeClause == null ? "SegmentAttributeClause" : indexOrgTableClause == null ? "IndexOrgTableClause" : null;
        if (paramName != null)
        {
            throw new ArgumentNullException(paramName, "OraPhysicalPropertiesOrgIndex must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The unused __filler parameter only gives this constructor a signature distinct from the
    /// validating one. It assigns the members with no null check, and the Serializer calls it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPhysicalPropertiesOrgIndex(SqlKeyword index, Option<OraPrefixCompression> prefixCompression, Sequence<SqlClause> segmentAttributeClause, OraIndexOrgTableClause indexOrgTableClause, int __filler)
        : base(0)
    {
        this.Index = index;
        this.PrefixCompression = prefixCompression;
        this.SegmentAttributeClause = segmentAttributeClause;
        this.IndexOrgTableClause = indexOrgTableClause;
    }

    [ExcludeFromCodeCoverage]
    internal OraPhysicalPropertiesOrgIndex(SqlKeyword index, Option<OraPrefixCompression> prefixCompression, Sequence<SqlClause> segmentAttributeClause, OraIndexOrgTableClause indexOrgTableClause, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(index, segmentAttributeClause, indexOrgTableClause) ? index : null, prefixCompression, segmentAttributeClause, indexOrgTableClause)
    {
    }

    /// <summary>
    /// Location-carrying counterpart of the unvalidated constructor. It passes isError false
    /// because the members are present.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPhysicalPropertiesOrgIndex(ref LocationInfo locationInfo, SqlKeyword index, Option<OraPrefixCompression> prefixCompression, Sequence<SqlClause> segmentAttributeClause, OraIndexOrgTableClause indexOrgTableClause)
        : base(ref locationInfo, false)
    {
        this.Index = index;
        this.PrefixCompression = prefixCompression;
        this.SegmentAttributeClause = segmentAttributeClause;
        this.IndexOrgTableClause = indexOrgTableClause;
    }

    [ExcludeFromCodeCoverage]
    protected OraPhysicalPropertiesOrgIndex(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node built from raw text atoms; NodeFactory uses this form for text-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPhysicalPropertiesOrgIndex(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Error node with a location only. The members are left unassigned, and NodeFactory uses this
    /// form for location-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPhysicalPropertiesOrgIndex(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraPhysicalPropertiesOrgIndex(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return OraConstants.PhysicalPropertiesOrgIndex;
        }
    }

    /// <summary>
    /// Slots 0 to 3 map to the members in declaration order, and the optional and sequence members
    /// fill the slot themselves. Any other index throws, so this switch and SlotCount (4) must
    /// change together.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case  0: return slot.Fill(this.Index);
            case  1: return this.PrefixCompression.Fill(ref slot);
            case  2: return this.SegmentAttributeClause.Fill(ref slot);
            case  3: return slot.Fill(this.IndexOrgTableClause);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 4; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<OraPhysicalPropertiesOrgIndex, Builder> Factory
    {
        // Created on first access and reused afterwards.
        get { return factory ??= new NodeFactory(); }
    }

    /// <summary>
    /// A null argument keeps the current member. For prefixCompression, the nullable wrapper
    /// separates null (keep) from a supplied Option with no value (clear). Index is always carried
    /// over, and the new node is registered through TrackCopy with the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPhysicalPropertiesOrgIndex Copy(Option<OraPrefixCompression>? prefixCompression = null, Sequence<SqlClause> segmentAttributeClause = null, OraIndexOrgTableClause indexOrgTableClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var newNode = OraEmit.Instance.CreatePhysicalPropertiesOrgIndex(this.Index, prefixCompression.HasValue ? prefixCompression.Value : this.PrefixCompression, segmentAttributeClause ?? this.SegmentAttributeClause, indexOrgTableClause ?? this.IndexOrgTableClause);

        base.TrackCopy(newNode, trackerTokenSource);

        return newNode;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Every member, Index included, passes through the replacer context before a new node is
        // emitted.
        return OraEmit.Instance.CreatePhysicalPropertiesOrgIndex(ctx.Apply(this.Index), ctx.Apply(this.PrefixCompression), ctx.Apply(this.SegmentAttributeClause), ctx.Apply(this.IndexOrgTableClause));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPhysicalPropertiesOrgIndex, Builder>
    {
        protected override OraPhysicalPropertiesOrgIndex CreateErrorNode(ref LocationInfo location)
        {
            return new OraPhysicalPropertiesOrgIndex(ref location);
        }

        protected override OraPhysicalPropertiesOrgIndex CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraPhysicalPropertiesOrgIndex(text);
        }

        public override Builder CreateBuilder(OraPhysicalPropertiesOrgIndex node)
        {
            return new Builder(node);
        }
    }
    #endregion
    #region Serializer

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraPhysicalPropertiesOrgIndex>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        /// <summary>
        /// Members are written in declaration order. CreateObject reads them back positionally, so
        /// both methods must keep exactly this order.
        /// </summary>
        protected override void WriteChildren(OraPhysicalPropertiesOrgIndex node, SerializerContext ctx)
        {
            ctx.Write(node.Index);
            node.PrefixCompression.Serialize(ctx);
            node.SegmentAttributeClause.Serialize(ctx);
            ctx.Write(node.IndexOrgTableClause);
        }

        protected override OraPhysicalPropertiesOrgIndex CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, so a deserialized node gets no null validation and no
            // location.
            return new OraPhysicalPropertiesOrgIndex((SqlKeyword) ctx.Read(), Option<OraPrefixCompression>.Read(ctx), Sequence<SqlClause>.Read(ctx), (OraIndexOrgTableClause) ctx.Read(), 0);
        }
    }
    #endregion
    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPhysicalPropertiesOrgIndex>
    {
        /// <summary>
        /// Holds either a finished value or a nested builder. BuildImpl prefers the nested
        /// builder's output when one is set.
        /// </summary>
        private BaseBuilder.Member<OraPrefixCompression> prefixCompression;

        private Sequence<SqlClause> segmentAttributeClause;

        /// <summary>
        /// When this builder exists, BuildImpl uses its output and ignores the stored sequence.
        /// </summary>
        private SequenceBuilder<SqlClause> segmentAttributeClauseBuilder;

        private BaseBuilder.Member<OraIndexOrgTableClause> indexOrgTableClause;

        /// <summary>
        /// Seeds the members from origin. Prefix compression is set only when the origin has one,
        /// so an empty optional stays unset.
        /// </summary>
        public Builder(OraPhysicalPropertiesOrgIndex origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                if (origin.PrefixCompression.HasValue)
                {
                    this.prefixCompression.Value = origin.PrefixCompression.Value;
                }
                this.segmentAttributeClause = origin.SegmentAttributeClause;
                this.indexOrgTableClause.Value = origin.IndexOrgTableClause;
            }
        }

        public override int TypeId
        {
            get { return OraConstants.PhysicalPropertiesOrgIndex; }
        }

        public OraPrefixCompression PrefixCompression
        {
            get { return this.prefixCompression.Value; }
            set { this.prefixCompression.SetValue(value, this); }
        }

        public TBuilder GetPrefixCompressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPrefixCompression where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraPrefixCompression, TNode, TBuilder>(factory, ref this.prefixCompression);
        }

        public void SetPrefixCompressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPrefixCompression
        {
            this.prefixCompression.SetBuilder((IAstBuilder<OraPrefixCompression>) builder, this);
        }

        public MemberProxy<OraPrefixCompression> GetPrefixCompressionSlot()
        {
            // Returns a proxy over the member field through a static by-ref accessor, so reads and
            // writes through the proxy reach this builder's own field.
            return CreateMemberProxy(this, static (b) => ref b.prefixCompression);
        }

        public SequenceBuilder<SqlClause> SegmentAttributeClauseBuilder
        {
            // Created from the current sequence on first access; edits made through it replace the
            // stored sequence at build time.
            get { return this.segmentAttributeClauseBuilder ??= this.CreateSequenceBuilder(this.segmentAttributeClause); }
        }

        public Sequence<SqlClause> SegmentAttributeClause
        {
            get { return this.segmentAttributeClause; }
            // Dropping the old builder makes BuildImpl use the newly assigned sequence rather than
            // output from a builder seeded with the previous one.
            set { this.segmentAttributeClause = value; this.SetModified(); this.segmentAttributeClauseBuilder = null; }
        }

        public OraIndexOrgTableClause IndexOrgTableClause
        {
            get { return this.indexOrgTableClause.Value; }
            // Null is rejected because the node requires this member.
            set { this.indexOrgTableClause.SetValue(value ?? throw new ArgumentNullException("value", "IndexOrgTableClause value can't be null."), this); }
        }

        public TBuilder GetIndexOrgTableClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraIndexOrgTableClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraIndexOrgTableClause, TNode, TBuilder>(factory, ref this.indexOrgTableClause);
        }

        public OraIndexOrgTableClause.Builder GetIndexOrgTableClauseBuilder()
        {
            // Shortcut that uses the default factory of OraIndexOrgTableClause.
            return this.GetIndexOrgTableClauseBuilder<OraIndexOrgTableClause, OraIndexOrgTableClause.Builder>(OraIndexOrgTableClause.Factory);
        }

        public void SetIndexOrgTableClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraIndexOrgTableClause
        {
            this.indexOrgTableClause.SetBuilder((IAstBuilder<OraIndexOrgTableClause>) builder, this);
        }

        public MemberProxy<OraIndexOrgTableClause> GetIndexOrgTableClauseSlot()
        {
            return CreateMemberProxy(this, static (b) => ref b.indexOrgTableClause);
        }

        /// <summary>
        /// With an Origin, the node is built through Copy, which keeps the origin's Index and copy
        /// tracking. The prefix compression is wrapped in Option.New, so Copy always treats it as
        /// supplied. Without an Origin, a new node is emitted, and an ArgumentNullException from a
        /// missing required member (for example an unset IndexOrgTableClause) becomes the builder's
        /// missing-member exception.
        /// </summary>
        protected override OraPhysicalPropertiesOrgIndex BuildImpl()
        {
            if (this.Origin != null)
            {
                return this.Origin.Copy(Option.New(this.prefixCompression.Builder?.Build() ?? this.prefixCompression.Value), this.segmentAttributeClauseBuilder?.Build() ?? this.segmentAttributeClause, this.indexOrgTableClause.Builder?.Build() ?? this.indexOrgTableClause.Value, this.CopyTrackerToken);
            }
            try
            {
                return OraEmit.Instance.PhysicalPropertiesOrgIndex(this.prefixCompression.Builder?.Build() ?? this.prefixCompression.Value, this.segmentAttributeClauseBuilder?.Build() ?? this.segmentAttributeClause, this.indexOrgTableClause.Builder?.Build() ?? this.indexOrgTableClause.Value, this.Comments);
            }
            catch (ArgumentNullException ane)
            {
                throw this.GetMissingMemberException(ane);
            }
        }
    }
    #endregion
}
