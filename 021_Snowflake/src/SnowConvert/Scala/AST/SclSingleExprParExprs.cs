/*
 * Represents a parenthesised expression list as a syntax node with readonly fields: a left
 * punctuator, an optional expression list and a right punctuator. Nodes come from the validating
 * internal constructors, the nested factory's error-node constructors, the serializer, or the
 * Builder. The Builder exposes only the inner expression list; the parentheses are reused from an
 * origin node or supplied by SclEmit. Child traversal via GetSlot and serialization both follow
 * the same fixed order: left paren, expressions, right paren.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST;

public class SclSingleExprParExprs : SclSingleExpr
{
    public readonly SclPunctuator Lpar;
    public readonly Option<SclExprs> Exprs;
    public readonly SclPunctuator Rpar;

    public const string NodeName = "SingleExprParExprs";

    #region Factory
    private static Factory171 factory;

    private const long uniqueKey = 637673053562695960L;

    /// <summary>
    /// MemberValidation sits inside the this(...) argument list, so a null Lpar or Rpar throws
    /// before any base constructor runs; it returns true whenever it returns, leaving lpar
    /// unchanged. Exprs is not checked because an empty Option is a valid value.
    /// </summary>
    internal SclSingleExprParExprs(SclPunctuator lpar, Option<SclExprs> exprs, SclPunctuator rpar) : this(MemberValidation(lpar, rpar) ? lpar : default, exprs, rpar, 0) { }
    private static bool MemberValidation(SclPunctuator lpar, SclPunctuator rpar)
    {
        // Lpar is tested first, so when both punctuators are null the exception names only Lpar.
        var argumentNullExceptionMessage = lpar is null ? "Lpar" : rpar is null ? "Rpar" : null;
        if (argumentNullExceptionMessage is not null)
        {
            throw new System.ArgumentNullException(argumentNullExceptionMessage, "SclSingleExprParExprs must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The int parameter only separates this unvalidated overload from the internal one with the
    /// same member types; the serializer calls it directly.
    /// </summary>
    protected SclSingleExprParExprs(SclPunctuator lpar, Option<SclExprs> exprs, SclPunctuator rpar, int __filler) : base(0)
    {
        Lpar = lpar;
        Exprs = exprs;
        Rpar = rpar;
    }

    internal SclSingleExprParExprs(SclPunctuator lpar, Option<SclExprs> exprs, SclPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, rpar) ? lpar : default, exprs, rpar) { }

    protected SclSingleExprParExprs(ref LocationInfo locationInfo, SclPunctuator lpar, Option<SclExprs> exprs, SclPunctuator rpar) : base(ref locationInfo, isError: false)
    {
        Lpar = lpar;
        Exprs = exprs;
        Rpar = rpar;
    }

    protected SclSingleExprParExprs(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    protected internal SclSingleExprParExprs(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Error nodes built here leave Lpar and Rpar unassigned, so they stay null.
    /// </summary>
    protected internal SclSingleExprParExprs(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    protected SclSingleExprParExprs(PlainAtom node) : base(node) { }


    protected override int AstType => SclConstants.SingleExprParExprs;
    /// <summary>
    /// Index 1 delegates to the Option, which fills the slot itself whether or not a value is
    /// present; any index outside 0 to 2 throws, matching SlotCount.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Lpar);
            case 1: return Exprs.Fill(ref slot);
            case 2: return slot.Fill(Rpar);
        }
        throw new System.ArgumentException("Index out of bounds");
    }

    protected override int SlotCount => 3;

    /// <summary>
    /// The factory is created on first access and then cached in the static field.
    /// </summary>
    public static Factory<SclSingleExprParExprs, SclSingleExprParExprs.Builder> Factory => factory ?? (factory = new Factory171());

    /// <summary>
    /// A null exprs argument, the default, keeps the current Exprs, while any Option passed in,
    /// including an empty one, replaces it; both parentheses are always taken from this node.
    /// </summary>
    public SclSingleExprParExprs Copy(Option<SclExprs>? exprs = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var node = SclEmit.Instance.CreateSingleExprParExprs(Lpar, exprs ?? Exprs, Rpar);
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Each child, including the optional list, is passed through the replacer context before a new
    /// node is emitted.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx) => SclEmit.Instance.CreateSingleExprParExprs(ctx.Apply(Lpar), ctx.Apply(Exprs), ctx.Apply(Rpar));

    private class Factory171 : Factory<SclSingleExprParExprs, SclSingleExprParExprs.Builder>
    {
        protected override SclSingleExprParExprs CreateErrorNode(ref LocationInfo location) => new SclSingleExprParExprs(ref location);
        protected override SclSingleExprParExprs CreateErrorNode(Sequence<PlainAtom> text) => new SclSingleExprParExprs(text);
        public override Builder CreateBuilder(SclSingleExprParExprs node) => new SclSingleExprParExprs.Builder(node);
    }

    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SclSingleExprParExprs>
    {
        public override long Key => uniqueKey;
        /// <summary>
        /// The write order must match the read order in CreateObject: Lpar, Exprs, Rpar.
        /// </summary>
        protected override void WriteChildren(SclSingleExprParExprs node, SerializerContext ctx)
        {
            ctx.Write(node.Lpar);
            node.Exprs.Serialize(ctx);
            ctx.Write(node.Rpar);
        }
        /// <summary>
        /// Uses the filler overload, so deserialized punctuators are not checked for null.
        /// </summary>
        protected override SclSingleExprParExprs CreateObject(SerializerContext ctx) => new SclSingleExprParExprs(
            (SclPunctuator)ctx.Read(),
            Option<SclExprs>.Read(ctx),
            (SclPunctuator)ctx.Read(),
            0);
    }

    public class Builder : CompoundBuilder<SclSingleExprParExprs>
    {
        /// <summary>
        /// Only the expression list is copied into the builder, and only when the origin has one;
        /// otherwise the member stays unset.
        /// </summary>
        public Builder(SclSingleExprParExprs origin = null) : base(origin)
        {
            if (origin is not null)
            {
                if (origin.Exprs.HasValue)
                {
                    exprs.Value = origin.Exprs.Value;
                }
            }
        }
        public override int TypeId => SclConstants.SingleExprParExprs;
        #endregion

        #region Accessors
        private BaseBuilder.Member<SclExprs> exprs;
        public SclExprs Exprs
        {
            get => exprs.Value;
            set => exprs.SetValue(value, this);
        }
        public TBuilder GetExprsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclExprs
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => this.GetBuilder(factory, ref exprs);
        public SclExprs.Builder GetExprsBuilder() => this.GetExprsBuilder(SclExprs.Factory);
        public void SetExprsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclExprs => exprs.SetBuilder(builder, this);
        public MemberProxy<SclExprs> GetExprsSlot() => CreateMemberProxy(this, static builder => ref builder.exprs);
        #endregion

        #region Build
        /// <summary>
        /// A nested exprs builder takes precedence over a directly set value. With an origin, the
        /// result is a Copy carrying the builder's copy-tracking token. Without one, SclEmit
        /// creates the node together with the collected Comments, and an ArgumentNullException is
        /// rethrown as a missing-member exception.
        /// </summary>
        protected override SclSingleExprParExprs BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(exprs: exprs.Builder?.Build() ?? exprs.Value, base.CopyTrackerToken);
            }
            try
            {
                return SclEmit.Instance.SingleExprParExprs(exprs.Builder?.Build() ?? exprs.Value, Comments);
            }
            catch (System.ArgumentNullException error)
            {
                throw GetMissingMemberException(error);
            }
        }
        #endregion
    }
}
