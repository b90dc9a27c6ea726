/*
 * Supplies default per-phase callbacks for a set of SQL syntax-tree node types. Each callback does
 * no work itself and only passes the node and the context to the same-phase callback of a broader
 * node type. Every node type here has up to five methods, one for each VisitorRequest phase it is
 * tagged with: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. The five methods of
 * one type share the second DelegateRequest argument. Each chain ends at a Compound callback,
 * either directly or through the Expr level, or through the TableFactor, TableReference and
 * FromElement levels. The same ctx instance is handed down each chain unchanged, so a subclass
 * overrides the level it needs and calls base if the broader handlers should still run.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST;

/// <summary>
/// A delegate provider that provides callbacks for SQL.
/// </summary>
public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    #pragma warning disable CS1591

    /// <summary>
    /// ExitNode for an explicit row value constructor goes straight to ExitNodeCompound rather than
    /// through ExitNodeRowValueExpression. An override of the row-value-expression handler is
    /// therefore not reached from here; override this method to act on this node type at exit.
    /// </summary>
    [DelegateRequest(0, 1048, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExplicitRowValueConstructor(SqlExplicitRowValueConstructor node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// A cast is handled as a general expression: VisitCast forwards to VisitExpr, which forwards
    /// to VisitCompound. A Visit on a SqlCast reaches all three handlers unless one of them is
    /// overridden without calling base. The call compiles only because SqlCast converts implicitly
    /// to SqlExpr.
    /// </summary>
    [DelegateRequest(0, 1049, VisitorRequest.Visit)]
    protected virtual void VisitCast (SqlCast node, TContext ctx) { VisitExpr(node, ctx); }

    /// <summary>
    /// The BeforeChildren phase follows the same two-step chain: BeforeChildrenCast, then
    /// BeforeChildrenExpr, then BeforeChildrenCompound.
    /// </summary>
    [DelegateRequest(0, 1049, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCast (SqlCast node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

    /// <summary>
    /// This method only forwards, so an override of AfterChildrenExpr also changes what happens for
    /// casts in this phase.
    /// </summary>
    [DelegateRequest(0, 1049, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCast (SqlCast node, TContext ctx) { AfterChildrenExpr(node, ctx); }

    /// <summary>
    /// Both the node object and ctx are passed along as received, so the broader handlers see the
    /// cast itself, typed as its base.
    /// </summary>
    [DelegateRequest(0, 1049, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCast (SqlCast node, TContext ctx) { EnterNodeExpr(node, ctx); }

    /// <summary>
    /// ExitNode for a cast follows the same Cast, Expr, Compound path as the other four phases.
    /// </summary>
    [DelegateRequest(0, 1049, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCast (SqlCast node, TContext ctx) { ExitNodeExpr(node, ctx); }

    /// <summary>
    /// The Expr level is the shared middle step for casts, alias bases, names and string value
    /// function expressions. Overriding VisitExpr handles the Visit phase of all of them at once,
    /// and VisitCompound still runs only if that override calls base.
    /// </summary>
    [DelegateRequest(0, 1050, VisitorRequest.Visit)]
    protected virtual void VisitExpr (SqlExpr node, TContext ctx) { VisitCompound(node, ctx); }

    /// <summary>
    /// Every expression-derived BeforeChildren handler in this group funnels through here before
    /// reaching the Compound level.
    /// </summary>
    [DelegateRequest(0, 1050, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExpr (SqlExpr node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    /// <summary>
    /// If an override of this method skips the base call, the Compound handler no longer runs for
    /// any expression type that forwards here.
    /// </summary>
    [DelegateRequest(0, 1050, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExpr (SqlExpr node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    /// <summary>
    /// EnterNode at the Expr level hands the node on to EnterNodeCompound.
    /// </summary>
    [DelegateRequest(0, 1050, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExpr (SqlExpr node, TContext ctx) { EnterNodeCompound(node, ctx); }

    /// <summary>
    /// ExitNode at the Expr level hands the node on to ExitNodeCompound.
    /// </summary>
    [DelegateRequest(0, 1050, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExpr (SqlExpr node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// An alias base is treated as an expression. VisitExprAliasBase forwards to VisitExpr and then
    /// to VisitCompound. For example, overriding only VisitExpr changes the Visit behaviour of
    /// alias bases, casts and names together.
    /// </summary>
    [DelegateRequest(0, 1051, VisitorRequest.Visit)]
    protected virtual void VisitExprAliasBase (SqlExprAliasBase node, TContext ctx) { VisitExpr(node, ctx); }

    /// <summary>
    /// BeforeChildren for an alias base runs through BeforeChildrenExpr to BeforeChildrenCompound.
    /// </summary>
    [DelegateRequest(0, 1051, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExprAliasBase (SqlExprAliasBase node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

    /// <summary>
    /// AfterChildren for an alias base runs through the Expr level, two calls before reaching
    /// Compound.
    /// </summary>
    [DelegateRequest(0, 1051, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExprAliasBase (SqlExprAliasBase node, TContext ctx) { AfterChildrenExpr(node, ctx); }

    /// <summary>
    /// EnterNode for an alias base forwards to EnterNodeExpr.
    /// </summary>
    [DelegateRequest(0, 1051, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExprAliasBase (SqlExprAliasBase node, TContext ctx) { EnterNodeExpr(node, ctx); }

    /// <summary>
    /// ExitNode for an alias base forwards to ExitNodeExpr.
    /// </summary>
    [DelegateRequest(0, 1051, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExprAliasBase (SqlExprAliasBase node, TContext ctx) { ExitNodeExpr(node, ctx); }

    /// <summary>
    /// A name node is handled as an expression, so the Visit phase runs through VisitExpr before
    /// VisitCompound.
    /// </summary>
    [DelegateRequest(0, 1052, VisitorRequest.Visit)]
    protected virtual void VisitExprName (SqlExprName node, TContext ctx) { VisitExpr(node, ctx); }

    /// <summary>
    /// BeforeChildren for a name node goes through the Expr level.
    /// </summary>
    [DelegateRequest(0, 1052, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExprName (SqlExprName node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

    /// <summary>
    /// AfterChildren for a name node goes through the Expr level.
    /// </summary>
    [DelegateRequest(0, 1052, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExprName (SqlExprName node, TContext ctx) { AfterChildrenExpr(node, ctx); }

    /// <summary>
    /// EnterNode for a name node goes through the Expr level.
    /// </summary>
    [DelegateRequest(0, 1052, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExprName (SqlExprName node, TContext ctx) { EnterNodeExpr(node, ctx); }

    /// <summary>
    /// ExitNode for a name node goes through the Expr level.
    /// </summary>
    [DelegateRequest(0, 1052, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExprName (SqlExprName node, TContext ctx) { ExitNodeExpr(node, ctx); }

    /// <summary>
    /// A row value expression does not pass through the Expr level; all of its handlers go straight
    /// to Compound. Overrides of the Expr handlers therefore never see SqlRowValueExpression nodes.
    /// </summary>
    [DelegateRequest(0, 1053, VisitorRequest.Visit)]
    protected virtual void VisitRowValueExpression (SqlRowValueExpression node, TContext ctx) { VisitCompound(node, ctx); }

    /// <summary>
    /// BeforeChildren for a row value expression forwards directly to BeforeChildrenCompound.
    /// </summary>
    [DelegateRequest(0, 1053, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRowValueExpression (SqlRowValueExpression node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    /// <summary>
    /// AfterChildren for a row value expression forwards directly to AfterChildrenCompound.
    /// </summary>
    [DelegateRequest(0, 1053, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRowValueExpression (SqlRowValueExpression node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    /// <summary>
    /// EnterNode for a row value expression forwards directly to EnterNodeCompound.
    /// </summary>
    [DelegateRequest(0, 1053, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRowValueExpression (SqlRowValueExpression node, TContext ctx) { EnterNodeCompound(node, ctx); }

    /// <summary>
    /// ExitNode for a row value expression forwards directly to ExitNodeCompound.
    /// </summary>
    [DelegateRequest(0, 1053, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRowValueExpression (SqlRowValueExpression node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// A string value function expression is routed through the Expr level, like a cast. Its Visit
    /// therefore runs VisitStringValueFunctionExpr, then VisitExpr, then VisitCompound.
    /// </summary>
    [DelegateRequest(0, 1054, VisitorRequest.Visit)]
    protected virtual void VisitStringValueFunctionExpr (SqlStringValueFunctionExpr node, TContext ctx) { VisitExpr(node, ctx); }

    [DelegateRequest(0, 1054, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStringValueFunctionExpr (SqlStringValueFunctionExpr node, TContext ctx) { BeforeChildrenExpr(node, ctx); }

    [DelegateRequest(0, 1054, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStringValueFunctionExpr (SqlStringValueFunctionExpr node, TContext ctx) { AfterChildrenExpr(node, ctx); }

    [DelegateRequest(0, 1054, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStringValueFunctionExpr (SqlStringValueFunctionExpr node, TContext ctx) { EnterNodeExpr(node, ctx); }

    /// <summary>
    /// ExitNode for a string value function expression ends in ExitNodeCompound by way of
    /// ExitNodeExpr.
    /// </summary>
    [DelegateRequest(0, 1054, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStringValueFunctionExpr (SqlStringValueFunctionExpr node, TContext ctx) { ExitNodeExpr(node, ctx); }

    /// <summary>
    /// A trim specification has no intermediate level: each of its five phases forwards straight to
    /// the matching Compound handler.
    /// </summary>
    [DelegateRequest(0, 1055, VisitorRequest.Visit)]
    protected virtual void VisitTrimSpecification (SqlTrimSpecification node, TContext ctx) { VisitCompound(node, ctx); }

    [DelegateRequest(0, 1055, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTrimSpecification (SqlTrimSpecification node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1055, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTrimSpecification (SqlTrimSpecification node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1055, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTrimSpecification (SqlTrimSpecification node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [DelegateRequest(0, 1055, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTrimSpecification (SqlTrimSpecification node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// A fetch orientation forwards each phase directly to Compound, so only an override here or at
    /// the Compound level affects it.
    /// </summary>
    [DelegateRequest(0, 1056, VisitorRequest.Visit)]
    protected virtual void VisitFetchOrientation (SqlFetchOrientation node, TContext ctx) { VisitCompound(node, ctx); }

    [DelegateRequest(0, 1056, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFetchOrientation (SqlFetchOrientation node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1056, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFetchOrientation (SqlFetchOrientation node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1056, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFetchOrientation (SqlFetchOrientation node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [DelegateRequest(0, 1056, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFetchOrientation (SqlFetchOrientation node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// A fetch statement action forwards each phase directly to Compound.
    /// </summary>
    [DelegateRequest(0, 1057, VisitorRequest.Visit)]
    protected virtual void VisitFetchStatementAction (SqlFetchStatementAction node, TContext ctx) { VisitCompound(node, ctx); }

    [DelegateRequest(0, 1057, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFetchStatementAction (SqlFetchStatementAction node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1057, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFetchStatementAction (SqlFetchStatementAction node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1057, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFetchStatementAction (SqlFetchStatementAction node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [DelegateRequest(0, 1057, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFetchStatementAction (SqlFetchStatementAction node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// A fetch target forwards each phase directly to Compound.
    /// </summary>
    [DelegateRequest(0, 1058, VisitorRequest.Visit)]
    protected virtual void VisitFetchTarget (SqlFetchTarget node, TContext ctx) { VisitCompound(node, ctx); }

    [DelegateRequest(0, 1058, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFetchTarget (SqlFetchTarget node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1058, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFetchTarget (SqlFetchTarget node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1058, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFetchTarget (SqlFetchTarget node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [DelegateRequest(0, 1058, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFetchTarget (SqlFetchTarget node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// SqlForKeywordTime nodes forward each phase directly to Compound.
    /// </summary>
    [DelegateRequest(0, 1059, VisitorRequest.Visit)]
    protected virtual void VisitForKeywordTime (SqlForKeywordTime node, TContext ctx) { VisitCompound(node, ctx); }

    [DelegateRequest(0, 1059, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForKeywordTime (SqlForKeywordTime node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1059, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForKeywordTime (SqlForKeywordTime node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1059, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForKeywordTime (SqlForKeywordTime node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [DelegateRequest(0, 1059, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForKeywordTime (SqlForKeywordTime node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// FromElement is the broadest level of the table chain. TableReference, and through it
    /// TableFactor and TableOrQueryFactorBase, forward here, and this level then forwards to
    /// Compound.
    /// </summary>
    [DelegateRequest(0, 1060, VisitorRequest.Visit)]
    protected virtual void VisitFromElement (SqlFromElement node, TContext ctx) { VisitCompound(node, ctx); }

    [DelegateRequest(0, 1060, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFromElement (SqlFromElement node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1060, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFromElement (SqlFromElement node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1060, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFromElement (SqlFromElement node, TContext ctx) { EnterNodeCompound(node, ctx); }

    /// <summary>
    /// Overriding ExitNodeFromElement without calling base stops ExitNode at this level for every
    /// table reference and factor that forwards here.
    /// </summary>
    [DelegateRequest(0, 1060, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFromElement (SqlFromElement node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// A data change statement forwards each phase directly to Compound.
    /// </summary>
    [DelegateRequest(0, 1061, VisitorRequest.Visit)]
    protected virtual void VisitDataChangeStatement (SqlDataChangeStatement node, TContext ctx) { VisitCompound(node, ctx); }

    [DelegateRequest(0, 1061, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDataChangeStatement (SqlDataChangeStatement node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1061, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDataChangeStatement (SqlDataChangeStatement node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1061, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDataChangeStatement (SqlDataChangeStatement node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [DelegateRequest(0, 1061, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDataChangeStatement (SqlDataChangeStatement node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// Join elements, join specifications and join types each forward directly to Compound, with no
    /// shared join level in between.
    /// </summary>
    [DelegateRequest(0, 1062, VisitorRequest.Visit)]
    protected virtual void VisitJoinElement (SqlJoinElement node, TContext ctx) { VisitCompound(node, ctx); }

    [DelegateRequest(0, 1062, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJoinElement (SqlJoinElement node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1062, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJoinElement (SqlJoinElement node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1062, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJoinElement (SqlJoinElement node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [DelegateRequest(0, 1062, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJoinElement (SqlJoinElement node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// A join specification forwards each phase directly to Compound.
    /// </summary>
    [DelegateRequest(0, 1063, VisitorRequest.Visit)]
    protected virtual void VisitJoinSpecification (SqlJoinSpecification node, TContext ctx) { VisitCompound(node, ctx); }

    [DelegateRequest(0, 1063, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJoinSpecification (SqlJoinSpecification node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1063, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJoinSpecification (SqlJoinSpecification node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1063, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJoinSpecification (SqlJoinSpecification node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [DelegateRequest(0, 1063, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJoinSpecification (SqlJoinSpecification node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// A join type forwards each phase directly to Compound.
    /// </summary>
    [DelegateRequest(0, 1064, VisitorRequest.Visit)]
    protected virtual void VisitJoinType (SqlJoinType node, TContext ctx) { VisitCompound(node, ctx); }

    [DelegateRequest(0, 1064, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJoinType (SqlJoinType node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1064, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJoinType (SqlJoinType node, TContext ctx) { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(0, 1064, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJoinType (SqlJoinType node, TContext ctx) { EnterNodeCompound(node, ctx); }

    [DelegateRequest(0, 1064, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJoinType (SqlJoinType node, TContext ctx) { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// A table factor is treated as a table reference. For a SqlTableOrQueryFactorBase, the Visit
    /// phase runs VisitTableOrQueryFactorBase, VisitTableFactor, VisitTableReference,
    /// VisitFromElement and VisitCompound, five calls deep.
    /// </summary>
    [DelegateRequest(0, 1065, VisitorRequest.Visit)]
    protected virtual void VisitTableFactor (SqlTableFactor node, TContext ctx) { VisitTableReference(node, ctx); }

    [DelegateRequest(0, 1065, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableFactor (SqlTableFactor node, TContext ctx) { BeforeChildrenTableReference(node, ctx); }

    [DelegateRequest(0, 1065, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableFactor (SqlTableFactor node, TContext ctx) { AfterChildrenTableReference(node, ctx); }

    [DelegateRequest(0, 1065, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableFactor (SqlTableFactor node, TContext ctx) { EnterNodeTableReference(node, ctx); }

    /// <summary>
    /// ExitNode for a table factor passes through TableReference and FromElement before reaching
    /// ExitNodeCompound.
    /// </summary>
    [DelegateRequest(0, 1065, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableFactor (SqlTableFactor node, TContext ctx) { ExitNodeTableReference(node, ctx); }

    /// <summary>
    /// TableOrQueryFactorBase sits at the narrow end of the longest chain here. An override of
    /// VisitTableFactor that omits the base call stops this node at the TableFactor level, so the
    /// TableReference, FromElement and Compound handlers are not reached for it.
    /// </summary>
    [DelegateRequest(0, 1066, VisitorRequest.Visit)]
    protected virtual void VisitTableOrQueryFactorBase (SqlTableOrQueryFactorBase node, TContext ctx) { VisitTableFactor(node, ctx); }

    /// <summary>
    /// BeforeChildren for this type passes through four broader levels: TableFactor,
    /// TableReference, FromElement, then Compound.
    /// </summary>
    [DelegateRequest(0, 1066, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOrQueryFactorBase (SqlTableOrQueryFactorBase node, TContext ctx) { BeforeChildrenTableFactor(node, ctx); }

    [DelegateRequest(0, 1066, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOrQueryFactorBase (SqlTableOrQueryFactorBase node, TContext ctx) { AfterChildrenTableFactor(node, ctx); }

    [DelegateRequest(0, 1066, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOrQueryFactorBase (SqlTableOrQueryFactorBase node, TContext ctx) { EnterNodeTableFactor(node, ctx); }

    [DelegateRequest(0, 1066, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOrQueryFactorBase (SqlTableOrQueryFactorBase node, TContext ctx) { ExitNodeTableFactor(node, ctx); }

    /// <summary>
    /// TableReference sits between the factor types and FromElement, so overriding here affects
    /// table factors and table-or-query factor bases as well.
    /// </summary>
    [DelegateRequest(0, 1067, VisitorRequest.Visit)]
    protected virtual void VisitTableReference (SqlTableReference node, TContext ctx) { VisitFromElement(node, ctx); }

    [DelegateRequest(0, 1067, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableReference (SqlTableReference node, TContext ctx) { BeforeChildrenFromElement(node, ctx); }

    [DelegateRequest(0, 1067, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableReference (SqlTableReference node, TContext ctx) { AfterChildrenFromElement(node, ctx); }

    [DelegateRequest(0, 1067, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableReference (SqlTableReference node, TContext ctx) { EnterNodeFromElement(node, ctx); }

    /// <summary>
    /// ExitNode for a table reference forwards to ExitNodeFromElement, which hands the node on to
    /// ExitNodeCompound.
    /// </summary>
    [DelegateRequest(0, 1067, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableReference (SqlTableReference node, TContext ctx) { ExitNodeFromElement(node, ctx); }
}
