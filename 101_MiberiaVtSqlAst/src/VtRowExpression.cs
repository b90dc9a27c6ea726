/*
 * Models an immutable syntax-tree node made of a keyword token, a parenthesized expression and an
 * optional as-correlation-name, and connects it to the shared AST machinery. Public construction
 * goes through constructors that reject a null keyword or a null expression before any field is
 * stored. Error constructors build nodes with no members at all. GetSlot, the serializer and
 * Replace all visit the three children in the same order: keyword, expression, correlation clause.
 * A node is never mutated; Copy, Replace and the nested Builder each produce a new instance
 * through VtEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
namespace Miberia.Vt.Sql.Ast;

/// <summary>
/// The readonly fields are the node's children. They stay unset only on the error nodes built by
/// the constructors that take a location, text or atom alone.
/// </summary>
public class VtRowExpression : Miberia.AnsiSql.AST.SqlExpr, IVtAst, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable
{
    public readonly Miberia.AnsiSql.AST.SqlKeyword Row;
    public readonly Miberia.AnsiSql.AST.SqlParenthesizedExpr ParenthesizedExpr;
    /// <summary>
    /// Optional child. MemberValidation does not check it, so a node without a correlation name is
    /// valid.
    /// </summary>
    public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsCorrelationName> CorrelationClause;

    protected override Miberia.AnsiSql.AST.Precedence Precedence
    {
        get
        { return Miberia.AnsiSql.AST.Precedence.Primary; }
    }

    /// <summary>
    /// Validating entry point. MemberValidation is called inside the constructor initializer so the
    /// null check runs before chaining to the storing constructor. It always returns true, so row
    /// itself is what gets passed on.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal VtRowExpression(Miberia.AnsiSql.AST.SqlKeyword row, Miberia.AnsiSql.AST.SqlParenthesizedExpr parenthesizedExpr, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsCorrelationName> correlationClause)
        : this(MemberValidation(row, parenthesizedExpr) ? row : null, parenthesizedExpr, correlationClause, 0)
    { }

    /// <summary>
    /// Throws ArgumentNullException naming the first null member, checked in the order Row then
    /// ParenthesizedExpr, so if both are null the message names Row. It returns true only so it can
    /// be used as an expression inside constructor initializers.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword row, Miberia.AnsiSql.AST.SqlParenthesizedExpr parenthesizedExpr)
    {
        string parameterName =
            row == null ? "Row" :
            parenthesizedExpr == null ? "ParenthesizedExpr" :
            null;
        if (parameterName != null)
        {
            throw new System.ArgumentNullException(parameterName, "VtRowExpression must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Stores the members without checking them. __filler only makes this signature differ from the
    /// internal validating one, and the serializer's CreateObject calls this constructor directly.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected VtRowExpression(Miberia.AnsiSql.AST.SqlKeyword row, Miberia.AnsiSql.AST.SqlParenthesizedExpr parenthesizedExpr, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsCorrelationName> correlationClause, int __filler)
        : base(
            0)
    {
        // The value read here is discarded; only the reference to the static field matters. The
        // static constructor that fills it from VtLanguageServices.InitToken runs before any
        // instance constructor body.
        _ = InitToken;
        Row = row;
        ParenthesizedExpr = parenthesizedExpr;
        CorrelationClause = correlationClause;
    }

    /// <summary>
    /// Located variant of the validating constructor. It checks the members, then chains to the
    /// protected constructor that records locationInfo.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal VtRowExpression(Miberia.AnsiSql.AST.SqlKeyword row, Miberia.AnsiSql.AST.SqlParenthesizedExpr parenthesizedExpr, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsCorrelationName> correlationClause, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(row, parenthesizedExpr) ? row : null, parenthesizedExpr, correlationClause)
    { }

    /// <summary>
    /// Passes false for the error flag, whereas the location-only constructor below passes true, so
    /// this builds a well-formed node with a source location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected VtRowExpression(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword row, Miberia.AnsiSql.AST.SqlParenthesizedExpr parenthesizedExpr, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsCorrelationName> correlationClause)
        : base(
            ref locationInfo, false)
    {
        _ = InitToken;
        Row = row;
        ParenthesizedExpr = parenthesizedExpr;
        CorrelationClause = correlationClause;
    }

    /// <summary>
    /// Leaves all three children unset, and the caller decides through isError whether the empty
    /// node counts as an error.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected VtRowExpression(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Error node made from raw text atoms. NodeFactory.CreateErrorNode(text) uses it, and the
    /// children stay unset.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal VtRowExpression(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(
            text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Always an error node, since true is passed to base, and it has no children.
    /// NodeFactory.CreateErrorNode(location) uses it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal VtRowExpression(ref Zenletia.Common.AST.LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Builds the node from a single PlainAtom and, like the other partial constructors, sets no
    /// children.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected VtRowExpression(Zenletia.Common.AST.PlainAtom node)
        : base(
            node)
    {
        _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            // Same constant that the Builder reports as TypeId, so a node and its builder identify
            // the same node type.
            return Miberia.Vt.Sql.Ast.VtConstants.RowExpression;
        }
    }

    /// <summary>
    /// Exposes the children by position for generic traversal: 0 is Row, 1 is ParenthesizedExpr,
    /// and 2 is the correlation clause, filled through the Option itself. Any index outside 0 to 2
    /// throws, which matches a SlotCount of 3.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(Row);
            case 1:
                return slot.Fill(ParenthesizedExpr);
            case 2:
                return CorrelationClause.Fill(ref slot);
            default:
                throw new System.ArgumentException("Index out of bounds");
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 3; }
    }

    #region Node Factory

    /// <summary>
    /// Created on the first access to Factory and reused after that.
    /// </summary>
    private static VtRowExpression.NodeFactory factory;

    /// <summary>
    /// Gets the node factory, which can be used to build and modify instances of VtRowExpression.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<Miberia.Vt.Sql.Ast.VtRowExpression, Miberia.Vt.Sql.Ast.VtRowExpression.Builder> Factory
    {
        get { return factory ?? (factory = new VtRowExpression.NodeFactory()); }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<Miberia.Vt.Sql.Ast.VtRowExpression, Miberia.Vt.Sql.Ast.VtRowExpression.Builder>
    {
        /// <summary>
        /// Error nodes produced by the factory carry no children.
        /// </summary>
        protected override Miberia.Vt.Sql.Ast.VtRowExpression CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new Miberia.Vt.Sql.Ast.VtRowExpression(ref location);
        }

        protected override Miberia.Vt.Sql.Ast.VtRowExpression CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new Miberia.Vt.Sql.Ast.VtRowExpression(text);
        }

        public override Miberia.Vt.Sql.Ast.VtRowExpression.Builder CreateBuilder(Miberia.Vt.Sql.Ast.VtRowExpression node)
        {
            return new Miberia.Vt.Sql.Ast.VtRowExpression.Builder(node);
        }
    }

    #endregion
    #region Node Serializer

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.Vt.Sql.Ast.VtRowExpression>
    {
        public override long Key
        {
            get
            {
                // Same value as the uniqueKey constant at the end of the class.
                return 639276723730677698;
            }
        }

        /// <summary>
        /// Writes the children in slot order. CreateObject reads them back in that same order, so
        /// the two methods have to change together.
        /// </summary>
        protected override void WriteChildren(Miberia.Vt.Sql.Ast.VtRowExpression node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Row);
            ctx.Write(node.ParenthesizedExpr);
            node.CorrelationClause.Serialize(ctx);
        }

        protected override Miberia.Vt.Sql.Ast.VtRowExpression CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Goes through the __filler constructor, so the members read here are stored without
            // MemberValidation.
            return new Miberia.Vt.Sql.Ast.VtRowExpression((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlParenthesizedExpr)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsCorrelationName>.Read(ctx), 0);
        }
    }

    #endregion
    #region Basic Members

    /// <summary>
    /// Row is always kept. A null parenthesizedExpr keeps the current expression. correlationClause
    /// is a nullable Option, so leaving it at default keeps the current clause, while passing any
    /// Option replaces it. For example, Copy(correlationClause: an empty Option) keeps Row and
    /// ParenthesizedExpr but drops the correlation name.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public VtRowExpression Copy(Miberia.AnsiSql.AST.SqlParenthesizedExpr parenthesizedExpr = null, System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlAsCorrelationName>> correlationClause = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = Miberia.Vt.Sql.Ast.VtEmit.Instance.CreateRowExpression(Row, parenthesizedExpr ?? ParenthesizedExpr, correlationClause.HasValue ? correlationClause.Value : CorrelationClause);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Unlike Copy, every child passes through the replacer context, including Row, so a
        // rewrite can reach the keyword token too.
        return Miberia.Vt.Sql.Ast.VtEmit.Instance.CreateRowExpression(ctx.Apply(Row), ctx.Apply(ParenthesizedExpr), ctx.Apply(CorrelationClause));
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get { return VtLanguageServices.Instance; }
    }

    /// <summary>
    /// Mutable counterpart used to edit or assemble nodes. It has no Row member; Row comes from
    /// Origin when copying, and otherwise VtEmit.Instance.RowExpression is called without one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<VtRowExpression>
    {
        /// <summary>
        /// Seeds the members from origin. The correlation clause is copied only when the origin has
        /// one, and otherwise the member is left empty.
        /// </summary>
        public Builder(VtRowExpression origin = null) : base(origin)
        {
            if (origin != null)
            {
                parenthesizedExpr.Value = origin.ParenthesizedExpr;
                if (origin.CorrelationClause.HasValue)
                {
                    correlationClause.Value = origin.CorrelationClause.Value;
                }
            }
        }

        public override int TypeId
        {
            get { return Miberia.Vt.Sql.Ast.VtConstants.RowExpression; }
        }

        Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlParenthesizedExpr> parenthesizedExpr;

        public Miberia.AnsiSql.AST.SqlParenthesizedExpr ParenthesizedExpr
        {
            get
            {
                return parenthesizedExpr.Value;
            }

            set
            {
                // Null is rejected here because the node requires this child.
                parenthesizedExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "ParenthesizedExpr value can't be null."), this);
            }
        }

        public TBuilder GetParenthesizedExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Miberia.AnsiSql.AST.SqlParenthesizedExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.parenthesizedExpr);
        }

        public Miberia.AnsiSql.AST.SqlParenthesizedExpr.Builder GetParenthesizedExprBuilder()
        {
            return GetParenthesizedExprBuilder(Miberia.AnsiSql.AST.SqlParenthesizedExpr.Factory);
        }

        public void SetParenthesizedExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : Miberia.AnsiSql.AST.SqlParenthesizedExpr
        {
            parenthesizedExpr.SetBuilder(builder, this);
        }

        public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlParenthesizedExpr> GetParenthesizedExprSlot()
        {
            // The static lambda returns the field by reference, so the proxy works on this
            // builder's own member rather than on a copy.
            return CreateMemberProxy<VtRowExpression.Builder, Miberia.AnsiSql.AST.SqlParenthesizedExpr>(this, static q => ref q.parenthesizedExpr);
        }

        Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlAsCorrelationName> correlationClause;

        public Miberia.AnsiSql.AST.SqlAsCorrelationName CorrelationClause
        {
            get
            {
                return correlationClause.Value;
            }

            set
            {
                // There is no null check here because the clause is optional.
                correlationClause.SetValue(value, this);
            }
        }

        public TBuilder GetCorrelationClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Miberia.AnsiSql.AST.SqlAsCorrelationName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.correlationClause);
        }

        public void SetCorrelationClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode : Miberia.AnsiSql.AST.SqlAsCorrelationName
        {
            correlationClause.SetBuilder(builder, this);
        }

        public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlAsCorrelationName> GetCorrelationClauseSlot()
        {
            return CreateMemberProxy<VtRowExpression.Builder, Miberia.AnsiSql.AST.SqlAsCorrelationName>(this, static q => ref q.correlationClause);
        }

        /// <summary>
        /// For each member, the output of an attached child builder wins over the stored value.
        /// </summary>
        protected override Miberia.Vt.Sql.Ast.VtRowExpression BuildImpl()
        {
            if (Origin != null)
            {
                // The clause is always wrapped by Option.New, so Copy always receives a value and
                // replaces the origin's clause rather than keeping it.
                return Origin.Copy((parenthesizedExpr.Builder as Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlParenthesizedExpr>)?.Build() ?? parenthesizedExpr.Value, correlationClause: Zenletia.Common.AST.Option.New((correlationClause.Builder as Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlAsCorrelationName>)?.Build() ?? correlationClause.Value), trackerTokenSource: CopyTrackerToken);
            }

            try
            {
                // Builds a fresh node from the members plus the builder's Comments.
                return Miberia.Vt.Sql.Ast.VtEmit.Instance.RowExpression((parenthesizedExpr.Builder as Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlParenthesizedExpr>)?.Build() ?? parenthesizedExpr.Value, (correlationClause.Builder as Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlAsCorrelationName>)?.Build() ?? correlationClause.Value, Comments);
            }
            catch (System.ArgumentNullException ex)
            {
                // An ArgumentNullException caused by a missing member is turned into the builder's
                // missing-member exception.
                throw GetMissingMemberException(ex);
            }
        }
    }

    #endregion
    #region Const Members

    public const string NodeName = "RowExpression";
    private static readonly Zenletia.Common.Nil InitToken;
    private const long uniqueKey = 639276723730677698;

    #endregion

    static VtRowExpression()
    {
        // Runs once, before the type is first used, and copies the shared token that every
        // constructor references.
        InitToken = VtLanguageServices.InitToken;
    }
}
