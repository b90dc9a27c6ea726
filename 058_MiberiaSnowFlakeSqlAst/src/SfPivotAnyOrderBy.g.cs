#nullable enable
#pragma warning disable
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

/// <remarks>
/// class PivotAnyOrderBy is Compound implements ISqlPivotInItem =
///    Any (OrderBy -&gt; SqlOrderBy)? ;
/// </remarks>
public class SfPivotAnyOrderBy : SfCompound, ISqlPivotInItem
{
    /// <summary>
    /// Required keyword; the validating constructors reject null here.
    /// </summary>
    public readonly SfKeyword Any;
    /// <summary>
    /// Optional clause; an empty Option means no ORDER BY follows ANY.
    /// </summary>
    public readonly Option<SqlOrderBy> OrderBy;
    /// <summary>AST node name: <c>PivotAnyOrderBy</c>.</summary>
    public const string NodeName = "PivotAnyOrderBy";

    private static NodeFactory factory;

    /// <summary>
    /// Key reported by the Serializer below. Keep it distinct from other node types' keys and
    /// unchanged, or data written earlier may no longer match this node.
    /// </summary>
    private const long uniqueKey = 639276724022932735L;

    // Additional members

    /// <summary>
    /// Indicates whether this <see cref="SfPivotAnyOrderBy"/> contains a <see cref="ISqlPivotInAsAlias"/> or not.
    /// </summary>
    public bool ContainsAs()    
    {
        // This node only has the ANY keyword and an optional ORDER BY, with no alias member, so
        // the answer is fixed.
        return false;
    }

    // Constructors

    [ExcludeFromCodeCoverage]
    internal SfPivotAnyOrderBy(SfKeyword any, Option<SqlOrderBy> orderBy)
        : this(MemberValidation(any) ? any : default(SfKeyword), orderBy, 0)
    { }

    /// <summary>
    /// Runs inside the constructor chain before the base constructor. It either throws or returns
    /// true, so the ternary always passes any through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SfKeyword any)
    {
        var paramName =
            any == null ? "Any"
            : null;
        // The exception is named after the member ("Any"), and builders turn it into a
        // missing-member error.
        if (paramName != null) { throw new ArgumentNullException(paramName, "SfPivotAnyOrderBy must not contain null members."); }
        return true;
    }

    /// <summary>
    /// The unused int only selects this overload. It skips validation, which is why the serializer
    /// can call it with members it has just read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfPivotAnyOrderBy(SfKeyword any, Option<SqlOrderBy> orderBy, int __filler)
        : base(0)
    {
        Any = any;
        OrderBy = orderBy;
    }

    [ExcludeFromCodeCoverage]
    internal SfPivotAnyOrderBy(SfKeyword any, Option<SqlOrderBy> orderBy, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(any) ? any : default(SfKeyword), orderBy)
    { }

    [ExcludeFromCodeCoverage]
    protected SfPivotAnyOrderBy(ref LocationInfo locationInfo, SfKeyword any, Option<SqlOrderBy> orderBy)
        : base(ref locationInfo, false)
    {
        Any = any;
        OrderBy = orderBy;
    }

    [ExcludeFromCodeCoverage]
    protected SfPivotAnyOrderBy(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal SfPivotAnyOrderBy(Sequence<PlainAtom> text)
        : base(text) { }

    /// <summary>
    /// Error-node constructor used by NodeFactory when the parse fails at a location; no members
    /// are set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfPivotAnyOrderBy(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    { }

    [ExcludeFromCodeCoverage]
    protected SfPivotAnyOrderBy(PlainAtom node)
        : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SfConstants.PivotAnyOrderBy; } }

    // Children
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot order must match SlotCount and the serializer's write order: 0 = Any, 1 = OrderBy.
        switch (index) {
            case 0: return slot.Fill(Any);
            // The Option fills the slot itself, so an absent ORDER BY still takes index 1.
            case 1: return OrderBy.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    [ExcludeFromCodeCoverage]
    public static Factory<SfPivotAnyOrderBy, Builder> Factory => factory ?? (factory = new NodeFactory());

    // Copy

    [ExcludeFromCodeCoverage]
    public SfPivotAnyOrderBy Copy(
        Option<SqlOrderBy>? orderBy = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The nullable wrapper tells "not given" (null, keep the current value) apart from an
        // empty Option, which clears ORDER BY. Any is always carried over.
        var result = SfEmit.Instance.CreatePivotAnyOrderBy(
            Any,
            (orderBy == null) ? OrderBy : orderBy.Value);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SfEmit.Instance.CreatePivotAnyOrderBy(
            ctx.Apply(Any),
            ctx.Apply(OrderBy));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfPivotAnyOrderBy, Builder>
    {
        protected override SfPivotAnyOrderBy CreateErrorNode(ref LocationInfo location) { return new SfPivotAnyOrderBy(ref location); }

        protected override SfPivotAnyOrderBy CreateErrorNode(Sequence<PlainAtom> text) { return new SfPivotAnyOrderBy(text); }

        public override Builder CreateBuilder(SfPivotAnyOrderBy node) { return new Builder(node); }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfPivotAnyOrderBy>
    {
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(SfPivotAnyOrderBy node, SerializerContext ctx)
        {
            // Read order in CreateObject must mirror this: keyword first, then the Option.
            ctx.Write(node.Any);
            node.OrderBy.Serialize(ctx);
        }

        protected override SfPivotAnyOrderBy CreateObject(SerializerContext ctx)
        {
            return new SfPivotAnyOrderBy(
                (SfKeyword)ctx.Read(),
                Option<SqlOrderBy>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfPivotAnyOrderBy>
    {
        /// <summary>
        /// Only OrderBy is editable here; Any comes from Origin when there is one.
        /// </summary>
        private Member<SqlOrderBy> orderBy;

        public Builder(SfPivotAnyOrderBy origin = null) : base(origin)
        {
            if (origin != null) {
                // An empty Option leaves the member unset, so an unchanged build yields no ORDER
                // BY again.
                if (origin.OrderBy.HasValue) { orderBy.Value = origin.OrderBy.Value; }
            }
        }

        public override int TypeId { get { return SfConstants.PivotAnyOrderBy; } }

        public SqlOrderBy OrderBy { get { return orderBy.Value; } set {
            orderBy.SetValue(value, this);
        } }

        public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlOrderBy where TBuilder : BaseBuilder, IAstBuilder<TNode>
        { return ((IBaseBuilder)this).GetBuilder(factory, ref orderBy); }

        public SqlOrderBy.Builder GetOrderByBuilder()
        { return GetOrderByBuilder((IBuilderFactory<SqlOrderBy, SqlOrderBy.Builder>)SqlOrderBy.Factory); }

        public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrderBy
        { orderBy.SetBuilder(builder, this); }

        public MemberProxy<SqlOrderBy> GetOrderBySlot()
        { return BaseBuilder.CreateMemberProxy(this, member => ref member.orderBy); }

        protected override SfPivotAnyOrderBy BuildImpl()
        {
            if (Origin != null) {
                // A pending child builder wins over a stored value. A null result becomes an empty
                // Option, which clears ORDER BY.
                return Origin.Copy(
                    orderBy: Option.New(((IBuilder<SqlOrderBy>)orderBy.Builder)?.Build() ?? orderBy.Value),
                    trackerTokenSource: CopyTrackerToken);
            }
            try {
                return SfEmit.Instance.PivotAnyOrderBy(
                    ((IBuilder<SqlOrderBy>)orderBy.Builder)?.Build() ?? orderBy.Value,
                    Comments);
            }
            catch (ArgumentNullException x) {
                // Reports the null member as missing from this builder rather than as a bare
                // argument error.
                throw GetMissingMemberException(x);
            }
        }
    }
}
