/*
 * Routes visitor callbacks for SQL/JSON behavior clauses, JSON API nodes, JSON_TABLE parts,
 * labeled statements and labels to handlers for more general node kinds, as one part of the
 * partial SqlDelegateProvider class. Every method is a protected virtual one-liner that passes its
 * node and context unchanged to the handler of the same request kind, so an EnterNode hook only
 * ever reaches another EnterNode hook. Each method carries a DelegateRequest attribute whose first
 * argument is 0 here and whose second argument is shared by all hooks of one node type. A subclass
 * can override a specific hook for one node type, or override a general hook to change every type
 * that forwards to it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// The EnterNode and ExitNode hooks for SqlEmptyArrayBehavior use 399 in their attributes
        /// and forward to the JsonTableBehaviorStart handlers. The call compiles only because the
        /// node converts implicitly to that handler's parameter type, so changing the node's base
        /// type would break these lines.
        /// </summary>
        [DelegateRequest(0, 399, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEmptyArrayBehavior(SqlEmptyArrayBehavior node, TContext ctx) => EnterNodeJsonTableBehaviorStart(node, ctx);
        [DelegateRequest(0, 399, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEmptyArrayBehavior(SqlEmptyArrayBehavior node, TContext ctx) => ExitNodeJsonTableBehaviorStart(node, ctx);
        /// <summary>
        /// SqlEmptyBehavior uses 400 across its five hooks (Visit, BeforeChildren, AfterChildren,
        /// EnterNode, ExitNode), and each forwards to the matching JsonTableBehaviorStart hook.
        /// Overriding VisitEmptyBehavior alone changes only this node type, while overriding
        /// VisitJsonTableBehaviorStart also changes the other behavior types in this file that do
        /// not override their own hook.
        /// </summary>
        [DelegateRequest(0, 400, VisitorRequest.Visit)]
        protected virtual void VisitEmptyBehavior(SqlEmptyBehavior node, TContext ctx) => VisitJsonTableBehaviorStart(node, ctx);
        [DelegateRequest(0, 400, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEmptyBehavior(SqlEmptyBehavior node, TContext ctx) => BeforeChildrenJsonTableBehaviorStart(node, ctx);
        [DelegateRequest(0, 400, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEmptyBehavior(SqlEmptyBehavior node, TContext ctx) => AfterChildrenJsonTableBehaviorStart(node, ctx);
        /// <summary>
        /// EnterNode and ExitNode are separate hooks, so a subclass that overrides only one of them
        /// leaves the other on the default route to the JsonTableBehaviorStart handler.
        /// </summary>
        [DelegateRequest(0, 400, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEmptyBehavior(SqlEmptyBehavior node, TContext ctx) => EnterNodeJsonTableBehaviorStart(node, ctx);
        [DelegateRequest(0, 400, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEmptyBehavior(SqlEmptyBehavior node, TContext ctx) => ExitNodeJsonTableBehaviorStart(node, ctx);
        /// <summary>
        /// SqlEmptyObjectBehavior uses 401 and follows the same route as the empty and empty-array
        /// behaviors: all five hooks go to the JsonTableBehaviorStart handler of the same request
        /// kind.
        /// </summary>
        [DelegateRequest(0, 401, VisitorRequest.Visit)]
        protected virtual void VisitEmptyObjectBehavior(SqlEmptyObjectBehavior node, TContext ctx) => VisitJsonTableBehaviorStart(node, ctx);
        [DelegateRequest(0, 401, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEmptyObjectBehavior(SqlEmptyObjectBehavior node, TContext ctx) => BeforeChildrenJsonTableBehaviorStart(node, ctx);
        [DelegateRequest(0, 401, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEmptyObjectBehavior(SqlEmptyObjectBehavior node, TContext ctx) => AfterChildrenJsonTableBehaviorStart(node, ctx);
        [DelegateRequest(0, 401, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEmptyObjectBehavior(SqlEmptyObjectBehavior node, TContext ctx) => EnterNodeJsonTableBehaviorStart(node, ctx);
        [DelegateRequest(0, 401, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEmptyObjectBehavior(SqlEmptyObjectBehavior node, TContext ctx) => ExitNodeJsonTableBehaviorStart(node, ctx);
        /// <summary>
        /// SqlErrorBehavior uses 402 and also forwards to the JsonTableBehaviorStart handlers. Five
        /// node types in this file route there (empty array, empty, empty object, error, null), so
        /// a change to that handler's Visit hook reaches four of them through Visit and all five
        /// through EnterNode and ExitNode.
        /// </summary>
        [DelegateRequest(0, 402, VisitorRequest.Visit)]
        protected virtual void VisitErrorBehavior(SqlErrorBehavior node, TContext ctx) => VisitJsonTableBehaviorStart(node, ctx);
        [DelegateRequest(0, 402, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenErrorBehavior(SqlErrorBehavior node, TContext ctx) => BeforeChildrenJsonTableBehaviorStart(node, ctx);
        [DelegateRequest(0, 402, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenErrorBehavior(SqlErrorBehavior node, TContext ctx) => AfterChildrenJsonTableBehaviorStart(node, ctx);
        [DelegateRequest(0, 402, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeErrorBehavior(SqlErrorBehavior node, TContext ctx) => EnterNodeJsonTableBehaviorStart(node, ctx);
        [DelegateRequest(0, 402, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeErrorBehavior(SqlErrorBehavior node, TContext ctx) => ExitNodeJsonTableBehaviorStart(node, ctx);

        /// <summary>
        /// SqlJsonAPICommonSyntax uses 403 and routes its five hooks straight to the Compound
        /// handlers, with no JSON-specific step in between. Behavior shared by all JSON API syntax
        /// nodes can go in these overrides without touching other compound nodes.
        /// </summary>
        [DelegateRequest(0, 403, VisitorRequest.Visit)]
        protected virtual void VisitJsonAPICommonSyntax(SqlJsonAPICommonSyntax node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 403, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonAPICommonSyntax(SqlJsonAPICommonSyntax node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 403, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonAPICommonSyntax(SqlJsonAPICommonSyntax node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 403, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonAPICommonSyntax(SqlJsonAPICommonSyntax node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 403, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonAPICommonSyntax(SqlJsonAPICommonSyntax node, TContext ctx) => ExitNodeCompound(node, ctx);
        /// <summary>
        /// SqlJsonArgument uses 404 and forwards to the Compound handlers. It goes there directly,
        /// not through the JsonAPICommonSyntax hooks, so overriding those hooks does not change how
        /// arguments are handled.
        /// </summary>
        [DelegateRequest(0, 404, VisitorRequest.Visit)]
        protected virtual void VisitJsonArgument(SqlJsonArgument node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 404, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonArgument(SqlJsonArgument node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 404, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonArgument(SqlJsonArgument node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 404, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonArgument(SqlJsonArgument node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 404, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonArgument(SqlJsonArgument node, TContext ctx) => ExitNodeCompound(node, ctx);
        /// <summary>
        /// SqlJsonInputClause uses 405 and forwards all five hooks to the Compound handlers of the
        /// same kind.
        /// </summary>
        [DelegateRequest(0, 405, VisitorRequest.Visit)]
        protected virtual void VisitJsonInputClause(SqlJsonInputClause node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 405, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonInputClause(SqlJsonInputClause node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 405, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonInputClause(SqlJsonInputClause node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 405, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonInputClause(SqlJsonInputClause node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 405, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonInputClause(SqlJsonInputClause node, TContext ctx) => ExitNodeCompound(node, ctx);
        /// <summary>
        /// SqlJsonPassingClause uses 406 and forwards to the Compound handlers. Like the argument
        /// node, it skips the JsonAPICommonSyntax hooks.
        /// </summary>
        [DelegateRequest(0, 406, VisitorRequest.Visit)]
        protected virtual void VisitJsonPassingClause(SqlJsonPassingClause node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 406, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonPassingClause(SqlJsonPassingClause node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 406, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonPassingClause(SqlJsonPassingClause node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 406, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonPassingClause(SqlJsonPassingClause node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 406, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonPassingClause(SqlJsonPassingClause node, TContext ctx) => ExitNodeCompound(node, ctx);
        /// <summary>
        /// SqlJsonTable uses 407 and is the one JSON node here routed to the TableFactor handlers
        /// instead of Compound, so overriding a TableFactor hook also changes how this node is
        /// handled, and overriding a Compound hook reaches it only if the TableFactor hook leads
        /// there.
        /// </summary>
        [DelegateRequest(0, 407, VisitorRequest.Visit)]
        protected virtual void VisitJsonTable(SqlJsonTable node, TContext ctx) => VisitTableFactor(node, ctx);
        [DelegateRequest(0, 407, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonTable(SqlJsonTable node, TContext ctx) => BeforeChildrenTableFactor(node, ctx);
        [DelegateRequest(0, 407, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonTable(SqlJsonTable node, TContext ctx) => AfterChildrenTableFactor(node, ctx);
        [DelegateRequest(0, 407, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonTable(SqlJsonTable node, TContext ctx) => EnterNodeTableFactor(node, ctx);
        [DelegateRequest(0, 407, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonTable(SqlJsonTable node, TContext ctx) => ExitNodeTableFactor(node, ctx);
        /// <summary>
        /// SqlJsonTableBehavior uses 408 and forwards to the Compound handlers. It is separate from
        /// the JsonTableBehaviorStart handlers that the empty, error and null behaviors use, so
        /// overriding these hooks does not change those five types.
        /// </summary>
        [DelegateRequest(0, 408, VisitorRequest.Visit)]
        protected virtual void VisitJsonTableBehavior(SqlJsonTableBehavior node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 408, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonTableBehavior(SqlJsonTableBehavior node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 408, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonTableBehavior(SqlJsonTableBehavior node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 408, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonTableBehavior(SqlJsonTableBehavior node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 408, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonTableBehavior(SqlJsonTableBehavior node, TContext ctx) => ExitNodeCompound(node, ctx);
        /// <summary>
        /// SqlJsonTableColumnsClause uses 409 and forwards to the Compound handlers, while the
        /// columns value node below goes through the JsonTableColumnsContainer handlers instead.
        /// </summary>
        [DelegateRequest(0, 409, VisitorRequest.Visit)]
        protected virtual void VisitJsonTableColumnsClause(SqlJsonTableColumnsClause node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 409, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonTableColumnsClause(SqlJsonTableColumnsClause node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 409, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonTableColumnsClause(SqlJsonTableColumnsClause node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 409, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonTableColumnsClause(SqlJsonTableColumnsClause node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 409, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonTableColumnsClause(SqlJsonTableColumnsClause node, TContext ctx) => ExitNodeCompound(node, ctx);
        /// <summary>
        /// SqlJsonTableColumnsValue uses 410 and forwards to the JsonTableColumnsContainer
        /// handlers. Code meant for every columns container belongs in those handlers, and code for
        /// value columns alone belongs in these overrides.
        /// </summary>
        [DelegateRequest(0, 410, VisitorRequest.Visit)]
        protected virtual void VisitJsonTableColumnsValue(SqlJsonTableColumnsValue node, TContext ctx) => VisitJsonTableColumnsContainer(node, ctx);
        [DelegateRequest(0, 410, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonTableColumnsValue(SqlJsonTableColumnsValue node, TContext ctx) => BeforeChildrenJsonTableColumnsContainer(node, ctx);
        [DelegateRequest(0, 410, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonTableColumnsValue(SqlJsonTableColumnsValue node, TContext ctx) => AfterChildrenJsonTableColumnsContainer(node, ctx);
        [DelegateRequest(0, 410, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonTableColumnsValue(SqlJsonTableColumnsValue node, TContext ctx) => EnterNodeJsonTableColumnsContainer(node, ctx);
        [DelegateRequest(0, 410, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonTableColumnsValue(SqlJsonTableColumnsValue node, TContext ctx) => ExitNodeJsonTableColumnsContainer(node, ctx);
        /// <summary>
        /// SqlJsonValueExpression uses 411 and forwards to the Expr handlers, so an override of
        /// VisitExpr or another Expr hook also runs for JSON value expressions unless these hooks
        /// are overridden.
        /// </summary>
        [DelegateRequest(0, 411, VisitorRequest.Visit)]
        protected virtual void VisitJsonValueExpression(SqlJsonValueExpression node, TContext ctx) => VisitExpr(node, ctx);
        [DelegateRequest(0, 411, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonValueExpression(SqlJsonValueExpression node, TContext ctx) => BeforeChildrenExpr(node, ctx);
        [DelegateRequest(0, 411, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonValueExpression(SqlJsonValueExpression node, TContext ctx) => AfterChildrenExpr(node, ctx);
        [DelegateRequest(0, 411, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonValueExpression(SqlJsonValueExpression node, TContext ctx) => EnterNodeExpr(node, ctx);
        [DelegateRequest(0, 411, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonValueExpression(SqlJsonValueExpression node, TContext ctx) => ExitNodeExpr(node, ctx);
        /// <summary>
        /// SqlNullBehavior uses 412 and routes all five hooks to the JsonTableBehaviorStart
        /// handlers, like the empty, empty object and error behaviors above.
        /// </summary>
        [DelegateRequest(0, 412, VisitorRequest.Visit)]
        protected virtual void VisitNullBehavior(SqlNullBehavior node, TContext ctx) => VisitJsonTableBehaviorStart(node, ctx);
        [DelegateRequest(0, 412, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNullBehavior(SqlNullBehavior node, TContext ctx) => BeforeChildrenJsonTableBehaviorStart(node, ctx);
        [DelegateRequest(0, 412, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNullBehavior(SqlNullBehavior node, TContext ctx) => AfterChildrenJsonTableBehaviorStart(node, ctx);
        [DelegateRequest(0, 412, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNullBehavior(SqlNullBehavior node, TContext ctx) => EnterNodeJsonTableBehaviorStart(node, ctx);
        [DelegateRequest(0, 412, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNullBehavior(SqlNullBehavior node, TContext ctx) => ExitNodeJsonTableBehaviorStart(node, ctx);
        /// <summary>
        /// SqlEndLabeledStat uses 413 and forwards to the BaseLabeledStat handlers, which it shares
        /// with SqlLabeledStat below. Overriding a BaseLabeledStat hook therefore changes both
        /// statement kinds unless one of them overrides its own hook.
        /// </summary>
        [DelegateRequest(0, 413, VisitorRequest.Visit)]
        protected virtual void VisitEndLabeledStat(SqlEndLabeledStat node, TContext ctx) => VisitBaseLabeledStat(node, ctx);
        [DelegateRequest(0, 413, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEndLabeledStat(SqlEndLabeledStat node, TContext ctx) => BeforeChildrenBaseLabeledStat(node, ctx);
        [DelegateRequest(0, 413, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEndLabeledStat(SqlEndLabeledStat node, TContext ctx) => AfterChildrenBaseLabeledStat(node, ctx);
        [DelegateRequest(0, 413, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEndLabeledStat(SqlEndLabeledStat node, TContext ctx) => EnterNodeBaseLabeledStat(node, ctx);
        [DelegateRequest(0, 413, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEndLabeledStat(SqlEndLabeledStat node, TContext ctx) => ExitNodeBaseLabeledStat(node, ctx);
        /// <summary>
        /// SqlLabeledStat uses 414 and forwards to the BaseLabeledStat handlers of the same request
        /// kind.
        /// </summary>
        [DelegateRequest(0, 414, VisitorRequest.Visit)]
        protected virtual void VisitLabeledStat(SqlLabeledStat node, TContext ctx) => VisitBaseLabeledStat(node, ctx);
        [DelegateRequest(0, 414, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLabeledStat(SqlLabeledStat node, TContext ctx) => BeforeChildrenBaseLabeledStat(node, ctx);
        [DelegateRequest(0, 414, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLabeledStat(SqlLabeledStat node, TContext ctx) => AfterChildrenBaseLabeledStat(node, ctx);
        [DelegateRequest(0, 414, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLabeledStat(SqlLabeledStat node, TContext ctx) => EnterNodeBaseLabeledStat(node, ctx);
        [DelegateRequest(0, 414, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLabeledStat(SqlLabeledStat node, TContext ctx) => ExitNodeBaseLabeledStat(node, ctx);
        /// <summary>
        /// SqlBaseLabel uses 415 and forwards to the Compound handlers. Its hooks are the middle
        /// step for both label types below. For example, VisitLabelTagged with no overrides calls
        /// VisitBaseLabel, which calls VisitCompound, a chain of three calls.
        /// </summary>
        [DelegateRequest(0, 415, VisitorRequest.Visit)]
        protected virtual void VisitBaseLabel(SqlBaseLabel node, TContext ctx) => VisitCompound(node, ctx);
        [DelegateRequest(0, 415, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBaseLabel(SqlBaseLabel node, TContext ctx) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(0, 415, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBaseLabel(SqlBaseLabel node, TContext ctx) => AfterChildrenCompound(node, ctx);
        [DelegateRequest(0, 415, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBaseLabel(SqlBaseLabel node, TContext ctx) => EnterNodeCompound(node, ctx);
        [DelegateRequest(0, 415, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBaseLabel(SqlBaseLabel node, TContext ctx) => ExitNodeCompound(node, ctx);
        /// <summary>
        /// SqlLabelNameColon uses 416 and forwards to the BaseLabel hooks rather than straight to
        /// Compound, so an override of VisitBaseLabel runs for this node too. Because the call goes
        /// through the virtual VisitBaseLabel, a subclass override of it is what actually runs.
        /// </summary>
        [DelegateRequest(0, 416, VisitorRequest.Visit)]
        protected virtual void VisitLabelNameColon(SqlLabelNameColon node, TContext ctx) => VisitBaseLabel(node, ctx);
        [DelegateRequest(0, 416, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLabelNameColon(SqlLabelNameColon node, TContext ctx) => BeforeChildrenBaseLabel(node, ctx);
        [DelegateRequest(0, 416, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLabelNameColon(SqlLabelNameColon node, TContext ctx) => AfterChildrenBaseLabel(node, ctx);
        [DelegateRequest(0, 416, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLabelNameColon(SqlLabelNameColon node, TContext ctx) => EnterNodeBaseLabel(node, ctx);
        [DelegateRequest(0, 416, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLabelNameColon(SqlLabelNameColon node, TContext ctx) => ExitNodeBaseLabel(node, ctx);
        /// <summary>
        /// SqlLabelTagged uses 417 and forwards to the BaseLabel hooks like SqlLabelNameColon.
        /// Overriding VisitBaseLabel changes both label types, while overriding VisitLabelTagged
        /// changes only this one and leaves the name-colon label on the default route.
        /// </summary>
        [DelegateRequest(0, 417, VisitorRequest.Visit)]
        protected virtual void VisitLabelTagged(SqlLabelTagged node, TContext ctx) => VisitBaseLabel(node, ctx);
        [DelegateRequest(0, 417, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLabelTagged(SqlLabelTagged node, TContext ctx) => BeforeChildrenBaseLabel(node, ctx);
        [DelegateRequest(0, 417, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLabelTagged(SqlLabelTagged node, TContext ctx) => AfterChildrenBaseLabel(node, ctx);
        [DelegateRequest(0, 417, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLabelTagged(SqlLabelTagged node, TContext ctx) => EnterNodeBaseLabel(node, ctx);
        /// <summary>
        /// ExitNodeLabelTagged ends the chain at ExitNodeBaseLabel and then ExitNodeCompound,
        /// matching the EnterNode route above, so enter and exit handling for a tagged label pass
        /// through the same set of general handlers.
        /// </summary>
        [DelegateRequest(0, 417, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLabelTagged(SqlLabelTagged node, TContext ctx) => ExitNodeBaseLabel(node, ctx);
    }
}
