/*
 * Routes visitor callbacks for PostgreSQL-specific AST nodes to the handlers of the generic SQL
 * node each one maps onto, so a traversal treats these nodes like their ANSI counterparts unless a
 * subclass overrides a hook. Every method carries a DelegateRequest attribute whose second number
 * identifies the node type and whose VisitorRequest value names the traversal phase: Visit,
 * EnterNode, BeforeChildren, AfterChildren or ExitNode. Each hook passes the same node and context
 * straight on to one other handler and returns nothing, so any state lives in the TContext object
 * the caller supplies. Several hooks first cast the node to its SQL base type, which picks the
 * base overload of a same-named method instead of calling the hook itself again.
 */
namespace Miberia.Pg.Sql.Ast
{
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
#region PgLikePredicate delegate requests and definition.

        /// <summary>
        /// The exit phase is the only hook declared for PgLikePredicate (id 327) in this region.
        /// The call has no cast, so ordinary C# overload resolution on the static type
        /// PgLikePredicate picks which ExitNodePredicate overload runs; adding a cast here would
        /// change which handler receives the node.
        /// </summary>
        [DelegateRequest(1, 327, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLikePredicate(PgLikePredicate node, TContext ctx)
        {
            // VisitNodeSqlPredicate
            // or Base.ExitNodePredicate.
            ExitNodePredicate(node, ctx);
        }

#endregion

#region PgPredicate delegate requests and definition.

        /// <summary>
        /// All five PgPredicate hooks share id 328 and differ only by phase. The cast to
        /// SqlPredicate is what makes this call reach the SqlPredicate overload: without it, the
        /// PgPredicate overload of the same name declared here is the closest match, and the method
        /// would call itself until the stack overflows.
        /// </summary>
        [DelegateRequest(1, 328, VisitorRequest.Visit)]
        protected virtual void VisitPredicate(PgPredicate node, TContext ctx)
        {
            // VisitNodeSqlPredicate
            // or Base.VisitPredicate.
            VisitPredicate((SqlPredicate)node, ctx);
        }

        /// <summary>
        /// Same overload choice as the Visit hook: the cast selects the SqlPredicate handler for
        /// the BeforeChildren phase, and the context object is passed through unchanged.
        /// </summary>
        [DelegateRequest(1, 328, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPredicate(PgPredicate node, TContext ctx)
        {
            // VisitNodeSqlPredicate
            // or Base.BeforeChildrenPredicate.
            BeforeChildrenPredicate((SqlPredicate)node, ctx);
        }

        /// <summary>
        /// AfterChildren phase for id 328; dropping the cast turns this into unbounded
        /// self-recursion, exactly as described for the Visit hook above.
        /// </summary>
        [DelegateRequest(1, 328, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPredicate(PgPredicate node, TContext ctx)
        {
            // VisitNodeSqlPredicate
            // or Base.AfterChildrenPredicate.
            AfterChildrenPredicate((SqlPredicate)node, ctx);
        }

        /// <summary>
        /// An override of this hook that does not call the base method skips the SqlPredicate enter
        /// handling for every PgPredicate node.
        /// </summary>
        [DelegateRequest(1, 328, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePredicate(PgPredicate node, TContext ctx)
        {
            // VisitNodeSqlPredicate
            // or Base.EnterNodePredicate.
            EnterNodePredicate((SqlPredicate)node, ctx);
        }

        /// <summary>
        /// Exit phase of PgPredicate. If ExitNodeLikePredicate resolves to this overload, a like
        /// predicate passes through here first and then on to the SqlPredicate handler, so an
        /// override here affects both node types.
        /// </summary>
        [DelegateRequest(1, 328, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePredicate(PgPredicate node, TContext ctx)
        {
            // VisitNodeSqlPredicate
            // or Base.ExitNodePredicate.
            ExitNodePredicate((SqlPredicate)node, ctx);
        }

#endregion

#region PgAtomicProcedureBody delegate requests and definition.

        /// <summary>
        /// PgAtomicProcedureBody (id 329) is handled as a routine body. The called name differs
        /// from this method's own, so no cast is needed to avoid calling the hook itself; the node
        /// is passed as is.
        /// </summary>
        [DelegateRequest(1, 329, VisitorRequest.Visit)]
        protected virtual void VisitAtomicProcedureBody(PgAtomicProcedureBody node, TContext ctx)
        {
            // VisitNodeSqlRoutineBody
            // or Base.VisitRoutineBody.
            VisitRoutineBody(node, ctx);
        }

        /// <summary>
        /// Forwards the BeforeChildren phase to the routine body handler with the same context.
        /// </summary>
        [DelegateRequest(1, 329, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtomicProcedureBody(PgAtomicProcedureBody node, TContext ctx)
        {
            // VisitNodeSqlRoutineBody
            // or Base.BeforeChildrenRoutineBody.
            BeforeChildrenRoutineBody(node, ctx);
        }

        /// <summary>
        /// AfterChildren phase for id 329; like its siblings it adds no logic of its own, so all
        /// behaviour comes from the routine body handler unless a subclass overrides it.
        /// </summary>
        [DelegateRequest(1, 329, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtomicProcedureBody(PgAtomicProcedureBody node, TContext ctx)
        {
            // VisitNodeSqlRoutineBody
            // or Base.AfterChildrenRoutineBody.
            AfterChildrenRoutineBody(node, ctx);
        }

        /// <summary>
        /// Overriding this changes entry handling for PgAtomicProcedureBody nodes at this hook;
        /// calling the base method from the override keeps the routine body handling.
        /// </summary>
        [DelegateRequest(1, 329, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtomicProcedureBody(PgAtomicProcedureBody node, TContext ctx)
        {
            // VisitNodeSqlRoutineBody
            // or Base.EnterNodeRoutineBody.
            EnterNodeRoutineBody(node, ctx);
        }

        /// <summary>
        /// Exit phase for id 329; paired with the EnterNode hook above, it wraps the node's
        /// traversal in the routine body enter and exit handlers.
        /// </summary>
        [DelegateRequest(1, 329, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtomicProcedureBody(PgAtomicProcedureBody node, TContext ctx)
        {
            // VisitNodeSqlRoutineBody
            // or Base.ExitNodeRoutineBody.
            ExitNodeRoutineBody(node, ctx);
        }

#endregion

#region PgCompoundStat delegate requests and definition.

        /// <summary>
        /// PgCompoundStat (id 330) maps onto SqlCompoundStat. Every target here has the same name
        /// as its hook, so each of the five hooks needs the explicit SqlCompoundStat cast to reach
        /// the base overload rather than recurse.
        /// </summary>
        [DelegateRequest(1, 330, VisitorRequest.Visit)]
        protected virtual void VisitCompoundStat(PgCompoundStat node, TContext ctx)
        {
            // VisitNodeSqlCompoundStat
            // or Base.VisitCompoundStat.
            VisitCompoundStat((SqlCompoundStat)node, ctx);
        }

        /// <summary>
        /// The cast selects the SqlCompoundStat overload for the BeforeChildren phase.
        /// </summary>
        [DelegateRequest(1, 330, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompoundStat(PgCompoundStat node, TContext ctx)
        {
            // VisitNodeSqlCompoundStat
            // or Base.BeforeChildrenCompoundStat.
            BeforeChildrenCompoundStat((SqlCompoundStat)node, ctx);
        }

        /// <summary>
        /// AfterChildren for id 330; without the cast this call would resolve back to this method.
        /// </summary>
        [DelegateRequest(1, 330, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompoundStat(PgCompoundStat node, TContext ctx)
        {
            // VisitNodeSqlCompoundStat
            // or Base.AfterChildrenCompoundStat.
            AfterChildrenCompoundStat((SqlCompoundStat)node, ctx);
        }

        /// <summary>
        /// Entry into a compound statement is delegated to the SqlCompoundStat handler with the
        /// unchanged context.
        /// </summary>
        [DelegateRequest(1, 330, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompoundStat(PgCompoundStat node, TContext ctx)
        {
            // VisitNodeSqlCompoundStat
            // or Base.EnterNodeCompoundStat.
            EnterNodeCompoundStat((SqlCompoundStat)node, ctx);
        }

        /// <summary>
        /// Exit phase for id 330, again cast to SqlCompoundStat so the same-named base overload is
        /// chosen.
        /// </summary>
        [DelegateRequest(1, 330, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompoundStat(PgCompoundStat node, TContext ctx)
        {
            // VisitNodeSqlCompoundStat
            // or Base.ExitNodeCompoundStat.
            ExitNodeCompoundStat((SqlCompoundStat)node, ctx);
        }

#endregion

#region PgCreateProcedure delegate requests and definition.

        /// <summary>
        /// PgCreateProcedure (id 331) maps onto SqlCreateProcedure. As with predicates and compound
        /// statements, the hook and its target share a name, so the cast decides between this
        /// method and the base overload.
        /// </summary>
        [DelegateRequest(1, 331, VisitorRequest.Visit)]
        protected virtual void VisitCreateProcedure(PgCreateProcedure node, TContext ctx)
        {
            // VisitNodeSqlCreateProcedure
            // or Base.VisitCreateProcedure.
            VisitCreateProcedure((SqlCreateProcedure)node, ctx);
        }

        /// <summary>
        /// BeforeChildren phase delegated to the SqlCreateProcedure overload chosen by the cast.
        /// </summary>
        [DelegateRequest(1, 331, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateProcedure(PgCreateProcedure node, TContext ctx)
        {
            // VisitNodeSqlCreateProcedure
            // or Base.BeforeChildrenCreateProcedure.
            BeforeChildrenCreateProcedure((SqlCreateProcedure)node, ctx);
        }

        /// <summary>
        /// AfterChildren for id 331; the cast keeps the call from resolving to this same method.
        /// </summary>
        [DelegateRequest(1, 331, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateProcedure(PgCreateProcedure node, TContext ctx)
        {
            // VisitNodeSqlCreateProcedure
            // or Base.AfterChildrenCreateProcedure.
            AfterChildrenCreateProcedure((SqlCreateProcedure)node, ctx);
        }

        /// <summary>
        /// Entry into a procedure definition runs the SqlCreateProcedure enter handler.
        /// </summary>
        [DelegateRequest(1, 331, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateProcedure(PgCreateProcedure node, TContext ctx)
        {
            // VisitNodeSqlCreateProcedure
            // or Base.EnterNodeCreateProcedure.
            EnterNodeCreateProcedure((SqlCreateProcedure)node, ctx);
        }

        /// <summary>
        /// Exit phase for id 331, cast to SqlCreateProcedure for the same overload reason as its
        /// siblings.
        /// </summary>
        [DelegateRequest(1, 331, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateProcedure(PgCreateProcedure node, TContext ctx)
        {
            // VisitNodeSqlCreateProcedure
            // or Base.ExitNodeCreateProcedure.
            ExitNodeCreateProcedure((SqlCreateProcedure)node, ctx);
        }

#endregion

#region PgExternalSecurityClause delegate requests and definition.

        /// <summary>
        /// PgExternalSecurityClause (id 332) is handed to the generic SqlCompound handlers. Calls
        /// in this region are written both with and without the cast to SqlCompound; the called
        /// name differs from each hook's own, so neither form calls the hook itself.
        /// </summary>
        [DelegateRequest(1, 332, VisitorRequest.Visit)]
        protected virtual void VisitExternalSecurityClause(PgExternalSecurityClause node, TContext ctx)
        {
            // Base node: SqlCompound.
            VisitCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// BeforeChildren phase sent to the SqlCompound handler.
        /// </summary>
        [DelegateRequest(1, 332, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalSecurityClause(PgExternalSecurityClause node, TContext ctx)
        {
            // Base node: SqlCompound.
            BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// AfterChildren for id 332, forwarded with the same cast as the Visit hook.
        /// </summary>
        [DelegateRequest(1, 332, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalSecurityClause(PgExternalSecurityClause node, TContext ctx)
        {
            // Base node: SqlCompound.
            AfterChildrenCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Entry into this clause runs the generic compound enter handler.
        /// </summary>
        [DelegateRequest(1, 332, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalSecurityClause(PgExternalSecurityClause node, TContext ctx)
        {
            // Base node: SqlCompound.
            EnterNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// This exit hook passes the node without a cast, unlike the other four hooks in the
        /// region; it still reaches ExitNodeCompound because that name differs from this method's.
        /// </summary>
        [DelegateRequest(1, 332, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalSecurityClause(PgExternalSecurityClause node, TContext ctx)
        {
            // Base node: SqlCompound.
            ExitNodeCompound(node, ctx);
        }

#endregion

#region PgSetClauseRoutineCharacteristic delegate requests and definition.

        /// <summary>
        /// PgSetClauseRoutineCharacteristic (id 333) also falls back to the generic compound
        /// handlers, passing the node directly.
        /// </summary>
        [DelegateRequest(1, 333, VisitorRequest.Visit)]
        protected virtual void VisitSetClauseRoutineCharacteristic(PgSetClauseRoutineCharacteristic node, TContext ctx)
        {
            // Base node: SqlCompound.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for id 333.
        /// </summary>
        [DelegateRequest(1, 333, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetClauseRoutineCharacteristic(PgSetClauseRoutineCharacteristic node, TContext ctx)
        {
            // Base node: SqlCompound.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// AfterChildren for id 333; the node reaches the compound handler without conversion in
        /// the source.
        /// </summary>
        [DelegateRequest(1, 333, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetClauseRoutineCharacteristic(PgSetClauseRoutineCharacteristic node, TContext ctx)
        {
            // Base node: SqlCompound.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Entry phase; overriding it lets a subclass treat this characteristic differently from
        /// other compound nodes.
        /// </summary>
        [DelegateRequest(1, 333, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetClauseRoutineCharacteristic(PgSetClauseRoutineCharacteristic node, TContext ctx)
        {
            // Base node: SqlCompound.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Exit phase for id 333.
        /// </summary>
        [DelegateRequest(1, 333, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetClauseRoutineCharacteristic(PgSetClauseRoutineCharacteristic node, TContext ctx)
        {
            // Base node: SqlCompound.
            ExitNodeCompound(node, ctx);
        }

#endregion

#region PgTransformClause delegate requests and definition.

        /// <summary>
        /// PgTransformClause (id 334) uses the compound handlers; only the Visit hook casts, and
        /// the remaining four pass the node directly.
        /// </summary>
        [DelegateRequest(1, 334, VisitorRequest.Visit)]
        protected virtual void VisitTransformClause(PgTransformClause node, TContext ctx)
        {
            // Base node: SqlCompound.
            VisitCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// BeforeChildren for id 334.
        /// </summary>
        [DelegateRequest(1, 334, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTransformClause(PgTransformClause node, TContext ctx)
        {
            // Base node: SqlCompound.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// AfterChildren for id 334.
        /// </summary>
        [DelegateRequest(1, 334, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTransformClause(PgTransformClause node, TContext ctx)
        {
            // Base node: SqlCompound.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Entry phase for id 334.
        /// </summary>
        [DelegateRequest(1, 334, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTransformClause(PgTransformClause node, TContext ctx)
        {
            // Base node: SqlCompound.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Exit phase for id 334.
        /// </summary>
        [DelegateRequest(1, 334, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTransformClause(PgTransformClause node, TContext ctx)
        {
            // Base node: SqlCompound.
            ExitNodeCompound(node, ctx);
        }

#endregion

#region PgRaiseStat delegate requests and definition.

        /// <summary>
        /// PgRaiseStat (id 335) is routed to the Raise handlers rather than the generic compound
        /// ones. The target name differs from the hook's, so no cast is needed.
        /// </summary>
        [DelegateRequest(1, 335, VisitorRequest.Visit)]
        protected virtual void VisitRaiseStat(PgRaiseStat node, TContext ctx)
        {
            // VisitNodeSqlRaise
            // or Base.VisitRaise.
            VisitRaise(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for id 335 forwards to BeforeChildrenRaise.
        /// </summary>
        [DelegateRequest(1, 335, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRaiseStat(PgRaiseStat node, TContext ctx)
        {
            // VisitNodeSqlRaise
            // or Base.BeforeChildrenRaise.
            BeforeChildrenRaise(node, ctx);
        }

        /// <summary>
        /// AfterChildren for id 335 forwards to AfterChildrenRaise.
        /// </summary>
        [DelegateRequest(1, 335, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRaiseStat(PgRaiseStat node, TContext ctx)
        {
            // VisitNodeSqlRaise
            // or Base.AfterChildrenRaise.
            AfterChildrenRaise(node, ctx);
        }

        /// <summary>
        /// Entry into the raise statement uses the Raise enter handler.
        /// </summary>
        [DelegateRequest(1, 335, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRaiseStat(PgRaiseStat node, TContext ctx)
        {
            // VisitNodeSqlRaise
            // or Base.EnterNodeRaise.
            EnterNodeRaise(node, ctx);
        }

        /// <summary>
        /// Exit phase for id 335.
        /// </summary>
        [DelegateRequest(1, 335, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRaiseStat(PgRaiseStat node, TContext ctx)
        {
            // VisitNodeSqlRaise
            // or Base.ExitNodeRaise.
            ExitNodeRaise(node, ctx);
        }

#endregion

#region PgReturnExecuteCommand delegate requests and definition.

        /// <summary>
        /// PgReturnExecuteCommand (id 336) is treated as a generic compound node in every phase.
        /// </summary>
        [DelegateRequest(1, 336, VisitorRequest.Visit)]
        protected virtual void VisitReturnExecuteCommand(PgReturnExecuteCommand node, TContext ctx)
        {
            // Base node: SqlCompound.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// BeforeChildren for id 336.
        /// </summary>
        [DelegateRequest(1, 336, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReturnExecuteCommand(PgReturnExecuteCommand node, TContext ctx)
        {
            // Base node: SqlCompound.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// AfterChildren for id 336.
        /// </summary>
        [DelegateRequest(1, 336, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReturnExecuteCommand(PgReturnExecuteCommand node, TContext ctx)
        {
            // Base node: SqlCompound.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Entry phase for id 336.
        /// </summary>
        [DelegateRequest(1, 336, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReturnExecuteCommand(PgReturnExecuteCommand node, TContext ctx)
        {
            // Base node: SqlCompound.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Exit phase for id 336.
        /// </summary>
        [DelegateRequest(1, 336, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReturnExecuteCommand(PgReturnExecuteCommand node, TContext ctx)
        {
            // Base node: SqlCompound.
            ExitNodeCompound(node, ctx);
        }

#endregion

#region PgReturnNextExpression delegate requests and definition.

        /// <summary>
        /// PgReturnNextExpression (id 337) likewise uses only the generic compound handlers.
        /// </summary>
        [DelegateRequest(1, 337, VisitorRequest.Visit)]
        protected virtual void VisitReturnNextExpression(PgReturnNextExpression node, TContext ctx)
        {
            // Base node: SqlCompound.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 337, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReturnNextExpression(PgReturnNextExpression node, TContext ctx)
        {
            // Base node: SqlCompound.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// AfterChildren for id 337; a subclass can override this to act once the expression's
        /// children have been visited.
        /// </summary>
        [DelegateRequest(1, 337, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReturnNextExpression(PgReturnNextExpression node, TContext ctx)
        {
            // Base node: SqlCompound.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 337, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReturnNextExpression(PgReturnNextExpression node, TContext ctx)
        {
            // Base node: SqlCompound.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Exit phase for id 337.
        /// </summary>
        [DelegateRequest(1, 337, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReturnNextExpression(PgReturnNextExpression node, TContext ctx)
        {
            // Base node: SqlCompound.
            ExitNodeCompound(node, ctx);
        }

#endregion

#region PgReturnQuery delegate requests and definition.

        /// <summary>
        /// PgReturnQuery (id 338) shares the generic compound handling with the other return forms
        /// above.
        /// </summary>
        [DelegateRequest(1, 338, VisitorRequest.Visit)]
        protected virtual void VisitReturnQuery(PgReturnQuery node, TContext ctx)
        {
            // Base node: SqlCompound.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 338, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReturnQuery(PgReturnQuery node, TContext ctx)
        {
            // Base node: SqlCompound.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// AfterChildren for id 338.
        /// </summary>
        [DelegateRequest(1, 338, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReturnQuery(PgReturnQuery node, TContext ctx)
        {
            // Base node: SqlCompound.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 338, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReturnQuery(PgReturnQuery node, TContext ctx)
        {
            // Base node: SqlCompound.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Exit phase for id 338.
        /// </summary>
        [DelegateRequest(1, 338, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReturnQuery(PgReturnQuery node, TContext ctx)
        {
            // Base node: SqlCompound.
            ExitNodeCompound(node, ctx);
        }

#endregion

#region PgAdminRoleOption delegate requests and definition.

        /// <summary>
        /// The role options from id 339 to id 343 each map to the generic compound handlers; this
        /// one is PgAdminRoleOption.
        /// </summary>
        [DelegateRequest(1, 339, VisitorRequest.Visit)]
        protected virtual void VisitAdminRoleOption(PgAdminRoleOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 339, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAdminRoleOption(PgAdminRoleOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// AfterChildren for id 339.
        /// </summary>
        [DelegateRequest(1, 339, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAdminRoleOption(PgAdminRoleOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 339, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAdminRoleOption(PgAdminRoleOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Exit phase for id 339.
        /// </summary>
        [DelegateRequest(1, 339, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAdminRoleOption(PgAdminRoleOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            ExitNodeCompound(node, ctx);
        }

#endregion

#region PgConnectionLimitOption delegate requests and definition.

        /// <summary>
        /// PgConnectionLimitOption (id 340) is handled through the compound handlers in all five
        /// phases.
        /// </summary>
        [DelegateRequest(1, 340, VisitorRequest.Visit)]
        protected virtual void VisitConnectionLimitOption(PgConnectionLimitOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 340, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConnectionLimitOption(PgConnectionLimitOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 340, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConnectionLimitOption(PgConnectionLimitOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Entry phase for id 340.
        /// </summary>
        [DelegateRequest(1, 340, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConnectionLimitOption(PgConnectionLimitOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 340, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConnectionLimitOption(PgConnectionLimitOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            ExitNodeCompound(node, ctx);
        }

#endregion

#region PgInGroupRoleOption delegate requests and definition.

        /// <summary>
        /// PgInGroupRoleOption (id 341) is routed to the generic compound handlers.
        /// </summary>
        [DelegateRequest(1, 341, VisitorRequest.Visit)]
        protected virtual void VisitInGroupRoleOption(PgInGroupRoleOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 341, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInGroupRoleOption(PgInGroupRoleOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 341, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInGroupRoleOption(PgInGroupRoleOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 341, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInGroupRoleOption(PgInGroupRoleOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Exit phase for id 341.
        /// </summary>
        [DelegateRequest(1, 341, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInGroupRoleOption(PgInGroupRoleOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            ExitNodeCompound(node, ctx);
        }

#endregion

#region PgInRoleRoleOption delegate requests and definition.

        /// <summary>
        /// PgInRoleRoleOption (id 342) is routed to the generic compound handlers.
        /// </summary>
        [DelegateRequest(1, 342, VisitorRequest.Visit)]
        protected virtual void VisitInRoleRoleOption(PgInRoleRoleOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 342, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInRoleRoleOption(PgInRoleRoleOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 342, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInRoleRoleOption(PgInRoleRoleOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 342, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInRoleRoleOption(PgInRoleRoleOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Exit phase for id 342.
        /// </summary>
        [DelegateRequest(1, 342, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInRoleRoleOption(PgInRoleRoleOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            ExitNodeCompound(node, ctx);
        }

#endregion

#region PgKeywordRoleOption delegate requests and definition.

        /// <summary>
        /// PgKeywordRoleOption (id 343) declares the Visit, BeforeChildren and AfterChildren phases
        /// here, each forwarding to the matching compound handler.
        /// </summary>
        [DelegateRequest(1, 343, VisitorRequest.Visit)]
        protected virtual void VisitKeywordRoleOption(PgKeywordRoleOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 343, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKeywordRoleOption(PgKeywordRoleOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// AfterChildren for id 343; like the rest of this region it passes the node and context
        /// through unchanged.
        /// </summary>
        [DelegateRequest(1, 343, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKeywordRoleOption(PgKeywordRoleOption node, TContext ctx)
        {
            // Base node: SqlCompound.
            AfterChildrenCompound(node, ctx);
        }

#endregion
    }
}
