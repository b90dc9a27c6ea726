/*
 * Gives each of a set of SQL syntax-tree node types (partitioned joins, table factors, function
 * calls, composite arguments and XML table queries) five overridable hooks, one for each
 * VisitorRequest phase: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Every hook
 * only passes the node and context on to the hook of the same phase for a broader node kind, so by
 * default a specific node is handled the same way as that kind. A subclass that overrides a broad
 * hook such as VisitCompound changes every node type here that forwards to it. Overriding a
 * specific hook limits the change to one node type. Each hook carries a DelegateRequest attribute
 * whose number is shared by the five hooks of one node type.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.AnsiSql.AST;

public abstract partial class SqlDelegateProvider<TContext>: DelegateProviderBase<TContext>
{
    /// <summary>
    /// SqlPartitionedJoinTable has no join-specific default and falls through to the Compound
    /// hooks. For example, an override of BeforeChildrenCompound also runs for partitioned joins
    /// unless BeforeChildrenPartitionedJoinTable is overridden too. All five hooks use 309, and
    /// each node type's group keeps one number that differs from the other groups in this file, so
    /// a copied group needs its number changed on all five lines.
    /// </summary>
    [DelegateRequest(0, 309, VisitorRequest.Visit)]
    protected virtual void VisitPartitionedJoinTable(SqlPartitionedJoinTable node, TContext ctx)=>VisitCompound(node, ctx);
    [DelegateRequest(0, 309, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartitionedJoinTable(SqlPartitionedJoinTable node, TContext ctx)=>BeforeChildrenCompound(node, ctx);
    [DelegateRequest(0, 309, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartitionedJoinTable(SqlPartitionedJoinTable node, TContext ctx)=>AfterChildrenCompound(node, ctx);
    [DelegateRequest(0, 309, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePartitionedJoinTable(SqlPartitionedJoinTable node, TContext ctx)=>EnterNodeCompound(node, ctx);
    [DelegateRequest(0, 309, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePartitionedJoinTable(SqlPartitionedJoinTable node, TContext ctx)=>ExitNodeCompound(node, ctx);
    /// <summary>
    /// SqlResultOption is routed to the Keyword hooks rather than to any table or compound hook, so
    /// keyword-level overrides decide its default handling. Its number, 965, stands apart from the
    /// consecutive 309–326 run used by its neighbours. Keep it as it is and do not renumber it to
    /// fit the sequence.
    /// </summary>
    [DelegateRequest(0, 965, VisitorRequest.Visit)]
    protected virtual void VisitResultOption(SqlResultOption node, TContext ctx)=>VisitKeyword(node, ctx);
    [DelegateRequest(0, 965, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenResultOption(SqlResultOption node, TContext ctx)=>BeforeChildrenKeyword(node, ctx);
    [DelegateRequest(0, 965, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenResultOption(SqlResultOption node, TContext ctx)=>AfterChildrenKeyword(node, ctx);
    [DelegateRequest(0, 965, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeResultOption(SqlResultOption node, TContext ctx)=>EnterNodeKeyword(node, ctx);
    [DelegateRequest(0, 965, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeResultOption(SqlResultOption node, TContext ctx)=>ExitNodeKeyword(node, ctx);
    /// <summary>
    /// SqlTableFunctionFactor falls through to the TableFactor hooks. SqlXmlTableFactor below does
    /// the same, so a TableFactor override changes both unless one of them overrides its own phase
    /// hook.
    /// </summary>
    [DelegateRequest(0, 310, VisitorRequest.Visit)]
    protected virtual void VisitTableFunctionFactor(SqlTableFunctionFactor node, TContext ctx)=>VisitTableFactor(node, ctx);
    [DelegateRequest(0, 310, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableFunctionFactor(SqlTableFunctionFactor node, TContext ctx)=>BeforeChildrenTableFactor(node, ctx);
    [DelegateRequest(0, 310, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableFunctionFactor(SqlTableFunctionFactor node, TContext ctx)=>AfterChildrenTableFactor(node, ctx);
    [DelegateRequest(0, 310, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableFunctionFactor(SqlTableFunctionFactor node, TContext ctx)=>EnterNodeTableFactor(node, ctx);
    [DelegateRequest(0, 310, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableFunctionFactor(SqlTableFunctionFactor node, TContext ctx)=>ExitNodeTableFactor(node, ctx);
    /// <summary>
    /// SqlTableOrQueryFactor forwards to the TableOrQueryFactorBase hooks, the same targets as
    /// SqlTableOrQueryFactorExpression. A change to a TableOrQueryFactorBase hook therefore reaches
    /// both node types at once.
    /// </summary>
    [DelegateRequest(0, 311, VisitorRequest.Visit)]
    protected virtual void VisitTableOrQueryFactor(SqlTableOrQueryFactor node, TContext ctx)=>VisitTableOrQueryFactorBase(node, ctx);
    [DelegateRequest(0, 311, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOrQueryFactor(SqlTableOrQueryFactor node, TContext ctx)=>BeforeChildrenTableOrQueryFactorBase(node, ctx);
    [DelegateRequest(0, 311, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOrQueryFactor(SqlTableOrQueryFactor node, TContext ctx)=>AfterChildrenTableOrQueryFactorBase(node, ctx);
    [DelegateRequest(0, 311, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOrQueryFactor(SqlTableOrQueryFactor node, TContext ctx)=>EnterNodeTableOrQueryFactorBase(node, ctx);
    [DelegateRequest(0, 311, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOrQueryFactor(SqlTableOrQueryFactor node, TContext ctx)=>ExitNodeTableOrQueryFactorBase(node, ctx);
    /// <summary>
    /// Despite its name, SqlTableOrQueryFactorExpression is not routed to any Expr or FunctionExpr
    /// hook. It goes to TableOrQueryFactorBase, so an override of VisitExpr does not reach it
    /// through these defaults.
    /// </summary>
    [DelegateRequest(0, 312, VisitorRequest.Visit)]
    protected virtual void VisitTableOrQueryFactorExpression(SqlTableOrQueryFactorExpression node, TContext ctx)=>VisitTableOrQueryFactorBase(node, ctx);
    [DelegateRequest(0, 312, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOrQueryFactorExpression(SqlTableOrQueryFactorExpression node, TContext ctx)=>BeforeChildrenTableOrQueryFactorBase(node, ctx);
    [DelegateRequest(0, 312, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOrQueryFactorExpression(SqlTableOrQueryFactorExpression node, TContext ctx)=>AfterChildrenTableOrQueryFactorBase(node, ctx);
    [DelegateRequest(0, 312, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOrQueryFactorExpression(SqlTableOrQueryFactorExpression node, TContext ctx)=>EnterNodeTableOrQueryFactorBase(node, ctx);
    [DelegateRequest(0, 312, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOrQueryFactorExpression(SqlTableOrQueryFactorExpression node, TContext ctx)=>ExitNodeTableOrQueryFactorBase(node, ctx);
    /// <summary>
    /// SqlXmlTableFactor is handled as a plain table factor by default, through the same
    /// TableFactor hooks as SqlTableFunctionFactor.
    /// </summary>
    [DelegateRequest(0, 313, VisitorRequest.Visit)]
    protected virtual void VisitXmlTableFactor(SqlXmlTableFactor node, TContext ctx)=>VisitTableFactor(node, ctx);
    [DelegateRequest(0, 313, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenXmlTableFactor(SqlXmlTableFactor node, TContext ctx)=>BeforeChildrenTableFactor(node, ctx);
    [DelegateRequest(0, 313, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenXmlTableFactor(SqlXmlTableFactor node, TContext ctx)=>AfterChildrenTableFactor(node, ctx);
    [DelegateRequest(0, 313, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeXmlTableFactor(SqlXmlTableFactor node, TContext ctx)=>EnterNodeTableFactor(node, ctx);
    [DelegateRequest(0, 313, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeXmlTableFactor(SqlXmlTableFactor node, TContext ctx)=>ExitNodeTableFactor(node, ctx);
    /// <summary>
    /// SqlAsNamePostArgument is one of the three post-argument node types that forward straight to
    /// the Compound hooks. In this file Compound receives five node types: the partitioned join,
    /// the three post-argument kinds and SqlXmlPassingClauseExpr.
    /// </summary>
    [DelegateRequest(0, 314, VisitorRequest.Visit)]
    protected virtual void VisitAsNamePostArgument(SqlAsNamePostArgument node, TContext ctx)=>VisitCompound(node, ctx);
    [DelegateRequest(0, 314, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAsNamePostArgument(SqlAsNamePostArgument node, TContext ctx)=>BeforeChildrenCompound(node, ctx);
    [DelegateRequest(0, 314, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAsNamePostArgument(SqlAsNamePostArgument node, TContext ctx)=>AfterChildrenCompound(node, ctx);
    [DelegateRequest(0, 314, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAsNamePostArgument(SqlAsNamePostArgument node, TContext ctx)=>EnterNodeCompound(node, ctx);
    [DelegateRequest(0, 314, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAsNamePostArgument(SqlAsNamePostArgument node, TContext ctx)=>ExitNodeCompound(node, ctx);
    /// <summary>
    /// SqlForExprPostArgument follows the same Compound routing as the other post-argument kinds.
    /// Giving it distinct behaviour means overriding its own hooks, not Compound, which would also
    /// change the four other Compound-routed types.
    /// </summary>
    [DelegateRequest(0, 315, VisitorRequest.Visit)]
    protected virtual void VisitForExprPostArgument(SqlForExprPostArgument node, TContext ctx)=>VisitCompound(node, ctx);
    [DelegateRequest(0, 315, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForExprPostArgument(SqlForExprPostArgument node, TContext ctx)=>BeforeChildrenCompound(node, ctx);
    [DelegateRequest(0, 315, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForExprPostArgument(SqlForExprPostArgument node, TContext ctx)=>AfterChildrenCompound(node, ctx);
    [DelegateRequest(0, 315, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForExprPostArgument(SqlForExprPostArgument node, TContext ctx)=>EnterNodeCompound(node, ctx);
    [DelegateRequest(0, 315, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForExprPostArgument(SqlForExprPostArgument node, TContext ctx)=>ExitNodeCompound(node, ctx);
    /// <summary>
    /// SqlFromExprPostArgument also ends in the Compound hooks, with number 316 on all five phases.
    /// </summary>
    [DelegateRequest(0, 316, VisitorRequest.Visit)]
    protected virtual void VisitFromExprPostArgument(SqlFromExprPostArgument node, TContext ctx)=>VisitCompound(node, ctx);
    [DelegateRequest(0, 316, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFromExprPostArgument(SqlFromExprPostArgument node, TContext ctx)=>BeforeChildrenCompound(node, ctx);
    [DelegateRequest(0, 316, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFromExprPostArgument(SqlFromExprPostArgument node, TContext ctx)=>AfterChildrenCompound(node, ctx);
    [DelegateRequest(0, 316, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFromExprPostArgument(SqlFromExprPostArgument node, TContext ctx)=>EnterNodeCompound(node, ctx);
    [DelegateRequest(0, 316, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFromExprPostArgument(SqlFromExprPostArgument node, TContext ctx)=>ExitNodeCompound(node, ctx);
    /// <summary>
    /// SqlCompositeArgument forwards to the ArgumentBase hooks, not to Compound like the
    /// post-argument types above. Overrides made for post-arguments through Compound therefore do
    /// not affect it.
    /// </summary>
    [DelegateRequest(0, 317, VisitorRequest.Visit)]
    protected virtual void VisitCompositeArgument(SqlCompositeArgument node, TContext ctx)=>VisitArgumentBase(node, ctx);
    [DelegateRequest(0, 317, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCompositeArgument(SqlCompositeArgument node, TContext ctx)=>BeforeChildrenArgumentBase(node, ctx);
    [DelegateRequest(0, 317, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCompositeArgument(SqlCompositeArgument node, TContext ctx)=>AfterChildrenArgumentBase(node, ctx);
    [DelegateRequest(0, 317, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCompositeArgument(SqlCompositeArgument node, TContext ctx)=>EnterNodeArgumentBase(node, ctx);
    [DelegateRequest(0, 317, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCompositeArgument(SqlCompositeArgument node, TContext ctx)=>ExitNodeArgumentBase(node, ctx);
    /// <summary>
    /// This is the only two-level chain in this file. With no overrides, VisitCompositeFunction
    /// calls VisitFunctionExpr, which calls VisitExpr. Overriding VisitFunctionExpr therefore
    /// intercepts both SqlFunctionExpr and SqlCompositeFunction unless VisitCompositeFunction is
    /// overridden as well.
    /// </summary>
    [DelegateRequest(0, 318, VisitorRequest.Visit)]
    protected virtual void VisitCompositeFunction(SqlCompositeFunction node, TContext ctx)=>VisitFunctionExpr(node, ctx);
    [DelegateRequest(0, 318, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCompositeFunction(SqlCompositeFunction node, TContext ctx)=>BeforeChildrenFunctionExpr(node, ctx);
    [DelegateRequest(0, 318, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCompositeFunction(SqlCompositeFunction node, TContext ctx)=>AfterChildrenFunctionExpr(node, ctx);
    [DelegateRequest(0, 318, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCompositeFunction(SqlCompositeFunction node, TContext ctx)=>EnterNodeFunctionExpr(node, ctx);
    [DelegateRequest(0, 318, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCompositeFunction(SqlCompositeFunction node, TContext ctx)=>ExitNodeFunctionExpr(node, ctx);
    /// <summary>
    /// SqlFunctionExpr forwards to the Expr hooks and is also the target of the
    /// SqlCompositeFunction hooks. Any change made here spreads to composite functions in the same
    /// phase.
    /// </summary>
    [DelegateRequest(0, 319, VisitorRequest.Visit)]
    protected virtual void VisitFunctionExpr(SqlFunctionExpr node, TContext ctx)=>VisitExpr(node, ctx);
    [DelegateRequest(0, 319, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFunctionExpr(SqlFunctionExpr node, TContext ctx)=>BeforeChildrenExpr(node, ctx);
    [DelegateRequest(0, 319, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFunctionExpr(SqlFunctionExpr node, TContext ctx)=>AfterChildrenExpr(node, ctx);
    [DelegateRequest(0, 319, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFunctionExpr(SqlFunctionExpr node, TContext ctx)=>EnterNodeExpr(node, ctx);
    [DelegateRequest(0, 319, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFunctionExpr(SqlFunctionExpr node, TContext ctx)=>ExitNodeExpr(node, ctx);
    /// <summary>
    /// SqlXmlQuery goes directly to the Expr hooks and skips FunctionExpr. Overrides of
    /// FunctionExpr hooks do not apply to it, but overrides of Expr hooks do.
    /// </summary>
    [DelegateRequest(0, 320, VisitorRequest.Visit)]
    protected virtual void VisitXmlQuery(SqlXmlQuery node, TContext ctx)=>VisitExpr(node, ctx);
    [DelegateRequest(0, 320, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenXmlQuery(SqlXmlQuery node, TContext ctx)=>BeforeChildrenExpr(node, ctx);
    [DelegateRequest(0, 320, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenXmlQuery(SqlXmlQuery node, TContext ctx)=>AfterChildrenExpr(node, ctx);
    [DelegateRequest(0, 320, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeXmlQuery(SqlXmlQuery node, TContext ctx)=>EnterNodeExpr(node, ctx);
    [DelegateRequest(0, 320, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeXmlQuery(SqlXmlQuery node, TContext ctx)=>ExitNodeExpr(node, ctx);
    /// <summary>
    /// SqlXmlColumnForOrdinality and SqlXmlRegularColumnDefinition both forward to the
    /// XmlColumnElement hooks, so a change there affects both column kinds unless one overrides its
    /// own hook.
    /// </summary>
    [DelegateRequest(0, 321, VisitorRequest.Visit)]
    protected virtual void VisitXmlColumnForOrdinality(SqlXmlColumnForOrdinality node, TContext ctx)=>VisitXmlColumnElement(node, ctx);
    [DelegateRequest(0, 321, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenXmlColumnForOrdinality(SqlXmlColumnForOrdinality node, TContext ctx)=>BeforeChildrenXmlColumnElement(node, ctx);
    [DelegateRequest(0, 321, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenXmlColumnForOrdinality(SqlXmlColumnForOrdinality node, TContext ctx)=>AfterChildrenXmlColumnElement(node, ctx);
    [DelegateRequest(0, 321, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeXmlColumnForOrdinality(SqlXmlColumnForOrdinality node, TContext ctx)=>EnterNodeXmlColumnElement(node, ctx);
    [DelegateRequest(0, 321, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeXmlColumnForOrdinality(SqlXmlColumnForOrdinality node, TContext ctx)=>ExitNodeXmlColumnElement(node, ctx);
    /// <summary>
    /// SqlXmlColumns is routed to the XmlTableFunctionOptions hooks, as SqlXmlPassingClause is. The
    /// two node types share one default per phase.
    /// </summary>
    [DelegateRequest(0, 322, VisitorRequest.Visit)]
    protected virtual void VisitXmlColumns(SqlXmlColumns node, TContext ctx)=>VisitXmlTableFunctionOptions(node, ctx);
    [DelegateRequest(0, 322, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenXmlColumns(SqlXmlColumns node, TContext ctx)=>BeforeChildrenXmlTableFunctionOptions(node, ctx);
    [DelegateRequest(0, 322, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenXmlColumns(SqlXmlColumns node, TContext ctx)=>AfterChildrenXmlTableFunctionOptions(node, ctx);
    [DelegateRequest(0, 322, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeXmlColumns(SqlXmlColumns node, TContext ctx)=>EnterNodeXmlTableFunctionOptions(node, ctx);
    [DelegateRequest(0, 322, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeXmlColumns(SqlXmlColumns node, TContext ctx)=>ExitNodeXmlTableFunctionOptions(node, ctx);
    /// <summary>
    /// SqlXmlPassingClause forwards to XmlTableFunctionOptions, while SqlXmlPassingClauseExpr below
    /// forwards to Compound instead. A hook written for XmlTableFunctionOptions reaches this node
    /// but not that one.
    /// </summary>
    [DelegateRequest(0, 323, VisitorRequest.Visit)]
    protected virtual void VisitXmlPassingClause(SqlXmlPassingClause node, TContext ctx)=>VisitXmlTableFunctionOptions(node, ctx);
    [DelegateRequest(0, 323, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenXmlPassingClause(SqlXmlPassingClause node, TContext ctx)=>BeforeChildrenXmlTableFunctionOptions(node, ctx);
    [DelegateRequest(0, 323, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenXmlPassingClause(SqlXmlPassingClause node, TContext ctx)=>AfterChildrenXmlTableFunctionOptions(node, ctx);
    [DelegateRequest(0, 323, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeXmlPassingClause(SqlXmlPassingClause node, TContext ctx)=>EnterNodeXmlTableFunctionOptions(node, ctx);
    [DelegateRequest(0, 323, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeXmlPassingClause(SqlXmlPassingClause node, TContext ctx)=>ExitNodeXmlTableFunctionOptions(node, ctx);
    /// <summary>
    /// SqlXmlPassingClauseExpr shares the Compound defaults with the partitioned join and
    /// post-argument types, not with the other XML node types in this file.
    /// </summary>
    [DelegateRequest(0, 324, VisitorRequest.Visit)]
    protected virtual void VisitXmlPassingClauseExpr(SqlXmlPassingClauseExpr node, TContext ctx)=>VisitCompound(node, ctx);
    [DelegateRequest(0, 324, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenXmlPassingClauseExpr(SqlXmlPassingClauseExpr node, TContext ctx)=>BeforeChildrenCompound(node, ctx);
    [DelegateRequest(0, 324, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenXmlPassingClauseExpr(SqlXmlPassingClauseExpr node, TContext ctx)=>AfterChildrenCompound(node, ctx);
    [DelegateRequest(0, 324, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeXmlPassingClauseExpr(SqlXmlPassingClauseExpr node, TContext ctx)=>EnterNodeCompound(node, ctx);
    [DelegateRequest(0, 324, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeXmlPassingClauseExpr(SqlXmlPassingClauseExpr node, TContext ctx)=>ExitNodeCompound(node, ctx);
    /// <summary>
    /// SqlXmlRegularColumnDefinition uses the XmlColumnElement hooks, number 325. Its Default node
    /// below is not routed through these hooks.
    /// </summary>
    [DelegateRequest(0, 325, VisitorRequest.Visit)]
    protected virtual void VisitXmlRegularColumnDefinition(SqlXmlRegularColumnDefinition node, TContext ctx)=>VisitXmlColumnElement(node, ctx);
    [DelegateRequest(0, 325, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenXmlRegularColumnDefinition(SqlXmlRegularColumnDefinition node, TContext ctx)=>BeforeChildrenXmlColumnElement(node, ctx);
    [DelegateRequest(0, 325, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenXmlRegularColumnDefinition(SqlXmlRegularColumnDefinition node, TContext ctx)=>AfterChildrenXmlColumnElement(node, ctx);
    [DelegateRequest(0, 325, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeXmlRegularColumnDefinition(SqlXmlRegularColumnDefinition node, TContext ctx)=>EnterNodeXmlColumnElement(node, ctx);
    [DelegateRequest(0, 325, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeXmlRegularColumnDefinition(SqlXmlRegularColumnDefinition node, TContext ctx)=>ExitNodeXmlColumnElement(node, ctx);
    /// <summary>
    /// SqlXmlRegularColumnDefinitionDefault forwards to VisitXmlRegularColumnDefinitionOption, not
    /// to VisitXmlRegularColumnDefinition. Overriding VisitXmlRegularColumnDefinition therefore
    /// leaves this node's default unchanged, and XmlColumnElement overrides do not reach it either.
    /// </summary>
    [DelegateRequest(0, 326, VisitorRequest.Visit)]
    protected virtual void VisitXmlRegularColumnDefinitionDefault(SqlXmlRegularColumnDefinitionDefault node, TContext ctx)=>VisitXmlRegularColumnDefinitionOption(node, ctx);
}
