/*
 * Supplies visitor hooks for a set of Td syntax tree nodes. Each hook is a protected virtual
 * method marked with a DelegateRequest attribute. The attribute carries a number shared by all
 * hooks of one node type, plus the VisitorRequest kind the hook answers. No hook here does work of
 * its own: it passes the node and context unchanged to the same-kind hook of a broader category,
 * such as TemporalOption, Compound or DataType. These calls go through this and are virtual, so a
 * subclass can handle a whole family of nodes by overriding the broad hook, or a single node type
 * by overriding its specific hook.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast

{
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The number 753 labels both hooks for TdProceduresTriggeredStatement. The number
        /// identifies the node type, and the second attribute argument picks the traversal moment.
        /// Entering and exiting go to the TriggeredStatement hooks, which TdSetTriggeredStatement
        /// also uses under 756. An override of EnterNodeTriggeredStatement therefore affects both
        /// statement kinds unless one of them overrides its own hook.
        /// </summary>
        [DelegateRequest(753, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProceduresTriggeredStatement(TdProceduresTriggeredStatement node, TContext ctx) { this.EnterNodeTriggeredStatement(node, ctx); }
        /// <summary>
        /// The exit forward is independent of the enter forward above. A subclass that overrides
        /// only one of the pair keeps the general TriggeredStatement behavior for the other.
        /// </summary>
        [DelegateRequest(753, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProceduresTriggeredStatement(TdProceduresTriggeredStatement node, TContext ctx) { this.ExitNodeTriggeredStatement(node, ctx); }
        /// <summary>
        /// TdRenameTrigger is routed to the DataDefinitionLanguage hooks for all five request
        /// kinds, not to a trigger-specific family. An override of a trigger hook such as
        /// VisitTriggerStart is not reached through these forwards for rename nodes.
        /// </summary>
        [DelegateRequest(754, VisitorRequest.Visit)]
        protected virtual void VisitRenameTrigger(TdRenameTrigger node, TContext ctx) { this.VisitDataDefinitionLanguage(node, ctx); }
        /// <summary>
        /// BeforeChildren and AfterChildren are request kinds separate from EnterNode and ExitNode,
        /// each with its own attribute entry. Overriding one pair leaves the forwarding of the
        /// other pair as it is.
        /// </summary>
        [DelegateRequest(754, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRenameTrigger(TdRenameTrigger node, TContext ctx) { this.BeforeChildrenDataDefinitionLanguage(node, ctx); }
        /// <summary>
        /// Like every hook in this part, it passes node and ctx through unchanged, so any state a
        /// traversal keeps lives in the TContext instance.
        /// </summary>
        [DelegateRequest(754, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRenameTrigger(TdRenameTrigger node, TContext ctx) { this.AfterChildrenDataDefinitionLanguage(node, ctx); }
        /// <summary>
        /// The enter forward for 754 reaches EnterNodeDataDefinitionLanguage, the same target other
        /// data definition nodes would use through their own forwards.
        /// </summary>
        [DelegateRequest(754, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRenameTrigger(TdRenameTrigger node, TContext ctx) { this.EnterNodeDataDefinitionLanguage(node, ctx); }
        [DelegateRequest(754, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRenameTrigger(TdRenameTrigger node, TContext ctx) { this.ExitNodeDataDefinitionLanguage(node, ctx); }
        /// <summary>
        /// The replace form of a trigger start is sent to the TriggerStart hooks, so logic written
        /// for TriggerStart runs for it as well. To treat the replace form differently, override
        /// these 755 hooks. Call the TriggerStart hook from the override to keep the shared
        /// handling as well.
        /// </summary>
        [DelegateRequest(755, VisitorRequest.Visit)]
        protected virtual void VisitReplaceTriggerStart(TdReplaceTriggerStart node, TContext ctx) { this.VisitTriggerStart(node, ctx); }
        [DelegateRequest(755, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReplaceTriggerStart(TdReplaceTriggerStart node, TContext ctx) { this.BeforeChildrenTriggerStart(node, ctx); }
        [DelegateRequest(755, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReplaceTriggerStart(TdReplaceTriggerStart node, TContext ctx) { this.AfterChildrenTriggerStart(node, ctx); }
        [DelegateRequest(755, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReplaceTriggerStart(TdReplaceTriggerStart node, TContext ctx) { this.EnterNodeTriggerStart(node, ctx); }
        [DelegateRequest(755, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReplaceTriggerStart(TdReplaceTriggerStart node, TContext ctx) { this.ExitNodeTriggerStart(node, ctx); }
        /// <summary>
        /// All five request kinds for 756 go to the TriggeredStatement hooks. This is the same
        /// family that 753 enters and exits through, so the two statement node types share one
        /// handler by default.
        /// </summary>
        [DelegateRequest(756, VisitorRequest.Visit)]
        protected virtual void VisitSetTriggeredStatement(TdSetTriggeredStatement node, TContext ctx) { this.VisitTriggeredStatement(node, ctx); }
        [DelegateRequest(756, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetTriggeredStatement(TdSetTriggeredStatement node, TContext ctx) { this.BeforeChildrenTriggeredStatement(node, ctx); }
        [DelegateRequest(756, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetTriggeredStatement(TdSetTriggeredStatement node, TContext ctx) { this.AfterChildrenTriggeredStatement(node, ctx); }
        [DelegateRequest(756, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetTriggeredStatement(TdSetTriggeredStatement node, TContext ctx) { this.EnterNodeTriggeredStatement(node, ctx); }
        [DelegateRequest(756, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetTriggeredStatement(TdSetTriggeredStatement node, TContext ctx) { this.ExitNodeTriggeredStatement(node, ctx); }
        /// <summary>
        /// This keyword node has the number 870 even though its hooks sit between those for 756 and
        /// 757. The numbers do not follow the order of the methods, so find a node's hooks by the
        /// attribute value, not by position. Each hook forwards to the generic Keyword hook of the
        /// same kind, so any override of VisitKeyword also sees this node.
        /// </summary>
        [DelegateRequest(870, VisitorRequest.Visit)]
        protected virtual void VisitTriggerExecutionStatusKeyword(TdTriggerExecutionStatusKeyword node, TContext ctx) { this.VisitKeyword(node, ctx); }
        [DelegateRequest(870, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTriggerExecutionStatusKeyword(TdTriggerExecutionStatusKeyword node, TContext ctx) { this.BeforeChildrenKeyword(node, ctx); }
        [DelegateRequest(870, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTriggerExecutionStatusKeyword(TdTriggerExecutionStatusKeyword node, TContext ctx) { this.AfterChildrenKeyword(node, ctx); }
        [DelegateRequest(870, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTriggerExecutionStatusKeyword(TdTriggerExecutionStatusKeyword node, TContext ctx) { this.EnterNodeKeyword(node, ctx); }
        [DelegateRequest(870, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTriggerExecutionStatusKeyword(TdTriggerExecutionStatusKeyword node, TContext ctx) { this.ExitNodeKeyword(node, ctx); }
        /// <summary>
        /// TdTriggerOrder is handled as a plain compound node. It shares the Compound hooks with
        /// TdCharacterSetOrStorageFormat under 765 and TdInLineLength under 767, so a change to
        /// VisitCompound reaches all three.
        /// </summary>
        [DelegateRequest(757, VisitorRequest.Visit)]
        protected virtual void VisitTriggerOrder(TdTriggerOrder node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(757, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTriggerOrder(TdTriggerOrder node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(757, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTriggerOrder(TdTriggerOrder node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(757, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTriggerOrder(TdTriggerOrder node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(757, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTriggerOrder(TdTriggerOrder node, TContext ctx) { this.ExitNodeCompound(node, ctx); }
        /// <summary>
        /// Numbers 758 through 761 cover four temporal option node types, and each of their twenty
        /// hooks forwards to the matching TemporalOption hook. A subclass that must tell these
        /// options apart can override the specific hook. It can also test the node's runtime type
        /// inside the broad hook, which receives the same object.
        /// </summary>
        [DelegateRequest(758, VisitorRequest.Visit)]
        protected virtual void VisitCurrentValidTimeOption(TdCurrentValidTimeOption node, TContext ctx) { this.VisitTemporalOption(node, ctx); }
        [DelegateRequest(758, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrentValidTimeOption(TdCurrentValidTimeOption node, TContext ctx) { this.BeforeChildrenTemporalOption(node, ctx); }
        [DelegateRequest(758, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrentValidTimeOption(TdCurrentValidTimeOption node, TContext ctx) { this.AfterChildrenTemporalOption(node, ctx); }
        [DelegateRequest(758, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrentValidTimeOption(TdCurrentValidTimeOption node, TContext ctx) { this.EnterNodeTemporalOption(node, ctx); }
        [DelegateRequest(758, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrentValidTimeOption(TdCurrentValidTimeOption node, TContext ctx) { this.ExitNodeTemporalOption(node, ctx); }
        /// <summary>
        /// The non-sequenced option follows the same TemporalOption path as the current option
        /// above, for every request kind.
        /// </summary>
        [DelegateRequest(759, VisitorRequest.Visit)]
        protected virtual void VisitNonSequencedValidTimeOption(TdNonSequencedValidTimeOption node, TContext ctx) { this.VisitTemporalOption(node, ctx); }
        [DelegateRequest(759, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNonSequencedValidTimeOption(TdNonSequencedValidTimeOption node, TContext ctx) { this.BeforeChildrenTemporalOption(node, ctx); }
        [DelegateRequest(759, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNonSequencedValidTimeOption(TdNonSequencedValidTimeOption node, TContext ctx) { this.AfterChildrenTemporalOption(node, ctx); }
        [DelegateRequest(759, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNonSequencedValidTimeOption(TdNonSequencedValidTimeOption node, TContext ctx) { this.EnterNodeTemporalOption(node, ctx); }
        [DelegateRequest(759, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNonSequencedValidTimeOption(TdNonSequencedValidTimeOption node, TContext ctx) { this.ExitNodeTemporalOption(node, ctx); }
        /// <summary>
        /// Worked example: visiting a TdNonTemporalOption with request Visit runs
        /// VisitNonTemporalOption, which calls VisitTemporalOption with the same node and ctx. If a
        /// subclass overrides only VisitTemporalOption, that override runs. If it overrides
        /// VisitNonTemporalOption without calling on, the TemporalOption hook is skipped for this
        /// node.
        /// </summary>
        [DelegateRequest(760, VisitorRequest.Visit)]
        protected virtual void VisitNonTemporalOption(TdNonTemporalOption node, TContext ctx) { this.VisitTemporalOption(node, ctx); }
        [DelegateRequest(760, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNonTemporalOption(TdNonTemporalOption node, TContext ctx) { this.BeforeChildrenTemporalOption(node, ctx); }
        [DelegateRequest(760, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNonTemporalOption(TdNonTemporalOption node, TContext ctx) { this.AfterChildrenTemporalOption(node, ctx); }
        [DelegateRequest(760, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNonTemporalOption(TdNonTemporalOption node, TContext ctx) { this.EnterNodeTemporalOption(node, ctx); }
        [DelegateRequest(760, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNonTemporalOption(TdNonTemporalOption node, TContext ctx) { this.ExitNodeTemporalOption(node, ctx); }
        /// <summary>
        /// The sequenced option is the fourth node type sharing the TemporalOption family; its
        /// hooks hold no logic beyond the forward.
        /// </summary>
        [DelegateRequest(761, VisitorRequest.Visit)]
        protected virtual void VisitSequencedValidTimeOption(TdSequencedValidTimeOption node, TContext ctx) { this.VisitTemporalOption(node, ctx); }
        [DelegateRequest(761, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSequencedValidTimeOption(TdSequencedValidTimeOption node, TContext ctx) { this.BeforeChildrenTemporalOption(node, ctx); }
        [DelegateRequest(761, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSequencedValidTimeOption(TdSequencedValidTimeOption node, TContext ctx) { this.AfterChildrenTemporalOption(node, ctx); }
        [DelegateRequest(761, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSequencedValidTimeOption(TdSequencedValidTimeOption node, TContext ctx) { this.EnterNodeTemporalOption(node, ctx); }
        [DelegateRequest(761, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSequencedValidTimeOption(TdSequencedValidTimeOption node, TContext ctx) { this.ExitNodeTemporalOption(node, ctx); }
        /// <summary>
        /// Numbers 762 to 764 route the new, old-and-new and old table transition nodes to the
        /// TransitionTableOrVariable hooks. All three share one handler unless a subclass overrides
        /// a specific hook.
        /// </summary>
        [DelegateRequest(762, VisitorRequest.Visit)]
        protected virtual void VisitNewTableTransition(TdNewTableTransition node, TContext ctx) { this.VisitTransitionTableOrVariable(node, ctx); }
        [DelegateRequest(762, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNewTableTransition(TdNewTableTransition node, TContext ctx) { this.BeforeChildrenTransitionTableOrVariable(node, ctx); }
        [DelegateRequest(762, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNewTableTransition(TdNewTableTransition node, TContext ctx) { this.AfterChildrenTransitionTableOrVariable(node, ctx); }
        [DelegateRequest(762, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNewTableTransition(TdNewTableTransition node, TContext ctx) { this.EnterNodeTransitionTableOrVariable(node, ctx); }
        [DelegateRequest(762, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNewTableTransition(TdNewTableTransition node, TContext ctx) { this.ExitNodeTransitionTableOrVariable(node, ctx); }
        /// <summary>
        /// The combined old-and-new transition gets its own number, 763, but no handling different
        /// from the single-sided ones beside it.
        /// </summary>
        [DelegateRequest(763, VisitorRequest.Visit)]
        protected virtual void VisitOldNewTableTransition(TdOldNewTableTransition node, TContext ctx) { this.VisitTransitionTableOrVariable(node, ctx); }
        [DelegateRequest(763, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOldNewTableTransition(TdOldNewTableTransition node, TContext ctx) { this.BeforeChildrenTransitionTableOrVariable(node, ctx); }
        [DelegateRequest(763, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOldNewTableTransition(TdOldNewTableTransition node, TContext ctx) { this.AfterChildrenTransitionTableOrVariable(node, ctx); }
        [DelegateRequest(763, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOldNewTableTransition(TdOldNewTableTransition node, TContext ctx) { this.EnterNodeTransitionTableOrVariable(node, ctx); }
        [DelegateRequest(763, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOldNewTableTransition(TdOldNewTableTransition node, TContext ctx) { this.ExitNodeTransitionTableOrVariable(node, ctx); }
        /// <summary>
        /// The old table transition closes the transition group and forwards in the same way as 762
        /// and 763.
        /// </summary>
        [DelegateRequest(764, VisitorRequest.Visit)]
        protected virtual void VisitOldTableTransition(TdOldTableTransition node, TContext ctx) { this.VisitTransitionTableOrVariable(node, ctx); }
        [DelegateRequest(764, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOldTableTransition(TdOldTableTransition node, TContext ctx) { this.BeforeChildrenTransitionTableOrVariable(node, ctx); }
        [DelegateRequest(764, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOldTableTransition(TdOldTableTransition node, TContext ctx) { this.AfterChildrenTransitionTableOrVariable(node, ctx); }
        [DelegateRequest(764, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOldTableTransition(TdOldTableTransition node, TContext ctx) { this.EnterNodeTransitionTableOrVariable(node, ctx); }
        [DelegateRequest(764, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOldTableTransition(TdOldTableTransition node, TContext ctx) { this.ExitNodeTransitionTableOrVariable(node, ctx); }
        /// <summary>
        /// TdCharacterSetOrStorageFormat is treated as a compound node. Its five hooks forward to
        /// the Compound hooks, just as TdTriggerOrder does under 757.
        /// </summary>
        [DelegateRequest(765, VisitorRequest.Visit)]
        protected virtual void VisitCharacterSetOrStorageFormat(TdCharacterSetOrStorageFormat node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(765, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCharacterSetOrStorageFormat(TdCharacterSetOrStorageFormat node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(765, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCharacterSetOrStorageFormat(TdCharacterSetOrStorageFormat node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(765, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCharacterSetOrStorageFormat(TdCharacterSetOrStorageFormat node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(765, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCharacterSetOrStorageFormat(TdCharacterSetOrStorageFormat node, TContext ctx) { this.ExitNodeCompound(node, ctx); }
        /// <summary>
        /// TdDatasetType and TdJsonType under 768 both reach the DataType hooks. Data type handling
        /// written for DataType applies to them unless their specific hooks are overridden.
        /// </summary>
        [DelegateRequest(766, VisitorRequest.Visit)]
        protected virtual void VisitDatasetType(TdDatasetType node, TContext ctx) { this.VisitDataType(node, ctx); }
        [DelegateRequest(766, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDatasetType(TdDatasetType node, TContext ctx) { this.BeforeChildrenDataType(node, ctx); }
        [DelegateRequest(766, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDatasetType(TdDatasetType node, TContext ctx) { this.AfterChildrenDataType(node, ctx); }
        [DelegateRequest(766, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDatasetType(TdDatasetType node, TContext ctx) { this.EnterNodeDataType(node, ctx); }
        [DelegateRequest(766, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDatasetType(TdDatasetType node, TContext ctx) { this.ExitNodeDataType(node, ctx); }
        /// <summary>
        /// TdInLineLength is the third node type here that forwards to the Compound hooks, after
        /// 757 and 765.
        /// </summary>
        [DelegateRequest(767, VisitorRequest.Visit)]
        protected virtual void VisitInLineLength(TdInLineLength node, TContext ctx) { this.VisitCompound(node, ctx); }
        [DelegateRequest(767, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInLineLength(TdInLineLength node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(767, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInLineLength(TdInLineLength node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }
        [DelegateRequest(767, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInLineLength(TdInLineLength node, TContext ctx) { this.EnterNodeCompound(node, ctx); }
        [DelegateRequest(767, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInLineLength(TdInLineLength node, TContext ctx) { this.ExitNodeCompound(node, ctx); }
        /// <summary>
        /// The JSON type node forwards Visit, BeforeChildren and AfterChildren to the matching
        /// DataType hooks, like TdDatasetType.
        /// </summary>
        [DelegateRequest(768, VisitorRequest.Visit)]
        protected virtual void VisitJsonType(TdJsonType node, TContext ctx) { this.VisitDataType(node, ctx); }
        [DelegateRequest(768, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonType(TdJsonType node, TContext ctx) { this.BeforeChildrenDataType(node, ctx); }
        [DelegateRequest(768, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonType(TdJsonType node, TContext ctx) { this.AfterChildrenDataType(node, ctx); }
        /// <summary>
        /// The enter forward for 768 passes the node reference and ctx on as received, with no null
        /// check. A null node reaches EnterNodeDataType as null.
        /// </summary>
        [DelegateRequest(768, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonType(TdJsonType node, TContext ctx) { this.EnterNodeDataType(node, ctx); }
    }
}
