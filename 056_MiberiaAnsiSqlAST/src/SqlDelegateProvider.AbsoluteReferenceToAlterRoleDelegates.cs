/*
 * Routes the traversal hooks for SQL syntax tree nodes to the enclosing SqlDelegateProvider. Each
 * nested class binds one node type to an AstDelegate, for example references, row value
 * predicands, the EXCEPT, INTERSECT, MINUS and UNION set operations, LIMIT, ORDER BY, QUALIFY,
 * WHERE, SELECT parts, set quantifiers, subqueries and ALTER ROLE. Each override passes its node
 * and context unchanged to the provider method that has the same hook prefix and the node's rule
 * name. No nested class declares a field other than the owner reference, so any state a pass
 * builds up lives in the TContext value. The VisitorRequest given at construction goes only to the
 * AstDelegate base.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST;

/// <summary>
/// Provide methods (Delegates) to visit or call each one of the gramatical rules of the language.
/// </summary>
[DelegateProviderBase.DelegateProviderRoot(0, 992)]
public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
#region Nested Delegates
private partial class AbsoluteReferenceDelegate : AstDelegate<SqlAbsoluteReference, TContext>
{
    /// <summary>
    /// Passes the node and context straight to the provider's VisitAbsoluteReference and adds no
    /// logic of its own, so the provider method alone decides what a visit of an absolute reference
    /// does.
    /// </summary>
    protected override void Visit(SqlAbsoluteReference node, TContext ctx)
    {
        owner.VisitAbsoluteReference(node, ctx);
    }

    /// <summary>
    /// Each hook maps one-to-one onto a provider method named with the hook as prefix and the rule
    /// name as suffix. None of these overrides calls another, so the AstDelegate base alone decides
    /// when and in what order the hooks run.
    /// </summary>
    protected override void BeforeChildren(SqlAbsoluteReference node, TContext ctx)
    {
        owner.BeforeChildrenAbsoluteReference(node, ctx);
    }

    /// <summary>
    /// The context instance reaches the provider untouched, so anything written to it in one hook
    /// is visible in every later hook of the same traversal.
    /// </summary>
    protected override void AfterChildren(SqlAbsoluteReference node, TContext ctx)
    {
        owner.AfterChildrenAbsoluteReference(node, ctx);
    }

    /// <summary>
    /// The node is not checked or cast before forwarding, because the generic base already types it
    /// as SqlAbsoluteReference.
    /// </summary>
    protected override void EnterNode(SqlAbsoluteReference node, TContext ctx)
    {
        owner.EnterNodeAbsoluteReference(node, ctx);
    }

    /// <summary>
    /// Like the other four hooks, this override returns nothing, so its only effect is whatever the
    /// provider's ExitNodeAbsoluteReference does to the node or the context.
    /// </summary>
    protected override void ExitNode(SqlAbsoluteReference node, TContext ctx)
    {
        owner.ExitNodeAbsoluteReference(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlRelativeReference nodes. It keeps the provider and sends each of its five hooks
/// to the matching provider method in the RelativeReference family.
/// </summary>
private class RelativeReferenceDelegate : AstDelegate<SqlRelativeReference, TContext>
{
    /// <summary>
    /// Readonly and set only in the constructor, so a delegate stays bound to the provider that
    /// created it for its whole life. Every hook dereferences it without a check, so a null owner
    /// would throw NullReferenceException on the first hook call.
    /// </summary>
    private readonly SqlDelegateProvider<TContext> owner;

    /// <summary>
    /// The request is handed only to the AstDelegate base, and this class never reads it, so
    /// whatever the request controls is handled by the base class.
    /// </summary>
    public RelativeReferenceDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    /// <summary>
    /// The provider's visit method receives the very node instance the traversal holds, so any
    /// change it makes to the node shows up in later hooks for that node.
    /// </summary>
    protected override void Visit(SqlRelativeReference node, TContext ctx)
    {
        owner.VisitRelativeReference(node, ctx);
    }

    protected override void BeforeChildren(SqlRelativeReference node, TContext ctx)
    {
        owner.BeforeChildrenRelativeReference(node, ctx);
    }

    protected override void AfterChildren(SqlRelativeReference node, TContext ctx)
    {
        owner.AfterChildrenRelativeReference(node, ctx);
    }

    protected override void EnterNode(SqlRelativeReference node, TContext ctx)
    {
        owner.EnterNodeRelativeReference(node, ctx);
    }

    protected override void ExitNode(SqlRelativeReference node, TContext ctx)
    {
        owner.ExitNodeRelativeReference(node, ctx);
    }
}

/// <summary>
/// Adapter for row value constructor predicands that take the boolean predicand form. Every hook
/// goes to the provider's RowValueConstructorPredicandBooleanPredicand methods with its arguments
/// unchanged.
/// </summary>
private class RowValueConstructorPredicandBooleanPredicandDelegate : AstDelegate<SqlRowValueConstructorPredicandBooleanPredicand, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    /// <summary>
    /// This constructor follows the same pattern as every sibling delegate: the provider is stored
    /// and the request goes to the base, so a delegate can only be built once its provider exists.
    /// </summary>
    public RowValueConstructorPredicandBooleanPredicandDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlRowValueConstructorPredicandBooleanPredicand node, TContext ctx)
    {
        owner.VisitRowValueConstructorPredicandBooleanPredicand(node, ctx);
    }

    protected override void BeforeChildren(SqlRowValueConstructorPredicandBooleanPredicand node, TContext ctx)
    {
        owner.BeforeChildrenRowValueConstructorPredicandBooleanPredicand(node, ctx);
    }

    protected override void AfterChildren(SqlRowValueConstructorPredicandBooleanPredicand node, TContext ctx)
    {
        owner.AfterChildrenRowValueConstructorPredicandBooleanPredicand(node, ctx);
    }

    protected override void EnterNode(SqlRowValueConstructorPredicandBooleanPredicand node, TContext ctx)
    {
        owner.EnterNodeRowValueConstructorPredicandBooleanPredicand(node, ctx);
    }

    protected override void ExitNode(SqlRowValueConstructorPredicandBooleanPredicand node, TContext ctx)
    {
        owner.ExitNodeRowValueConstructorPredicandBooleanPredicand(node, ctx);
    }
}

/// <summary>
/// Adapter for row value constructor predicands in the explicit row value constructor form. It is
/// kept apart from the boolean and value-expression forms so the provider can treat each form on
/// its own.
/// </summary>
private class RowValueConstructorPredicandExplicitRowValueConstructorDelegate : AstDelegate<SqlRowValueConstructorPredicandExplicitRowValueConstructor, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    /// <summary>
    /// The owner parameter is not validated, so a caller passing null gets a delegate that fails
    /// only when traversal first reaches a node of this type.
    /// </summary>
    public RowValueConstructorPredicandExplicitRowValueConstructorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlRowValueConstructorPredicandExplicitRowValueConstructor node, TContext ctx)
    {
        owner.VisitRowValueConstructorPredicandExplicitRowValueConstructor(node, ctx);
    }

    protected override void BeforeChildren(SqlRowValueConstructorPredicandExplicitRowValueConstructor node, TContext ctx)
    {
        owner.BeforeChildrenRowValueConstructorPredicandExplicitRowValueConstructor(node, ctx);
    }

    protected override void AfterChildren(SqlRowValueConstructorPredicandExplicitRowValueConstructor node, TContext ctx)
    {
        owner.AfterChildrenRowValueConstructorPredicandExplicitRowValueConstructor(node, ctx);
    }

    protected override void EnterNode(SqlRowValueConstructorPredicandExplicitRowValueConstructor node, TContext ctx)
    {
        owner.EnterNodeRowValueConstructorPredicandExplicitRowValueConstructor(node, ctx);
    }

    protected override void ExitNode(SqlRowValueConstructorPredicandExplicitRowValueConstructor node, TContext ctx)
    {
        owner.ExitNodeRowValueConstructorPredicandExplicitRowValueConstructor(node, ctx);
    }
}

/// <summary>
/// Adapter for row value constructor predicands that wrap a value expression. All five hooks
/// forward to the provider's RowValueConstructorPredicandValueExpression family.
/// </summary>
private class RowValueConstructorPredicandValueExpressionDelegate : AstDelegate<SqlRowValueConstructorPredicandValueExpression, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public RowValueConstructorPredicandValueExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlRowValueConstructorPredicandValueExpression node, TContext ctx)
    {
        owner.VisitRowValueConstructorPredicandValueExpression(node, ctx);
    }

    protected override void BeforeChildren(SqlRowValueConstructorPredicandValueExpression node, TContext ctx)
    {
        owner.BeforeChildrenRowValueConstructorPredicandValueExpression(node, ctx);
    }

    protected override void AfterChildren(SqlRowValueConstructorPredicandValueExpression node, TContext ctx)
    {
        owner.AfterChildrenRowValueConstructorPredicandValueExpression(node, ctx);
    }

    protected override void EnterNode(SqlRowValueConstructorPredicandValueExpression node, TContext ctx)
    {
        owner.EnterNodeRowValueConstructorPredicandValueExpression(node, ctx);
    }

    protected override void ExitNode(SqlRowValueConstructorPredicandValueExpression node, TContext ctx)
    {
        owner.ExitNodeRowValueConstructorPredicandValueExpression(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlRowValuePredicandName nodes. It shares no state with the other predicand
/// delegates; each holds its own reference to the same kind of provider.
/// </summary>
private class RowValuePredicandNameDelegate : AstDelegate<SqlRowValuePredicandName, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public RowValuePredicandNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlRowValuePredicandName node, TContext ctx)
    {
        owner.VisitRowValuePredicandName(node, ctx);
    }

    protected override void BeforeChildren(SqlRowValuePredicandName node, TContext ctx)
    {
        owner.BeforeChildrenRowValuePredicandName(node, ctx);
    }

    protected override void AfterChildren(SqlRowValuePredicandName node, TContext ctx)
    {
        owner.AfterChildrenRowValuePredicandName(node, ctx);
    }

    protected override void EnterNode(SqlRowValuePredicandName node, TContext ctx)
    {
        owner.EnterNodeRowValuePredicandName(node, ctx);
    }

    protected override void ExitNode(SqlRowValuePredicandName node, TContext ctx)
    {
        owner.ExitNodeRowValuePredicandName(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlRowValueExpressionSpecialCase nodes. Its five overrides route to provider methods
/// that carry the RowValueExpressionSpecialCase suffix.
/// </summary>
private class RowValueExpressionSpecialCaseDelegate : AstDelegate<SqlRowValueExpressionSpecialCase, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public RowValueExpressionSpecialCaseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlRowValueExpressionSpecialCase node, TContext ctx)
    {
        owner.VisitRowValueExpressionSpecialCase(node, ctx);
    }

    protected override void BeforeChildren(SqlRowValueExpressionSpecialCase node, TContext ctx)
    {
        owner.BeforeChildrenRowValueExpressionSpecialCase(node, ctx);
    }

    protected override void AfterChildren(SqlRowValueExpressionSpecialCase node, TContext ctx)
    {
        owner.AfterChildrenRowValueExpressionSpecialCase(node, ctx);
    }

    protected override void EnterNode(SqlRowValueExpressionSpecialCase node, TContext ctx)
    {
        owner.EnterNodeRowValueExpressionSpecialCase(node, ctx);
    }

    protected override void ExitNode(SqlRowValueExpressionSpecialCase node, TContext ctx)
    {
        owner.ExitNodeRowValueExpressionSpecialCase(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlRowValuePredicandSpecialCase nodes. It is separate from the row value expression
/// special case above, so each of the two node types reaches its own provider methods.
/// </summary>
private class RowValuePredicandSpecialCaseDelegate : AstDelegate<SqlRowValuePredicandSpecialCase, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public RowValuePredicandSpecialCaseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlRowValuePredicandSpecialCase node, TContext ctx)
    {
        owner.VisitRowValuePredicandSpecialCase(node, ctx);
    }

    protected override void BeforeChildren(SqlRowValuePredicandSpecialCase node, TContext ctx)
    {
        owner.BeforeChildrenRowValuePredicandSpecialCase(node, ctx);
    }

    protected override void AfterChildren(SqlRowValuePredicandSpecialCase node, TContext ctx)
    {
        owner.AfterChildrenRowValuePredicandSpecialCase(node, ctx);
    }

    protected override void EnterNode(SqlRowValuePredicandSpecialCase node, TContext ctx)
    {
        owner.EnterNodeRowValuePredicandSpecialCase(node, ctx);
    }

    protected override void ExitNode(SqlRowValuePredicandSpecialCase node, TContext ctx)
    {
        owner.ExitNodeRowValuePredicandSpecialCase(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlRowValueSpecialCase nodes. This is the third distinct special-case type here, and
/// its hooks reach only the provider's RowValueSpecialCase methods.
/// </summary>
private class RowValueSpecialCaseDelegate : AstDelegate<SqlRowValueSpecialCase, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public RowValueSpecialCaseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlRowValueSpecialCase node, TContext ctx)
    {
        owner.VisitRowValueSpecialCase(node, ctx);
    }

    protected override void BeforeChildren(SqlRowValueSpecialCase node, TContext ctx)
    {
        owner.BeforeChildrenRowValueSpecialCase(node, ctx);
    }

    protected override void AfterChildren(SqlRowValueSpecialCase node, TContext ctx)
    {
        owner.AfterChildrenRowValueSpecialCase(node, ctx);
    }

    protected override void EnterNode(SqlRowValueSpecialCase node, TContext ctx)
    {
        owner.EnterNodeRowValueSpecialCase(node, ctx);
    }

    protected override void ExitNode(SqlRowValueSpecialCase node, TContext ctx)
    {
        owner.ExitNodeRowValueSpecialCase(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlExcept set-operation nodes. The delegate does not look at the operands; every
/// hook passes the whole node on, and the provider reads its parts.
/// </summary>
private class ExceptDelegate : AstDelegate<SqlExcept, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public ExceptDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlExcept node, TContext ctx)
    {
        owner.VisitExcept(node, ctx);
    }

    protected override void BeforeChildren(SqlExcept node, TContext ctx)
    {
        owner.BeforeChildrenExcept(node, ctx);
    }

    protected override void AfterChildren(SqlExcept node, TContext ctx)
    {
        owner.AfterChildrenExcept(node, ctx);
    }

    protected override void EnterNode(SqlExcept node, TContext ctx)
    {
        owner.EnterNodeExcept(node, ctx);
    }

    protected override void ExitNode(SqlExcept node, TContext ctx)
    {
        owner.ExitNodeExcept(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlIntersect nodes. Its behaviour matches the other set-operation delegates, with
/// calls ending in the provider's Intersect family.
/// </summary>
private class IntersectDelegate : AstDelegate<SqlIntersect, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public IntersectDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlIntersect node, TContext ctx)
    {
        owner.VisitIntersect(node, ctx);
    }

    protected override void BeforeChildren(SqlIntersect node, TContext ctx)
    {
        owner.BeforeChildrenIntersect(node, ctx);
    }

    protected override void AfterChildren(SqlIntersect node, TContext ctx)
    {
        owner.AfterChildrenIntersect(node, ctx);
    }

    protected override void EnterNode(SqlIntersect node, TContext ctx)
    {
        owner.EnterNodeIntersect(node, ctx);
    }

    protected override void ExitNode(SqlIntersect node, TContext ctx)
    {
        owner.ExitNodeIntersect(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlMinusSet nodes. It has its own delegate and its own provider methods, apart from
/// SqlExcept, so the provider can tell the two forms apart.
/// </summary>
private class MinusSetDelegate : AstDelegate<SqlMinusSet, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public MinusSetDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlMinusSet node, TContext ctx)
    {
        owner.VisitMinusSet(node, ctx);
    }

    protected override void BeforeChildren(SqlMinusSet node, TContext ctx)
    {
        owner.BeforeChildrenMinusSet(node, ctx);
    }

    protected override void AfterChildren(SqlMinusSet node, TContext ctx)
    {
        owner.AfterChildrenMinusSet(node, ctx);
    }

    protected override void EnterNode(SqlMinusSet node, TContext ctx)
    {
        owner.EnterNodeMinusSet(node, ctx);
    }

    protected override void ExitNode(SqlMinusSet node, TContext ctx)
    {
        owner.ExitNodeMinusSet(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlUnion nodes. The five hooks go to the provider's Union methods, passing the node
/// and context unchanged.
/// </summary>
private class UnionDelegate : AstDelegate<SqlUnion, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public UnionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlUnion node, TContext ctx)
    {
        owner.VisitUnion(node, ctx);
    }

    protected override void BeforeChildren(SqlUnion node, TContext ctx)
    {
        owner.BeforeChildrenUnion(node, ctx);
    }

    protected override void AfterChildren(SqlUnion node, TContext ctx)
    {
        owner.AfterChildrenUnion(node, ctx);
    }

    protected override void EnterNode(SqlUnion node, TContext ctx)
    {
        owner.EnterNodeUnion(node, ctx);
    }

    protected override void ExitNode(SqlUnion node, TContext ctx)
    {
        owner.ExitNodeUnion(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlLimitClause nodes. Any offset it contains is a separate
/// SqlOffsetWithinLimitClause node with its own delegate below, so limit hooks here cover only the
/// clause node itself.
/// </summary>
private class LimitClauseDelegate : AstDelegate<SqlLimitClause, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public LimitClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlLimitClause node, TContext ctx)
    {
        owner.VisitLimitClause(node, ctx);
    }

    protected override void BeforeChildren(SqlLimitClause node, TContext ctx)
    {
        owner.BeforeChildrenLimitClause(node, ctx);
    }

    protected override void AfterChildren(SqlLimitClause node, TContext ctx)
    {
        owner.AfterChildrenLimitClause(node, ctx);
    }

    protected override void EnterNode(SqlLimitClause node, TContext ctx)
    {
        owner.EnterNodeLimitClause(node, ctx);
    }

    protected override void ExitNode(SqlLimitClause node, TContext ctx)
    {
        owner.ExitNodeLimitClause(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlNestedQuery nodes. It forwards to the NestedQuery family, which is separate from
/// the SubQuery family handled further down.
/// </summary>
private class NestedQueryDelegate : AstDelegate<SqlNestedQuery, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public NestedQueryDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlNestedQuery node, TContext ctx)
    {
        owner.VisitNestedQuery(node, ctx);
    }

    protected override void BeforeChildren(SqlNestedQuery node, TContext ctx)
    {
        owner.BeforeChildrenNestedQuery(node, ctx);
    }

    protected override void AfterChildren(SqlNestedQuery node, TContext ctx)
    {
        owner.AfterChildrenNestedQuery(node, ctx);
    }

    protected override void EnterNode(SqlNestedQuery node, TContext ctx)
    {
        owner.EnterNodeNestedQuery(node, ctx);
    }

    protected override void ExitNode(SqlNestedQuery node, TContext ctx)
    {
        owner.ExitNodeNestedQuery(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlOffsetWithinLimitClause nodes. Its hooks fire for the offset node itself, apart
/// from those of the enclosing limit clause.
/// </summary>
private class OffsetWithinLimitClauseDelegate : AstDelegate<SqlOffsetWithinLimitClause, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public OffsetWithinLimitClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlOffsetWithinLimitClause node, TContext ctx)
    {
        owner.VisitOffsetWithinLimitClause(node, ctx);
    }

    protected override void BeforeChildren(SqlOffsetWithinLimitClause node, TContext ctx)
    {
        owner.BeforeChildrenOffsetWithinLimitClause(node, ctx);
    }

    protected override void AfterChildren(SqlOffsetWithinLimitClause node, TContext ctx)
    {
        owner.AfterChildrenOffsetWithinLimitClause(node, ctx);
    }

    protected override void EnterNode(SqlOffsetWithinLimitClause node, TContext ctx)
    {
        owner.EnterNodeOffsetWithinLimitClause(node, ctx);
    }

    protected override void ExitNode(SqlOffsetWithinLimitClause node, TContext ctx)
    {
        owner.ExitNodeOffsetWithinLimitClause(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlOrderBy nodes. Sort direction is a separate SqlOrderDirection node with its own
/// delegate, so the provider receives order-by and direction callbacks as separate calls.
/// </summary>
private class OrderByDelegate : AstDelegate<SqlOrderBy, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public OrderByDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlOrderBy node, TContext ctx)
    {
        owner.VisitOrderBy(node, ctx);
    }

    protected override void BeforeChildren(SqlOrderBy node, TContext ctx)
    {
        owner.BeforeChildrenOrderBy(node, ctx);
    }

    protected override void AfterChildren(SqlOrderBy node, TContext ctx)
    {
        owner.AfterChildrenOrderBy(node, ctx);
    }

    protected override void EnterNode(SqlOrderBy node, TContext ctx)
    {
        owner.EnterNodeOrderBy(node, ctx);
    }

    protected override void ExitNode(SqlOrderBy node, TContext ctx)
    {
        owner.ExitNodeOrderBy(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlOrderDirection nodes. The five overrides forward to the provider's OrderDirection
/// methods.
/// </summary>
private class OrderDirectionDelegate : AstDelegate<SqlOrderDirection, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public OrderDirectionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlOrderDirection node, TContext ctx)
    {
        owner.VisitOrderDirection(node, ctx);
    }

    protected override void BeforeChildren(SqlOrderDirection node, TContext ctx)
    {
        owner.BeforeChildrenOrderDirection(node, ctx);
    }

    protected override void AfterChildren(SqlOrderDirection node, TContext ctx)
    {
        owner.AfterChildrenOrderDirection(node, ctx);
    }

    protected override void EnterNode(SqlOrderDirection node, TContext ctx)
    {
        owner.EnterNodeOrderDirection(node, ctx);
    }

    protected override void ExitNode(SqlOrderDirection node, TContext ctx)
    {
        owner.ExitNodeOrderDirection(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlQualify nodes. Like every sibling, it only forwards, so all handling of the
/// qualify clause lives in the provider's Qualify methods.
/// </summary>
private class QualifyDelegate : AstDelegate<SqlQualify, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public QualifyDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlQualify node, TContext ctx)
    {
        owner.VisitQualify(node, ctx);
    }

    protected override void BeforeChildren(SqlQualify node, TContext ctx)
    {
        owner.BeforeChildrenQualify(node, ctx);
    }

    protected override void AfterChildren(SqlQualify node, TContext ctx)
    {
        owner.AfterChildrenQualify(node, ctx);
    }

    protected override void EnterNode(SqlQualify node, TContext ctx)
    {
        owner.EnterNodeQualify(node, ctx);
    }

    protected override void ExitNode(SqlQualify node, TContext ctx)
    {
        owner.ExitNodeQualify(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlSelect nodes. The select body and the individual select expressions are separate
/// node types with their own delegates, so each level reaches its own provider methods.
/// </summary>
private class SelectDelegate : AstDelegate<SqlSelect, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public SelectDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlSelect node, TContext ctx)
    {
        owner.VisitSelect(node, ctx);
    }

    protected override void BeforeChildren(SqlSelect node, TContext ctx)
    {
        owner.BeforeChildrenSelect(node, ctx);
    }

    protected override void AfterChildren(SqlSelect node, TContext ctx)
    {
        owner.AfterChildrenSelect(node, ctx);
    }

    protected override void EnterNode(SqlSelect node, TContext ctx)
    {
        owner.EnterNodeSelect(node, ctx);
    }

    protected override void ExitNode(SqlSelect node, TContext ctx)
    {
        owner.ExitNodeSelect(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlSelectBody nodes. Its hooks reach the provider's SelectBody family, which is
/// separate from the methods for the enclosing SqlSelect.
/// </summary>
private class SelectBodyDelegate : AstDelegate<SqlSelectBody, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public SelectBodyDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlSelectBody node, TContext ctx)
    {
        owner.VisitSelectBody(node, ctx);
    }

    protected override void BeforeChildren(SqlSelectBody node, TContext ctx)
    {
        owner.BeforeChildrenSelectBody(node, ctx);
    }

    protected override void AfterChildren(SqlSelectBody node, TContext ctx)
    {
        owner.AfterChildrenSelectBody(node, ctx);
    }

    protected override void EnterNode(SqlSelectBody node, TContext ctx)
    {
        owner.EnterNodeSelectBody(node, ctx);
    }

    protected override void ExitNode(SqlSelectBody node, TContext ctx)
    {
        owner.ExitNodeSelectBody(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlSelectExpr nodes. Each hook passes the single select expression node on to the
/// provider's SelectExpr methods.
/// </summary>
private class SelectExprDelegate : AstDelegate<SqlSelectExpr, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public SelectExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlSelectExpr node, TContext ctx)
    {
        owner.VisitSelectExpr(node, ctx);
    }

    protected override void BeforeChildren(SqlSelectExpr node, TContext ctx)
    {
        owner.BeforeChildrenSelectExpr(node, ctx);
    }

    protected override void AfterChildren(SqlSelectExpr node, TContext ctx)
    {
        owner.AfterChildrenSelectExpr(node, ctx);
    }

    protected override void EnterNode(SqlSelectExpr node, TContext ctx)
    {
        owner.EnterNodeSelectExpr(node, ctx);
    }

    protected override void ExitNode(SqlSelectExpr node, TContext ctx)
    {
        owner.ExitNodeSelectExpr(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlSetQuantifierAll nodes. The quantifier forms are distinct node types, so ALL and
/// DISTINCT each reach their own provider methods and need no flag test in the provider.
/// </summary>
private class SetQuantifierAllDelegate : AstDelegate<SqlSetQuantifierAll, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public SetQuantifierAllDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlSetQuantifierAll node, TContext ctx)
    {
        owner.VisitSetQuantifierAll(node, ctx);
    }

    protected override void BeforeChildren(SqlSetQuantifierAll node, TContext ctx)
    {
        owner.BeforeChildrenSetQuantifierAll(node, ctx);
    }

    protected override void AfterChildren(SqlSetQuantifierAll node, TContext ctx)
    {
        owner.AfterChildrenSetQuantifierAll(node, ctx);
    }

    protected override void EnterNode(SqlSetQuantifierAll node, TContext ctx)
    {
        owner.EnterNodeSetQuantifierAll(node, ctx);
    }

    protected override void ExitNode(SqlSetQuantifierAll node, TContext ctx)
    {
        owner.ExitNodeSetQuantifierAll(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlSetQuantifierDistinct nodes. It mirrors the ALL delegate above but routes to the
/// SetQuantifierDistinct family.
/// </summary>
private class SetQuantifierDistinctDelegate : AstDelegate<SqlSetQuantifierDistinct, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public SetQuantifierDistinctDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlSetQuantifierDistinct node, TContext ctx)
    {
        owner.VisitSetQuantifierDistinct(node, ctx);
    }

    protected override void BeforeChildren(SqlSetQuantifierDistinct node, TContext ctx)
    {
        owner.BeforeChildrenSetQuantifierDistinct(node, ctx);
    }

    protected override void AfterChildren(SqlSetQuantifierDistinct node, TContext ctx)
    {
        owner.AfterChildrenSetQuantifierDistinct(node, ctx);
    }

    protected override void EnterNode(SqlSetQuantifierDistinct node, TContext ctx)
    {
        owner.EnterNodeSetQuantifierDistinct(node, ctx);
    }

    protected override void ExitNode(SqlSetQuantifierDistinct node, TContext ctx)
    {
        owner.ExitNodeSetQuantifierDistinct(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlSubQuery nodes. Forwarding goes to the SubQuery family, separate from the
/// NestedQuery delegate's methods.
/// </summary>
private class SubQueryDelegate : AstDelegate<SqlSubQuery, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public SubQueryDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlSubQuery node, TContext ctx)
    {
        owner.VisitSubQuery(node, ctx);
    }

    protected override void BeforeChildren(SqlSubQuery node, TContext ctx)
    {
        owner.BeforeChildrenSubQuery(node, ctx);
    }

    protected override void AfterChildren(SqlSubQuery node, TContext ctx)
    {
        owner.AfterChildrenSubQuery(node, ctx);
    }

    protected override void EnterNode(SqlSubQuery node, TContext ctx)
    {
        owner.EnterNodeSubQuery(node, ctx);
    }

    protected override void ExitNode(SqlSubQuery node, TContext ctx)
    {
        owner.ExitNodeSubQuery(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlWhereClause nodes. The delegate does not inspect the condition it holds; the
/// provider's WhereClause methods receive the whole clause node.
/// </summary>
private class WhereClauseDelegate : AstDelegate<SqlWhereClause, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public WhereClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlWhereClause node, TContext ctx)
    {
        owner.VisitWhereClause(node, ctx);
    }

    protected override void BeforeChildren(SqlWhereClause node, TContext ctx)
    {
        owner.BeforeChildrenWhereClause(node, ctx);
    }

    protected override void AfterChildren(SqlWhereClause node, TContext ctx)
    {
        owner.AfterChildrenWhereClause(node, ctx);
    }

    protected override void EnterNode(SqlWhereClause node, TContext ctx)
    {
        owner.EnterNodeWhereClause(node, ctx);
    }

    protected override void ExitNode(SqlWhereClause node, TContext ctx)
    {
        owner.ExitNodeWhereClause(node, ctx);
    }
}

/// <summary>
/// Adapter for SqlAllFieldsReference nodes. It is kept apart from the absolute and relative
/// reference delegates, so the provider handles this reference form in its own AllFieldsReference
/// methods.
/// </summary>
private class AllFieldsReferenceDelegate : AstDelegate<SqlAllFieldsReference, TContext>
{
    private readonly SqlDelegateProvider<TContext> owner;

    public AllFieldsReferenceDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    protected override void Visit(SqlAllFieldsReference node, TContext ctx)
    {
        owner.VisitAllFieldsReference(node, ctx);
    }

    protected override void BeforeChildren(SqlAllFieldsReference node, TContext ctx)
    {
        owner.BeforeChildrenAllFieldsReference(node, ctx);
    }

    protected override void AfterChildren(SqlAllFieldsReference node, TContext ctx)
    {
        owner.AfterChildrenAllFieldsReference(node, ctx);
    }

    protected override void EnterNode(SqlAllFieldsReference node, TContext ctx)
    {
        owner.EnterNodeAllFieldsReference(node, ctx);
    }

    protected override void ExitNode(SqlAllFieldsReference node, TContext ctx)
    {
        owner.ExitNodeAllFieldsReference(node, ctx);
    }
}

private partial class AlterRoleDelegate : AstDelegate<SqlAlterRole, TContext>
{
    /// <summary>
    /// Same ownership rule as the other delegates: readonly, set once by the constructor, and used
    /// in every override below without a null check.
    /// </summary>
    private readonly SqlDelegateProvider<TContext> owner;

    /// <summary>
    /// The VisitorRequest goes to the AstDelegate base unchanged; this delegate keeps only the
    /// provider.
    /// </summary>
    public AlterRoleDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
        : base(request)
    {
        this.owner = owner;
    }

    /// <summary>
    /// Forwards the ALTER ROLE node and context to the provider's VisitAlterRole. Anything a pass
    /// records about the role statement has to be stored in the context, because this delegate
    /// keeps no state of its own.
    /// </summary>
    protected override void Visit(SqlAlterRole node, TContext ctx)
    {
        owner.VisitAlterRole(node, ctx);
    }

    /// <summary>
    /// Calls the provider's BeforeChildrenAlterRole. When it runs relative to the other hooks is
    /// decided by the AstDelegate base, not by this class.
    /// </summary>
    protected override void BeforeChildren(SqlAlterRole node, TContext ctx)
    {
        owner.BeforeChildrenAlterRole(node, ctx);
    }

    /// <summary>
    /// Calls the provider's AfterChildrenAlterRole with the same node instance that
    /// BeforeChildrenAlterRole received, so the provider can match the two calls by reference.
    /// </summary>
    protected override void AfterChildren(SqlAlterRole node, TContext ctx)
    {
        owner.AfterChildrenAlterRole(node, ctx);
    }

    /// <summary>
    /// Calls the provider's EnterNodeAlterRole. The context passes through untouched, so changes
    /// made in earlier hooks are already visible to it.
    /// </summary>
    protected override void EnterNode(SqlAlterRole node, TContext ctx)
    {
        owner.EnterNodeAlterRole(node, ctx);
    }
}
#endregion
}
