/*
 * Defines the syntax-tree node for a try clause that is a single expression, stored as its one
 * slot. Instances come from a validating constructor, are rebuilt by Copy and Replace through
 * SclEmit, are restored by the nested Serializer and are edited through the nested Builder.
 * GetSlot, SlotCount, the serializer and Replace all rely on that single Expr member, so adding a
 * member means changing each of them.
 */
namespace Snowflake.SnowConvert.Scala.AST;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

public class SclTryClauseExpr: SclTryClause
{
    /// <summary>
    /// Name of this node type.
    /// </summary>
    public new const string NodeName = "TryClauseExpr";

    /// <summary>
    /// Gets the Expr slot.
    /// </summary>
    public readonly SclExpr Expr;

    /// <summary>
    /// Initializes a new instance of the <see cref="SclTryClauseExpr"/> class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclTryClauseExpr(SclExpr expr)
        : this(MemberValidation(expr) ? expr : null, 0)
    {}

    /// <summary>
    /// This is called from the constructor initializer, so the check runs before the base
    /// constructor. It throws for a null expr and otherwise returns true, so expr is forwarded
    /// unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclExpr expr)
    {
        string paramName = expr == null ? "Expr" : null;
        if (paramName != null)
        {
            throw new System.ArgumentNullException(paramName, "SclTryClauseExpr must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// This is the unchecked constructor, used after validation and by the serializer; the int
    /// parameter exists only to give it a distinct signature.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclTryClauseExpr(SclExpr expr, int __filler)
        : base(0)
    {
        Expr = expr;
    }

    [ExcludeFromCodeCoverage]
    internal SclTryClauseExpr(SclExpr expr, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(expr) ? expr : null)
    {}

    [ExcludeFromCodeCoverage]
    protected SclTryClauseExpr(ref LocationInfo locationInfo, SclExpr expr)
        : base(ref locationInfo, false)
    {
        Expr = expr;
    }

    [ExcludeFromCodeCoverage]
    protected SclTryClauseExpr(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    { }

    [ExcludeFromCodeCoverage]
    protected internal SclTryClauseExpr(Sequence<PlainAtom> text)
        : base(text)
    {}

    [ExcludeFromCodeCoverage]
    protected internal SclTryClauseExpr(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {}

    [ExcludeFromCodeCoverage]
    protected SclTryClauseExpr(PlainAtom node)
        : base(node)
    {}

    [ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.TryClauseExpr;

    /// <summary>
    /// Only index 0 is valid, matching a SlotCount of 1; any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) => index switch
    {
        0 => slot.Fill(Expr),
        _ => throw new System.ArgumentException("Index out of bounds")
    };

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    private static Factory122 factory;

    /// <summary>
    /// Factory122 is built on first access and then reused from the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SclTryClauseExpr, Builder> Factory =>
        factory ?? (factory = new Factory122());

    [ExcludeFromCodeCoverage]
    public SclTryClauseExpr Copy(SclExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null expr argument keeps the current Expr, so Copy() with no arguments duplicates the
        // node and still records tracking through TrackCopy.
        var copy = SclEmit.Instance.CreateTryClauseExpr(expr ?? Expr);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
         SclEmit.Instance.CreateTryClauseExpr(ctx.Apply(Expr));

    [ExcludeFromCodeCoverage]
    class Factory122 : Factory<SclTryClauseExpr, Builder>
    {
        protected override SclTryClauseExpr CreateErrorNode(ref LocationInfo location) =>
            new(ref location);

        protected override SclTryClauseExpr CreateErrorNode(Sequence<PlainAtom> text) =>
            new(text);

        public override Builder CreateBuilder(SclTryClauseExpr node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SclTryClauseExpr>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(SclTryClauseExpr node, SerializerContext ctx)
        {
            // The single child is written here and read back by CreateObject with a cast to
            // SclExpr, so the two must stay in step.
            ctx.Write(node.Expr);
        }

        protected override SclTryClauseExpr CreateObject(SerializerContext ctx)
        {
            // This goes through the filler constructor, so a deserialized Expr is not checked for
            // null.
            return new SclTryClauseExpr(
                (SclExpr)ctx.Read(),
                0
            );
        }
    }

    const long uniqueKey = 637648331226731809L;

    /// <summary>
    /// Builder class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<SclTryClauseExpr>
    {
        /// <summary>
        /// Holds the expression either as a value set through Expr or as a child builder set
        /// through SetExprBuilder.
        /// </summary>
        private Member<SclExpr> expr;
        public Builder(SclTryClauseExpr origin = null) : base(origin)
        {
            if (origin != null)
            {
                expr.Value = origin.Expr;
            }
        }

        public override int TypeId => SclConstants.TryClauseExpr;

        public SclExpr Expr
        {
            get => expr.Value;
            // Null is rejected when assigned; an Expr that was never set is left to the
            // ArgumentNullException handling in BuildImpl.
            set => expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null."), this);
        }

        public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<SclExpr, TNode, TBuilder>(factory, ref expr);
        }

        public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SclExpr
        {
            expr.SetBuilder(builder, this);
        }

        public MemberProxy<SclExpr> GetExprSlot()
        {
            // The static lambda hands back a reference to the builder's field, so the proxy edits
            // this member in place without capturing the builder.
            return CreateMemberProxy(this, static builder => ref builder.expr);
        }

        protected override SclTryClauseExpr BuildImpl()
        {
            if (Origin != null)
            {
                // With an origin, the node is copied under CopyTrackerToken using the member's
                // current result from GetValue.
                return Origin.Copy(expr.GetValue(), CopyTrackerToken);
            }
            // Without an origin, a new node is emitted, and a null-argument failure is turned into
            // a missing-member exception by GetMissingMemberException.
            try { return SclEmit.Instance.TryClauseExpr(expr.GetValue()); }
            catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
        }
    }
}
