/*
 * Routes visitor callbacks for a run of DB2 syntax-tree node types to the generic handlers
 * inherited from the ANSI SQL delegate provider. Each method carries a DelegateRequest attribute
 * with a per-node-type number and one visitor phase (Visit, BeforeChildren, AfterChildren,
 * EnterNode or ExitNode). Its body only passes the node and context to the same-phase handler for
 * the node's broader category: keyword nodes go to the Keyword handlers, and the operator and
 * punctuator nodes go to the Atom handlers. No state is kept here; whatever a visit does to the
 * shared TContext is done by those inherited handlers. Because every method is protected virtual,
 * a derived provider can override one node type and phase and leave the rest on the default
 * forwarding.
 */
namespace Miberia.DB2.Sql.Ast
{
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    #region delegate provider

    public abstract partial class Db2DelegateProvider<TContext> :
        SqlDelegateProvider<TContext>
    {

        /// <summary>
        /// The second attribute argument, 475, is shared by every MaintainedByKeyword handler in
        /// this group and goes up by one for each following node type; within this file no two
        /// methods share both that number and the phase, so the pair is what tells the handlers
        /// apart.
        /// </summary>
        [DelegateRequest(1, 475, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMaintainedByKeyword(Db2MaintainedByKeyword node, TContext ctx)
        { BeforeChildrenKeyword(node, ctx); }

        /// <summary>
        /// Pairs with the BeforeChildren handler above: both defer to the keyword handlers, so if a
        /// subclass overrides only one side while both sides share state in TContext, it must keep
        /// that state consistent with the generic keyword code left running on the other side.
        /// </summary>
        [DelegateRequest(1, 475, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMaintainedByKeyword(Db2MaintainedByKeyword node, TContext ctx)
        { AfterChildrenKeyword(node, ctx); }

        /// <summary>
        /// EnterNode for this node type adds nothing of its own and hands the node on unchanged, so
        /// the result is whatever EnterNodeKeyword does for any keyword.
        /// </summary>
        [DelegateRequest(1, 475, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMaintainedByKeyword(Db2MaintainedByKeyword node, TContext ctx)
        { EnterNodeKeyword(node, ctx); }

        /// <summary>
        /// ExitNode mirrors the EnterNode handler above and likewise falls through to the generic
        /// keyword exit.
        /// </summary>
        [DelegateRequest(1, 475, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMaintainedByKeyword(Db2MaintainedByKeyword node, TContext ctx)
        { ExitNodeKeyword(node, ctx); }



        /// <summary>
        /// Number 476 groups the MaxErrorsKeyword handlers; Visit forwards to VisitKeyword, so
        /// unless this method is overridden a max-errors node is treated exactly like any other
        /// keyword.
        /// </summary>
        [DelegateRequest(1, 476, VisitorRequest.Visit)]
        protected virtual void VisitMaxErrorsKeyword(Db2MaxErrorsKeyword node, TContext ctx)
        { VisitKeyword(node, ctx); }

        /// <summary>
        /// The node is passed on with its own static type, so it has to be accepted where
        /// BeforeChildrenKeyword expects a keyword; the compiler checks that conversion.
        /// </summary>
        [DelegateRequest(1, 476, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMaxErrorsKeyword(Db2MaxErrorsKeyword node, TContext ctx)
        { BeforeChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 476, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMaxErrorsKeyword(Db2MaxErrorsKeyword node, TContext ctx)
        { AfterChildrenKeyword(node, ctx); }

        /// <summary>
        /// EnterNode and ExitNode for MaxErrorsKeyword use the matching phase of the keyword
        /// handler, never a different phase, so the sequence of phases seen by the keyword code is
        /// the sequence the visitor issues.
        /// </summary>
        [DelegateRequest(1, 476, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMaxErrorsKeyword(Db2MaxErrorsKeyword node, TContext ctx)
        { EnterNodeKeyword(node, ctx); }

        [DelegateRequest(1, 476, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMaxErrorsKeyword(Db2MaxErrorsKeyword node, TContext ctx)
        { ExitNodeKeyword(node, ctx); }



        /// <summary>
        /// Number 477 covers MaxRowsKeyword; the five handlers that follow share that number and
        /// differ only in the phase argument and in which keyword handler they call.
        /// </summary>
        [DelegateRequest(1, 477, VisitorRequest.Visit)]
        protected virtual void VisitMaxRowsKeyword(Db2MaxRowsKeyword node, TContext ctx)
        { VisitKeyword(node, ctx); }

        /// <summary>
        /// Overriding this one method changes only what happens before a max-rows node's children;
        /// the other four phases keep forwarding to the keyword handlers.
        /// </summary>
        [DelegateRequest(1, 477, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMaxRowsKeyword(Db2MaxRowsKeyword node, TContext ctx)
        { BeforeChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 477, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMaxRowsKeyword(Db2MaxRowsKeyword node, TContext ctx)
        { AfterChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 477, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMaxRowsKeyword(Db2MaxRowsKeyword node, TContext ctx)
        { EnterNodeKeyword(node, ctx); }

        [DelegateRequest(1, 477, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMaxRowsKeyword(Db2MaxRowsKeyword node, TContext ctx)
        { ExitNodeKeyword(node, ctx); }



        /// <summary>
        /// Number 478 covers MinValueMaxValueKeyword, a single node type despite the two words in
        /// its name, with the usual forward to VisitKeyword.
        /// </summary>
        [DelegateRequest(1, 478, VisitorRequest.Visit)]
        protected virtual void VisitMinValueMaxValueKeyword(Db2MinValueMaxValueKeyword node, TContext ctx)
        { VisitKeyword(node, ctx); }

        [DelegateRequest(1, 478, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMinValueMaxValueKeyword(Db2MinValueMaxValueKeyword node, TContext ctx)
        { BeforeChildrenKeyword(node, ctx); }

        /// <summary>
        /// AfterChildren runs the generic keyword logic after the children of this node have been
        /// handled, with the same context object passed through, so state written to ctx by the
        /// children is visible there.
        /// </summary>
        [DelegateRequest(1, 478, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMinValueMaxValueKeyword(Db2MinValueMaxValueKeyword node, TContext ctx)
        { AfterChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 478, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMinValueMaxValueKeyword(Db2MinValueMaxValueKeyword node, TContext ctx)
        { EnterNodeKeyword(node, ctx); }

        [DelegateRequest(1, 478, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMinValueMaxValueKeyword(Db2MinValueMaxValueKeyword node, TContext ctx)
        { ExitNodeKeyword(node, ctx); }



        /// <summary>
        /// Number 479 covers NoneChangesKeyword; as with the groups above, Visit does no work of
        /// its own beyond calling VisitKeyword.
        /// </summary>
        [DelegateRequest(1, 479, VisitorRequest.Visit)]
        protected virtual void VisitNoneChangesKeyword(Db2NoneChangesKeyword node, TContext ctx)
        { VisitKeyword(node, ctx); }

        [DelegateRequest(1, 479, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoneChangesKeyword(Db2NoneChangesKeyword node, TContext ctx)
        { BeforeChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 479, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoneChangesKeyword(Db2NoneChangesKeyword node, TContext ctx)
        { AfterChildrenKeyword(node, ctx); }

        /// <summary>
        /// Enter and exit for this node type reach the keyword handlers in the same way as the
        /// other keyword types in this file.
        /// </summary>
        [DelegateRequest(1, 479, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoneChangesKeyword(Db2NoneChangesKeyword node, TContext ctx)
        { EnterNodeKeyword(node, ctx); }

        [DelegateRequest(1, 479, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoneChangesKeyword(Db2NoneChangesKeyword node, TContext ctx)
        { ExitNodeKeyword(node, ctx); }



        /// <summary>
        /// Number 480 covers NonePlusBlankKeyword, again forwarded phase for phase to the keyword
        /// handlers.
        /// </summary>
        [DelegateRequest(1, 480, VisitorRequest.Visit)]
        protected virtual void VisitNonePlusBlankKeyword(Db2NonePlusBlankKeyword node, TContext ctx)
        { VisitKeyword(node, ctx); }

        [DelegateRequest(1, 480, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNonePlusBlankKeyword(Db2NonePlusBlankKeyword node, TContext ctx)
        { BeforeChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 480, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNonePlusBlankKeyword(Db2NonePlusBlankKeyword node, TContext ctx)
        { AfterChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 480, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNonePlusBlankKeyword(Db2NonePlusBlankKeyword node, TContext ctx)
        { EnterNodeKeyword(node, ctx); }

        [DelegateRequest(1, 480, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNonePlusBlankKeyword(Db2NonePlusBlankKeyword node, TContext ctx)
        { ExitNodeKeyword(node, ctx); }



        /// <summary>
        /// Number 481 covers NullValueKeyword; the node name describes the keyword node and says
        /// nothing about ctx, which is passed through untouched by this method.
        /// </summary>
        [DelegateRequest(1, 481, VisitorRequest.Visit)]
        protected virtual void VisitNullValueKeyword(Db2NullValueKeyword node, TContext ctx)
        { VisitKeyword(node, ctx); }

        [DelegateRequest(1, 481, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNullValueKeyword(Db2NullValueKeyword node, TContext ctx)
        { BeforeChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 481, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNullValueKeyword(Db2NullValueKeyword node, TContext ctx)
        { AfterChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 481, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNullValueKeyword(Db2NullValueKeyword node, TContext ctx)
        { EnterNodeKeyword(node, ctx); }

        [DelegateRequest(1, 481, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNullValueKeyword(Db2NullValueKeyword node, TContext ctx)
        { ExitNodeKeyword(node, ctx); }



        /// <summary>
        /// Number 482 covers OnOffModeKeyword; all five of its handlers fall back to the keyword
        /// category.
        /// </summary>
        [DelegateRequest(1, 482, VisitorRequest.Visit)]
        protected virtual void VisitOnOffModeKeyword(Db2OnOffModeKeyword node, TContext ctx)
        { VisitKeyword(node, ctx); }

        [DelegateRequest(1, 482, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnOffModeKeyword(Db2OnOffModeKeyword node, TContext ctx)
        { BeforeChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 482, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnOffModeKeyword(Db2OnOffModeKeyword node, TContext ctx)
        { AfterChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 482, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnOffModeKeyword(Db2OnOffModeKeyword node, TContext ctx)
        { EnterNodeKeyword(node, ctx); }

        [DelegateRequest(1, 482, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnOffModeKeyword(Db2OnOffModeKeyword node, TContext ctx)
        { ExitNodeKeyword(node, ctx); }



        /// <summary>
        /// Number 483 covers OnOffTrueFalseKeepKeyword, the last keyword type before the operator
        /// group, forwarded like the rest.
        /// </summary>
        [DelegateRequest(1, 483, VisitorRequest.Visit)]
        protected virtual void VisitOnOffTrueFalseKeepKeyword(Db2OnOffTrueFalseKeepKeyword node, TContext ctx)
        { VisitKeyword(node, ctx); }

        [DelegateRequest(1, 483, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnOffTrueFalseKeepKeyword(Db2OnOffTrueFalseKeepKeyword node, TContext ctx)
        { BeforeChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 483, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnOffTrueFalseKeepKeyword(Db2OnOffTrueFalseKeepKeyword node, TContext ctx)
        { AfterChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 483, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnOffTrueFalseKeepKeyword(Db2OnOffTrueFalseKeepKeyword node, TContext ctx)
        { EnterNodeKeyword(node, ctx); }

        [DelegateRequest(1, 483, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnOffTrueFalseKeepKeyword(Db2OnOffTrueFalseKeepKeyword node, TContext ctx)
        { ExitNodeKeyword(node, ctx); }



        /// <summary>
        /// Number 484 switches category: an operator node goes to VisitAtom rather than
        /// VisitKeyword, so it is handled by the atom handlers of the base provider.
        /// </summary>
        [DelegateRequest(1, 484, VisitorRequest.Visit)]
        protected virtual void VisitOperator(Db2Operator node, TContext ctx)
        { VisitAtom(node, ctx); }

        /// <summary>
        /// Before the operator's children are processed, BeforeChildrenAtom runs, the same atom
        /// path the punctuator handlers further down use.
        /// </summary>
        [DelegateRequest(1, 484, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOperator(Db2Operator node, TContext ctx)
        { BeforeChildrenAtom(node, ctx); }

        /// <summary>
        /// AfterChildren keeps the operator on the atom path, matching its BeforeChildren handler,
        /// so both sides of the child walk use the same category.
        /// </summary>
        [DelegateRequest(1, 484, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOperator(Db2Operator node, TContext ctx)
        { AfterChildrenAtom(node, ctx); }

        /// <summary>
        /// EnterNodeAtom receives the operator node unchanged, so an override here sees the
        /// operator before any generic atom handling.
        /// </summary>
        [DelegateRequest(1, 484, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOperator(Db2Operator node, TContext ctx)
        { EnterNodeAtom(node, ctx); }

        /// <summary>
        /// ExitNode closes the operator's atom-category handling in the same phase the visitor
        /// requested.
        /// </summary>
        [DelegateRequest(1, 484, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOperator(Db2Operator node, TContext ctx)
        { ExitNodeAtom(node, ctx); }



        /// <summary>
        /// Number 485 covers PartitionKeyword and returns to the keyword handlers.
        /// </summary>
        [DelegateRequest(1, 485, VisitorRequest.Visit)]
        protected virtual void VisitPartitionKeyword(Db2PartitionKeyword node, TContext ctx)
        { VisitKeyword(node, ctx); }

        [DelegateRequest(1, 485, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionKeyword(Db2PartitionKeyword node, TContext ctx)
        { BeforeChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 485, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionKeyword(Db2PartitionKeyword node, TContext ctx)
        { AfterChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 485, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionKeyword(Db2PartitionKeyword node, TContext ctx)
        { EnterNodeKeyword(node, ctx); }

        [DelegateRequest(1, 485, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionKeyword(Db2PartitionKeyword node, TContext ctx)
        { ExitNodeKeyword(node, ctx); }



        /// <summary>
        /// Number 486 covers PartitionNumKeyword, a separate node type from PartitionKeyword with
        /// its own number, so the two can be overridden independently.
        /// </summary>
        [DelegateRequest(1, 486, VisitorRequest.Visit)]
        protected virtual void VisitPartitionNumKeyword(Db2PartitionNumKeyword node, TContext ctx)
        { VisitKeyword(node, ctx); }

        [DelegateRequest(1, 486, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionNumKeyword(Db2PartitionNumKeyword node, TContext ctx)
        { BeforeChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 486, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionNumKeyword(Db2PartitionNumKeyword node, TContext ctx)
        { AfterChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 486, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionNumKeyword(Db2PartitionNumKeyword node, TContext ctx)
        { EnterNodeKeyword(node, ctx); }

        [DelegateRequest(1, 486, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionNumKeyword(Db2PartitionNumKeyword node, TContext ctx)
        { ExitNodeKeyword(node, ctx); }



        /// <summary>
        /// Number 487 covers Punctuator, which like Operator is routed to the atom handlers rather
        /// than the keyword ones.
        /// </summary>
        [DelegateRequest(1, 487, VisitorRequest.Visit)]
        protected virtual void VisitPunctuator(Db2Punctuator node, TContext ctx)
        { VisitAtom(node, ctx); }

        /// <summary>
        /// BeforeChildren for a punctuator calls BeforeChildrenAtom with the node and context
        /// exactly as received.
        /// </summary>
        [DelegateRequest(1, 487, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPunctuator(Db2Punctuator node, TContext ctx)
        { BeforeChildrenAtom(node, ctx); }

        [DelegateRequest(1, 487, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPunctuator(Db2Punctuator node, TContext ctx)
        { AfterChildrenAtom(node, ctx); }

        [DelegateRequest(1, 487, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePunctuator(Db2Punctuator node, TContext ctx)
        { EnterNodeAtom(node, ctx); }

        /// <summary>
        /// ExitNode ends the punctuator's atom-category handling, matching the EnterNode handler
        /// just above.
        /// </summary>
        [DelegateRequest(1, 487, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePunctuator(Db2Punctuator node, TContext ctx)
        { ExitNodeAtom(node, ctx); }



        /// <summary>
        /// Number 488 covers QuotedValueStringDelimiterKeyword; the node is still treated as a
        /// keyword, with no handling of the delimiter text itself.
        /// </summary>
        [DelegateRequest(1, 488, VisitorRequest.Visit)]
        protected virtual void VisitQuotedValueStringDelimiterKeyword(Db2QuotedValueStringDelimiterKeyword node, TContext ctx)
        { VisitKeyword(node, ctx); }

        [DelegateRequest(1, 488, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenQuotedValueStringDelimiterKeyword(Db2QuotedValueStringDelimiterKeyword node, TContext ctx)
        { BeforeChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 488, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenQuotedValueStringDelimiterKeyword(Db2QuotedValueStringDelimiterKeyword node, TContext ctx)
        { AfterChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 488, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeQuotedValueStringDelimiterKeyword(Db2QuotedValueStringDelimiterKeyword node, TContext ctx)
        { EnterNodeKeyword(node, ctx); }

        [DelegateRequest(1, 488, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeQuotedValueStringDelimiterKeyword(Db2QuotedValueStringDelimiterKeyword node, TContext ctx)
        { ExitNodeKeyword(node, ctx); }



        /// <summary>
        /// Number 489 covers ReadFetchKeyword, forwarded phase by phase to the keyword handlers.
        /// </summary>
        [DelegateRequest(1, 489, VisitorRequest.Visit)]
        protected virtual void VisitReadFetchKeyword(Db2ReadFetchKeyword node, TContext ctx)
        { VisitKeyword(node, ctx); }

        [DelegateRequest(1, 489, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReadFetchKeyword(Db2ReadFetchKeyword node, TContext ctx)
        { BeforeChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 489, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReadFetchKeyword(Db2ReadFetchKeyword node, TContext ctx)
        { AfterChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 489, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReadFetchKeyword(Db2ReadFetchKeyword node, TContext ctx)
        { EnterNodeKeyword(node, ctx); }

        [DelegateRequest(1, 489, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReadFetchKeyword(Db2ReadFetchKeyword node, TContext ctx)
        { ExitNodeKeyword(node, ctx); }



        /// <summary>
        /// Number 490 covers RecordDelimKeyword with the same forward-to-keyword pattern.
        /// </summary>
        [DelegateRequest(1, 490, VisitorRequest.Visit)]
        protected virtual void VisitRecordDelimKeyword(Db2RecordDelimKeyword node, TContext ctx)
        { VisitKeyword(node, ctx); }

        [DelegateRequest(1, 490, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRecordDelimKeyword(Db2RecordDelimKeyword node, TContext ctx)
        { BeforeChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 490, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRecordDelimKeyword(Db2RecordDelimKeyword node, TContext ctx)
        { AfterChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 490, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRecordDelimKeyword(Db2RecordDelimKeyword node, TContext ctx)
        { EnterNodeKeyword(node, ctx); }

        [DelegateRequest(1, 490, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRecordDelimKeyword(Db2RecordDelimKeyword node, TContext ctx)
        { ExitNodeKeyword(node, ctx); }



        /// <summary>
        /// Number 491 covers ReplicationRandomKeyword, again reaching only the generic keyword
        /// code.
        /// </summary>
        [DelegateRequest(1, 491, VisitorRequest.Visit)]
        protected virtual void VisitReplicationRandomKeyword(Db2ReplicationRandomKeyword node, TContext ctx)
        { VisitKeyword(node, ctx); }

        [DelegateRequest(1, 491, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReplicationRandomKeyword(Db2ReplicationRandomKeyword node, TContext ctx)
        { BeforeChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 491, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReplicationRandomKeyword(Db2ReplicationRandomKeyword node, TContext ctx)
        { AfterChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 491, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReplicationRandomKeyword(Db2ReplicationRandomKeyword node, TContext ctx)
        { EnterNodeKeyword(node, ctx); }

        [DelegateRequest(1, 491, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReplicationRandomKeyword(Db2ReplicationRandomKeyword node, TContext ctx)
        { ExitNodeKeyword(node, ctx); }



        /// <summary>
        /// Number 492, the highest in this file, covers RowColumnKeyword; its Visit call, like the
        /// other keyword visits here, passes straight to VisitKeyword.
        /// </summary>
        [DelegateRequest(1, 492, VisitorRequest.Visit)]
        protected virtual void VisitRowColumnKeyword(Db2RowColumnKeyword node, TContext ctx)
        { VisitKeyword(node, ctx); }

        [DelegateRequest(1, 492, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRowColumnKeyword(Db2RowColumnKeyword node, TContext ctx)
        { BeforeChildrenKeyword(node, ctx); }

        /// <summary>
        /// AfterChildren for a row-column keyword runs the generic keyword code once the node's
        /// children are done.
        /// </summary>
        [DelegateRequest(1, 492, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRowColumnKeyword(Db2RowColumnKeyword node, TContext ctx)
        { AfterChildrenKeyword(node, ctx); }

        [DelegateRequest(1, 492, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRowColumnKeyword(Db2RowColumnKeyword node, TContext ctx)
        { EnterNodeKeyword(node, ctx); }

        /// <summary>
        /// The final ExitNode handler in this file follows the same rule as the rest: the matching
        /// keyword phase with the node and context as given.
        /// </summary>
        [DelegateRequest(1, 492, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRowColumnKeyword(Db2RowColumnKeyword node, TContext ctx)
        { ExitNodeKeyword(node, ctx); }
    }

    #endregion delegate provider
}
