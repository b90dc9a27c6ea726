/*
 * Routes visitor callbacks for a set of SQL syntax node types to the handler of a broader node
 * category. Each protected virtual method carries a DelegateRequestAttribute that names one
 * request kind: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. The method passes the
 * same node and context, unchanged, to the handler of the same kind for a more general category,
 * such as Keyword, Compound, Stat, Query or DataDefinitionLanguage. A derived provider can
 * override one specific method to treat a single node type differently, or override the general
 * handler to change every type that forwards to it. No fields are declared, so whatever a
 * traversal collects has to live in the TContext value passed through.
 */
namespace Miberia.AnsiSql.AST {
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;

    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext> 
    {

        /// <summary>
        /// EnterNode handler for SqlUpdateDeleteKeyword. It shares the number 957 with its ExitNode
        /// partner below, and only the request kind differs between the two attributes.
        /// SqlUserSystemKeyword uses 958, so each node type gets its own number in this file.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 957, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateDeleteKeyword(SqlUpdateDeleteKeyword node, TContext ctx)
        {
            // Delegates to the general keyword entry step, so this keyword gets the same EnterNode
            // treatment as the other keyword types forwarded there. Override this method to give
            // it different treatment.
            EnterNodeKeyword(node, ctx);
        }

        /// <summary>
        /// ExitNode counterpart of the handler above, with the same attribute number and only the
        /// request kind changed.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 957, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateDeleteKeyword(SqlUpdateDeleteKeyword node, TContext ctx)
        {
            // Mirrors the entry step: whatever EnterNodeKeyword set up for this node,
            // ExitNodeKeyword is the step that sees the same node on the way out.
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Starts the full group of five handlers for SqlUserSystemKeyword, one per request kind,
        /// all tagged with 958. A change to the number or the parameter type has to be made in all
        /// five to keep the group consistent.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 958, VisitorRequest.Visit)]
        protected virtual void VisitUserSystemKeyword(SqlUserSystemKeyword node, TContext ctx)
        {
            // Treats the node as a generic keyword, so an override of VisitKeyword covers this
            // type unless this method is overridden as well.
            VisitKeyword(node, ctx);
        }

        /// <summary>
        /// BeforeChildren handler, which pairs with the AfterChildren handler below around the
        /// processing of this node's children.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 958, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUserSystemKeyword(SqlUserSystemKeyword node, TContext ctx)
        {
            // Forwards before the children are handled. With no override here, the keyword-level
            // before-children step is the only one this type gets.
            BeforeChildrenKeyword(node, ctx);
        }

        /// <summary>
        /// AfterChildren handler, which closes the pair opened by BeforeChildrenUserSystemKeyword.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 958, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUserSystemKeyword(SqlUserSystemKeyword node, TContext ctx)
        {
            // Same node and context as the before-children call, so any state placed in ctx there
            // is still reachable here.
            AfterChildrenKeyword(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 958, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUserSystemKeyword(SqlUserSystemKeyword node, TContext ctx)
        {
            // For a SqlUserSystemKeyword, the EnterNode request lands here and then in
            // EnterNodeKeyword, a two-step chain with nothing added between.
            EnterNodeKeyword(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 958, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUserSystemKeyword(SqlUserSystemKeyword node, TContext ctx)
        {
            // Exit follows the same one-hop route to the keyword-level handler as entry.
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// Handlers for SqlWorkTransactionKeyword, all tagged with 959. Like the two keyword groups
        /// above, all five request kinds route to the Keyword handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 959, VisitorRequest.Visit)]
        protected virtual void VisitWorkTransactionKeyword(SqlWorkTransactionKeyword node, TContext ctx)
        {
            // Three node types in this file now share VisitKeyword, so a change there affects
            // UpdateDelete, UserSystem and WorkTransaction keywords at once.
            VisitKeyword(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 959, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWorkTransactionKeyword(SqlWorkTransactionKeyword node, TContext ctx)
        {
            // Before-children step, forwarded unchanged to the keyword-level handler.
            BeforeChildrenKeyword(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 959, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWorkTransactionKeyword(SqlWorkTransactionKeyword node, TContext ctx)
        {
            // After-children step, the closing partner of the call above.
            AfterChildrenKeyword(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 959, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWorkTransactionKeyword(SqlWorkTransactionKeyword node, TContext ctx)
        {
            // Entry step, routed to EnterNodeKeyword just like the other keyword types.
            EnterNodeKeyword(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 959, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWorkTransactionKeyword(SqlWorkTransactionKeyword node, TContext ctx)
        {
            // Exit step, mirroring the entry route above.
            ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// SqlAsIsComment handlers, tagged with 41, route to the Compound handlers rather than to a
        /// comment-specific category.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 41, VisitorRequest.Visit)]
        protected virtual void VisitAsIsComment(SqlAsIsComment node, TContext ctx)
        {
            // Because this goes to VisitCompound, a comment node is handled like any other
            // compound node unless this method is overridden.
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 41, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsIsComment(SqlAsIsComment node, TContext ctx)
        {
            // Before-children step for the comment node, with no extra logic before it reaches the
            // Compound handler.
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 41, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsIsComment(SqlAsIsComment node, TContext ctx)
        {
            // After-children step, forwarded unchanged.
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 41, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsIsComment(SqlAsIsComment node, TContext ctx)
        {
            // Entry step for SqlAsIsComment, routed to the Compound entry handler.
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 41, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsIsComment(SqlAsIsComment node, TContext ctx)
        {
            // Exit step for SqlAsIsComment, routed to the Compound exit handler.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlCommentClause handlers, tagged with 42, also fall back to the Compound category.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 42, VisitorRequest.Visit)]
        protected virtual void VisitCommentClause(SqlCommentClause node, TContext ctx)
        {
            // Same destination as SqlAsIsComment, so the two comment node types can only be told
            // apart by overriding one of these specific methods.
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 42, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommentClause(SqlCommentClause node, TContext ctx)
        {
            // Before-children step for the clause, forwarded to the Compound handler.
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 42, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommentClause(SqlCommentClause node, TContext ctx)
        {
            // After-children step for the clause, forwarded to the Compound handler.
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 42, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommentClause(SqlCommentClause node, TContext ctx)
        {
            // Entry step, forwarded unchanged.
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 42, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommentClause(SqlCommentClause node, TContext ctx)
        {
            // Exit step, forwarded unchanged.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlCommentOn handlers, tagged with 43, route to the Stat handlers, unlike the two
        /// COMMENT ON variants that follow, which route to Compound.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 43, VisitorRequest.Visit)]
        protected virtual void VisitCommentOn(SqlCommentOn node, TContext ctx)
        {
            // Routing to VisitStat means statement-level handling, rather than compound handling,
            // applies to this node by default.
            VisitStat(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 43, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommentOn(SqlCommentOn node, TContext ctx)
        {
            // Before-children step, forwarded to the statement-level handler.
            BeforeChildrenStat(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 43, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommentOn(SqlCommentOn node, TContext ctx)
        {
            // After-children step, forwarded to the statement-level handler.
            AfterChildrenStat(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 43, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommentOn(SqlCommentOn node, TContext ctx)
        {
            // Entry step, forwarded to EnterNodeStat.
            EnterNodeStat(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 43, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommentOn(SqlCommentOn node, TContext ctx)
        {
            // Exit step, forwarded to ExitNodeStat.
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// SqlCommentOnMaterializedView handlers, tagged with 44, use the Compound handlers even
        /// though SqlCommentOn uses Stat.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 44, VisitorRequest.Visit)]
        protected virtual void VisitCommentOnMaterializedView(SqlCommentOnMaterializedView node, TContext ctx)
        {
            // Changing the Stat handlers therefore does not reach this node type; only the
            // Compound handlers or an override here do.
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 44, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommentOnMaterializedView(SqlCommentOnMaterializedView node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 44, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommentOnMaterializedView(SqlCommentOnMaterializedView node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 44, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommentOnMaterializedView(SqlCommentOnMaterializedView node, TContext ctx)
        {
            // Entry step, with the same routing as the other four handlers in this group.
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 44, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommentOnMaterializedView(SqlCommentOnMaterializedView node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlCommentOnRoutineArgType handlers, tagged with 45, route to Compound in the same way
        /// as the materialized-view variant.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 45, VisitorRequest.Visit)]
        protected virtual void VisitCommentOnRoutineArgType(SqlCommentOnRoutineArgType node, TContext ctx)
        {
            // Visit step, forwarded unchanged to the Compound handler.
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 45, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommentOnRoutineArgType(SqlCommentOnRoutineArgType node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 45, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommentOnRoutineArgType(SqlCommentOnRoutineArgType node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 45, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommentOnRoutineArgType(SqlCommentOnRoutineArgType node, TContext ctx)
        {
            // Entry step, forwarded unchanged to the Compound entry handler.
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 45, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommentOnRoutineArgType(SqlCommentOnRoutineArgType node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlAndNoChain handlers, tagged with 46, route to the Compound category for all five
        /// request kinds.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 46, VisitorRequest.Visit)]
        protected virtual void VisitAndNoChain(SqlAndNoChain node, TContext ctx)
        {
            // Visit step, forwarded unchanged.
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 46, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAndNoChain(SqlAndNoChain node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 46, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAndNoChain(SqlAndNoChain node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 46, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAndNoChain(SqlAndNoChain node, TContext ctx)
        {
            // Entry step; there is no special handling unless a derived provider overrides this
            // method.
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 46, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAndNoChain(SqlAndNoChain node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlCommit handlers, tagged with 47, route to the TransactionControlLanguage handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 47, VisitorRequest.Visit)]
        protected virtual void VisitCommit(SqlCommit node, TContext ctx)
        {
            // Overriding VisitTransactionControlLanguage changes how commit nodes are visited,
            // unless VisitCommit itself is overridden.
            VisitTransactionControlLanguage(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 47, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommit(SqlCommit node, TContext ctx)
        {
            // Before-children step for a commit, forwarded to the transaction-control handler.
            BeforeChildrenTransactionControlLanguage(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 47, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommit(SqlCommit node, TContext ctx)
        {
            // After-children step for a commit, forwarded to the transaction-control handler.
            AfterChildrenTransactionControlLanguage(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 47, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommit(SqlCommit node, TContext ctx)
        {
            // For an SqlCommit, the EnterNode request goes here first and then to
            // EnterNodeTransactionControlLanguage with the same node and ctx.
            EnterNodeTransactionControlLanguage(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 47, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommit(SqlCommit node, TContext ctx)
        {
            // Exit step, mirroring the entry route.
            ExitNodeTransactionControlLanguage(node, ctx);
        }

        /// <summary>
        /// SqlCall handlers, tagged with 48, route to the Query handlers rather than to Stat.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 48, VisitorRequest.Visit)]
        protected virtual void VisitCall(SqlCall node, TContext ctx)
        {
            // By default a call node is handled as a query.
            VisitQuery(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 48, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCall(SqlCall node, TContext ctx)
        {
            // Before-children step, forwarded to the query-level handler.
            BeforeChildrenQuery(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 48, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCall(SqlCall node, TContext ctx)
        {
            // After-children step, forwarded to the query-level handler.
            AfterChildrenQuery(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 48, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCall(SqlCall node, TContext ctx)
        {
            // Entry step for SqlCall, forwarded to EnterNodeQuery.
            EnterNodeQuery(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 48, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCall(SqlCall node, TContext ctx)
        {
            // Exit step for SqlCall, forwarded to ExitNodeQuery.
            ExitNodeQuery(node, ctx);
        }

        /// <summary>
        /// SqlReturnStatement handlers, tagged with 49, route to the Stat handlers, the same target
        /// as SqlCommentOn.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 49, VisitorRequest.Visit)]
        protected virtual void VisitReturnStatement(SqlReturnStatement node, TContext ctx)
        {
            // A change to VisitStat reaches both return statements and SqlCommentOn nodes.
            VisitStat(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 49, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReturnStatement(SqlReturnStatement node, TContext ctx)
        {
            // Before-children step, forwarded to the statement-level handler.
            BeforeChildrenStat(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 49, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReturnStatement(SqlReturnStatement node, TContext ctx)
        {
            // After-children step, forwarded to the statement-level handler.
            AfterChildrenStat(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 49, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReturnStatement(SqlReturnStatement node, TContext ctx)
        {
            // Entry step, forwarded to EnterNodeStat.
            EnterNodeStat(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 49, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReturnStatement(SqlReturnStatement node, TContext ctx)
        {
            // Exit step, forwarded to ExitNodeStat.
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// SqlAscOrDescIndexColumnItem handlers, tagged with 50, route to the ColumnNameElement
        /// handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 50, VisitorRequest.Visit)]
        protected virtual void VisitAscOrDescIndexColumnItem(SqlAscOrDescIndexColumnItem node, TContext ctx)
        {
            // By default the item is handled as a column name element.
            VisitColumnNameElement(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 50, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAscOrDescIndexColumnItem(SqlAscOrDescIndexColumnItem node, TContext ctx)
        {
            // Before-children step, forwarded unchanged.
            BeforeChildrenColumnNameElement(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 50, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAscOrDescIndexColumnItem(SqlAscOrDescIndexColumnItem node, TContext ctx)
        {
            // After-children step, forwarded unchanged.
            AfterChildrenColumnNameElement(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 50, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAscOrDescIndexColumnItem(SqlAscOrDescIndexColumnItem node, TContext ctx)
        {
            // Entry step, forwarded to the ColumnNameElement entry handler.
            EnterNodeColumnNameElement(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 50, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAscOrDescIndexColumnItem(SqlAscOrDescIndexColumnItem node, TContext ctx)
        {
            // Exit step, forwarded to the ColumnNameElement exit handler.
            ExitNodeColumnNameElement(node, ctx);
        }

        /// <summary>
        /// SqlCreateIndex handlers, tagged with 51, route to the DataDefinitionLanguage handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 51, VisitorRequest.Visit)]
        protected virtual void VisitCreateIndex(SqlCreateIndex node, TContext ctx)
        {
            // Overriding VisitDataDefinitionLanguage changes how index creation is visited, unless
            // VisitCreateIndex itself is overridden.
            VisitDataDefinitionLanguage(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 51, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateIndex(SqlCreateIndex node, TContext ctx)
        {
            // Before-children step, forwarded to the data-definition handler.
            BeforeChildrenDataDefinitionLanguage(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 51, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateIndex(SqlCreateIndex node, TContext ctx)
        {
            // After-children step, forwarded to the data-definition handler.
            AfterChildrenDataDefinitionLanguage(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 51, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateIndex(SqlCreateIndex node, TContext ctx)
        {
            // Entry step for SqlCreateIndex, forwarded unchanged.
            EnterNodeDataDefinitionLanguage(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 51, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateIndex(SqlCreateIndex node, TContext ctx)
        {
            // Exit step for SqlCreateIndex, forwarded unchanged.
            ExitNodeDataDefinitionLanguage(node, ctx);
        }

        /// <summary>
        /// SqlIndexElement handlers, tagged with 52, route to Compound rather than to an
        /// index-specific category.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 52, VisitorRequest.Visit)]
        protected virtual void VisitIndexElement(SqlIndexElement node, TContext ctx)
        {
            // Visit step, forwarded to VisitCompound.
            VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 52, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexElement(SqlIndexElement node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 52, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexElement(SqlIndexElement node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 52, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexElement(SqlIndexElement node, TContext ctx)
        {
            // Entry step, forwarded to EnterNodeCompound.
            EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 52, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexElement(SqlIndexElement node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlIndexOption handlers, tagged with 53, route to the CreateIndexProperties handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 53, VisitorRequest.Visit)]
        protected virtual void VisitIndexOption(SqlIndexOption node, TContext ctx)
        {
            // Visit step, forwarded to the CreateIndexProperties handler.
            VisitCreateIndexProperties(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 53, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexOption(SqlIndexOption node, TContext ctx)
        {
            BeforeChildrenCreateIndexProperties(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 53, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexOption(SqlIndexOption node, TContext ctx)
        {
            AfterChildrenCreateIndexProperties(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 53, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexOption(SqlIndexOption node, TContext ctx)
        {
            // Entry step, forwarded to the CreateIndexProperties entry handler.
            EnterNodeCreateIndexProperties(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 53, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexOption(SqlIndexOption node, TContext ctx)
        {
            ExitNodeCreateIndexProperties(node, ctx);
        }

        /// <summary>
        /// SqlTableIndexDefinition handlers, tagged with 54, route to the IndexDefinition handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 54, VisitorRequest.Visit)]
        protected virtual void VisitTableIndexDefinition(SqlTableIndexDefinition node, TContext ctx)
        {
            // Visit step, forwarded to VisitIndexDefinition.
            VisitIndexDefinition(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 54, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableIndexDefinition(SqlTableIndexDefinition node, TContext ctx)
        {
            BeforeChildrenIndexDefinition(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 54, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableIndexDefinition(SqlTableIndexDefinition node, TContext ctx)
        {
            AfterChildrenIndexDefinition(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 54, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableIndexDefinition(SqlTableIndexDefinition node, TContext ctx)
        {
            // Entry step, forwarded to EnterNodeIndexDefinition.
            EnterNodeIndexDefinition(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 54, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableIndexDefinition(SqlTableIndexDefinition node, TContext ctx)
        {
            ExitNodeIndexDefinition(node, ctx);
        }

        /// <summary>
        /// SqlCache handlers, tagged with 55, route to the CacheIdentityOption handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 55, VisitorRequest.Visit)]
        protected virtual void VisitCache(SqlCache node, TContext ctx)
        {
            // Visit step, forwarded to VisitCacheIdentityOption.
            VisitCacheIdentityOption(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 55, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCache(SqlCache node, TContext ctx)
        {
            BeforeChildrenCacheIdentityOption(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 55, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCache(SqlCache node, TContext ctx)
        {
            AfterChildrenCacheIdentityOption(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 55, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCache(SqlCache node, TContext ctx)
        {
            // Entry step, forwarded to EnterNodeCacheIdentityOption.
            EnterNodeCacheIdentityOption(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 55, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCache(SqlCache node, TContext ctx)
        {
            ExitNodeCacheIdentityOption(node, ctx);
        }

        /// <summary>
        /// SqlCycle handlers, tagged with 56, route to the SequenceGeneratorCycleOption handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 56, VisitorRequest.Visit)]
        protected virtual void VisitCycle(SqlCycle node, TContext ctx)
        {
            // Visit step, forwarded to VisitSequenceGeneratorCycleOption.
            VisitSequenceGeneratorCycleOption(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 56, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCycle(SqlCycle node, TContext ctx)
        {
            BeforeChildrenSequenceGeneratorCycleOption(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 56, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCycle(SqlCycle node, TContext ctx)
        {
            AfterChildrenSequenceGeneratorCycleOption(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 56, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCycle(SqlCycle node, TContext ctx)
        {
            // Entry step, forwarded to EnterNodeSequenceGeneratorCycleOption.
            EnterNodeSequenceGeneratorCycleOption(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 56, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCycle(SqlCycle node, TContext ctx)
        {
            ExitNodeSequenceGeneratorCycleOption(node, ctx);
        }

        /// <summary>
        /// SqlMaxValueSequence handlers, tagged with 57, route to the
        /// SequenceGeneratorMaxValueOption handlers. Only the Visit and BeforeChildren kinds appear
        /// for this type in this file.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 57, VisitorRequest.Visit)]
        protected virtual void VisitMaxValueSequence(SqlMaxValueSequence node, TContext ctx)
        {
            // Visit step, forwarded unchanged to the max-value option handler.
            VisitSequenceGeneratorMaxValueOption(node, ctx);
        }

        /// <summary>
        /// BeforeChildren handler for SqlMaxValueSequence, tagged with the same 57 as its Visit
        /// handler.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 57, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMaxValueSequence(SqlMaxValueSequence node, TContext ctx)
        {
            // Before-children step, forwarded unchanged.
            BeforeChildrenSequenceGeneratorMaxValueOption(node, ctx);
        }
    }
}
