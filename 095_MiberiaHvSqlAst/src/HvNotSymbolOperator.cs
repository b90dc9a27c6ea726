/*
 * Represents a "!" unary expression node in a syntax tree: an operator token and an operand
 * expression, both kept in readonly fields of the abstract base HvUnaryExpr. The internal
 * constructors run MemberValidation before chaining to the protected ones, so a null child raises
 * ArgumentNullException naming that member, while the error and text constructors skip the check.
 * GetSlot and SlotCount expose the two children in a fixed order, operator then operand, and the
 * Serializer writes and reads them in that same order. Copy and Replace produce new nodes through
 * HvEmit rather than editing this one, and the nested Builder changes only the operand before
 * copying its origin or building a fresh node.
 */
using System;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using AbsSqlExpr = Miberia.AnsiSql.AST.SqlExpr;

namespace Miberia.Hv.Sql.Ast;

[Category("Operator")]
[GrammarElement("!")]
public class HvNotSymbolOperator : HvUnaryExpr
{
    public const string NodeName = "NotSymbolOperator";
    private static NodeFactory factory;
    private const long uniqueKey = 639276723729512195L;

    /// <summary>
    /// Alias for the base Operator field, so this node's operator token is reachable under the "!"
    /// name.
    /// </summary>
    public HvOperator NotSymbol => Operator;

    /// <summary>
    /// MemberValidation either throws or returns true, so the ternary always passes the operator
    /// through unchanged; it exists only to run the null check before the base constructor is
    /// called.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal HvNotSymbolOperator(HvOperator @operator, AbsSqlExpr expr)
        : this(MemberValidation(@operator, expr) ? @operator : null, expr, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(HvOperator @operator, AbsSqlExpr expr)
    {
        // Reports the first null member in declaration order, so with both arguments null the
        // exception names "Operator".
        string missing = @operator is null ? "Operator" : expr is null ? "Expr" : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "HvNotSymbolOperator must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The unused int only separates this overload from the validating one; it skips
    /// MemberValidation and is the path Serializer.CreateObject takes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected HvNotSymbolOperator(HvOperator @operator, AbsSqlExpr expr, int __filler) : base(@operator, expr, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    internal HvNotSymbolOperator(HvOperator @operator, AbsSqlExpr expr, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(@operator, expr) ? @operator : null, expr)
    {
    }

    [ExcludeFromCodeCoverage]
    protected HvNotSymbolOperator(ref LocationInfo locationInfo, HvOperator @operator, AbsSqlExpr expr)
        : base(ref locationInfo, @operator, expr)
    {
    }

    /// <summary>
    /// Error constructors leave Operator and Expr null, so code reading those fields on an error
    /// node must expect null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected HvNotSymbolOperator(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Builds an error node from raw text; NodeFactory.CreateErrorNode(Sequence) calls it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal HvNotSymbolOperator(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal HvNotSymbolOperator(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected HvNotSymbolOperator(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => HvConstants.NotSymbolOperator;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is the operator and slot 1 the operand; any other index throws, which keeps
        // GetSlot in step with SlotCount of 2.
        if (index == 0)
        {
            return slot.Fill(Operator);
        }
        if (index == 1)
        {
            return slot.Fill(Expr);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    /// <summary>
    /// Created on first access and then cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<HvNotSymbolOperator, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Lets the base-typed HvUnaryExpr.Copy return this derived node by forwarding to the typed
    /// Copy below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override HvUnaryExpr CopyUnaryExpr(AbsSqlExpr expr, ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy(expr, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public new HvNotSymbolOperator Copy(AbsSqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The operator token is always reused; a null expr keeps the current operand, so Copy()
        // with no arguments gives an equal node.
        HvNotSymbolOperator copy = HvEmit.Instance.CreateNotSymbolOperator(Operator, expr ?? Expr);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child is passed through ctx.Apply and the node is rebuilt from the results rather
        // than changed in place.
        return HvEmit.Instance.CreateNotSymbolOperator(ctx.Apply<HvOperator>(Operator), ctx.Apply<AbsSqlExpr>(Expr));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<HvNotSymbolOperator, Builder>
    {
        protected override HvNotSymbolOperator CreateErrorNode(ref LocationInfo location)
        {
            return new HvNotSymbolOperator(ref location);
        }

        protected override HvNotSymbolOperator CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new HvNotSymbolOperator(text);
        }

        public override Builder CreateBuilder(HvNotSymbolOperator node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<HvNotSymbolOperator>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(HvNotSymbolOperator node, SerializerContext ctx)
        {
            // Write order must match the Read order in CreateObject, operator first.
            ctx.Write<HvOperator>(node.Operator);
            ctx.Write<AbsSqlExpr>(node.Expr);
        }

        protected override HvNotSymbolOperator CreateObject(SerializerContext ctx)
        {
            // Uses the non-validating constructor, so null children read from the stream are not
            // rejected here.
            return new HvNotSymbolOperator((HvOperator)ctx.Read(), (AbsSqlExpr)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<HvNotSymbolOperator>
    {
        /// <summary>
        /// Only the operand is editable; the operator token comes from the origin node or from
        /// HvEmit when building fresh.
        /// </summary>
        private BaseBuilder.Member<AbsSqlExpr> expr;

        public Builder(HvNotSymbolOperator origin = null) : base(origin)
        {
            if (origin is not null)
            {
                expr.Value = origin.Expr;
            }
        }

        public override int TypeId => HvConstants.NotSymbolOperator;

        public AbsSqlExpr Expr
        {
            get => expr.Value;
            set => expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
        }

        public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : AbsSqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<AbsSqlExpr, TNode, TBuilder>(factory, ref expr);
        }

        public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AbsSqlExpr
        {
            expr.SetBuilder((IAstBuilder<AbsSqlExpr>)builder, this);
        }

        public MemberProxy<AbsSqlExpr> GetExprSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, AbsSqlExpr>(this, builder => ref builder.expr);
        }

        protected override HvNotSymbolOperator BuildImpl()
        {
            // With an origin, the result keeps the origin's operator and takes the builder's
            // operand, via Copy with the copy-tracker token.
            if (Origin is not null)
            {
                return Origin.Copy(expr.GetValue(), CopyTrackerToken);
            }
            try
            {
                // Without an origin the node is created from the operand and Comments; an
                // ArgumentNullException from a missing operand is turned into the builder's
                // missing-member exception.
                return HvEmit.Instance.NotSymbolOperator(expr.GetValue(), Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}

public abstract class HvUnaryExpr : AbsSqlExpr
{
    /// <summary>
    /// Set only by the two non-error constructors; every other constructor leaves both null.
    /// </summary>
    public readonly HvOperator Operator;
    public readonly AbsSqlExpr Expr;
    private static readonly Nil InitToken;
    public const string NodeName = "UnaryExpr";

    [ExcludeFromCodeCoverage]
    protected abstract HvUnaryExpr CopyUnaryExpr(AbsSqlExpr expr, ICopyTrackerTokenSource trackerTokenSource);

    protected override Precedence Precedence => Precedence.Unary;

    [ExcludeFromCodeCoverage]
    public HvUnaryExpr Copy(AbsSqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        return CopyUnaryExpr(expr, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    protected HvUnaryExpr(HvOperator @operator, AbsSqlExpr expr, int __filler) : base(0)
    {
        _ = InitToken;
        Operator = @operator;
        Expr = expr;
    }

    [ExcludeFromCodeCoverage]
    protected HvUnaryExpr(ref LocationInfo locationInfo, HvOperator @operator, AbsSqlExpr expr) : base(ref locationInfo, false)
    {
        _ = InitToken;
        Operator = @operator;
        Expr = expr;
    }

    [ExcludeFromCodeCoverage]
    protected HvUnaryExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected HvUnaryExpr(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected HvUnaryExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected HvUnaryExpr(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => HvLanguageServices.Instance;

    static HvUnaryExpr()
    {
        // Copies HvLanguageServices.InitToken, so the first use of any unary node also reads that
        // class's static field and triggers its type initialization.
        InitToken = HvLanguageServices.InitToken;
    }
}
