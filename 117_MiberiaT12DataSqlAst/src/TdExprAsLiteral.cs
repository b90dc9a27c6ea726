/*
 * Pairs an expression with a TdAsLiteral alias, meaning an expression followed by an optional AS
 * and a literal name. The expression lives in the SqlExprAliasBase base and the alias in this
 * class, and GetAliasName reads the alias text back out of the literal. Nodes come from validated
 * constructors, from Copy, Replace and CopyExprAliasBase through TdEmit, or from the nested
 * Builder. GetSlot, the Serializer and the Builder all keep the same order: expression first, then
 * alias.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public class TdExprAsLiteral : SqlExprAliasBase, IT12DataAst
{
    public const string NodeName = "ExprAsLiteral";

    private const long uniqueKey = 639276723623584058L;

    protected override Precedence Precedence => Precedence.Assignment;
    /// <summary>
    /// Picks the alias text by the literal's runtime type. A TdLiteralNExpr gives its Literal's
    /// text; otherwise a SqlLiteralExpr gives its Literal's text; any other expression yields an
    /// empty string rather than null. The TdLiteralNExpr test comes first, so it wins for a value
    /// that matches both.
    /// </summary>
    public override string GetAliasName()
        => this.Alias.LiteralValue is TdLiteralNExpr lne? lne.Literal.Text:
            this.Alias.LiteralValue is SqlLiteralExpr le? le.Literal.Text:
            string.Empty;

    /// <summary>
    /// Set by every non-error constructor; the error-node constructors leave it null.
    /// </summary>
    public readonly TdAsLiteral Alias;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdExprAsLiteral(SqlExpr expr, TdAsLiteral alias) : this(MemberValidation(expr, alias)? expr: null, alias, 0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlExpr expr, TdAsLiteral alias)
    {
        string? argName =
            expr == null? "Expr": alias == null? "Alias":
            null;
        if (argName != null)
            throw new System.ArgumentNullException(argName, "TdExprAsLiteral must not contain null members.");
        return true;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdExprAsLiteral(SqlExpr expr, TdAsLiteral alias, int __filler) : base(expr, 0)
    {
        var _ = InitToken;
        this.Alias = alias;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdExprAsLiteral(SqlExpr expr, TdAsLiteral alias, ref LocationInfo locationInfo) :
        this(ref locationInfo, MemberValidation(expr, alias)? expr: null, alias)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdExprAsLiteral(ref LocationInfo locationInfo, SqlExpr expr, TdAsLiteral alias) : base(ref locationInfo, expr)
    {
        var _ = InitToken;
        this.Alias = alias;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdExprAsLiteral(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        var _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdExprAsLiteral(Sequence<PlainAtom> text) : base(text)
    {
        var _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdExprAsLiteral(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        var _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdExprAsLiteral(PlainAtom node) : base(node)
    {
        var _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.ExprAsLiteral;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is the base's Expr and slot 1 the alias. SlotCount must stay 2 to match, and any
        // other index throws.
        return
            index == 0? slot.Fill(this.Expr):
            index == 1? slot.Fill(this.Alias):
            throw new System.ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    private static NodeFactory? factory = null;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdExprAsLiteral, TdExprAsLiteral.Builder> Factory => factory ??= new NodeFactory();

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override SqlExprAliasBase CopyExprAliasBase(SqlExpr expr, Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource)
        => Copy(expr, null, trackerTokenSource);

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdExprAsLiteral Copy(
        SqlExpr? expr = default,
        TdAsLiteral? alias = default,
        Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = default)
    {
        // Each null argument falls back to this node's member. Copy() with no arguments therefore
        // builds a node with the same children, and no member can be cleared this way.
        TdExprAsLiteral result = TdEmit.Instance.CreateExprAsLiteral(expr ?? this.Expr, alias ?? this.Alias);

        this.TrackCopy(result, trackerTokenSource);

        return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Applies the replacer to both children and creates a new node from the results.
        return TdEmit.Instance.CreateExprAsLiteral(ctx.Apply(this.Expr), ctx.Apply(this.Alias));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    private static readonly Nil InitToken = TdLanguageServices.InitToken;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdExprAsLiteral, TdExprAsLiteral.Builder>
    {
        protected override TdExprAsLiteral CreateErrorNode(ref LocationInfo location)
        {
            return new TdExprAsLiteral(ref location);
        }

        protected override TdExprAsLiteral CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdExprAsLiteral(text);
        }

        public override Builder CreateBuilder(TdExprAsLiteral node)
        {
            return new Builder(node);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdExprAsLiteral>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(TdExprAsLiteral node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Must match the read order in CreateObject: expression first, then alias.
            ctx.Write(node.Expr);
            ctx.Write(node.Alias);
        }

        protected override TdExprAsLiteral CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Reads through the unvalidated constructor. The casts throw InvalidCastException if a
            // stored object is of another non-null type.
            return new TdExprAsLiteral((SqlExpr)ctx.Read(), (TdAsLiteral)ctx.Read(), 0);
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdExprAsLiteral>
    {
        public Builder(TdExprAsLiteral? origin = null) : base(origin)
        {
            if (origin != null)
            {
                // Preloads both members from the origin, so the Copy in BuildImpl gets the
                // origin's values for members the caller did not change.
                this.expr.Value = origin.Expr;
                this.alias.Value = origin.Alias;
            }
        }

        public override int TypeId => TdConstants.ExprAsLiteral;

        public SqlExpr Expr
        {
            get { return this.expr.Value; }
            set { this.expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
        }
        /// <summary>
        /// Passes the expr member by reference so GetBuilder can update it in place.
        /// </summary>
        public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref this.expr);

        public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
            => this.expr.SetBuilder(builder, this);

        /// <summary>
        /// The static ref-returning accessor reaches the field through the builder argument without
        /// capturing this instance.
        /// </summary>
        public MemberProxy<SqlExpr> GetExprSlot()
            => CreateMemberProxy(this, static builder => ref builder.expr);
        private Member<SqlExpr> expr;

        public TdAsLiteral Alias
        {
            get { return this.alias.Value; }
            set { this.alias.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Alias value can't be null."), this); }
        }
        public TBuilder GetAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdAsLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref this.alias);

        public void SetAliasBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdAsLiteral
            => this.alias.SetBuilder(builder, this);

        public MemberProxy<TdAsLiteral> GetAliasSlot()
            => CreateMemberProxy(this, static builder => ref builder.alias);
        private Member<TdAsLiteral> alias;

        protected override TdExprAsLiteral BuildImpl()
        {
            if (this.Origin != null)
                return this.Origin.Copy(this.expr.GetValue(), this.alias.GetValue(), this.CopyTrackerToken);

            try
            {
                // Without an origin, an ArgumentNullException thrown during creation is turned
                // into the builder's missing-member exception.
                return TdEmit.Instance.ExprAsLiteral(this.expr.GetValue(), this.alias.GetValue());
            }
            catch (System.ArgumentNullException e)
            {
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
