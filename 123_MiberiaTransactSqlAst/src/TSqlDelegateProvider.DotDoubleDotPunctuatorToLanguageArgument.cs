/*
 * Sends traversal callbacks for T-SQL-specific syntax nodes to the handlers of the broader ANSI
 * SQL node kind each one belongs to, so a node without dedicated handling is treated like its
 * general category. Each node type gets protected virtual methods, one per traversal request kind
 * named in its DelegateRequestAttribute. Each method hands its node and context to the same
 * request kind on a category handler: Operator, Name, Stat, Compound, ForArgumentsMode,
 * SelectBodyClause, ForKeywordTime, InsertionTarget, BaseLabeledStat or ArgumentBase. The TContext
 * value passes through unchanged, so any traversal state lives in the context and the category
 * handlers, not here. A subclass changes handling for one node type by overriding that type's
 * method.
 */
namespace Miberia.Transact.Sql.Ast;

[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRootAttribute((byte)1, 609)]
public abstract partial class TSqlDelegateProvider<TContext> : global::Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> {

    /// <summary>
    /// BeforeChildren handling for the dot-double-dot punctuator defers to BeforeChildrenOperator,
    /// so the punctuator is processed like any operator token. The node goes in without a cast, so
    /// at compile time the compiler picks the BeforeChildrenOperator overload that best matches
    /// TSqlDotDoubleDotPunctuator. The second attribute argument is the same for all methods of
    /// this node type here.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 606, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDotDoubleDotPunctuator(global::Miberia.Transact.Sql.Ast.TSqlDotDoubleDotPunctuator node, TContext ctx) => this.BeforeChildrenOperator(node, ctx);

    /// <summary>
    /// Mirrors the BeforeChildren method above, deferring to AfterChildrenOperator. If an override
    /// replaces only one of the two, the other still falls back to operator handling, so paired
    /// work split across both phases needs both overridden.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 606, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDotDoubleDotPunctuator(global::Miberia.Transact.Sql.Ast.TSqlDotDoubleDotPunctuator node, TContext ctx) => this.AfterChildrenOperator(node, ctx);

    /// <summary>
    /// EnterNode for the punctuator defers to EnterNodeOperator. An override that does not call
    /// base skips the operator handler for this node type only; other operator nodes still reach it
    /// through their own methods.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 606, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDotDoubleDotPunctuator(global::Miberia.Transact.Sql.Ast.TSqlDotDoubleDotPunctuator node, TContext ctx) => this.EnterNodeOperator(node, ctx);

    /// <summary>
    /// ExitNode counterpart of the EnterNode method above, deferring to ExitNodeOperator with the
    /// same node and context.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 606, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDotDoubleDotPunctuator(global::Miberia.Transact.Sql.Ast.TSqlDotDoubleDotPunctuator node, TContext ctx) => this.ExitNodeOperator(node, ctx);

    /// <summary>
    /// Visit for the double-dot identifier goes to VisitName. The explicit cast to SqlName makes
    /// overload resolution pick the VisitName taking SqlName, even if an overload with a closer
    /// parameter type exists. For example, visiting such an identifier with context c ends in
    /// VisitName((SqlName)node, c), so it gets ordinary name handling.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 435, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitDoubleDotIdentifier(global::Miberia.Transact.Sql.Ast.TSqlDoubleDotIdentifier node, TContext ctx) => this.VisitName((global::Miberia.AnsiSql.AST.SqlName)node, ctx);

    /// <summary>
    /// Uses the same SqlName cast as the Visit method, so each request kind for this identifier
    /// reaches the same overload family; here that is BeforeChildrenName.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 435, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDoubleDotIdentifier(global::Miberia.Transact.Sql.Ast.TSqlDoubleDotIdentifier node, TContext ctx) => this.BeforeChildrenName((global::Miberia.AnsiSql.AST.SqlName)node, ctx);

    /// <summary>
    /// AfterChildren for the identifier defers to AfterChildrenName through the SqlName cast; it
    /// pairs with the BeforeChildren method above.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 435, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDoubleDotIdentifier(global::Miberia.Transact.Sql.Ast.TSqlDoubleDotIdentifier node, TContext ctx) => this.AfterChildrenName((global::Miberia.AnsiSql.AST.SqlName)node, ctx);

    /// <summary>
    /// EnterNode deferring to EnterNodeName. Overriding it without calling base leaves the name
    /// handler unrun for double-dot identifiers only.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 435, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDoubleDotIdentifier(global::Miberia.Transact.Sql.Ast.TSqlDoubleDotIdentifier node, TContext ctx) => this.EnterNodeName((global::Miberia.AnsiSql.AST.SqlName)node, ctx);

    /// <summary>
    /// ExitNode deferring to ExitNodeName under the same cast.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 435, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDoubleDotIdentifier(global::Miberia.Transact.Sql.Ast.TSqlDoubleDotIdentifier node, TContext ctx) => this.ExitNodeName((global::Miberia.AnsiSql.AST.SqlName)node, ctx);

    /// <summary>
    /// The empty statement is visited as a generic statement through VisitStat. The cast to SqlStat
    /// fixes the overload, so it gets exactly the handling any SqlStat receives unless this method
    /// is overridden.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 436, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitEmptyStat(global::Miberia.Transact.Sql.Ast.TSqlEmptyStat node, TContext ctx) => this.VisitStat((global::Miberia.AnsiSql.AST.SqlStat)node, ctx);

    /// <summary>
    /// BeforeChildren for the empty statement defers to BeforeChildrenStat. Whether the node has
    /// children to come between this call and the AfterChildren one is decided by the node and the
    /// dispatcher, not here.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 436, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEmptyStat(global::Miberia.Transact.Sql.Ast.TSqlEmptyStat node, TContext ctx) => this.BeforeChildrenStat((global::Miberia.AnsiSql.AST.SqlStat)node, ctx);

    /// <summary>
    /// AfterChildren for the empty statement defers to AfterChildrenStat with the same SqlStat
    /// cast.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 436, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEmptyStat(global::Miberia.Transact.Sql.Ast.TSqlEmptyStat node, TContext ctx) => this.AfterChildrenStat((global::Miberia.AnsiSql.AST.SqlStat)node, ctx);

    /// <summary>
    /// EnterNode for the empty statement defers to EnterNodeStat. The context object is passed
    /// along as is, so statement-level state held in it is shared with every other statement kind.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 436, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEmptyStat(global::Miberia.Transact.Sql.Ast.TSqlEmptyStat node, TContext ctx) => this.EnterNodeStat((global::Miberia.AnsiSql.AST.SqlStat)node, ctx);

    /// <summary>
    /// ExitNode counterpart, deferring to ExitNodeStat.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 436, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEmptyStat(global::Miberia.Transact.Sql.Ast.TSqlEmptyStat node, TContext ctx) => this.ExitNodeStat((global::Miberia.AnsiSql.AST.SqlStat)node, ctx);

    /// <summary>
    /// The equal-default node is visited as a compound node. No cast is written, so the
    /// VisitCompound overload is chosen from TSqlEqualDefault's static type and may differ from the
    /// one chosen by the explicitly cast calls further down.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 437, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitEqualDefault(global::Miberia.Transact.Sql.Ast.TSqlEqualDefault node, TContext ctx) => this.VisitCompound(node, ctx);

    /// <summary>
    /// BeforeChildren for equal-default defers to BeforeChildrenCompound under the same uncast
    /// overload resolution.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 437, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEqualDefault(global::Miberia.Transact.Sql.Ast.TSqlEqualDefault node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren for equal-default, deferring to AfterChildrenCompound.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 437, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEqualDefault(global::Miberia.Transact.Sql.Ast.TSqlEqualDefault node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

    /// <summary>
    /// EnterNode for equal-default defers to EnterNodeCompound. Overriding it without calling base
    /// removes the compound handling for this node type alone.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 437, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEqualDefault(global::Miberia.Transact.Sql.Ast.TSqlEqualDefault node, TContext ctx) => this.EnterNodeCompound(node, ctx);

    /// <summary>
    /// ExitNode for equal-default, deferring to ExitNodeCompound.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 437, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEqualDefault(global::Miberia.Transact.Sql.Ast.TSqlEqualDefault node, TContext ctx) => this.ExitNodeCompound(node, ctx);

    /// <summary>
    /// The expression-or-column-pointer node is visited as a compound through VisitCompound, with
    /// the overload picked from the node's own static type.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 438, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitExprOrColumnPointer(global::Miberia.Transact.Sql.Ast.TSqlExprOrColumnPointer node, TContext ctx) => this.VisitCompound(node, ctx);

    /// <summary>
    /// BeforeChildren for this node defers to BeforeChildrenCompound, the same target as the other
    /// uncast compound nodes in this class.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 438, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExprOrColumnPointer(global::Miberia.Transact.Sql.Ast.TSqlExprOrColumnPointer node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren deferring to AfterChildrenCompound.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 438, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExprOrColumnPointer(global::Miberia.Transact.Sql.Ast.TSqlExprOrColumnPointer node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

    /// <summary>
    /// EnterNode deferring to EnterNodeCompound.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 438, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExprOrColumnPointer(global::Miberia.Transact.Sql.Ast.TSqlExprOrColumnPointer node, TContext ctx) => this.EnterNodeCompound(node, ctx);

    /// <summary>
    /// ExitNode deferring to ExitNodeCompound, closing the set for this node type.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 438, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExprOrColumnPointer(global::Miberia.Transact.Sql.Ast.TSqlExprOrColumnPointer node, TContext ctx) => this.ExitNodeCompound(node, ctx);

    /// <summary>
    /// The FOR-arguments node also reaches VisitCompound, but through an explicit SqlCompound cast,
    /// unlike the equal-default and pointer nodes. That cast pins the SqlCompound overload, so
    /// changing the cast or removing it can route this node to a different handler.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 439, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitForArguments(global::Miberia.Transact.Sql.Ast.TSqlForArguments node, TContext ctx) => this.VisitCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);

    /// <summary>
    /// BeforeChildren for FOR-arguments defers to BeforeChildrenCompound under the SqlCompound
    /// cast.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 439, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForArguments(global::Miberia.Transact.Sql.Ast.TSqlForArguments node, TContext ctx) => this.BeforeChildrenCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);

    /// <summary>
    /// AfterChildren for FOR-arguments, deferring to AfterChildrenCompound with the same cast.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 439, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForArguments(global::Miberia.Transact.Sql.Ast.TSqlForArguments node, TContext ctx) => this.AfterChildrenCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);

    /// <summary>
    /// EnterNode for FOR-arguments defers to EnterNodeCompound.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 439, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForArguments(global::Miberia.Transact.Sql.Ast.TSqlForArguments node, TContext ctx) => this.EnterNodeCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);

    /// <summary>
    /// ExitNode for FOR-arguments defers to ExitNodeCompound.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 439, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForArguments(global::Miberia.Transact.Sql.Ast.TSqlForArguments node, TContext ctx) => this.ExitNodeCompound((global::Miberia.AnsiSql.AST.SqlCompound)node, ctx);

    /// <summary>
    /// The calls-options variant is visited through VisitForArgumentsMode, so it shares handling
    /// with the FOR-arguments option node below. The node is passed without a cast.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 440, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitForArgumentsCallsOptions(global::Miberia.Transact.Sql.Ast.TSqlForArgumentsCallsOptions node, TContext ctx) => this.VisitForArgumentsMode(node, ctx);

    /// <summary>
    /// BeforeChildren for calls-options defers to BeforeChildrenForArgumentsMode.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 440, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForArgumentsCallsOptions(global::Miberia.Transact.Sql.Ast.TSqlForArgumentsCallsOptions node, TContext ctx) => this.BeforeChildrenForArgumentsMode(node, ctx);

    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 440, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForArgumentsCallsOptions(global::Miberia.Transact.Sql.Ast.TSqlForArgumentsCallsOptions node, TContext ctx) => this.AfterChildrenForArgumentsMode(node, ctx);

    /// <summary>
    /// EnterNode for calls-options defers to EnterNodeForArgumentsMode. Overriding the mode handler
    /// itself would affect both mode node types at once, while overriding this method affects only
    /// calls-options.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 440, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForArgumentsCallsOptions(global::Miberia.Transact.Sql.Ast.TSqlForArgumentsCallsOptions node, TContext ctx) => this.EnterNodeForArgumentsMode(node, ctx);

    /// <summary>
    /// ExitNode for calls-options, deferring to ExitNodeForArgumentsMode.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 440, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForArgumentsCallsOptions(global::Miberia.Transact.Sql.Ast.TSqlForArgumentsCallsOptions node, TContext ctx) => this.ExitNodeForArgumentsMode(node, ctx);

    /// <summary>
    /// The FOR-arguments option node shares the ForArgumentsMode handlers with calls-options, again
    /// without a cast.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 441, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitForArgumentsOption(global::Miberia.Transact.Sql.Ast.TSqlForArgumentsOption node, TContext ctx) => this.VisitForArgumentsMode(node, ctx);

    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 441, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForArgumentsOption(global::Miberia.Transact.Sql.Ast.TSqlForArgumentsOption node, TContext ctx) => this.BeforeChildrenForArgumentsMode(node, ctx);

    /// <summary>
    /// AfterChildren for the option node defers to AfterChildrenForArgumentsMode.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 441, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForArgumentsOption(global::Miberia.Transact.Sql.Ast.TSqlForArgumentsOption node, TContext ctx) => this.AfterChildrenForArgumentsMode(node, ctx);

    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 441, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForArgumentsOption(global::Miberia.Transact.Sql.Ast.TSqlForArgumentsOption node, TContext ctx) => this.EnterNodeForArgumentsMode(node, ctx);

    /// <summary>
    /// ExitNode for the option node, deferring to ExitNodeForArgumentsMode.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 441, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForArgumentsOption(global::Miberia.Transact.Sql.Ast.TSqlForArgumentsOption node, TContext ctx) => this.ExitNodeForArgumentsMode(node, ctx);

    /// <summary>
    /// The FOR clause is visited as a select-body clause. The cast to SqlSelectBodyClause selects
    /// that overload, so it shares handling with the other clauses of a select body.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 442, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitForClause(global::Miberia.Transact.Sql.Ast.TSqlForClause node, TContext ctx) => this.VisitSelectBodyClause((global::Miberia.AnsiSql.AST.SqlSelectBodyClause)node, ctx);

    /// <summary>
    /// BeforeChildren for the FOR clause defers to BeforeChildrenSelectBodyClause.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 442, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForClause(global::Miberia.Transact.Sql.Ast.TSqlForClause node, TContext ctx) => this.BeforeChildrenSelectBodyClause((global::Miberia.AnsiSql.AST.SqlSelectBodyClause)node, ctx);

    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 442, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForClause(global::Miberia.Transact.Sql.Ast.TSqlForClause node, TContext ctx) => this.AfterChildrenSelectBodyClause((global::Miberia.AnsiSql.AST.SqlSelectBodyClause)node, ctx);

    /// <summary>
    /// EnterNode for the FOR clause defers to EnterNodeSelectBodyClause. Context state kept per
    /// clause is shared through ctx, which is passed through unchanged.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 442, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForClause(global::Miberia.Transact.Sql.Ast.TSqlForClause node, TContext ctx) => this.EnterNodeSelectBodyClause((global::Miberia.AnsiSql.AST.SqlSelectBodyClause)node, ctx);

    /// <summary>
    /// ExitNode for the FOR clause, deferring to ExitNodeSelectBodyClause.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 442, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForClause(global::Miberia.Transact.Sql.Ast.TSqlForClause node, TContext ctx) => this.ExitNodeSelectBodyClause((global::Miberia.AnsiSql.AST.SqlSelectBodyClause)node, ctx);

    /// <summary>
    /// The FOR SYSTEM_TIME ALL node is visited as a FOR-keyword time node through
    /// VisitForKeywordTime with a SqlForKeywordTime cast. For example, visiting it with context c
    /// ends in VisitForKeywordTime((SqlForKeywordTime)node, c), the same call the contained-in node
    /// makes.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 443, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitForSystemTimeAll(global::Miberia.Transact.Sql.Ast.TSqlForSystemTimeAll node, TContext ctx) => this.VisitForKeywordTime((global::Miberia.AnsiSql.AST.SqlForKeywordTime)node, ctx);

    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 443, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForSystemTimeAll(global::Miberia.Transact.Sql.Ast.TSqlForSystemTimeAll node, TContext ctx) => this.BeforeChildrenForKeywordTime((global::Miberia.AnsiSql.AST.SqlForKeywordTime)node, ctx);

    /// <summary>
    /// AfterChildren for the ALL form defers to AfterChildrenForKeywordTime.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 443, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForSystemTimeAll(global::Miberia.Transact.Sql.Ast.TSqlForSystemTimeAll node, TContext ctx) => this.AfterChildrenForKeywordTime((global::Miberia.AnsiSql.AST.SqlForKeywordTime)node, ctx);

    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 443, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForSystemTimeAll(global::Miberia.Transact.Sql.Ast.TSqlForSystemTimeAll node, TContext ctx) => this.EnterNodeForKeywordTime((global::Miberia.AnsiSql.AST.SqlForKeywordTime)node, ctx);

    /// <summary>
    /// ExitNode for the ALL form, deferring to ExitNodeForKeywordTime.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 443, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForSystemTimeAll(global::Miberia.Transact.Sql.Ast.TSqlForSystemTimeAll node, TContext ctx) => this.ExitNodeForKeywordTime((global::Miberia.AnsiSql.AST.SqlForKeywordTime)node, ctx);

    /// <summary>
    /// The CONTAINED IN form takes the same ForKeywordTime route as the ALL form. Overriding this
    /// method separates the two; overriding the ForKeywordTime handlers changes both.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 444, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitForSystemTimeContainedIn(global::Miberia.Transact.Sql.Ast.TSqlForSystemTimeContainedIn node, TContext ctx) => this.VisitForKeywordTime((global::Miberia.AnsiSql.AST.SqlForKeywordTime)node, ctx);

    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 444, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenForSystemTimeContainedIn(global::Miberia.Transact.Sql.Ast.TSqlForSystemTimeContainedIn node, TContext ctx) => this.BeforeChildrenForKeywordTime((global::Miberia.AnsiSql.AST.SqlForKeywordTime)node, ctx);

    /// <summary>
    /// AfterChildren for the contained-in form defers to AfterChildrenForKeywordTime.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 444, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenForSystemTimeContainedIn(global::Miberia.Transact.Sql.Ast.TSqlForSystemTimeContainedIn node, TContext ctx) => this.AfterChildrenForKeywordTime((global::Miberia.AnsiSql.AST.SqlForKeywordTime)node, ctx);

    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 444, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeForSystemTimeContainedIn(global::Miberia.Transact.Sql.Ast.TSqlForSystemTimeContainedIn node, TContext ctx) => this.EnterNodeForKeywordTime((global::Miberia.AnsiSql.AST.SqlForKeywordTime)node, ctx);

    /// <summary>
    /// ExitNode for the contained-in form, deferring to ExitNodeForKeywordTime.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 444, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeForSystemTimeContainedIn(global::Miberia.Transact.Sql.Ast.TSqlForSystemTimeContainedIn node, TContext ctx) => this.ExitNodeForKeywordTime((global::Miberia.AnsiSql.AST.SqlForKeywordTime)node, ctx);

    /// <summary>
    /// The IF EXISTS node is visited as a compound, with the overload chosen from its own static
    /// type because no cast is written.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 445, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitIfExists(global::Miberia.Transact.Sql.Ast.TSqlIfExists node, TContext ctx) => this.VisitCompound(node, ctx);

    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 445, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIfExists(global::Miberia.Transact.Sql.Ast.TSqlIfExists node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren for IF EXISTS defers to AfterChildrenCompound.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 445, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIfExists(global::Miberia.Transact.Sql.Ast.TSqlIfExists node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 445, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIfExists(global::Miberia.Transact.Sql.Ast.TSqlIfExists node, TContext ctx) => this.EnterNodeCompound(node, ctx);

    /// <summary>
    /// ExitNode for IF EXISTS, deferring to ExitNodeCompound.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 445, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIfExists(global::Miberia.Transact.Sql.Ast.TSqlIfExists node, TContext ctx) => this.ExitNodeCompound(node, ctx);

    /// <summary>
    /// The index partition node is visited through VisitCompound, also without a cast.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 446, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitIndexPartition(global::Miberia.Transact.Sql.Ast.TSqlIndexPartition node, TContext ctx) => this.VisitCompound(node, ctx);

    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 446, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIndexPartition(global::Miberia.Transact.Sql.Ast.TSqlIndexPartition node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren for the index partition defers to AfterChildrenCompound.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 446, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIndexPartition(global::Miberia.Transact.Sql.Ast.TSqlIndexPartition node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 446, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIndexPartition(global::Miberia.Transact.Sql.Ast.TSqlIndexPartition node, TContext ctx) => this.EnterNodeCompound(node, ctx);

    /// <summary>
    /// ExitNode for the index partition, deferring to ExitNodeCompound.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 446, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIndexPartition(global::Miberia.Transact.Sql.Ast.TSqlIndexPartition node, TContext ctx) => this.ExitNodeCompound(node, ctx);

    /// <summary>
    /// A table-valued function call used as an insertion target is visited as a plain insertion
    /// target. The SqlInsertionTarget cast fixes the overload, so it shares handling with every
    /// other insertion target.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 447, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitInsertionTargetTableValuedFunctionCall(global::Miberia.Transact.Sql.Ast.TSqlInsertionTargetTableValuedFunctionCall node, TContext ctx) => this.VisitInsertionTarget((global::Miberia.AnsiSql.AST.SqlInsertionTarget)node, ctx);

    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 447, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenInsertionTargetTableValuedFunctionCall(global::Miberia.Transact.Sql.Ast.TSqlInsertionTargetTableValuedFunctionCall node, TContext ctx) => this.BeforeChildrenInsertionTarget((global::Miberia.AnsiSql.AST.SqlInsertionTarget)node, ctx);

    /// <summary>
    /// AfterChildren for the function-call target defers to AfterChildrenInsertionTarget.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 447, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenInsertionTargetTableValuedFunctionCall(global::Miberia.Transact.Sql.Ast.TSqlInsertionTargetTableValuedFunctionCall node, TContext ctx) => this.AfterChildrenInsertionTarget((global::Miberia.AnsiSql.AST.SqlInsertionTarget)node, ctx);

    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 447, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeInsertionTargetTableValuedFunctionCall(global::Miberia.Transact.Sql.Ast.TSqlInsertionTargetTableValuedFunctionCall node, TContext ctx) => this.EnterNodeInsertionTarget((global::Miberia.AnsiSql.AST.SqlInsertionTarget)node, ctx);

    /// <summary>
    /// ExitNode for the function-call target, deferring to ExitNodeInsertionTarget.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 447, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeInsertionTargetTableValuedFunctionCall(global::Miberia.Transact.Sql.Ast.TSqlInsertionTargetTableValuedFunctionCall node, TContext ctx) => this.ExitNodeInsertionTarget((global::Miberia.AnsiSql.AST.SqlInsertionTarget)node, ctx);

    /// <summary>
    /// The keyword-equals-expression node is visited through VisitCompound without a cast, like IF
    /// EXISTS and the index partition.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 448, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitKeywordEqualsExpr(global::Miberia.Transact.Sql.Ast.TSqlKeywordEqualsExpr node, TContext ctx) => this.VisitCompound(node, ctx);

    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 448, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenKeywordEqualsExpr(global::Miberia.Transact.Sql.Ast.TSqlKeywordEqualsExpr node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// AfterChildren for keyword-equals-expression defers to AfterChildrenCompound.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 448, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenKeywordEqualsExpr(global::Miberia.Transact.Sql.Ast.TSqlKeywordEqualsExpr node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 448, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeKeywordEqualsExpr(global::Miberia.Transact.Sql.Ast.TSqlKeywordEqualsExpr node, TContext ctx) => this.EnterNodeCompound(node, ctx);

    /// <summary>
    /// ExitNode for keyword-equals-expression, deferring to ExitNodeCompound.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 448, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeKeywordEqualsExpr(global::Miberia.Transact.Sql.Ast.TSqlKeywordEqualsExpr node, TContext ctx) => this.ExitNodeCompound(node, ctx);

    /// <summary>
    /// A labeled multi-statement is visited as a base labeled statement. The SqlBaseLabeledStat
    /// cast selects that overload rather than one for statements in general.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 449, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitLabeledMultiStat(global::Miberia.Transact.Sql.Ast.TSqlLabeledMultiStat node, TContext ctx) => this.VisitBaseLabeledStat((global::Miberia.AnsiSql.AST.SqlBaseLabeledStat)node, ctx);

    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 449, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLabeledMultiStat(global::Miberia.Transact.Sql.Ast.TSqlLabeledMultiStat node, TContext ctx) => this.BeforeChildrenBaseLabeledStat((global::Miberia.AnsiSql.AST.SqlBaseLabeledStat)node, ctx);

    /// <summary>
    /// AfterChildren for the labeled multi-statement defers to AfterChildrenBaseLabeledStat.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 449, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenLabeledMultiStat(global::Miberia.Transact.Sql.Ast.TSqlLabeledMultiStat node, TContext ctx) => this.AfterChildrenBaseLabeledStat((global::Miberia.AnsiSql.AST.SqlBaseLabeledStat)node, ctx);

    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 449, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
    protected virtual void EnterNodeLabeledMultiStat(global::Miberia.Transact.Sql.Ast.TSqlLabeledMultiStat node, TContext ctx) => this.EnterNodeBaseLabeledStat((global::Miberia.AnsiSql.AST.SqlBaseLabeledStat)node, ctx);

    /// <summary>
    /// ExitNode for the labeled multi-statement, deferring to ExitNodeBaseLabeledStat.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 449, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
    protected virtual void ExitNodeLabeledMultiStat(global::Miberia.Transact.Sql.Ast.TSqlLabeledMultiStat node, TContext ctx) => this.ExitNodeBaseLabeledStat((global::Miberia.AnsiSql.AST.SqlBaseLabeledStat)node, ctx);

    /// <summary>
    /// The language argument is visited as a generic argument through VisitArgumentBase. The
    /// SqlArgumentBase cast picks that overload.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 450, Zenletia.Common.Visitor.VisitorRequest.Visit)]
    protected virtual void VisitLanguageArgument(global::Miberia.Transact.Sql.Ast.TSqlLanguageArgument node, TContext ctx) => this.VisitArgumentBase((global::Miberia.AnsiSql.AST.SqlArgumentBase)node, ctx);

    /// <summary>
    /// BeforeChildren for the language argument defers to BeforeChildrenArgumentBase with the same
    /// cast.
    /// </summary>
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute((byte)1, 450, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenLanguageArgument(global::Miberia.Transact.Sql.Ast.TSqlLanguageArgument node, TContext ctx) => this.BeforeChildrenArgumentBase((global::Miberia.AnsiSql.AST.SqlArgumentBase)node, ctx);


}
