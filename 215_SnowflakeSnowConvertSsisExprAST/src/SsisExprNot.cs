/*
 * Represents a logical-not node in the SsisExpr syntax tree, whose two child slots are the
 * exclamation punctuator and the operand expression. The public construction path rejects null
 * children, while the serializer and the error paths use constructors that skip that check. Value
 * visiting reports the node as a unary "!" over Expr. Predicate decomposition recognises it only
 * when the operand is a call with a null-tested operand. Copies, replacements and builders rebuild
 * the node through SsisExprEmit rather than calling its constructors directly.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
namespace Snowflake.SnowConvert.SsisExpr.AST
{
/// <summary>
/// Defines the AST node for SsisExpr Not expressions.</summary>
public class SsisExprNot : SsisExprExpression
{
    /// <summary>
    /// Occupies slot 0 and is serialized first; the Builder has no member for it, so built copies
    /// always keep the origin's punctuator.
    /// </summary>
    [global::Zenletia.Common.AST.Compound.FirstAttribute]
    public readonly SsisExprPunctuator Exclamation;
    public readonly SsisExprExpression Expr;
    public const string NodeName = "Not";
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to identify this node type in serialized data; the other node
    /// types shown here use different keys.
    /// </summary>
    private const long uniqueKey = 639276723397367086L;
    /// <summary>
    /// Expr is first unwrapped with GetInnerOperand, and the result must be a call that yields a
    /// null-tested operand. In that case the node becomes a null test on that operand, with true
    /// passed as the flag. Any other operand, including the null Expr of an error node, is dropped
    /// with the "unsupported_expression" reason.
    /// </summary>
    protected internal override global::Snowflake.SnowConvert.Testbed.Contracts.PredicateNode DecomposePredicateNode(global::Snowflake.SnowConvert.Testbed.Contracts.PredicateDecompositionContext context)
    {
        var call = Expr?.GetInnerOperand() as SsisExprCall;
        var testedOperand = call?.GetNullTestedOperand();
        if (testedOperand == null)
            return context.Drop(this, "unsupported_expression");
        return context.NullTest(this, testedOperand, true);
    }
    public override global::Snowflake.SnowConvert.Testbed.Contracts.ValueNode Accept(global::Snowflake.SnowConvert.Testbed.Contracts.IValueExpressionVisitor visitor)
    {
        // Hands the visitor the unvisited operand, so the visitor decides how Expr itself is
        // evaluated.
        return visitor.Unary("!", Expr);
    }
    ///<summary>Initializes a new instance of the <see cref="SsisExprNot"/> class.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SsisExprNot(SsisExprPunctuator exclamation, SsisExprExpression expr)
        : this(MemberValidation(exclamation, expr)? exclamation: null, expr, 0)
    {
    }
    /// <summary>
    /// Checks Exclamation before Expr, so if both are null the exception names "Exclamation". It
    /// returns true instead of void so the constructors can call it inside a conditional
    /// expression, which makes validation run before the chained constructor stores the fields.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SsisExprPunctuator exclamation, SsisExprExpression expr)
    {
        var memberFound = exclamation == null ? "Exclamation": expr == null ? "Expr": null;
        if (memberFound != null)
            throw new global::System.ArgumentNullException(memberFound, "SsisExprNot must not contain null members.");
        return true;
    }
    /// <summary>Initializes a new instance of the <see cref="SsisExprNot"/> class.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SsisExprNot(SsisExprPunctuator exclamation, SsisExprExpression expr, int __filler)
        : base(0)
    {
        // The unused int parameter only separates this unvalidated overload from the validating
        // one. The serializer calls it directly, so deserialized nodes are not null-checked.
        Exclamation = exclamation;
        Expr = expr;
    }
    /// <summary>
    /// Same validation as the two-argument constructor, but also records the source location passed
    /// by reference.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SsisExprNot(SsisExprPunctuator exclamation, SsisExprExpression expr, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(exclamation, expr)? exclamation: null, expr) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SsisExprNot(ref LocationInfo locationInfo, SsisExprPunctuator exclamation, SsisExprExpression expr)
        : base(ref locationInfo, false)
    {
        Exclamation = exclamation;
        Expr = expr;
    }
    /// <summary>
    /// Exclamation and Expr stay null in the error constructors below, which is why
    /// DecomposePredicateNode reads Expr through null-conditional access.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SsisExprNot(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SsisExprNot(Sequence<PlainAtom> text): base(text) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SsisExprNot(ref LocationInfo locationInfo): base(ref locationInfo, isError: true) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SsisExprNot(PlainAtom node): base(node) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType =>SsisExprConstants.Not;
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot indexes must stay consistent with SlotCount of 2: index 0 is Exclamation, 1 is
        // Expr, and any other index throws.
        if (index == 0)
            return slot.Fill(Exclamation);
        else if (index == 1)
            return slot.Fill(Expr);
        else
            throw new global::System.ArgumentException("Index out of bounds");
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;
    /// <summary>
    /// Created on first access and reused afterwards.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SsisExprNot, Builder> Factory => factory ?? (factory = new NodeFactory());
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SsisExprNot Copy(SsisExprExpression expr = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Passing null for expr keeps the current operand, so Copy() with no arguments duplicates
        // the node. Exclamation is always reused, and TrackCopy links the new node to this one
        // through the optional token source.
        var emit = SsisExprEmit.Instance;
        var newNode = emit.CreateNot(Exclamation, expr ?? Expr);
        TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
    {
        var emit = SsisExprEmit.Instance;
        // Unlike Copy, both children pass through the replacer context, so the punctuator can be
        // substituted too.
        return emit.CreateNot(ctx.Apply(Exclamation), ctx.Apply(Expr));
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SsisExprNot, Builder>
    {
        /// <summary>
        /// Both error factories produce nodes whose children are null.
        /// </summary>
        protected override SsisExprNot CreateErrorNode(ref LocationInfo location)
        {
            return new SsisExprNot(ref location);
        }
        protected override SsisExprNot CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SsisExprNot(text);
        }
        public override Builder CreateBuilder(SsisExprNot node)
        {
            return new Builder(node);
        }
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SsisExprNot>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(SsisExprNot node, SerializerContext ctx)
        {
            // The write order must match the read order in CreateObject, Exclamation then Expr;
            // swapping either side would cast the wrong child.
            ctx.Write(node.Exclamation);
            ctx.Write(node.Expr);
        }
        protected override SsisExprNot CreateObject(SerializerContext ctx)
        {
            return new SsisExprNot((SsisExprPunctuator)ctx.Read(), (SsisExprExpression)ctx.Read(), 0);
        }
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SsisExprNot>
    {
        private BaseBuilder.Member<SsisExprExpression> expr;
        public Builder(SsisExprNot origin = null) : base(origin)
        {
            if (origin != null)
                expr.Value = origin.Expr;
        }
        public override int TypeId => SsisExprConstants.Not;
        public SsisExprExpression Expr
        {
            get => expr.Value;
            // Null is rejected here, so an operand can only be missing if it was never set.
            set => expr.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), "Expr value can't be null."), this);
        }
        public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SsisExprExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Returns a nested builder for the operand, created from the factory and bound to the
            // expr member.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SsisExprExpression, TNode, TBuilder>(factory, ref expr);
        }
        public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SsisExprExpression
        {
            expr.SetBuilder((IAstBuilder<SsisExprExpression>)builder, this);
        }
        public MemberProxy<SsisExprExpression> GetExprSlot()
        {
            // The proxy reaches the expr field by reference, so edits made through it land in this
            // builder.
            return BaseBuilder.CreateMemberProxy<Builder, SsisExprExpression>(this, builder => ref builder.expr);
        }
        /// <summary>
        /// With an origin, the node is copied, keeping the origin's punctuator and linking the copy
        /// through the tracker token. Otherwise a new node is emitted with the builder's comments.
        /// An ArgumentNullException, for example from an operand that was never set, is turned into
        /// the builder's missing-member exception.
        /// </summary>
        protected override SsisExprNot BuildImpl()
        {
            if (Origin != null)
                return Origin.Copy(expr.GetValue(), CopyTrackerToken);
            try
            {
                return SsisExprEmit.Instance.Not(expr.GetValue(), Comments);
            }
            catch (global::System.ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
    
}

}
