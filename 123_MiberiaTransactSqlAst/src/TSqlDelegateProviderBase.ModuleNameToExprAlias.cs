/*
 * Routes a group of T-SQL syntax node types to the visitor handlers of TSqlDelegateProvider. Each
 * node type gets up to five protected virtual handlers, one per VisitorRequest kind, and each is
 * tagged with DelegateRequestAttribute. Every handler only forwards the same node and context to
 * the handler of the same request kind for a more general category: Compound,
 * ContextSpecificationWithClause, ResultSetsDefinitionItem, ExprName, Predicate or ExprAliasBase.
 * A derived provider can override one specific handler to react to a single node type, or a
 * general handler to react to every node type routed through it. Each partial block reopens the
 * same generic class with the same base class, so all of them compile into one type.
 */
namespace Miberia.Transact.Sql.Ast;

#region  TSqlCodeObject.cs
public abstract partial class TSqlDelegateProvider<TContext>: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// All five module-name handlers carry the same first two attribute arguments, 1 and 291, and
    /// differ only in the VisitorRequest value. The second argument changes per node type, running
    /// 291 through 308 in this class, so keep it consistent across a node type's handlers when
    /// editing or adding one.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 291, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitModuleName(TSqlModuleName node, TContext ctx)
    {
        // Passing node straight to VisitCompound means a provider that overrides only
        // VisitCompound also handles module names this way. An override of this method that does
        // not call base cuts module names out of that general handling.
        VisitCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 291, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenModuleName(TSqlModuleName node, TContext ctx)
    {
        // Like the Visit handler above, this one does no work of its own; overriding it changes
        // the BeforeChildren behavior for TSqlModuleName only, leaving other Compound nodes
        // untouched.
        BeforeChildrenCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 291, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenModuleName(TSqlModuleName node, TContext ctx)
    {
        // ctx is handed on unchanged, so any state a derived provider keeps in TContext while
        // handling module names stays visible to AfterChildrenCompound.
        AfterChildrenCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 291, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeModuleName(TSqlModuleName node, TContext ctx)
    {
        // EnterNode handling for module names comes entirely from EnterNodeCompound unless a
        // derived class overrides this method.
        EnterNodeCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 291, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeModuleName(TSqlModuleName node, TContext ctx)
    {
        // The ExitNode handler follows the same pattern and shares the attribute arguments 1 and
        // 291 with the other four module-name handlers.
        ExitNodeCompound(node, ctx);
    }
}
#endregion

#region  TSqlNoRevert.cs
public abstract partial class TSqlDelegateProvider<TContext>: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// TSqlNoRevert is the one node type in this class routed to the ContextSpecificationWithClause
    /// handlers rather than to Compound. Its handlers all use attribute number 292.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 292, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitNoRevert(TSqlNoRevert node, TContext ctx)
    {
        // The node is accepted as the parameter of VisitContextSpecificationWithClause, so logic
        // written for that category applies to NO REVERT nodes without a separate override.
        VisitContextSpecificationWithClause(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 292, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNoRevert(TSqlNoRevert node, TContext ctx)
    {
        // Forwarding keeps the request kind: BeforeChildren goes to BeforeChildren, never to a
        // different phase of the general handler.
        BeforeChildrenContextSpecificationWithClause(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 292, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNoRevert(TSqlNoRevert node, TContext ctx)
    {
        AfterChildrenContextSpecificationWithClause(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 292, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNoRevert(TSqlNoRevert node, TContext ctx)
    {
        EnterNodeContextSpecificationWithClause(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 292, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNoRevert(TSqlNoRevert node, TContext ctx)
    {
        // Of the five NoRevert handlers, each forwards to the ContextSpecificationWithClause
        // handler with the matching name prefix.
        ExitNodeContextSpecificationWithClause(node, ctx);
    }
}
#endregion

#region  TSqlResultSetsDefinition.cs
public abstract partial class TSqlDelegateProvider<TContext>: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Six result-set node types follow (column, FOR XML, object, type, none and undefined). All of
    /// them forward to the ResultSetsDefinitionItem handlers, so one override there covers every
    /// one of them. Each type has its own attribute number, 293 to 298.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 293, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitResultSetsDefinitionColumn(TSqlResultSetsDefinitionColumn node, TContext ctx)
    {
        // A column entry is handled as a plain ResultSetsDefinitionItem unless this method is
        // overridden; override it to tell columns apart from the other five variants.
        VisitResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 293, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenResultSetsDefinitionColumn(TSqlResultSetsDefinitionColumn node, TContext ctx)
    {
        BeforeChildrenResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 293, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenResultSetsDefinitionColumn(TSqlResultSetsDefinitionColumn node, TContext ctx)
    {
        AfterChildrenResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 293, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeResultSetsDefinitionColumn(TSqlResultSetsDefinitionColumn node, TContext ctx)
    {
        EnterNodeResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 293, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeResultSetsDefinitionColumn(TSqlResultSetsDefinitionColumn node, TContext ctx)
    {
        ExitNodeResultSetsDefinitionItem(node, ctx);
    }
    /// <summary>
    /// FOR XML entries use attribute number 294 on all five of their handlers, the next value after
    /// the column handlers.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 294, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitResultSetsDefinitionForXml(TSqlResultSetsDefinitionForXml node, TContext ctx)
    {
        // Same forwarding as the column variant, so without an override here a FOR XML entry and a
        // column entry reach VisitResultSetsDefinitionItem the same way.
        VisitResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 294, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenResultSetsDefinitionForXml(TSqlResultSetsDefinitionForXml node, TContext ctx)
    {
        BeforeChildrenResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 294, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenResultSetsDefinitionForXml(TSqlResultSetsDefinitionForXml node, TContext ctx)
    {
        AfterChildrenResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 294, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeResultSetsDefinitionForXml(TSqlResultSetsDefinitionForXml node, TContext ctx)
    {
        EnterNodeResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 294, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeResultSetsDefinitionForXml(TSqlResultSetsDefinitionForXml node, TContext ctx)
    {
        ExitNodeResultSetsDefinitionItem(node, ctx);
    }
    /// <summary>
    /// The object variant, number 295, forwards each request kind to ResultSetsDefinitionItem
    /// exactly as the two variants above do.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 295, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitResultSetsDefinitionObject(TSqlResultSetsDefinitionObject node, TContext ctx)
    {
        VisitResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 295, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenResultSetsDefinitionObject(TSqlResultSetsDefinitionObject node, TContext ctx)
    {
        BeforeChildrenResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 295, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenResultSetsDefinitionObject(TSqlResultSetsDefinitionObject node, TContext ctx)
    {
        AfterChildrenResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 295, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeResultSetsDefinitionObject(TSqlResultSetsDefinitionObject node, TContext ctx)
    {
        EnterNodeResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 295, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeResultSetsDefinitionObject(TSqlResultSetsDefinitionObject node, TContext ctx)
    {
        ExitNodeResultSetsDefinitionItem(node, ctx);
    }
    /// <summary>
    /// The type variant uses number 296; its handlers add nothing beyond forwarding to the shared
    /// item handlers.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 296, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitResultSetsDefinitionType(TSqlResultSetsDefinitionType node, TContext ctx)
    {
        VisitResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 296, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenResultSetsDefinitionType(TSqlResultSetsDefinitionType node, TContext ctx)
    {
        BeforeChildrenResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 296, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenResultSetsDefinitionType(TSqlResultSetsDefinitionType node, TContext ctx)
    {
        AfterChildrenResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 296, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeResultSetsDefinitionType(TSqlResultSetsDefinitionType node, TContext ctx)
    {
        EnterNodeResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 296, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeResultSetsDefinitionType(TSqlResultSetsDefinitionType node, TContext ctx)
    {
        ExitNodeResultSetsDefinitionItem(node, ctx);
    }
    /// <summary>
    /// TSqlResultSetsNone, number 297, is also routed to the item handlers, so code in
    /// ResultSetsDefinitionItem overrides runs for it as well.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 297, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitResultSetsNone(TSqlResultSetsNone node, TContext ctx)
    {
        VisitResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 297, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenResultSetsNone(TSqlResultSetsNone node, TContext ctx)
    {
        BeforeChildrenResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 297, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenResultSetsNone(TSqlResultSetsNone node, TContext ctx)
    {
        AfterChildrenResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 297, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeResultSetsNone(TSqlResultSetsNone node, TContext ctx)
    {
        EnterNodeResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 297, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeResultSetsNone(TSqlResultSetsNone node, TContext ctx)
    {
        ExitNodeResultSetsDefinitionItem(node, ctx);
    }
    /// <summary>
    /// TSqlResultSetsUndefined, number 298, is the last of the six variants that share the
    /// ResultSetsDefinitionItem handlers.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 298, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitResultSetsUndefined(TSqlResultSetsUndefined node, TContext ctx)
    {
        VisitResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 298, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenResultSetsUndefined(TSqlResultSetsUndefined node, TContext ctx)
    {
        BeforeChildrenResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 298, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenResultSetsUndefined(TSqlResultSetsUndefined node, TContext ctx)
    {
        AfterChildrenResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 298, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeResultSetsUndefined(TSqlResultSetsUndefined node, TContext ctx)
    {
        EnterNodeResultSetsDefinitionItem(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 298, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeResultSetsUndefined(TSqlResultSetsUndefined node, TContext ctx)
    {
        // This is the only ExitNode path for the undefined variant; with no override it ends in
        // ExitNodeResultSetsDefinitionItem like the other five.
        ExitNodeResultSetsDefinitionItem(node, ctx);
    }
}
#endregion

#region  TSqlWithExecuteClause.cs
public abstract partial class TSqlDelegateProvider<TContext>: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// TSqlWithExecuteClause handlers use number 299 and forward to the Compound handlers, the same
    /// category as module names above.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 299, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitWithExecuteClause(TSqlWithExecuteClause node, TContext ctx)
    {
        // Because this forwards to VisitCompound, a provider that overrides VisitCompound reaches
        // WITH EXECUTE clauses, module names and the Contains node types below through that one
        // method.
        VisitCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 299, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithExecuteClause(TSqlWithExecuteClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 299, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithExecuteClause(TSqlWithExecuteClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 299, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithExecuteClause(TSqlWithExecuteClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 299, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithExecuteClause(TSqlWithExecuteClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
}
#endregion

#region  TSqlExprAtName.cs
public abstract partial class TSqlDelegateProvider<TContext>: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// TSqlAtNameExpr, number 300, is routed to the ExprName handlers and not to Compound, so it is
    /// handled together with the other name expressions.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 300, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitAtNameExpr(TSqlAtNameExpr node, TContext ctx)
    {
        // Override VisitExprName to treat every name expression alike, or this method to single
        // out at-name expressions. If the override here calls base, the ExprName logic still runs.
        VisitExprName(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 300, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAtNameExpr(TSqlAtNameExpr node, TContext ctx)
    {
        BeforeChildrenExprName(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 300, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAtNameExpr(TSqlAtNameExpr node, TContext ctx)
    {
        AfterChildrenExprName(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 300, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAtNameExpr(TSqlAtNameExpr node, TContext ctx)
    {
        EnterNodeExprName(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 300, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAtNameExpr(TSqlAtNameExpr node, TContext ctx)
    {
        ExitNodeExprName(node, ctx);
    }
}
#endregion

#region  TSqlContainsAllColumns.cs
public abstract partial class TSqlDelegateProvider<TContext>: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// The full-text Contains node types from number 301 to 306 are split: all of them except the
    /// predicate go to the Compound handlers, while TSqlContainsPredicate goes to the Predicate
    /// handlers.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 301, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitContainsAllColumns(TSqlContainsAllColumns node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 301, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenContainsAllColumns(TSqlContainsAllColumns node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 301, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenContainsAllColumns(TSqlContainsAllColumns node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 301, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeContainsAllColumns(TSqlContainsAllColumns node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 301, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeContainsAllColumns(TSqlContainsAllColumns node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
}
#endregion

#region  TSqlContainsColumn.cs
public abstract partial class TSqlDelegateProvider<TContext>: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// TSqlContainsColumn, number 302, reaches the same Compound handlers as
    /// TSqlContainsAllColumns; override these methods to tell the two apart.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 302, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitContainsColumn(TSqlContainsColumn node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 302, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenContainsColumn(TSqlContainsColumn node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 302, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenContainsColumn(TSqlContainsColumn node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 302, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeContainsColumn(TSqlContainsColumn node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 302, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeContainsColumn(TSqlContainsColumn node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
}
#endregion

#region  TSqlContainsColumnList.cs
public abstract partial class TSqlDelegateProvider<TContext>: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// TSqlContainsColumnList uses number 303 and forwards every request kind to its Compound
    /// counterpart.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 303, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitContainsColumnList(TSqlContainsColumnList node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 303, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenContainsColumnList(TSqlContainsColumnList node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 303, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenContainsColumnList(TSqlContainsColumnList node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 303, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeContainsColumnList(TSqlContainsColumnList node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 303, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeContainsColumnList(TSqlContainsColumnList node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
}
#endregion

#region  TSqlContainsLanguage.cs
public abstract partial class TSqlDelegateProvider<TContext>: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// TSqlContainsLanguage, number 304, adds no handling of its own and is seen by Compound
    /// overrides.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 304, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitContainsLanguage(TSqlContainsLanguage node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 304, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenContainsLanguage(TSqlContainsLanguage node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 304, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenContainsLanguage(TSqlContainsLanguage node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 304, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeContainsLanguage(TSqlContainsLanguage node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 304, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeContainsLanguage(TSqlContainsLanguage node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
}
#endregion

#region  TSqlContainsPredicate.cs
public abstract partial class TSqlDelegateProvider<TContext>: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Unlike its sibling Contains nodes, TSqlContainsPredicate (number 305) is routed to the
    /// Predicate handlers. Code that overrides VisitPredicate therefore sees it, and code that
    /// overrides only VisitCompound does not.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 305, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitContainsPredicate(TSqlContainsPredicate node, TContext ctx)
    {
        // The node is passed as the argument of VisitPredicate, so predicate-level logic applies
        // here unless this method is overridden.
        VisitPredicate(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 305, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenContainsPredicate(TSqlContainsPredicate node, TContext ctx)
    {
        BeforeChildrenPredicate(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 305, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenContainsPredicate(TSqlContainsPredicate node, TContext ctx)
    {
        AfterChildrenPredicate(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 305, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeContainsPredicate(TSqlContainsPredicate node, TContext ctx)
    {
        EnterNodePredicate(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 305, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeContainsPredicate(TSqlContainsPredicate node, TContext ctx)
    {
        // Its ExitNode handling likewise ends in ExitNodePredicate, keeping all five phases of
        // this node in the Predicate category.
        ExitNodePredicate(node, ctx);
    }
}
#endregion

#region  TSqlContainsProperty.cs
public abstract partial class TSqlDelegateProvider<TContext>: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// TSqlContainsProperty, number 306, goes back to the Compound handlers like the other
    /// non-predicate Contains nodes.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 306, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitContainsProperty(TSqlContainsProperty node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 306, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenContainsProperty(TSqlContainsProperty node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 306, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenContainsProperty(TSqlContainsProperty node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 306, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeContainsProperty(TSqlContainsProperty node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 306, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeContainsProperty(TSqlContainsProperty node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
}
#endregion

#region  TSqlDotSingleNameExpr.cs
public abstract partial class TSqlDelegateProvider<TContext>: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// TSqlDotSingleNameExpr, number 307, shares the ExprName handlers with TSqlAtNameExpr, so both
    /// name forms reach the same general logic.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 307, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitDotSingleNameExpr(TSqlDotSingleNameExpr node, TContext ctx)
    {
        // Overriding this method affects dot-qualified single names only; VisitExprName remains
        // the common path for both name expression types.
        VisitExprName(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 307, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDotSingleNameExpr(TSqlDotSingleNameExpr node, TContext ctx)
    {
        BeforeChildrenExprName(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 307, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDotSingleNameExpr(TSqlDotSingleNameExpr node, TContext ctx)
    {
        AfterChildrenExprName(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 307, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDotSingleNameExpr(TSqlDotSingleNameExpr node, TContext ctx)
    {
        EnterNodeExprName(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 307, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDotSingleNameExpr(TSqlDotSingleNameExpr node, TContext ctx)
    {
        ExitNodeExprName(node, ctx);
    }
}
#endregion

#region  TSqlExprAlias.cs
public abstract partial class TSqlDelegateProvider<TContext>: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// TSqlExprAlias, number 308, declares handlers for three request kinds here (Visit,
    /// BeforeChildren and AfterChildren), each forwarding to the ExprAliasBase handler of the same
    /// kind.
    /// </summary>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 308, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitExprAlias(TSqlExprAlias node, TContext ctx)
    {
        // Routing through VisitExprAliasBase lets an override of that method handle this alias
        // node as well as any other node types that call it.
        VisitExprAliasBase(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 308, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExprAlias(TSqlExprAlias node, TContext ctx)
    {
        // As elsewhere, node and ctx pass through unchanged, so state recorded in ctx by an
        // override here is visible to BeforeChildrenExprAliasBase.
        BeforeChildrenExprAliasBase(node, ctx);
    }
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 308, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExprAlias(TSqlExprAlias node, TContext ctx)
    {
        // AfterChildren handling for the alias ends in AfterChildrenExprAliasBase unless a derived
        // provider overrides this method.
        AfterChildrenExprAliasBase(node, ctx);
    }
}
#endregion
