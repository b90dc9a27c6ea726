/*
 * Represents a unary plus node in the SsisExpr syntax tree, whose child slots are the plus
 * operator and the operand expression. It also acts as a signed-literal operand: it reports no
 * negation and exposes Expr as the signed value. Value visiting reports it as a unary "+" over
 * Expr. Construction, copying, replacement, serialization and building follow the same
 * validate-then-store and emit-based patterns as the other node types here.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
namespace Snowflake.SnowConvert.SsisExpr.AST
{
/// <summary>
/// Defines the AST node for SsisExpr Positive expressions.</summary>
public class SsisExprPositive : SsisExprExpression, global::Snowflake.SnowConvert.Testbed.Contracts.ISignedLiteralOperand
{
    /// <summary>
    /// Slot 0; typed as an operator rather than a punctuator, and not editable through the Builder.
    /// </summary>
    public readonly SsisExprOperator Plus;
    public readonly SsisExprExpression Expr;
    public const string NodeName = "Positive";
    private static NodeFactory factory;
    /// <summary>
    /// Serializer key for this node type, distinct from the Not and QualifiedAccess keys shown
    /// here.
    /// </summary>
    private const long uniqueKey = 639276723397368976L;
    /// <summary>
    /// Always false, so signed-literal handling sees this node as keeping the operand's sign.
    /// </summary>
    public bool IsNegation => false;
    /// <summary>
    /// Returns the operand unchanged; the plus sign adds nothing to it.
    /// </summary>
    public global::Snowflake.SnowConvert.Testbed.Contracts.IPredicateOperand GetSignedOperand()
    {
        return Expr;
    }
    public override global::Snowflake.SnowConvert.Testbed.Contracts.ValueNode Accept(global::Snowflake.SnowConvert.Testbed.Contracts.IValueExpressionVisitor visitor)
    {
        // Passes the raw operand, leaving its evaluation to the visitor.
        return visitor.Unary("+", Expr);
    }
    ///<summary>Initializes a new instance of the <see cref="SsisExprPositive"/> class.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SsisExprPositive(SsisExprOperator plus, SsisExprExpression expr)
        : this(MemberValidation(plus, expr)? plus: null, expr, 0)
    {
    }
    /// <summary>
    /// Plus is checked before Expr, so if both are null the exception names "Plus". It returns true
    /// so the validation can run inside the constructor-chaining conditional before any field is
    /// stored.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SsisExprOperator plus, SsisExprExpression expr)
    {
        var memberFound = plus == null ? "Plus": expr == null ? "Expr": null;
        if (memberFound != null)
            throw new global::System.ArgumentNullException(memberFound, "SsisExprPositive must not contain null members.");
        return true;
    }
    /// <summary>Initializes a new instance of the <see cref="SsisExprPositive"/> class.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SsisExprPositive(SsisExprOperator plus, SsisExprExpression expr, int __filler)
        : base(0)
    {
        // Reached from the validating constructor and directly from the serializer; the int
        // parameter only selects this overload.
        Plus = plus;
        Expr = expr;
    }
    /// <summary>
    /// Validates both children, then stores them along with the source location.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SsisExprPositive(SsisExprOperator plus, SsisExprExpression expr, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(plus, expr)? plus: null, expr) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SsisExprPositive(ref LocationInfo locationInfo, SsisExprOperator plus, SsisExprExpression expr)
        : base(ref locationInfo, false)
    {
        Plus = plus;
        Expr = expr;
    }
    /// <summary>
    /// This constructor and the ones below build error nodes that leave Plus and Expr null.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SsisExprPositive(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SsisExprPositive(Sequence<PlainAtom> text): base(text) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SsisExprPositive(ref LocationInfo locationInfo): base(ref locationInfo, isError: true) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SsisExprPositive(PlainAtom node): base(node) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType =>SsisExprConstants.Positive;
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Must agree with SlotCount of 2: Plus at index 0, Expr at index 1; any other index
        // throws.
        if (index == 0)
            return slot.Fill(Plus);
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
    public static Factory<SsisExprPositive, Builder> Factory => factory ?? (factory = new NodeFactory());
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SsisExprPositive Copy(SsisExprExpression expr = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var emit = SsisExprEmit.Instance;
        // A null expr argument keeps the existing operand; Plus is always carried over to the
        // copy.
        var newNode = emit.CreatePositive(Plus, expr ?? Expr);
        TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
    {
        var emit = SsisExprEmit.Instance;
        // Both children are passed through the replacer, so either may be substituted in the
        // result.
        return emit.CreatePositive(ctx.Apply(Plus), ctx.Apply(Expr));
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SsisExprPositive, Builder>
    {
        protected override SsisExprPositive CreateErrorNode(ref LocationInfo location)
        {
            return new SsisExprPositive(ref location);
        }
        protected override SsisExprPositive CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SsisExprPositive(text);
        }
        public override Builder CreateBuilder(SsisExprPositive node)
        {
            return new Builder(node);
        }
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SsisExprPositive>
    {
        public override long Key => uniqueKey;
        /// <summary>
        /// Must mirror CreateObject: Plus is read back first and Expr second.
        /// </summary>
        protected override void WriteChildren(SsisExprPositive node, SerializerContext ctx)
        {
            ctx.Write(node.Plus);
            ctx.Write(node.Expr);
        }
        protected override SsisExprPositive CreateObject(SerializerContext ctx)
        {
            return new SsisExprPositive((SsisExprOperator)ctx.Read(), (SsisExprExpression)ctx.Read(), 0);
        }
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SsisExprPositive>
    {
        /// <summary>
        /// The only editable member; there is none for Plus.
        /// </summary>
        private BaseBuilder.Member<SsisExprExpression> expr;
        public Builder(SsisExprPositive origin = null) : base(origin)
        {
            if (origin != null)
                expr.Value = origin.Expr;
        }
        public override int TypeId => SsisExprConstants.Positive;
        public SsisExprExpression Expr
        {
            get => expr.Value;
            // Rejects null, so an unset operand is the only way Expr can be missing at build time.
            set => expr.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), "Expr value can't be null."), this);
        }
        public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SsisExprExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Lets callers edit the operand through a nested builder obtained from the given
            // factory.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SsisExprExpression, TNode, TBuilder>(factory, ref expr);
        }
        public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SsisExprExpression
        {
            expr.SetBuilder((IAstBuilder<SsisExprExpression>)builder, this);
        }
        public MemberProxy<SsisExprExpression> GetExprSlot()
        {
            // The returned proxy writes to this builder's expr field by reference.
            return BaseBuilder.CreateMemberProxy<Builder, SsisExprExpression>(this, builder => ref builder.expr);
        }
        /// <summary>
        /// A builder with an origin copies it, keeping the original Plus and tracking the copy.
        /// Otherwise a new node is emitted with the builder's comments, and a null operand surfaces
        /// as the missing-member exception instead of a bare ArgumentNullException.
        /// </summary>
        protected override SsisExprPositive BuildImpl()
        {
            if (Origin != null)
                return Origin.Copy(expr.GetValue(), CopyTrackerToken);
            try
            {
                return SsisExprEmit.Instance.Positive(expr.GetValue(), Comments);
            }
            catch (global::System.ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
    
}

}
