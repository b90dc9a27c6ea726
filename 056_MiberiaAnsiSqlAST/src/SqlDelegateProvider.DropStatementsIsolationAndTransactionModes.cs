/*
 * Routes visitor callbacks for drop statements, drop behavior, index targets, isolation levels,
 * session settings and transaction modes to the handlers of broader node categories. Each method
 * carries a DelegateRequest attribute that names a numeric node id and one VisitorRequest phase.
 * Its body passes the same node and context, unchanged, to the category handler for that same
 * phase. Every handler is protected virtual, so a subclass can change one node kind by overriding
 * its specific method, or many kinds at once by overriding the shared category method they forward
 * to. No fields or state are kept here; anything a handler records goes through the TContext
 * object it receives.
 */
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        // Node=SqlDropMaterializedView, Id = 436
        [DelegateRequest(0, 436, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropMaterializedView(SqlDropMaterializedView node, TContext ctx)
        {
            // The materialized-view drop reuses generic drop-statement entry handling. An override
            // of EnterNodeDropStatement therefore also applies to node 436, unless this method is
            // overridden too.
            EnterNodeDropStatement(node, ctx);
        }

        /// <summary>
        /// The exit handler pairs with the enter handler above, and both route to the
        /// drop-statement category, so matching begin and end work stays in one base.
        /// </summary>
        [DelegateRequest(0, 436, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropMaterializedView(SqlDropMaterializedView node, TContext ctx)
        {
            // Passing ctx through unchanged keeps any state written during the enter phase
            // available to ExitNodeDropStatement.
            ExitNodeDropStatement(node, ctx);
        }

        // Node=SqlDropProcedure, Id = 437
        [DelegateRequest(0, 437, VisitorRequest.Visit)]
        protected virtual void VisitDropProcedure(SqlDropProcedure node, TContext ctx)
        {
            // For the Visit phase a procedure drop is treated as a plain drop statement, so node
            // 437 reaches VisitDropStatement with the same node and context.
            VisitDropStatement(node, ctx);
        }

        /// <summary>
        /// The second attribute argument is the node id, 437 here, and the third picks the phase.
        /// The handlers for one node kind share the id and differ only in phase.
        /// </summary>
        [DelegateRequest(0, 437, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropProcedure(SqlDropProcedure node, TContext ctx)
        {
            // Forwarding keeps behavior common to all drop statements in
            // BeforeChildrenDropStatement rather than copied into each drop-kind method.
            BeforeChildrenDropStatement(node, ctx);
        }

        /// <summary>
        /// To change procedure drops alone, override this method rather than
        /// AfterChildrenDropStatement; the shared method would also change table, view and sequence
        /// drops.
        /// </summary>
        [DelegateRequest(0, 437, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropProcedure(SqlDropProcedure node, TContext ctx)
        {
            // This call compiles only because SqlDropProcedure converts implicitly to the
            // parameter type of AfterChildrenDropStatement.
            AfterChildrenDropStatement(node, ctx);
        }

        [DelegateRequest(0, 437, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropProcedure(SqlDropProcedure node, TContext ctx)
        {
            // Entering node 437 goes to the same drop-statement target that the materialized-view,
            // sequence, table and view enter handlers use.
            EnterNodeDropStatement(node, ctx);
        }

        /// <summary>
        /// The ExitNode phase for node 437 mirrors EnterNode above, so both phases land in the
        /// drop-statement category.
        /// </summary>
        [DelegateRequest(0, 437, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropProcedure(SqlDropProcedure node, TContext ctx)
        {
            ExitNodeDropStatement(node, ctx);
        }

        // Node=SqlDropProcedureStart, Id = 438
        [DelegateRequest(0, 438, VisitorRequest.Visit)]
        protected virtual void VisitDropProcedureStart(SqlDropProcedureStart node, TContext ctx)
        {
            // Unlike the drop-statement kinds, node 438 forwards to the procedure-start category.
            // It shares handling with other procedure starts rather than with drop statements.
            VisitProcedureStart(node, ctx);
        }

        /// <summary>
        /// Example: a BeforeChildren request for id 438 lands here, then in
        /// BeforeChildrenProcedureStart, with node and ctx untouched.
        /// </summary>
        [DelegateRequest(0, 438, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropProcedureStart(SqlDropProcedureStart node, TContext ctx)
        {
            BeforeChildrenProcedureStart(node, ctx);
        }

        /// <summary>
        /// This method adds nothing before or after its call. Overriding
        /// AfterChildrenProcedureStart therefore changes this node kind as well.
        /// </summary>
        [DelegateRequest(0, 438, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropProcedureStart(SqlDropProcedureStart node, TContext ctx)
        {
            AfterChildrenProcedureStart(node, ctx);
        }

        [DelegateRequest(0, 438, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropProcedureStart(SqlDropProcedureStart node, TContext ctx)
        {
            // Enter and exit for node 438 both stay in the procedure-start category, which keeps
            // paired setup and teardown on one base.
            EnterNodeProcedureStart(node, ctx);
        }

        [DelegateRequest(0, 438, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropProcedureStart(SqlDropProcedureStart node, TContext ctx)
        {
            // ctx is handed through as is, so the procedure-start exit handler sees whatever its
            // enter counterpart stored there.
            ExitNodeProcedureStart(node, ctx);
        }

        // Node=SqlDropSequenceStatement, Id = 439
        [DelegateRequest(0, 439, VisitorRequest.Visit)]
        protected virtual void VisitDropSequenceStatement(SqlDropSequenceStatement node, TContext ctx)
        {
            // For Visit, sequence drops (id 439) join the drop-statement category, like the
            // procedure, table and view drops in this file.
            VisitDropStatement(node, ctx);
        }

        [DelegateRequest(0, 439, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropSequenceStatement(SqlDropSequenceStatement node, TContext ctx)
        {
            // BeforeChildren for node 439 reuses the shared drop-statement step, so sequence drops
            // get any pre-children work common to drops.
            BeforeChildrenDropStatement(node, ctx);
        }

        [DelegateRequest(0, 439, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropSequenceStatement(SqlDropSequenceStatement node, TContext ctx)
        {
            // This is the AfterChildren counterpart for sequence drops. It runs the shared
            // drop-statement logic with no sequence-specific additions.
            AfterChildrenDropStatement(node, ctx);
        }

        [DelegateRequest(0, 439, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropSequenceStatement(SqlDropSequenceStatement node, TContext ctx)
        {
            // An override placed here sees only SqlDropSequenceStatement nodes, while
            // EnterNodeDropStatement sees every drop kind that forwards to it.
            EnterNodeDropStatement(node, ctx);
        }

        [DelegateRequest(0, 439, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropSequenceStatement(SqlDropSequenceStatement node, TContext ctx)
        {
            // The exit for node 439 completes the enter/exit pair in the drop-statement category.
            ExitNodeDropStatement(node, ctx);
        }

        // Node=SqlDropTableStatement, Id = 440
        [DelegateRequest(0, 440, VisitorRequest.Visit)]
        protected virtual void VisitDropTableStatement(SqlDropTableStatement node, TContext ctx)
        {
            // Table drops (id 440) reach VisitDropStatement for the Visit phase. This is the same
            // target used by ids 437, 439 and 442.
            VisitDropStatement(node, ctx);
        }

        [DelegateRequest(0, 440, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropTableStatement(SqlDropTableStatement node, TContext ctx)
        {
            // The method is virtual, so a subclass can add table-specific work before the children
            // and still call this base to keep the shared drop behavior.
            BeforeChildrenDropStatement(node, ctx);
        }

        [DelegateRequest(0, 440, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropTableStatement(SqlDropTableStatement node, TContext ctx)
        {
            // After the children of a table drop are handled, control goes to the drop-statement
            // category with the same node.
            AfterChildrenDropStatement(node, ctx);
        }

        [DelegateRequest(0, 440, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropTableStatement(SqlDropTableStatement node, TContext ctx)
        {
            // Example: an EnterNode request with id 440 resolves to this method, which calls
            // EnterNodeDropStatement.
            EnterNodeDropStatement(node, ctx);
        }

        [DelegateRequest(0, 440, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropTableStatement(SqlDropTableStatement node, TContext ctx)
        {
            // Exit for table drops forwards to the same category as its enter, so paired work
            // stays consistent.
            ExitNodeDropStatement(node, ctx);
        }

        // Node=SqlDropTrigger, Id = 441
        [DelegateRequest(0, 441, VisitorRequest.Visit)]
        protected virtual void VisitDropTrigger(SqlDropTrigger node, TContext ctx)
        {
            // From this method, trigger drops (id 441) go to VisitDataDefinitionLanguage rather
            // than VisitDropStatement. Overrides of the drop-statement handlers are not called
            // from here.
            VisitDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(0, 441, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropTrigger(SqlDropTrigger node, TContext ctx)
        {
            // BeforeChildren for trigger drops also goes to the data-definition-language category,
            // matching the Visit phase above.
            BeforeChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(0, 441, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropTrigger(SqlDropTrigger node, TContext ctx)
        {
            // Changes to AfterChildrenDropStatement do not reach this path. Trigger-drop changes
            // belong here or in the data-definition-language handler.
            AfterChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(0, 441, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropTrigger(SqlDropTrigger node, TContext ctx)
        {
            // Entering node 441 routes to the data-definition-language category, consistent with
            // the other four phases of trigger drops.
            EnterNodeDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(0, 441, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropTrigger(SqlDropTrigger node, TContext ctx)
        {
            // The exit for trigger drops closes the enter/exit pair in the
            // data-definition-language category.
            ExitNodeDataDefinitionLanguage(node, ctx);
        }

        // Node=SqlDropViewStatement, Id = 442
        [DelegateRequest(0, 442, VisitorRequest.Visit)]
        protected virtual void VisitDropViewStatement(SqlDropViewStatement node, TContext ctx)
        {
            // View drops (id 442) forward to the drop-statement category for Visit, like the table
            // and sequence drops.
            VisitDropStatement(node, ctx);
        }

        [DelegateRequest(0, 442, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropViewStatement(SqlDropViewStatement node, TContext ctx)
        {
            // Pre-children work for view drops is whatever BeforeChildrenDropStatement does; no
            // view-specific step is added here.
            BeforeChildrenDropStatement(node, ctx);
        }

        [DelegateRequest(0, 442, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropViewStatement(SqlDropViewStatement node, TContext ctx)
        {
            // Post-children handling for node 442 is delegated unchanged to the drop-statement
            // category.
            AfterChildrenDropStatement(node, ctx);
        }

        [DelegateRequest(0, 442, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropViewStatement(SqlDropViewStatement node, TContext ctx)
        {
            // Override this method rather than the shared drop handler to affect view drops alone.
            EnterNodeDropStatement(node, ctx);
        }

        [DelegateRequest(0, 442, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropViewStatement(SqlDropViewStatement node, TContext ctx)
        {
            // The exit for view drops mirrors the enter and ends in the drop-statement category.
            ExitNodeDropStatement(node, ctx);
        }

        // Node=SqlIndexOnObject, Id = 443
        [DelegateRequest(0, 443, VisitorRequest.Visit)]
        protected virtual void VisitIndexOnObject(SqlIndexOnObject node, TContext ctx)
        {
            // Node 443 is handled as a compound node, not as a drop or index statement, so its
            // Visit phase goes to VisitCompound.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 443, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIndexOnObject(SqlIndexOnObject node, TContext ctx)
        {
            // Shared pre-children logic for compound nodes applies here unchanged.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 443, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIndexOnObject(SqlIndexOnObject node, TContext ctx)
        {
            // After the children of an index-on-object node are handled, control goes to the
            // compound category with the same context.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 443, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIndexOnObject(SqlIndexOnObject node, TContext ctx)
        {
            // The enter and exit phases for node 443 both use compound handlers, keeping paired
            // work on one base.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 443, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIndexOnObject(SqlIndexOnObject node, TContext ctx)
        {
            // ExitNodeCompound receives this node typed as its category, so subclass code there
            // must inspect the node to tell the index target apart from other compounds.
            ExitNodeCompound(node, ctx);
        }

        // Node=SqlRestrictDropBehavior, Id = 444
        [DelegateRequest(0, 444, VisitorRequest.Visit)]
        protected virtual void VisitRestrictDropBehavior(SqlRestrictDropBehavior node, TContext ctx)
        {
            // The restrict behavior (id 444) routes to the drop-behavior category, so handling
            // shared by drop behaviors belongs in the DropBehavior methods.
            VisitDropBehavior(node, ctx);
        }

        [DelegateRequest(0, 444, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRestrictDropBehavior(SqlRestrictDropBehavior node, TContext ctx)
        {
            // Before the children of a restrict clause, the common drop-behavior step runs with no
            // restrict-specific additions.
            BeforeChildrenDropBehavior(node, ctx);
        }

        [DelegateRequest(0, 444, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRestrictDropBehavior(SqlRestrictDropBehavior node, TContext ctx)
        {
            // Override this method to treat restrict differently from other drop behaviors;
            // AfterChildrenDropBehavior affects every behavior that forwards to it.
            AfterChildrenDropBehavior(node, ctx);
        }

        [DelegateRequest(0, 444, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRestrictDropBehavior(SqlRestrictDropBehavior node, TContext ctx)
        {
            // Entering node 444 uses the drop-behavior enter handler, the same category as its
            // other phases.
            EnterNodeDropBehavior(node, ctx);
        }

        [DelegateRequest(0, 444, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRestrictDropBehavior(SqlRestrictDropBehavior node, TContext ctx)
        {
            // The exit for restrict closes the pair opened in EnterNodeRestrictDropBehavior, again
            // in the drop-behavior category.
            ExitNodeDropBehavior(node, ctx);
        }

        // Node=SqlIsolationLevelReadCommitted, Id = 445
        [DelegateRequest(0, 445, VisitorRequest.Visit)]
        protected virtual void VisitIsolationLevelReadCommitted(SqlIsolationLevelReadCommitted node, TContext ctx)
        {
            // Ids 445 through 448 all forward to the same IsolationLevel handlers. A category
            // override that needs to tell the levels apart must inspect the node it receives.
            VisitIsolationLevel(node, ctx);
        }

        [DelegateRequest(0, 445, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIsolationLevelReadCommitted(SqlIsolationLevelReadCommitted node, TContext ctx)
        {
            // The read-committed level adds nothing before its children; the shared
            // isolation-level step runs as is.
            BeforeChildrenIsolationLevel(node, ctx);
        }

        [DelegateRequest(0, 445, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIsolationLevelReadCommitted(SqlIsolationLevelReadCommitted node, TContext ctx)
        {
            // Post-children handling for read committed is delegated unchanged to the
            // isolation-level category.
            AfterChildrenIsolationLevel(node, ctx);
        }

        [DelegateRequest(0, 445, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIsolationLevelReadCommitted(SqlIsolationLevelReadCommitted node, TContext ctx)
        {
            // Example: an EnterNode request with id 445 resolves here and continues to
            // EnterNodeIsolationLevel.
            EnterNodeIsolationLevel(node, ctx);
        }

        [DelegateRequest(0, 445, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIsolationLevelReadCommitted(SqlIsolationLevelReadCommitted node, TContext ctx)
        {
            // The exit for node 445 ends in the same isolation-level category as its enter.
            ExitNodeIsolationLevel(node, ctx);
        }

        // Node=SqlIsolationLevelReadUncommitted, Id = 446
        [DelegateRequest(0, 446, VisitorRequest.Visit)]
        protected virtual void VisitIsolationLevelReadUncommitted(SqlIsolationLevelReadUncommitted node, TContext ctx)
        {
            // The read-uncommitted level (446) uses the same Visit target as the other three
            // isolation levels.
            VisitIsolationLevel(node, ctx);
        }

        [DelegateRequest(0, 446, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIsolationLevelReadUncommitted(SqlIsolationLevelReadUncommitted node, TContext ctx)
        {
            // Override this method, not BeforeChildrenIsolationLevel, to change read uncommitted
            // without touching the other levels.
            BeforeChildrenIsolationLevel(node, ctx);
        }

        [DelegateRequest(0, 446, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIsolationLevelReadUncommitted(SqlIsolationLevelReadUncommitted node, TContext ctx)
        {
            // After-children work for read uncommitted is the shared isolation-level step.
            AfterChildrenIsolationLevel(node, ctx);
        }

        [DelegateRequest(0, 446, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIsolationLevelReadUncommitted(SqlIsolationLevelReadUncommitted node, TContext ctx)
        {
            // Entering node 446 routes to the isolation-level category with context unchanged.
            EnterNodeIsolationLevel(node, ctx);
        }

        [DelegateRequest(0, 446, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIsolationLevelReadUncommitted(SqlIsolationLevelReadUncommitted node, TContext ctx)
        {
            // The exit for read uncommitted pairs with its enter in the isolation-level category.
            ExitNodeIsolationLevel(node, ctx);
        }

        // Node=SqlIsolationLevelRepeatableRead, Id = 447
        [DelegateRequest(0, 447, VisitorRequest.Visit)]
        protected virtual void VisitIsolationLevelRepeatableRead(SqlIsolationLevelRepeatableRead node, TContext ctx)
        {
            // Repeatable read (447) forwards its Visit phase to the shared isolation-level
            // handler.
            VisitIsolationLevel(node, ctx);
        }

        [DelegateRequest(0, 447, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIsolationLevelRepeatableRead(SqlIsolationLevelRepeatableRead node, TContext ctx)
        {
            // The pre-children step for node 447 is inherited entirely from the category handler.
            BeforeChildrenIsolationLevel(node, ctx);
        }

        [DelegateRequest(0, 447, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIsolationLevelRepeatableRead(SqlIsolationLevelRepeatableRead node, TContext ctx)
        {
            // This is the AfterChildren counterpart for repeatable read, with no level-specific
            // additions.
            AfterChildrenIsolationLevel(node, ctx);
        }

        [DelegateRequest(0, 447, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIsolationLevelRepeatableRead(SqlIsolationLevelRepeatableRead node, TContext ctx)
        {
            // Entering repeatable read uses EnterNodeIsolationLevel, like every isolation level
            // here.
            EnterNodeIsolationLevel(node, ctx);
        }

        [DelegateRequest(0, 447, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIsolationLevelRepeatableRead(SqlIsolationLevelRepeatableRead node, TContext ctx)
        {
            // The exit for node 447 closes the enter/exit pair in the isolation-level category.
            ExitNodeIsolationLevel(node, ctx);
        }

        // Node=SqlIsolationLevelSerializable, Id = 448
        [DelegateRequest(0, 448, VisitorRequest.Visit)]
        protected virtual void VisitIsolationLevelSerializable(SqlIsolationLevelSerializable node, TContext ctx)
        {
            // Serializable (448) is the fourth isolation level sharing the IsolationLevel
            // handlers.
            VisitIsolationLevel(node, ctx);
        }

        [DelegateRequest(0, 448, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIsolationLevelSerializable(SqlIsolationLevelSerializable node, TContext ctx)
        {
            // Before the children of a serializable node, the common isolation-level step runs.
            BeforeChildrenIsolationLevel(node, ctx);
        }

        [DelegateRequest(0, 448, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIsolationLevelSerializable(SqlIsolationLevelSerializable node, TContext ctx)
        {
            // After-children handling for serializable goes to the category unchanged.
            AfterChildrenIsolationLevel(node, ctx);
        }

        [DelegateRequest(0, 448, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIsolationLevelSerializable(SqlIsolationLevelSerializable node, TContext ctx)
        {
            // Example: an EnterNode request with id 448 resolves here, then goes to
            // EnterNodeIsolationLevel.
            EnterNodeIsolationLevel(node, ctx);
        }

        [DelegateRequest(0, 448, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIsolationLevelSerializable(SqlIsolationLevelSerializable node, TContext ctx)
        {
            // The exit for serializable ends in the isolation-level category, matching its enter.
            ExitNodeIsolationLevel(node, ctx);
        }

        // Node=SqlSessionTransactionCharacteristics, Id = 449
        [DelegateRequest(0, 449, VisitorRequest.Visit)]
        protected virtual void VisitSessionTransactionCharacteristics(SqlSessionTransactionCharacteristics node, TContext ctx)
        {
            // Session transaction characteristics (449) forward to the session-characteristic
            // category, not to the transaction or isolation handlers.
            VisitSessionCharacteristic(node, ctx);
        }

        [DelegateRequest(0, 449, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSessionTransactionCharacteristics(SqlSessionTransactionCharacteristics node, TContext ctx)
        {
            // Pre-children work for node 449 is whatever BeforeChildrenSessionCharacteristic does.
            BeforeChildrenSessionCharacteristic(node, ctx);
        }

        [DelegateRequest(0, 449, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSessionTransactionCharacteristics(SqlSessionTransactionCharacteristics node, TContext ctx)
        {
            // Override this method to treat transaction characteristics apart from other session
            // characteristics.
            AfterChildrenSessionCharacteristic(node, ctx);
        }

        [DelegateRequest(0, 449, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSessionTransactionCharacteristics(SqlSessionTransactionCharacteristics node, TContext ctx)
        {
            // Enter and exit for node 449 both use session-characteristic handlers, so paired work
            // stays together.
            EnterNodeSessionCharacteristic(node, ctx);
        }

        [DelegateRequest(0, 449, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSessionTransactionCharacteristics(SqlSessionTransactionCharacteristics node, TContext ctx)
        {
            ExitNodeSessionCharacteristic(node, ctx);
        }

        // Node=SqlSetSession, Id = 450
        [DelegateRequest(0, 450, VisitorRequest.Visit)]
        protected virtual void VisitSetSession(SqlSetSession node, TContext ctx)
        {
            // SqlSetSession (450) routes to the SetSessionAbstract handlers in every phase.
            VisitSetSessionAbstract(node, ctx);
        }

        [DelegateRequest(0, 450, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetSession(SqlSetSession node, TContext ctx)
        {
            // The shared set-session step runs before the children, with no additions here.
            BeforeChildrenSetSessionAbstract(node, ctx);
        }

        [DelegateRequest(0, 450, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetSession(SqlSetSession node, TContext ctx)
        {
            // After the children are handled, node 450 uses the shared set-session abstract step.
            AfterChildrenSetSessionAbstract(node, ctx);
        }

        [DelegateRequest(0, 450, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetSession(SqlSetSession node, TContext ctx)
        {
            // Override EnterNodeSetSessionAbstract instead to affect every kind that forwards
            // there, not just node 450.
            EnterNodeSetSessionAbstract(node, ctx);
        }

        [DelegateRequest(0, 450, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetSession(SqlSetSession node, TContext ctx)
        {
            // The exit for node 450 pairs with its enter in the same abstract category.
            ExitNodeSetSessionAbstract(node, ctx);
        }

        // Node=SqlSetSessionCharacteristics, Id = 451
        [DelegateRequest(0, 451, VisitorRequest.Visit)]
        protected virtual void VisitSetSessionCharacteristics(SqlSetSessionCharacteristics node, TContext ctx)
        {
            // Node 451 forwards to the transaction-control-language category rather than to
            // SetSessionAbstract like node 450, so overrides of one do not reach the other from
            // here.
            VisitTransactionControlLanguage(node, ctx);
        }

        [DelegateRequest(0, 451, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetSessionCharacteristics(SqlSetSessionCharacteristics node, TContext ctx)
        {
            // The pre-children step for session characteristics is the shared
            // transaction-control-language step.
            BeforeChildrenTransactionControlLanguage(node, ctx);
        }

        [DelegateRequest(0, 451, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetSessionCharacteristics(SqlSetSessionCharacteristics node, TContext ctx)
        {
            // After-children handling for node 451 stays in the transaction-control-language
            // category.
            AfterChildrenTransactionControlLanguage(node, ctx);
        }

        [DelegateRequest(0, 451, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetSessionCharacteristics(SqlSetSessionCharacteristics node, TContext ctx)
        {
            // Entering node 451 uses the transaction-control-language enter handler, matching its
            // other phases.
            EnterNodeTransactionControlLanguage(node, ctx);
        }

        [DelegateRequest(0, 451, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetSessionCharacteristics(SqlSetSessionCharacteristics node, TContext ctx)
        {
            // The exit for node 451 closes the pair opened by EnterNodeSetSessionCharacteristics.
            ExitNodeTransactionControlLanguage(node, ctx);
        }

        // Node=SqlTransactionModeAccessReadOnly, Id = 452
        [DelegateRequest(0, 452, VisitorRequest.Visit)]
        protected virtual void VisitTransactionModeAccessReadOnly(SqlTransactionModeAccessReadOnly node, TContext ctx)
        {
            // Read-only (452) and read-write (453) access modes share the TransactionModeAccess
            // handlers, so the category code cannot tell them apart without inspecting the node.
            VisitTransactionModeAccess(node, ctx);
        }

        [DelegateRequest(0, 452, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTransactionModeAccessReadOnly(SqlTransactionModeAccessReadOnly node, TContext ctx)
        {
            // Before the children of a read-only mode, the shared access-mode step runs.
            BeforeChildrenTransactionModeAccess(node, ctx);
        }

        [DelegateRequest(0, 452, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTransactionModeAccessReadOnly(SqlTransactionModeAccessReadOnly node, TContext ctx)
        {
            // After-children work for node 452 is delegated unchanged.
            AfterChildrenTransactionModeAccess(node, ctx);
        }

        [DelegateRequest(0, 452, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTransactionModeAccessReadOnly(SqlTransactionModeAccessReadOnly node, TContext ctx)
        {
            // Override this method to handle read-only differently from read-write.
            EnterNodeTransactionModeAccess(node, ctx);
        }

        [DelegateRequest(0, 452, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTransactionModeAccessReadOnly(SqlTransactionModeAccessReadOnly node, TContext ctx)
        {
            // The exit for read-only ends in the access-mode category, like its enter.
            ExitNodeTransactionModeAccess(node, ctx);
        }

        // Node=SqlTransactionModeAccessReadWrite, Id = 453
        [DelegateRequest(0, 453, VisitorRequest.Visit)]
        protected virtual void VisitTransactionModeAccessReadWrite(SqlTransactionModeAccessReadWrite node, TContext ctx)
        {
            // Read-write (453) uses the same Visit target as read-only.
            VisitTransactionModeAccess(node, ctx);
        }

        [DelegateRequest(0, 453, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTransactionModeAccessReadWrite(SqlTransactionModeAccessReadWrite node, TContext ctx)
        {
            // The pre-children step for read-write is the shared access-mode step.
            BeforeChildrenTransactionModeAccess(node, ctx);
        }

        [DelegateRequest(0, 453, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTransactionModeAccessReadWrite(SqlTransactionModeAccessReadWrite node, TContext ctx)
        {
            // After-children handling for node 453 goes to the access-mode category.
            AfterChildrenTransactionModeAccess(node, ctx);
        }

        [DelegateRequest(0, 453, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTransactionModeAccessReadWrite(SqlTransactionModeAccessReadWrite node, TContext ctx)
        {
            // Entering read-write routes to EnterNodeTransactionModeAccess with context unchanged.
            EnterNodeTransactionModeAccess(node, ctx);
        }

        [DelegateRequest(0, 453, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTransactionModeAccessReadWrite(SqlTransactionModeAccessReadWrite node, TContext ctx)
        {
            // The exit for read-write pairs with its enter in the access-mode category.
            ExitNodeTransactionModeAccess(node, ctx);
        }

        // Node=SqlTransactionModeDiagnosticsSize, Id = 454
        [DelegateRequest(0, 454, VisitorRequest.Visit)]
        protected virtual void VisitTransactionModeDiagnosticsSize(SqlTransactionModeDiagnosticsSize node, TContext ctx)
        {
            // The diagnostics-size mode (454) skips the access-mode level and forwards to the
            // general TransactionMode handler, so TransactionModeAccess overrides do not apply to
            // it from here.
            VisitTransactionMode(node, ctx);
        }

        [DelegateRequest(0, 454, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTransactionModeDiagnosticsSize(SqlTransactionModeDiagnosticsSize node, TContext ctx)
        {
            // Before its children, node 454 runs the general transaction-mode step, matching its
            // Visit phase.
            BeforeChildrenTransactionMode(node, ctx);
        }
    }
}
