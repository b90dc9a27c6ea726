/*
 * Supplies overridable T-SQL node handlers for a visitor built on SqlDelegateProvider. Each node
 * kind has five hooks, one per VisitorRequest kind: Visit, BeforeChildren, AfterChildren,
 * EnterNode and ExitNode. Every hook passes its node and context unchanged to the hook of the same
 * kind for a more general node in the base class. The seven ALTER INDEX actions go to
 * AlterIndexAction, ALTER INDEX goes to SqlAlterIndex, the partition, schema and assembly
 * statements go to DataDefinitionLanguage, and the transfer-entity and assembly-file clauses go to
 * Compound. A subclass that overrides a general hook therefore also handles these nodes, unless it
 * overrides the specific hook.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    [DelegateProviderRoot(
        1,
        609
    )]
    public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext> where TContext : class
    {
        /// <summary>
        /// Binds the provider to the shared TSqlLanguageServices.Instance, so subclasses that need
        /// no other language services can use the parameterless form.
        /// </summary>
        protected TSqlDelegateProvider()
        : base(TSqlLanguageServices.Instance)
        { }

        /// <summary>
        /// Lets a subclass hand its own LanguageServices to the base constructor instead of the
        /// shared T-SQL instance.
        /// </summary>
        protected TSqlDelegateProvider(LanguageServices language)
        : base(language)
        { }

        #region Rule AbortAlterAction Methods

        /// <summary>
        /// Each DelegateRequest here takes 1 as its first argument, the rule's own number as its
        /// second (0 for this rule, rising by one per rule to 14) and the request kind as its
        /// third. All five hooks of one rule share that number. The forward compiles only because
        /// TSqlAbortAlterAction converts implicitly to the parameter type of VisitAlterIndexAction,
        /// so by default an abort action is visited as a generic index action.
        /// </summary>
        [DelegateRequest(
            1,
            0,
            VisitorRequest.Visit)]
        protected virtual void VisitAbortAlterAction(
            TSqlAbortAlterAction node,
            TContext ctx
            ) => this.VisitAlterIndexAction(node, ctx);

        /// <summary>
        /// Keeps the request kind when forwarding: BeforeChildren goes only to
        /// BeforeChildrenAlterIndexAction, so an override there also runs for abort actions.
        /// </summary>
        [DelegateRequest(
            1,
            0,
            VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAbortAlterAction(
            TSqlAbortAlterAction node,
            TContext ctx
            ) => this.BeforeChildrenAlterIndexAction(node, ctx);

        /// <summary>
        /// Overriding only this hook changes after-children handling for abort actions without
        /// touching the other index actions, which still forward to AfterChildrenAlterIndexAction.
        /// </summary>
        [DelegateRequest(
            1,
            0,
            VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAbortAlterAction(
            TSqlAbortAlterAction node,
            TContext ctx
            ) => this.AfterChildrenAlterIndexAction(node, ctx);

        /// <summary>
        /// TContext is constrained to a class, so the same context object reaches the general
        /// EnterNode hook, and any change made there is visible to the caller.
        /// </summary>
        [DelegateRequest(
            1,
            0,
            VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAbortAlterAction(
            TSqlAbortAlterAction node,
            TContext ctx
            ) => this.EnterNodeAlterIndexAction(node, ctx);

        /// <summary>
        /// A subclass that overrides this hook replaces the forward, so it must call
        /// base.ExitNodeAbortAlterAction if generic exit handling should still run for abort
        /// actions.
        /// </summary>
        [DelegateRequest(
            1,
            0,
            VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAbortAlterAction(
            TSqlAbortAlterAction node,
            TContext ctx
            ) => this.ExitNodeAlterIndexAction(node, ctx);

        #endregion Rule AbortAlterAction Methods

        #region Rule DisableAlterAction Methods

        /// <summary>
        /// DisableAlterAction uses rule number 1. Like every index action in this class, its Visit
        /// defaults to VisitAlterIndexAction, so disable and abort actions take the same path until
        /// one of them is overridden.
        /// </summary>
        [DelegateRequest(
            1,
            1,
            VisitorRequest.Visit)]
        protected virtual void VisitDisableAlterAction(
            TSqlDisableAlterAction node,
            TContext ctx
            ) => this.VisitAlterIndexAction(node, ctx);

        /// <summary>
        /// Forwards to BeforeChildrenAlterIndexAction, keeping the BeforeChildren kind paired with
        /// itself.
        /// </summary>
        [DelegateRequest(
            1,
            1,
            VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDisableAlterAction(
            TSqlDisableAlterAction node,
            TContext ctx
            ) => this.BeforeChildrenAlterIndexAction(node, ctx);

        /// <summary>
        /// Forwards to the general after-children hook with the node typed as the wider
        /// index-action type.
        /// </summary>
        [DelegateRequest(
            1,
            1,
            VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDisableAlterAction(
            TSqlDisableAlterAction node,
            TContext ctx
            ) => this.AfterChildrenAlterIndexAction(node, ctx);

        /// <summary>
        /// EnterNode for disable actions defaults to the shared index-action enter hook.
        /// </summary>
        [DelegateRequest(
            1,
            1,
            VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDisableAlterAction(
            TSqlDisableAlterAction node,
            TContext ctx
            ) => this.EnterNodeAlterIndexAction(node, ctx);

        /// <summary>
        /// Skipping the base call in an override drops the generic exit handling for disable
        /// actions only.
        /// </summary>
        [DelegateRequest(
            1,
            1,
            VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDisableAlterAction(
            TSqlDisableAlterAction node,
            TContext ctx
            ) => this.ExitNodeAlterIndexAction(node, ctx);

        #endregion Rule DisableAlterAction Methods

        #region Rule PauseAlterAction Methods

        /// <summary>
        /// PauseAlterAction uses rule number 2 and is handled by default exactly as the other index
        /// actions are, through VisitAlterIndexAction.
        /// </summary>
        [DelegateRequest(
            1,
            2,
            VisitorRequest.Visit)]
        protected virtual void VisitPauseAlterAction(
            TSqlPauseAlterAction node,
            TContext ctx
            ) => this.VisitAlterIndexAction(node, ctx);

        /// <summary>
        /// Before-children handling for pause actions is the generic index-action one unless
        /// overridden here.
        /// </summary>
        [DelegateRequest(
            1,
            2,
            VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPauseAlterAction(
            TSqlPauseAlterAction node,
            TContext ctx
            ) => this.BeforeChildrenAlterIndexAction(node, ctx);

        /// <summary>
        /// Forwards after-children handling to the shared index-action hook.
        /// </summary>
        [DelegateRequest(
            1,
            2,
            VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPauseAlterAction(
            TSqlPauseAlterAction node,
            TContext ctx
            ) => this.AfterChildrenAlterIndexAction(node, ctx);

        /// <summary>
        /// EnterNode forward, with the node and context passed unchanged.
        /// </summary>
        [DelegateRequest(
            1,
            2,
            VisitorRequest.EnterNode)]
        protected virtual void EnterNodePauseAlterAction(
            TSqlPauseAlterAction node,
            TContext ctx
            ) => this.EnterNodeAlterIndexAction(node, ctx);

        /// <summary>
        /// ExitNode forward, and the last of the five hooks for rule 2.
        /// </summary>
        [DelegateRequest(
            1,
            2,
            VisitorRequest.ExitNode)]
        protected virtual void ExitNodePauseAlterAction(
            TSqlPauseAlterAction node,
            TContext ctx
            ) => this.ExitNodeAlterIndexAction(node, ctx);

        #endregion Rule PauseAlterAction Methods

        #region Rule RebuildAlterIndexAction Methods

        /// <summary>
        /// RebuildAlterIndexAction uses rule number 3. Its node type converts implicitly to the
        /// index-action parameter, so no cast is needed, unlike the AlterIndex hooks below.
        /// </summary>
        [DelegateRequest(
            1,
            3,
            VisitorRequest.Visit)]
        protected virtual void VisitRebuildAlterIndexAction(
            TSqlRebuildAlterIndexAction node,
            TContext ctx
            ) => this.VisitAlterIndexAction(node, ctx);

        /// <summary>
        /// Default before-children handling for rebuild actions is the generic index-action hook.
        /// </summary>
        [DelegateRequest(
            1,
            3,
            VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRebuildAlterIndexAction(
            TSqlRebuildAlterIndexAction node,
            TContext ctx
            ) => this.BeforeChildrenAlterIndexAction(node, ctx);

        /// <summary>
        /// Default after-children handling for rebuild actions, forwarded unchanged.
        /// </summary>
        [DelegateRequest(
            1,
            3,
            VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRebuildAlterIndexAction(
            TSqlRebuildAlterIndexAction node,
            TContext ctx
            ) => this.AfterChildrenAlterIndexAction(node, ctx);

        /// <summary>
        /// EnterNode forward to EnterNodeAlterIndexAction.
        /// </summary>
        [DelegateRequest(
            1,
            3,
            VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRebuildAlterIndexAction(
            TSqlRebuildAlterIndexAction node,
            TContext ctx
            ) => this.EnterNodeAlterIndexAction(node, ctx);

        /// <summary>
        /// ExitNode forward, so overriding ExitNodeAlterIndexAction also covers rebuild actions.
        /// </summary>
        [DelegateRequest(
            1,
            3,
            VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRebuildAlterIndexAction(
            TSqlRebuildAlterIndexAction node,
            TContext ctx
            ) => this.ExitNodeAlterIndexAction(node, ctx);

        #endregion Rule RebuildAlterIndexAction Methods

        #region Rule ReorganizeAlterAction Methods

        /// <summary>
        /// ReorganizeAlterAction uses rule number 4 and forwards Visit to the generic index-action
        /// handler.
        /// </summary>
        [DelegateRequest(
            1,
            4,
            VisitorRequest.Visit)]
        protected virtual void VisitReorganizeAlterAction(
            TSqlReorganizeAlterAction node,
            TContext ctx
            ) => this.VisitAlterIndexAction(node, ctx);

        /// <summary>
        /// Before-children forward for reorganize actions.
        /// </summary>
        [DelegateRequest(
            1,
            4,
            VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReorganizeAlterAction(
            TSqlReorganizeAlterAction node,
            TContext ctx
            ) => this.BeforeChildrenAlterIndexAction(node, ctx);

        /// <summary>
        /// After-children forward for reorganize actions.
        /// </summary>
        [DelegateRequest(
            1,
            4,
            VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReorganizeAlterAction(
            TSqlReorganizeAlterAction node,
            TContext ctx
            ) => this.AfterChildrenAlterIndexAction(node, ctx);

        /// <summary>
        /// EnterNode forward, with the context unchanged.
        /// </summary>
        [DelegateRequest(
            1,
            4,
            VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReorganizeAlterAction(
            TSqlReorganizeAlterAction node,
            TContext ctx
            ) => this.EnterNodeAlterIndexAction(node, ctx);

        /// <summary>
        /// ExitNode forward, closing rule 4.
        /// </summary>
        [DelegateRequest(
            1,
            4,
            VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReorganizeAlterAction(
            TSqlReorganizeAlterAction node,
            TContext ctx
            ) => this.ExitNodeAlterIndexAction(node, ctx);

        #endregion Rule ReorganizeAlterAction Methods

        #region Rule ResumeAlterAction Methods

        /// <summary>
        /// ResumeAlterAction uses rule number 5. Resume, pause and abort actions share one default
        /// path, so telling them apart requires overriding these specific hooks.
        /// </summary>
        [DelegateRequest(
            1,
            5,
            VisitorRequest.Visit)]
        protected virtual void VisitResumeAlterAction(
            TSqlResumeAlterAction node,
            TContext ctx
            ) => this.VisitAlterIndexAction(node, ctx);

        /// <summary>
        /// Before-children forward for resume actions.
        /// </summary>
        [DelegateRequest(
            1,
            5,
            VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenResumeAlterAction(
            TSqlResumeAlterAction node,
            TContext ctx
            ) => this.BeforeChildrenAlterIndexAction(node, ctx);

        /// <summary>
        /// After-children forward for resume actions.
        /// </summary>
        [DelegateRequest(
            1,
            5,
            VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenResumeAlterAction(
            TSqlResumeAlterAction node,
            TContext ctx
            ) => this.AfterChildrenAlterIndexAction(node, ctx);

        /// <summary>
        /// EnterNode forward to the shared index-action enter hook.
        /// </summary>
        [DelegateRequest(
            1,
            5,
            VisitorRequest.EnterNode)]
        protected virtual void EnterNodeResumeAlterAction(
            TSqlResumeAlterAction node,
            TContext ctx
            ) => this.EnterNodeAlterIndexAction(node, ctx);

        /// <summary>
        /// ExitNode forward, closing rule 5.
        /// </summary>
        [DelegateRequest(
            1,
            5,
            VisitorRequest.ExitNode)]
        protected virtual void ExitNodeResumeAlterAction(
            TSqlResumeAlterAction node,
            TContext ctx
            ) => this.ExitNodeAlterIndexAction(node, ctx);

        #endregion Rule ResumeAlterAction Methods

        #region Rule SetAlterAction Methods

        /// <summary>
        /// SetAlterAction uses rule number 6 and is the last of the seven actions that default to
        /// VisitAlterIndexAction.
        /// </summary>
        [DelegateRequest(
            1,
            6,
            VisitorRequest.Visit)]
        protected virtual void VisitSetAlterAction(
            TSqlSetAlterAction node,
            TContext ctx
            ) => this.VisitAlterIndexAction(node, ctx);

        /// <summary>
        /// Before-children forward for set actions.
        /// </summary>
        [DelegateRequest(
            1,
            6,
            VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetAlterAction(
            TSqlSetAlterAction node,
            TContext ctx
            ) => this.BeforeChildrenAlterIndexAction(node, ctx);

        /// <summary>
        /// After-children forward for set actions.
        /// </summary>
        [DelegateRequest(
            1,
            6,
            VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetAlterAction(
            TSqlSetAlterAction node,
            TContext ctx
            ) => this.AfterChildrenAlterIndexAction(node, ctx);

        /// <summary>
        /// EnterNode forward for set actions.
        /// </summary>
        [DelegateRequest(
            1,
            6,
            VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetAlterAction(
            TSqlSetAlterAction node,
            TContext ctx
            ) => this.EnterNodeAlterIndexAction(node, ctx);

        /// <summary>
        /// ExitNode forward, closing rule 6.
        /// </summary>
        [DelegateRequest(
            1,
            6,
            VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetAlterAction(
            TSqlSetAlterAction node,
            TContext ctx
            ) => this.ExitNodeAlterIndexAction(node, ctx);

        #endregion Rule SetAlterAction Methods

        #region Rule AlterIndex Methods

        /// <summary>
        /// Rule number 7. The explicit cast to SqlAlterIndex is what selects the base overload.
        /// This class also declares a VisitAlterIndex that takes TSqlAlterIndex, which is the
        /// better match for a TSqlAlterIndex argument, so without the cast the call would bind to
        /// this method and recurse until the stack overflows.
        /// </summary>
        [DelegateRequest(
             1,
             7,
             VisitorRequest.Visit)]
        protected virtual void VisitAlterIndex(
            TSqlAlterIndex node,
            TContext ctx
            ) => this.VisitAlterIndex((SqlAlterIndex)node, ctx);

        /// <summary>
        /// Same cast as in VisitAlterIndex: removing it makes BeforeChildrenAlterIndex call itself
        /// instead of the SqlAlterIndex overload.
        /// </summary>
        [DelegateRequest(
             1,
             7,
             VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterIndex(
            TSqlAlterIndex node,
            TContext ctx
            ) => this.BeforeChildrenAlterIndex((SqlAlterIndex)node, ctx);

        /// <summary>
        /// The cast picks the SqlAlterIndex overload of AfterChildrenAlterIndex rather than this
        /// one.
        /// </summary>
        [DelegateRequest(
             1,
             7,
             VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterIndex(
            TSqlAlterIndex node,
            TContext ctx
            ) => this.AfterChildrenAlterIndex((SqlAlterIndex)node, ctx);

        /// <summary>
        /// The cast routes EnterNode to the SqlAlterIndex overload, so ANSI-level handling of ALTER
        /// INDEX also runs for the T-SQL node.
        /// </summary>
        [DelegateRequest(
             1,
             7,
             VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterIndex(
            TSqlAlterIndex node,
            TContext ctx
            ) => this.EnterNodeAlterIndex((SqlAlterIndex)node, ctx);

        /// <summary>
        /// Casting again avoids self-recursion, and overriding the SqlAlterIndex ExitNode overload
        /// covers T-SQL ALTER INDEX by default.
        /// </summary>
        [DelegateRequest(
             1,
             7,
             VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterIndex(
            TSqlAlterIndex node,
            TContext ctx
            ) => this.ExitNodeAlterIndex((SqlAlterIndex)node, ctx);

        #endregion Rule AlterIndex Methods

        #region Rule AlterPartitionFunction Methods

        /// <summary>
        /// AlterPartitionFunction uses rule number 8. It is not an index action: its hooks forward
        /// to the DataDefinitionLanguage handlers, so one override of VisitDataDefinitionLanguage
        /// covers it along with the other DDL statements forwarded the same way.
        /// </summary>
        [DelegateRequest(
            1,
            8,
            VisitorRequest.Visit)]
        protected virtual void VisitAlterPartitionFunction(
            TSqlAlterPartitionFunction node,
            TContext ctx
            ) => this.VisitDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// Before-children forward to the general DDL hook.
        /// </summary>
        [DelegateRequest(
            1,
            8,
            VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterPartitionFunction(
            TSqlAlterPartitionFunction node,
            TContext ctx
            ) => this.BeforeChildrenDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// After-children forward to the general DDL hook.
        /// </summary>
        [DelegateRequest(
            1,
            8,
            VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterPartitionFunction(
            TSqlAlterPartitionFunction node,
            TContext ctx
            ) => this.AfterChildrenDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// EnterNode forward to EnterNodeDataDefinitionLanguage.
        /// </summary>
        [DelegateRequest(
            1,
            8,
            VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterPartitionFunction(
            TSqlAlterPartitionFunction node,
            TContext ctx
            ) => this.EnterNodeDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// ExitNode forward, closing rule 8.
        /// </summary>
        [DelegateRequest(
            1,
            8,
            VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterPartitionFunction(
            TSqlAlterPartitionFunction node,
            TContext ctx
            ) => this.ExitNodeDataDefinitionLanguage(node, ctx);

        #endregion Rule AlterPartitionFunction Methods

        #region Rule AlterPartitionScheme Methods

        /// <summary>
        /// AlterPartitionScheme uses rule number 9 and shares the DDL default path with
        /// AlterPartitionFunction, so the two are handled alike until one is overridden.
        /// </summary>
        [DelegateRequest(
            1,
            9,
            VisitorRequest.Visit)]
        protected virtual void VisitAlterPartitionScheme(
            TSqlAlterPartitionScheme node,
            TContext ctx
            ) => this.VisitDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// Before-children forward to the DDL hook.
        /// </summary>
        [DelegateRequest(
            1,
            9,
            VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterPartitionScheme(
            TSqlAlterPartitionScheme node,
            TContext ctx
            ) => this.BeforeChildrenDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// After-children forward to the DDL hook.
        /// </summary>
        [DelegateRequest(
            1,
            9,
            VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterPartitionScheme(
            TSqlAlterPartitionScheme node,
            TContext ctx
            ) => this.AfterChildrenDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// EnterNode forward to the DDL hook.
        /// </summary>
        [DelegateRequest(
            1,
            9,
            VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterPartitionScheme(
            TSqlAlterPartitionScheme node,
            TContext ctx
            ) => this.EnterNodeDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// ExitNode forward, closing rule 9.
        /// </summary>
        [DelegateRequest(
            1,
            9,
            VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterPartitionScheme(
            TSqlAlterPartitionScheme node,
            TContext ctx
            ) => this.ExitNodeDataDefinitionLanguage(node, ctx);

        #endregion Rule AlterPartitionScheme Methods

        #region Rule AlterSchemaTransfer Methods

        /// <summary>
        /// AlterSchemaTransfer uses rule number 10 and forwards to the DDL handlers. Its
        /// TransferEntityType clause has separate hooks that go to Compound instead.
        /// </summary>
        [DelegateRequest(
            1,
            10,
            VisitorRequest.Visit)]
        protected virtual void VisitAlterSchemaTransfer(
            TSqlAlterSchemaTransfer node,
            TContext ctx
            ) => this.VisitDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// Before-children forward to the DDL hook.
        /// </summary>
        [DelegateRequest(
            1,
            10,
            VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterSchemaTransfer(
            TSqlAlterSchemaTransfer node,
            TContext ctx
            ) => this.BeforeChildrenDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// After-children forward to the DDL hook.
        /// </summary>
        [DelegateRequest(
            1,
            10,
            VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterSchemaTransfer(
            TSqlAlterSchemaTransfer node,
            TContext ctx
            ) => this.AfterChildrenDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// EnterNode forward to the DDL hook.
        /// </summary>
        [DelegateRequest(
            1,
            10,
            VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterSchemaTransfer(
            TSqlAlterSchemaTransfer node,
            TContext ctx
            ) => this.EnterNodeDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// ExitNode forward, closing rule 10.
        /// </summary>
        [DelegateRequest(
            1,
            10,
            VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterSchemaTransfer(
            TSqlAlterSchemaTransfer node,
            TContext ctx
            ) => this.ExitNodeDataDefinitionLanguage(node, ctx);

        #endregion Rule AlterSchemaTransfer Methods

        #region Rule TransferEntityType Methods

        /// <summary>
        /// TransferEntityType uses rule number 11 and forwards to the Compound hooks rather than
        /// the DDL ones, so an override of VisitDataDefinitionLanguage is not reached through this
        /// path.
        /// </summary>
        [DelegateRequest(
             1,
             11,
             VisitorRequest.Visit)]
        protected virtual void VisitTransferEntityType(
            TSqlTransferEntityType node,
            TContext ctx
            ) => this.VisitCompound(node, ctx);

        /// <summary>
        /// Before-children forward to BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(
             1,
             11,
             VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTransferEntityType(
            TSqlTransferEntityType node,
            TContext ctx
            ) => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// After-children forward to AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(
             1,
             11,
             VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTransferEntityType(
            TSqlTransferEntityType node,
            TContext ctx
            ) => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// EnterNode forward to EnterNodeCompound.
        /// </summary>
        [DelegateRequest(
             1,
             11,
             VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTransferEntityType(
            TSqlTransferEntityType node,
            TContext ctx
            ) => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// ExitNode forward, closing rule 11.
        /// </summary>
        [DelegateRequest(
             1,
             11,
             VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTransferEntityType(
            TSqlTransferEntityType node,
            TContext ctx
            ) => this.ExitNodeCompound(node, ctx);

        #endregion Rule TransferEntityType Methods

        #region Rule AlterAssembly Methods

        /// <summary>
        /// AlterAssembly uses rule number 12 and takes the DDL default path. Its add-file and
        /// drop-file clauses, rules 13 and 14, default to Compound instead.
        /// </summary>
        [DelegateRequest(
            1,
            12,
            VisitorRequest.Visit)]
        protected virtual void VisitAlterAssembly(
            TSqlAlterAssembly node,
            TContext ctx
            ) => this.VisitDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// Before-children forward to the DDL hook.
        /// </summary>
        [DelegateRequest(
            1,
            12,
            VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterAssembly(
            TSqlAlterAssembly node,
            TContext ctx
            ) => this.BeforeChildrenDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// After-children forward to the DDL hook.
        /// </summary>
        [DelegateRequest(
            1,
            12,
            VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterAssembly(
            TSqlAlterAssembly node,
            TContext ctx
            ) => this.AfterChildrenDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// EnterNode forward to the DDL hook.
        /// </summary>
        [DelegateRequest(
            1,
            12,
            VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterAssembly(
            TSqlAlterAssembly node,
            TContext ctx
            ) => this.EnterNodeDataDefinitionLanguage(node, ctx);

        /// <summary>
        /// ExitNode forward, closing rule 12.
        /// </summary>
        [DelegateRequest(
            1,
            12,
            VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterAssembly(
            TSqlAlterAssembly node,
            TContext ctx
            ) => this.ExitNodeDataDefinitionLanguage(node, ctx);

        #endregion Rule AlterAssembly Methods

        #region Rule AlterAssemblyAddFile Methods

        /// <summary>
        /// AlterAssemblyAddFile uses rule number 13 and forwards to the Compound hooks, like
        /// TransferEntityType.
        /// </summary>
        [DelegateRequest(
             1,
             13,
             VisitorRequest.Visit)]
        protected virtual void VisitAlterAssemblyAddFile(
            TSqlAlterAssemblyAddFile node,
            TContext ctx
            ) => this.VisitCompound(node, ctx);

        /// <summary>
        /// Before-children forward to the Compound hook.
        /// </summary>
        [DelegateRequest(
             1,
             13,
             VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterAssemblyAddFile(
            TSqlAlterAssemblyAddFile node,
            TContext ctx
            ) => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// After-children forward to the Compound hook.
        /// </summary>
        [DelegateRequest(
             1,
             13,
             VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterAssemblyAddFile(
            TSqlAlterAssemblyAddFile node,
            TContext ctx
            ) => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// EnterNode forward to the Compound hook.
        /// </summary>
        [DelegateRequest(
             1,
             13,
             VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterAssemblyAddFile(
            TSqlAlterAssemblyAddFile node,
            TContext ctx
            ) => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// ExitNode forward, closing rule 13.
        /// </summary>
        [DelegateRequest(
             1,
             13,
             VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterAssemblyAddFile(
            TSqlAlterAssemblyAddFile node,
            TContext ctx
            ) => this.ExitNodeCompound(node, ctx);

        #endregion Rule AlterAssemblyAddFile Methods

        #region Rule AlterAssemblyDropFile Methods

        /// <summary>
        /// AlterAssemblyDropFile uses rule number 14, the highest second argument used here, and
        /// defaults to the Compound hooks as add-file does.
        /// </summary>
        [DelegateRequest(
             1,
             14,
             VisitorRequest.Visit)]
        protected virtual void VisitAlterAssemblyDropFile(
            TSqlAlterAssemblyDropFile node,
            TContext ctx
            ) => this.VisitCompound(node, ctx);

        /// <summary>
        /// Before-children forward to the Compound hook.
        /// </summary>
        [DelegateRequest(
             1,
             14,
             VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterAssemblyDropFile(
            TSqlAlterAssemblyDropFile node,
            TContext ctx
            ) => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// After-children forward to the Compound hook.
        /// </summary>
        [DelegateRequest(
             1,
             14,
             VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterAssemblyDropFile(
            TSqlAlterAssemblyDropFile node,
            TContext ctx
            ) => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// EnterNode forward to the Compound hook.
        /// </summary>
        [DelegateRequest(
             1,
             14,
             VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterAssemblyDropFile(
            TSqlAlterAssemblyDropFile node,
            TContext ctx
            ) => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// ExitNode forward, closing rule 14. A subclass overriding it must call the base hook to
        /// keep the generic compound exit handling.
        /// </summary>
        [DelegateRequest(
             1,
             14,
             VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterAssemblyDropFile(
            TSqlAlterAssemblyDropFile node,
            TContext ctx
            ) => this.ExitNodeCompound(node, ctx);

        #endregion Rule AlterAssemblyDropFile Methods
    }
}
