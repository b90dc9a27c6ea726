/*
 * Routes visitor hook calls for a set of T-SQL syntax node types to handler methods on the
 * enclosing provider. Each nested delegate class binds one node type through the generic argument
 * of AstDelegate. Its overridden hooks pass the node and the caller's context straight to an owner
 * method whose name is the hook name followed by the node name. The owner reference is captured by
 * the constructor and kept read-only, while the VisitorRequest goes to the base class. None of the
 * delegates keeps other state or alters the node or context, so work beyond dispatch is done by
 * the owner's methods or the base class.
 */
#region

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

#endregion

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Enhances the TSqlDelegateProvider to overwrite methods, for situations
    /// dissimilar to SqlSyntax
    /// </summary>
    [DelegateProviderBase.DelegateProviderRoot(1, 609)]
    public abstract partial class TSqlDelegateProvider<TContext> : AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        #region Overwrites
        private partial class WaitAtLowPriorityDelegate : AstDelegate<TSqlWaitAtLowPriority, TContext>
        {
            /// <summary>
            /// Forwards the exit hook for TSqlWaitAtLowPriority nodes to the owner's
            /// ExitNodeWaitAtLowPriority with the same node and context, so behaviour on leaving
            /// such a node is changed in the provider, not in this class.
            /// </summary>
            protected override void ExitNode(TSqlWaitAtLowPriority node, TContext ctx) => owner.ExitNodeWaitAtLowPriority(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlWithCheckNoCheck nodes. AstDelegate is closed over that node type, so
        /// each hook receives an already typed node and calls the matching owner method; for
        /// example, Visit calls VisitWithCheckNoCheck and ExitNode calls ExitNodeWithCheckNoCheck.
        /// </summary>
        private class WithCheckNoCheckDelegate : AstDelegate<TSqlWithCheckNoCheck, TContext>
        {
            /// <summary>
            /// Provider whose handler methods receive every hook call of this delegate; being
            /// readonly, it is fixed at construction and the delegate cannot later be pointed at a
            /// different provider.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Passes the VisitorRequest to the AstDelegate base and keeps the owner. The owner is
            /// not null-checked, so a null owner only shows up later as a NullReferenceException
            /// from the first hook that runs.
            /// </summary>
            public WithCheckNoCheckDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Forwards without checks or wrapping: the node and context reach
            /// VisitWithCheckNoCheck unchanged, and any exception thrown there propagates out of
            /// this hook because nothing here catches it.
            /// </summary>
            protected override void Visit(TSqlWithCheckNoCheck node, TContext ctx) => owner.VisitWithCheckNoCheck(node, ctx);

            /// <summary>
            /// The pairing between hook and owner method is by name only, so renaming
            /// BeforeChildrenWithCheckNoCheck or AfterChildrenWithCheckNoCheck on the provider
            /// means editing the matching line here as well.
            /// </summary>
            protected override void BeforeChildren(TSqlWithCheckNoCheck node, TContext ctx) => owner.BeforeChildrenWithCheckNoCheck(node, ctx);

            protected override void AfterChildren(TSqlWithCheckNoCheck node, TContext ctx) => owner.AfterChildrenWithCheckNoCheck(node, ctx);

            protected override void EnterNode(TSqlWithCheckNoCheck node, TContext ctx) => owner.EnterNodeWithCheckNoCheck(node, ctx);

            protected override void ExitNode(TSqlWithCheckNoCheck node, TContext ctx) => owner.ExitNodeWithCheckNoCheck(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlWithLowPriorityLockWait nodes, laid out like the WithCheckNoCheck
        /// one: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode each forward to the
        /// owner method named by the hook followed by WithLowPriorityLockWait.
        /// </summary>
        private class WithLowPriorityLockWaitDelegate : AstDelegate<TSqlWithLowPriorityLockWait, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public WithLowPriorityLockWaitDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlWithLowPriorityLockWait node, TContext ctx) => owner.VisitWithLowPriorityLockWait(node, ctx);

            /// <summary>
            /// ctx is passed on as received, so when TContext is a reference type, anything the
            /// owner stores in it during BeforeChildrenWithLowPriorityLockWait is seen by later
            /// hooks given that same context object.
            /// </summary>
            protected override void BeforeChildren(TSqlWithLowPriorityLockWait node, TContext ctx)
                => owner.BeforeChildrenWithLowPriorityLockWait(node, ctx);

            protected override void AfterChildren(TSqlWithLowPriorityLockWait node, TContext ctx)
                => owner.AfterChildrenWithLowPriorityLockWait(node, ctx);

            protected override void EnterNode(TSqlWithLowPriorityLockWait node, TContext ctx)
                => owner.EnterNodeWithLowPriorityLockWait(node, ctx);

            protected override void ExitNode(TSqlWithLowPriorityLockWait node, TContext ctx) => owner.ExitNodeWithLowPriorityLockWait(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlWithTrackColumnsClause nodes. It adds no logic of its own, so the
        /// provider's handling of this node is changed by overriding VisitWithTrackColumnsClause
        /// and the related owner methods, not by editing this class.
        /// </summary>
        private class WithTrackColumnsClauseDelegate : AstDelegate<TSqlWithTrackColumnsClause, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public WithTrackColumnsClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Example: for a TSqlWithTrackColumnsClause node n visited with context c, this runs
            /// owner.VisitWithTrackColumnsClause(n, c) and returns nothing, since each hook shown
            /// here is void.
            /// </summary>
            protected override void Visit(TSqlWithTrackColumnsClause node, TContext ctx) => owner.VisitWithTrackColumnsClause(node, ctx);

            protected override void BeforeChildren(TSqlWithTrackColumnsClause node, TContext ctx)
                => owner.BeforeChildrenWithTrackColumnsClause(node, ctx);

            protected override void AfterChildren(TSqlWithTrackColumnsClause node, TContext ctx)
                => owner.AfterChildrenWithTrackColumnsClause(node, ctx);

            protected override void EnterNode(TSqlWithTrackColumnsClause node, TContext ctx)
                => owner.EnterNodeWithTrackColumnsClause(node, ctx);

            protected override void ExitNode(TSqlWithTrackColumnsClause node, TContext ctx) => owner.ExitNodeWithTrackColumnsClause(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlWithValues nodes. Its hooks never inspect the node's contents, so
        /// every TSqlWithValues node reaches the same owner methods whatever it holds.
        /// </summary>
        private class WithValuesDelegate : AstDelegate<TSqlWithValues, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public WithValuesDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlWithValues node, TContext ctx) => owner.VisitWithValues(node, ctx);

            protected override void BeforeChildren(TSqlWithValues node, TContext ctx) => owner.BeforeChildrenWithValues(node, ctx);

            protected override void AfterChildren(TSqlWithValues node, TContext ctx) => owner.AfterChildrenWithValues(node, ctx);

            /// <summary>
            /// EnterNode and ExitNode forward to EnterNodeWithValues and ExitNodeWithValues. The
            /// delegate does not record whether enter ran before exit, so any pairing of the two is
            /// left to the caller and the owner.
            /// </summary>
            protected override void EnterNode(TSqlWithValues node, TContext ctx) => owner.EnterNodeWithValues(node, ctx);

            protected override void ExitNode(TSqlWithValues node, TContext ctx) => owner.ExitNodeWithValues(node, ctx);
        }
        #endregion

        #region Continuous Methods
        /// <summary>
        /// Dispatcher for TSqlAddDropKeyword nodes, the first of the keyword delegates under
        /// Continuous Methods. It holds only the owner and forwards each hook to the owner method
        /// named after the hook and AddDropKeyword.
        /// </summary>
        private class AddDropKeywordDelegate : AstDelegate<TSqlAddDropKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public AddDropKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Example: visiting a TSqlAddDropKeyword node k with context c calls
            /// owner.VisitAddDropKeyword(k, c); the other four hooks below differ only in the owner
            /// method they name.
            /// </summary>
            protected override void Visit(TSqlAddDropKeyword node, TContext ctx) => owner.VisitAddDropKeyword(node, ctx);

            protected override void BeforeChildren(TSqlAddDropKeyword node, TContext ctx) => owner.BeforeChildrenAddDropKeyword(node, ctx);

            protected override void AfterChildren(TSqlAddDropKeyword node, TContext ctx) => owner.AfterChildrenAddDropKeyword(node, ctx);

            protected override void EnterNode(TSqlAddDropKeyword node, TContext ctx) => owner.EnterNodeAddDropKeyword(node, ctx);

            protected override void ExitNode(TSqlAddDropKeyword node, TContext ctx) => owner.ExitNodeAddDropKeyword(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlAllColumnsIndexKeyword nodes. The override signatures fix the
        /// parameter type, so the hooks take only that node type and call the owner without a cast.
        /// </summary>
        private class AllColumnsIndexKeywordDelegate : AstDelegate<TSqlAllColumnsIndexKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Constructor shape shared by the keyword delegates: the request goes to the base, the
            /// owner into the readonly field, and nothing else is initialised.
            /// </summary>
            public AllColumnsIndexKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlAllColumnsIndexKeyword node, TContext ctx) => owner.VisitAllColumnsIndexKeyword(node, ctx);

            protected override void BeforeChildren(TSqlAllColumnsIndexKeyword node, TContext ctx)
                => owner.BeforeChildrenAllColumnsIndexKeyword(node, ctx);

            protected override void AfterChildren(TSqlAllColumnsIndexKeyword node, TContext ctx)
                => owner.AfterChildrenAllColumnsIndexKeyword(node, ctx);

            protected override void EnterNode(TSqlAllColumnsIndexKeyword node, TContext ctx)
                => owner.EnterNodeAllColumnsIndexKeyword(node, ctx);

            /// <summary>
            /// Exit hook forwards to ExitNodeAllColumnsIndexKeyword; it does not return or suppress
            /// anything, so whatever the owner does there is the whole effect of leaving the node.
            /// </summary>
            protected override void ExitNode(TSqlAllColumnsIndexKeyword node, TContext ctx)
                => owner.ExitNodeAllColumnsIndexKeyword(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlAlterDatabaseScopedKeyword nodes; the five overrides map one-to-one
        /// onto owner methods with the AlterDatabaseScopedKeyword suffix.
        /// </summary>
        private class AlterDatabaseScopedKeywordDelegate : AstDelegate<TSqlAlterDatabaseScopedKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public AlterDatabaseScopedKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlAlterDatabaseScopedKeyword node, TContext ctx)
                => owner.VisitAlterDatabaseScopedKeyword(node, ctx);

            /// <summary>
            /// Before- and after-children hooks forward the node unchanged; if the owner throws in
            /// BeforeChildrenAlterDatabaseScopedKeyword, the exception leaves this method with no
            /// handling here.
            /// </summary>
            protected override void BeforeChildren(TSqlAlterDatabaseScopedKeyword node, TContext ctx)
                => owner.BeforeChildrenAlterDatabaseScopedKeyword(node, ctx);

            protected override void AfterChildren(TSqlAlterDatabaseScopedKeyword node, TContext ctx)
                => owner.AfterChildrenAlterDatabaseScopedKeyword(node, ctx);

            protected override void EnterNode(TSqlAlterDatabaseScopedKeyword node, TContext ctx)
                => owner.EnterNodeAlterDatabaseScopedKeyword(node, ctx);

            protected override void ExitNode(TSqlAlterDatabaseScopedKeyword node, TContext ctx)
                => owner.ExitNodeAlterDatabaseScopedKeyword(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlBackupDeviceOptionKeyword nodes. Its only state is the owner
        /// reference, so one instance can serve any number of nodes as long as the owner itself
        /// allows it.
        /// </summary>
        private class BackupDeviceOptionKeywordDelegate : AstDelegate<TSqlBackupDeviceOptionKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public BackupDeviceOptionKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Example: for a TSqlBackupDeviceOptionKeyword node b and context c, this performs
            /// exactly one call, owner.VisitBackupDeviceOptionKeyword(b, c).
            /// </summary>
            protected override void Visit(TSqlBackupDeviceOptionKeyword node, TContext ctx)
                => owner.VisitBackupDeviceOptionKeyword(node, ctx);

            protected override void BeforeChildren(TSqlBackupDeviceOptionKeyword node, TContext ctx)
                => owner.BeforeChildrenBackupDeviceOptionKeyword(node, ctx);

            protected override void AfterChildren(TSqlBackupDeviceOptionKeyword node, TContext ctx)
                => owner.AfterChildrenBackupDeviceOptionKeyword(node, ctx);

            protected override void EnterNode(TSqlBackupDeviceOptionKeyword node, TContext ctx)
                => owner.EnterNodeBackupDeviceOptionKeyword(node, ctx);

            protected override void ExitNode(TSqlBackupDeviceOptionKeyword node, TContext ctx)
                => owner.ExitNodeBackupDeviceOptionKeyword(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlCheckNoCheckKeyword nodes. It is distinct from the WithCheckNoCheck
        /// delegate above because the node types differ, and each forwards only to owner methods
        /// carrying its own type's name.
        /// </summary>
        private class CheckNoCheckKeywordDelegate : AstDelegate<TSqlCheckNoCheckKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner for the CheckNoCheckKeyword hooks; the VisitorRequest is not kept
            /// in this class, only handed to the base constructor.
            /// </summary>
            public CheckNoCheckKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlCheckNoCheckKeyword node, TContext ctx) => owner.VisitCheckNoCheckKeyword(node, ctx);

            protected override void BeforeChildren(TSqlCheckNoCheckKeyword node, TContext ctx)
                => owner.BeforeChildrenCheckNoCheckKeyword(node, ctx);

            protected override void AfterChildren(TSqlCheckNoCheckKeyword node, TContext ctx)
                => owner.AfterChildrenCheckNoCheckKeyword(node, ctx);

            protected override void EnterNode(TSqlCheckNoCheckKeyword node, TContext ctx)
                => owner.EnterNodeCheckNoCheckKeyword(node, ctx);

            protected override void ExitNode(TSqlCheckNoCheckKeyword node, TContext ctx)
                => owner.ExitNodeCheckNoCheckKeyword(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlCheckPolicyExpirationKeyword nodes; each hook is a single
        /// expression-bodied call, so nothing runs before or after the owner's method.
        /// </summary>
        private class CheckPolicyExpirationKeywordDelegate : AstDelegate<TSqlCheckPolicyExpirationKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public CheckPolicyExpirationKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlCheckPolicyExpirationKeyword node, TContext ctx)
                => owner.VisitCheckPolicyExpirationKeyword(node, ctx);

            protected override void BeforeChildren(TSqlCheckPolicyExpirationKeyword node, TContext ctx)
                => owner.BeforeChildrenCheckPolicyExpirationKeyword(node, ctx);

            /// <summary>
            /// Forwards AfterChildren to AfterChildrenCheckPolicyExpirationKeyword with the same
            /// node and context that BeforeChildren forwarded, as both take them straight from
            /// their parameters.
            /// </summary>
            protected override void AfterChildren(TSqlCheckPolicyExpirationKeyword node, TContext ctx)
                => owner.AfterChildrenCheckPolicyExpirationKeyword(node, ctx);

            protected override void EnterNode(TSqlCheckPolicyExpirationKeyword node, TContext ctx)
                => owner.EnterNodeCheckPolicyExpirationKeyword(node, ctx);

            protected override void ExitNode(TSqlCheckPolicyExpirationKeyword node, TContext ctx)
                => owner.ExitNodeCheckPolicyExpirationKeyword(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlClusteredNonClusteredKeywords nodes, following the same pattern: the
        /// owner method names are the hook name plus ClusteredNonClusteredKeywords.
        /// </summary>
        private class ClusteredNonClusteredKeywordsDelegate : AstDelegate<TSqlClusteredNonClusteredKeywords, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public ClusteredNonClusteredKeywordsDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// The Visit hook adds nothing to the owner's result because both are void; any outcome
            /// of visiting has to be recorded by the owner, for instance in the context.
            /// </summary>
            protected override void Visit(TSqlClusteredNonClusteredKeywords node, TContext ctx)
                => owner.VisitClusteredNonClusteredKeywords(node, ctx);

            protected override void BeforeChildren(TSqlClusteredNonClusteredKeywords node, TContext ctx)
                => owner.BeforeChildrenClusteredNonClusteredKeywords(node, ctx);

            protected override void AfterChildren(TSqlClusteredNonClusteredKeywords node, TContext ctx)
                => owner.AfterChildrenClusteredNonClusteredKeywords(node, ctx);

            protected override void EnterNode(TSqlClusteredNonClusteredKeywords node, TContext ctx)
                => owner.EnterNodeClusteredNonClusteredKeywords(node, ctx);

            protected override void ExitNode(TSqlClusteredNonClusteredKeywords node, TContext ctx)
                => owner.ExitNodeClusteredNonClusteredKeywords(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlColumnOptionKeywords nodes. The delegate does not branch on which
        /// keyword the node represents; any such choice is made in the owner's ColumnOptionKeywords
        /// methods.
        /// </summary>
        private class ColumnOptionKeywordsDelegate : AstDelegate<TSqlColumnOptionKeywords, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public ColumnOptionKeywordsDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlColumnOptionKeywords node, TContext ctx) => owner.VisitColumnOptionKeywords(node, ctx);

            protected override void BeforeChildren(TSqlColumnOptionKeywords node, TContext ctx)
                => owner.BeforeChildrenColumnOptionKeywords(node, ctx);

            protected override void AfterChildren(TSqlColumnOptionKeywords node, TContext ctx)
                => owner.AfterChildrenColumnOptionKeywords(node, ctx);

            /// <summary>
            /// Enter and exit hooks forward to EnterNodeColumnOptionKeywords and
            /// ExitNodeColumnOptionKeywords respectively, with no state kept in between.
            /// </summary>
            protected override void EnterNode(TSqlColumnOptionKeywords node, TContext ctx)
                => owner.EnterNodeColumnOptionKeywords(node, ctx);

            protected override void ExitNode(TSqlColumnOptionKeywords node, TContext ctx)
                => owner.ExitNodeColumnOptionKeywords(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlConcatLoopHashMergeRemoteKeyword nodes; its constructor is split over
        /// two lines but behaves like the others, passing the request on and keeping the owner.
        /// </summary>
        private class ConcatLoopHashMergeRemoteKeywordDelegate : AstDelegate<TSqlConcatLoopHashMergeRemoteKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public ConcatLoopHashMergeRemoteKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                => this.owner = owner;

            /// <summary>
            /// Example: a TSqlConcatLoopHashMergeRemoteKeyword node h with context c goes to
            /// owner.VisitConcatLoopHashMergeRemoteKeyword(h, c) and nowhere else.
            /// </summary>
            protected override void Visit(TSqlConcatLoopHashMergeRemoteKeyword node, TContext ctx)
                => owner.VisitConcatLoopHashMergeRemoteKeyword(node, ctx);

            protected override void BeforeChildren(TSqlConcatLoopHashMergeRemoteKeyword node, TContext ctx)
                => owner.BeforeChildrenConcatLoopHashMergeRemoteKeyword(node, ctx);

            protected override void AfterChildren(TSqlConcatLoopHashMergeRemoteKeyword node, TContext ctx)
                => owner.AfterChildrenConcatLoopHashMergeRemoteKeyword(node, ctx);

            protected override void EnterNode(TSqlConcatLoopHashMergeRemoteKeyword node, TContext ctx)
                => owner.EnterNodeConcatLoopHashMergeRemoteKeyword(node, ctx);

            protected override void ExitNode(TSqlConcatLoopHashMergeRemoteKeyword node, TContext ctx)
                => owner.ExitNodeConcatLoopHashMergeRemoteKeyword(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlCrossOrOuterKeyword nodes; all five hooks reach the owner through the
        /// readonly field set in the constructor.
        /// </summary>
        private class CrossOrOuterKeywordDelegate : AstDelegate<TSqlCrossOrOuterKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public CrossOrOuterKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlCrossOrOuterKeyword node, TContext ctx) => owner.VisitCrossOrOuterKeyword(node, ctx);

            protected override void BeforeChildren(TSqlCrossOrOuterKeyword node, TContext ctx)
                => owner.BeforeChildrenCrossOrOuterKeyword(node, ctx);

            protected override void AfterChildren(TSqlCrossOrOuterKeyword node, TContext ctx)
                => owner.AfterChildrenCrossOrOuterKeyword(node, ctx);

            /// <summary>
            /// EnterNode forwards to EnterNodeCrossOrOuterKeyword; because the owner reference
            /// never changes, every node handled by this instance reaches the same provider.
            /// </summary>
            protected override void EnterNode(TSqlCrossOrOuterKeyword node, TContext ctx)
                => owner.EnterNodeCrossOrOuterKeyword(node, ctx);

            protected override void ExitNode(TSqlCrossOrOuterKeyword node, TContext ctx)
                => owner.ExitNodeCrossOrOuterKeyword(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlDatabaseLogKeyword nodes; the hooks mix one-line and wrapped layouts,
        /// but each is the same single forwarding call.
        /// </summary>
        private class DatabaseLogKeywordDelegate : AstDelegate<TSqlDatabaseLogKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public DatabaseLogKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Visit forwards to VisitDatabaseLogKeyword with the node and context untouched; the
            /// delegate neither reads nor replaces either argument.
            /// </summary>
            protected override void Visit(TSqlDatabaseLogKeyword node, TContext ctx) => owner.VisitDatabaseLogKeyword(node, ctx);

            protected override void BeforeChildren(TSqlDatabaseLogKeyword node, TContext ctx)
                => owner.BeforeChildrenDatabaseLogKeyword(node, ctx);

            protected override void AfterChildren(TSqlDatabaseLogKeyword node, TContext ctx) => owner.AfterChildrenDatabaseLogKeyword(node, ctx);

            protected override void EnterNode(TSqlDatabaseLogKeyword node, TContext ctx) => owner.EnterNodeDatabaseLogKeyword(node, ctx);

            protected override void ExitNode(TSqlDatabaseLogKeyword node, TContext ctx) => owner.ExitNodeDatabaseLogKeyword(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlDataCompressionKeyword nodes; its hooks are named by AstDelegate, and
        /// each calls the owner method with the DataCompressionKeyword suffix.
        /// </summary>
        private class DataCompressionKeywordDelegate : AstDelegate<TSqlDataCompressionKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public DataCompressionKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlDataCompressionKeyword node, TContext ctx) => owner.VisitDataCompressionKeyword(node, ctx);

            /// <summary>
            /// When TContext is a value type the owner gets a copy of ctx, so changes made in
            /// BeforeChildrenDataCompressionKeyword are not seen by the caller; with a reference
            /// type they are.
            /// </summary>
            protected override void BeforeChildren(TSqlDataCompressionKeyword node, TContext ctx)
                => owner.BeforeChildrenDataCompressionKeyword(node, ctx);

            protected override void AfterChildren(TSqlDataCompressionKeyword node, TContext ctx)
                => owner.AfterChildrenDataCompressionKeyword(node, ctx);

            protected override void EnterNode(TSqlDataCompressionKeyword node, TContext ctx)
                => owner.EnterNodeDataCompressionKeyword(node, ctx);

            protected override void ExitNode(TSqlDataCompressionKeyword node, TContext ctx) => owner.ExitNodeDataCompressionKeyword(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlDateTimeKeyword nodes; the owner's DateTimeKeyword methods are the
        /// only place where handling of this node type is decided.
        /// </summary>
        private class DateTimeKeywordDelegate : AstDelegate<TSqlDateTimeKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public DateTimeKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Example: for a TSqlDateTimeKeyword node d and context c, this calls
            /// owner.VisitDateTimeKeyword(d, c) once and returns.
            /// </summary>
            protected override void Visit(TSqlDateTimeKeyword node, TContext ctx) => owner.VisitDateTimeKeyword(node, ctx);

            protected override void BeforeChildren(TSqlDateTimeKeyword node, TContext ctx)
                => owner.BeforeChildrenDateTimeKeyword(node, ctx);

            protected override void AfterChildren(TSqlDateTimeKeyword node, TContext ctx)
                => owner.AfterChildrenDateTimeKeyword(node, ctx);

            protected override void EnterNode(TSqlDateTimeKeyword node, TContext ctx)
                => owner.EnterNodeDateTimeKeyword(node, ctx);

            protected override void ExitNode(TSqlDateTimeKeyword node, TContext ctx) => owner.ExitNodeDateTimeKeyword(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlDayWeekMonthYearKeyword nodes; like its neighbours it forwards and
        /// holds no state besides the owner.
        /// </summary>
        private class DayWeekMonthYearKeywordDelegate : AstDelegate<TSqlDayWeekMonthYearKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public DayWeekMonthYearKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlDayWeekMonthYearKeyword node, TContext ctx)
                => owner.VisitDayWeekMonthYearKeyword(node, ctx);

            protected override void BeforeChildren(TSqlDayWeekMonthYearKeyword node, TContext ctx)
                => owner.BeforeChildrenDayWeekMonthYearKeyword(node, ctx);

            /// <summary>
            /// AfterChildren forwards to AfterChildrenDayWeekMonthYearKeyword; an exception there
            /// passes straight through, as this delegate has no handling of its own.
            /// </summary>
            protected override void AfterChildren(TSqlDayWeekMonthYearKeyword node, TContext ctx)
                => owner.AfterChildrenDayWeekMonthYearKeyword(node, ctx);

            protected override void EnterNode(TSqlDayWeekMonthYearKeyword node, TContext ctx)
                => owner.EnterNodeDayWeekMonthYearKeyword(node, ctx);

            protected override void ExitNode(TSqlDayWeekMonthYearKeyword node, TContext ctx)
                => owner.ExitNodeDayWeekMonthYearKeyword(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlDbUserAccessKeyword nodes; the generic argument ties it to that node
        /// type, so nodes of other types are outside its hooks.
        /// </summary>
        private class DbUserAccessKeywordDelegate : AstDelegate<TSqlDbUserAccessKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public DbUserAccessKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Visit forwards to VisitDbUserAccessKeyword; the owner method must accept the same
            /// node type and context type, or this line fails to compile.
            /// </summary>
            protected override void Visit(TSqlDbUserAccessKeyword node, TContext ctx) => owner.VisitDbUserAccessKeyword(node, ctx);

            protected override void BeforeChildren(TSqlDbUserAccessKeyword node, TContext ctx)
                => owner.BeforeChildrenDbUserAccessKeyword(node, ctx);

            protected override void AfterChildren(TSqlDbUserAccessKeyword node, TContext ctx)
                => owner.AfterChildrenDbUserAccessKeyword(node, ctx);

            protected override void EnterNode(TSqlDbUserAccessKeyword node, TContext ctx)
                => owner.EnterNodeDbUserAccessKeyword(node, ctx);

            protected override void ExitNode(TSqlDbUserAccessKeyword node, TContext ctx) => owner.ExitNodeDbUserAccessKeyword(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlDefaultLanguageKeyword nodes, forwarding each hook to the owner
        /// method carrying the DefaultLanguageKeyword suffix.
        /// </summary>
        private class DefaultLanguageKeywordDelegate : AstDelegate<TSqlDefaultLanguageKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public DefaultLanguageKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlDefaultLanguageKeyword node, TContext ctx) => owner.VisitDefaultLanguageKeyword(node, ctx);

            protected override void BeforeChildren(TSqlDefaultLanguageKeyword node, TContext ctx)
                => owner.BeforeChildrenDefaultLanguageKeyword(node, ctx);

            protected override void AfterChildren(TSqlDefaultLanguageKeyword node, TContext ctx)
                => owner.AfterChildrenDefaultLanguageKeyword(node, ctx);

            /// <summary>
            /// EnterNode forwards to EnterNodeDefaultLanguageKeyword; the matching exit call is the
            /// ExitNode hook below, each independent of the other.
            /// </summary>
            protected override void EnterNode(TSqlDefaultLanguageKeyword node, TContext ctx)
                => owner.EnterNodeDefaultLanguageKeyword(node, ctx);

            protected override void ExitNode(TSqlDefaultLanguageKeyword node, TContext ctx) => owner.ExitNodeDefaultLanguageKeyword(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlDelayedDurabilityKeyword nodes; its hooks do nothing but call the
        /// owner, so this class needs changing only if an owner method is renamed or its signature
        /// changes.
        /// </summary>
        private class DelayedDurabilityKeywordDelegate : AstDelegate<TSqlDelayedDurabilityKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public DelayedDurabilityKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Example: for a TSqlDelayedDurabilityKeyword node x and context c, this runs
            /// owner.VisitDelayedDurabilityKeyword(x, c).
            /// </summary>
            protected override void Visit(TSqlDelayedDurabilityKeyword node, TContext ctx)
                => owner.VisitDelayedDurabilityKeyword(node, ctx);

            protected override void BeforeChildren(TSqlDelayedDurabilityKeyword node, TContext ctx)
                => owner.BeforeChildrenDelayedDurabilityKeyword(node, ctx);

            protected override void AfterChildren(TSqlDelayedDurabilityKeyword node, TContext ctx)
                => owner.AfterChildrenDelayedDurabilityKeyword(node, ctx);

            protected override void EnterNode(TSqlDelayedDurabilityKeyword node, TContext ctx)
                => owner.EnterNodeDelayedDurabilityKeyword(node, ctx);

            protected override void ExitNode(TSqlDelayedDurabilityKeyword node, TContext ctx)
                => owner.ExitNodeDelayedDurabilityKeyword(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlEncryptionOptionKeyword nodes; the node is passed on as is, and the
        /// delegate reads none of its values.
        /// </summary>
        private class EncryptionOptionKeywordDelegate : AstDelegate<TSqlEncryptionOptionKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public EncryptionOptionKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlEncryptionOptionKeyword node, TContext ctx)
                => owner.VisitEncryptionOptionKeyword(node, ctx);

            /// <summary>
            /// Forwards BeforeChildren to BeforeChildrenEncryptionOptionKeyword with the unchanged
            /// context.
            /// </summary>
            protected override void BeforeChildren(TSqlEncryptionOptionKeyword node, TContext ctx)
                => owner.BeforeChildrenEncryptionOptionKeyword(node, ctx);

            protected override void AfterChildren(TSqlEncryptionOptionKeyword node, TContext ctx)
                => owner.AfterChildrenEncryptionOptionKeyword(node, ctx);

            protected override void EnterNode(TSqlEncryptionOptionKeyword node, TContext ctx)
                => owner.EnterNodeEncryptionOptionKeyword(node, ctx);

            protected override void ExitNode(TSqlEncryptionOptionKeyword node, TContext ctx)
                => owner.ExitNodeEncryptionOptionKeyword(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlExactNumericTypeKeyword nodes, with the five hooks forwarding to
        /// owner methods suffixed ExactNumericTypeKeyword.
        /// </summary>
        private class ExactNumericTypeKeywordDelegate : AstDelegate<TSqlExactNumericTypeKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public ExactNumericTypeKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlExactNumericTypeKeyword node, TContext ctx)
                => owner.VisitExactNumericTypeKeyword(node, ctx);

            protected override void BeforeChildren(TSqlExactNumericTypeKeyword node, TContext ctx)
                => owner.BeforeChildrenExactNumericTypeKeyword(node, ctx);

            protected override void AfterChildren(TSqlExactNumericTypeKeyword node, TContext ctx)
                => owner.AfterChildrenExactNumericTypeKeyword(node, ctx);

            protected override void EnterNode(TSqlExactNumericTypeKeyword node, TContext ctx)
                => owner.EnterNodeExactNumericTypeKeyword(node, ctx);

            /// <summary>
            /// Exit hook forwards to ExitNodeExactNumericTypeKeyword; being void and
            /// expression-bodied, it gives the caller no signal beyond a normal return or an
            /// exception.
            /// </summary>
            protected override void ExitNode(TSqlExactNumericTypeKeyword node, TContext ctx)
                => owner.ExitNodeExactNumericTypeKeyword(node, ctx);
        }

        /// <summary>
        /// Dispatcher for TSqlFileFilegroupKeyword nodes; it holds only the owner and forwards each
        /// hook by name.
        /// </summary>
        private class FileFilegroupKeywordDelegate : AstDelegate<TSqlFileFilegroupKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public FileFilegroupKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Example: for a TSqlFileFilegroupKeyword node f and context c, this calls
            /// owner.VisitFileFilegroupKeyword(f, c).
            /// </summary>
            protected override void Visit(TSqlFileFilegroupKeyword node, TContext ctx) => owner.VisitFileFilegroupKeyword(node, ctx);

            protected override void BeforeChildren(TSqlFileFilegroupKeyword node, TContext ctx)
                => owner.BeforeChildrenFileFilegroupKeyword(node, ctx);

            protected override void AfterChildren(TSqlFileFilegroupKeyword node, TContext ctx)
                => owner.AfterChildrenFileFilegroupKeyword(node, ctx);

            protected override void EnterNode(TSqlFileFilegroupKeyword node, TContext ctx)
                => owner.EnterNodeFileFilegroupKeyword(node, ctx);

            protected override void ExitNode(TSqlFileFilegroupKeyword node, TContext ctx)
                => owner.ExitNodeFileFilegroupKeyword(node, ctx);
        }

        private partial class FilePasswordKeywordDelegate : AstDelegate<TSqlFilePasswordKeyword, TContext>
        {
            /// <summary>
            /// Provider receiving the TSqlFilePasswordKeyword hook calls below; assigned once by
            /// the constructor and never changed.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Hands the request to the base and stores the owner, which is not checked for null
            /// here.
            /// </summary>
            public FilePasswordKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Visit forwards to VisitFilePasswordKeyword with the node and context unchanged; the
            /// delegate neither reads nor stores any of the node's values.
            /// </summary>
            protected override void Visit(TSqlFilePasswordKeyword node, TContext ctx) => owner.VisitFilePasswordKeyword(node, ctx);

            /// <summary>
            /// BeforeChildren forwards to BeforeChildrenFilePasswordKeyword, the second owner
            /// method this class calls besides VisitFilePasswordKeyword.
            /// </summary>
            protected override void BeforeChildren(TSqlFilePasswordKeyword node, TContext ctx)
                => owner.BeforeChildrenFilePasswordKeyword(node, ctx);
        }
        #endregion
    }
}
