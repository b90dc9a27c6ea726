/*
 * Binds individual T-SQL syntax-tree node types to the enclosing provider's per-node callbacks.
 * The node types are legacy and negated comparisons, general operators, scope resolution,
 * restore-statement pieces, a default-cache node and an else-if start. Most nested classes derive
 * from AstDelegate for one node type, take the owning provider and a VisitorRequest in their
 * constructor, hand the request to the base and keep the provider in a readonly field. When the
 * base class invokes a hook, the delegate forwards the node and context unchanged to the provider
 * method named after that hook and node type. The delegates keep no state of their own beyond that
 * provider reference, so anything that must carry over from one node to the next lives on the
 * provider or inside the context.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System.Diagnostics.CodeAnalysis;

    public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region Legacy Operators

        private partial class LegacyNotGtDelegate : AstDelegate<TSqlLegacyNotGt, TContext>
        {
            /// <inheritdoc/>
            protected override void ExitNode(TSqlLegacyNotGt node, TContext ctx) => this.owner.ExitNodeLegacyNotGt(node, ctx);
        }

        /// <summary>
        /// Private nested class, so only members of TSqlDelegateProvider&lt;TContext&gt; can create
        /// it, and it shares the outer TContext. Being nested, it may call the provider's private
        /// members, which lets the LegacyNotLt target methods stay non-public. Unlike
        /// LegacyNotGtDelegate above, this class is not partial and declares its own owner field.
        /// </summary>
        private class LegacyNotLtDelegate : AstDelegate<TSqlLegacyNotLt, TContext>
        {
            /// <summary>
            /// Provider that receives every LegacyNotLt hook call. It is readonly, so the binding
            /// is fixed at construction and cannot be swapped partway through a traversal.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public LegacyNotLtDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // There is no null check, so a null owner is accepted here and only fails later,
                // with a NullReferenceException, the first time any hook runs. The assignment
                // happens after base(request) has finished, so owner is still null while the base
                // constructor executes.
                this.owner = owner;
            }

            /// <inheritdoc/>
            protected override void Visit(TSqlLegacyNotLt node, TContext ctx) => this.owner.VisitLegacyNotLt(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlLegacyNotLt node, TContext ctx) => this.owner.BeforeChildrenLegacyNotLt(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlLegacyNotLt node, TContext ctx) => this.owner.AfterChildrenLegacyNotLt(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlLegacyNotLt node, TContext ctx) => this.owner.EnterNodeLegacyNotLt (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlLegacyNotLt node, TContext ctx) => this.owner.ExitNodeLegacyNotLt(node, ctx);
        }

        #endregion

        #region __Not__Greater__Than___Operator


        /// <summary>
        /// Each of the five overrides below forwards its TSqlNotGreaterThan node, already typed by
        /// the generic argument, to the provider method whose name joins the hook name and
        /// "NotGreaterThan". No cast is needed on either side.
        /// </summary>
        private class NotGreaterThanDelegate : AstDelegate<TSqlNotGreaterThan, TContext>
        {
            /// <summary>
            /// One provider instance is typically shared by many delegates of different node types.
            /// Per-node results therefore accumulate on that single object or in the context, never
            /// in this delegate.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public NotGreaterThanDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Stored once and never reassigned. If the provider is replaced, a new delegate
                // has to be constructed.
                this.owner = owner;
            }

            /// <inheritdoc/>
            protected override void Visit(TSqlNotGreaterThan node, TContext ctx) => this.owner.VisitNotGreaterThan(node,ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlNotGreaterThan node, TContext ctx) => this.owner.BeforeChildrenNotGreaterThan(node,ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlNotGreaterThan node, TContext ctx) => this.owner.AfterChildrenNotGreaterThan(node,ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlNotGreaterThan node, TContext ctx) => this.owner.EnterNodeNotGreaterThan (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlNotGreaterThan node, TContext ctx) => this.owner.ExitNodeNotGreaterThan(node, ctx);
        }

        #endregion

        #region __Not__Less__Than___Operator


        /// <summary>
        /// Mirrors NotGreaterThanDelegate for TSqlNotLessThan nodes. Renaming a NotLessThan method
        /// on the provider breaks compilation here, because every hook binds by name at compile
        /// time.
        /// </summary>
        private class NotLessThanDelegate : AstDelegate<TSqlNotLessThan, TContext>
        {
            /// <summary>
            /// Target of all five NotLessThan forwards below. These forwards contain no try/catch,
            /// so an exception thrown by a provider method leaves the hook and reaches whatever
            /// invoked it.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public NotLessThanDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Keeps the reference handed in by the provider. The VisitorRequest is not stored
                // here; only the base class receives it.
                this.owner = owner;
            }

            /// <inheritdoc/>
            protected override void Visit(TSqlNotLessThan node, TContext ctx) => this.owner.VisitNotLessThan(node,ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlNotLessThan node, TContext ctx) => this.owner.BeforeChildrenNotLessThan(node,ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlNotLessThan node, TContext ctx) => this.owner.AfterChildrenNotLessThan(node,ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlNotLessThan node, TContext ctx) => this.owner.EnterNodeNotLessThan (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlNotLessThan node, TContext ctx) => this.owner.ExitNodeNotLessThan(node, ctx);
        }

        #endregion

        #region Operator

        /// <summary>
        /// Handles nodes typed as TSqlOperator itself. Which delegate fires for a node is decided
        /// by how the base class dispatches, not by anything in this class, since the class only
        /// fixes the node type through its generic argument.
        /// </summary>
        private class OperatorDelegate : AstDelegate<TSqlOperator, TContext>
        {
            /// <summary>
            /// The provider whose Operator methods receive each hook call for this node type.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public OperatorDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Set after the base constructor, so no hook may rely on owner while base(request)
                // is still running.
                this.owner = owner;
            }

            /// <inheritdoc/>
            protected override void Visit(TSqlOperator node, TContext ctx) => this.owner.VisitOperator(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlOperator node, TContext ctx) => this.owner.BeforeChildrenOperator(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlOperator node, TContext ctx) => this.owner.AfterChildrenOperator(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlOperator node, TContext ctx) => this.owner.EnterNodeOperator (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlOperator node, TContext ctx) => this.owner.ExitNodeOperator(node, ctx);
        }

        #endregion

        #region __Scope___Operator


        /// <summary>
        /// Forwards hooks for TSqlScopeResolution nodes. Every hook returns void, so anything the
        /// provider produces for such a node must be written into ctx or onto the provider.
        /// </summary>
        private class ScopeResolutionDelegate : AstDelegate<TSqlScopeResolution, TContext>
        {
            /// <summary>
            /// Readonly reference to the provider that owns the ScopeResolution callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public ScopeResolutionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Accepted as given, so a null owner surfaces only when Visit or another hook is
                // first called.
                this.owner = owner;
            }

            /// <inheritdoc/>
            protected override void Visit(TSqlScopeResolution node, TContext ctx) => this.owner.VisitScopeResolution(node,ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlScopeResolution node, TContext ctx) => this.owner.BeforeChildrenScopeResolution(node,ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlScopeResolution node, TContext ctx) => this.owner.AfterChildrenScopeResolution(node,ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlScopeResolution node, TContext ctx) => this.owner.EnterNodeScopeResolution (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlScopeResolution node, TContext ctx) => this.owner.ExitNodeScopeResolution(node, ctx);
        }

        #endregion

        #region File_Filegroup_Option

        /// <summary>
        /// Routes TSqlFileFilegroupOption nodes to the provider's FileFilegroupOption methods, one
        /// forward per hook. The context argument is passed on untouched; if TContext is a value
        /// type, each call hands the provider a copy, so changes it makes to that copy are lost.
        /// </summary>
        private class FileFilegroupOptionDelegate : AstDelegate<TSqlFileFilegroupOption, TContext>
        {
            /// <summary>
            /// The same provider instance that created this delegate, held for the delegate's
            /// lifetime.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public FileFilegroupOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Completes construction after the base has consumed the VisitorRequest. A null
                // owner would only fail on the first hook call.
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlFileFilegroupOption node, TContext ctx) => this.owner.VisitFileFilegroupOption(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlFileFilegroupOption node, TContext ctx) => this.owner.BeforeChildrenFileFilegroupOption(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlFileFilegroupOption node, TContext ctx) => this.owner.AfterChildrenFileFilegroupOption(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlFileFilegroupOption node, TContext ctx) => this.owner.EnterNodeFileFilegroupOption (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlFileFilegroupOption node, TContext ctx) => this.owner.ExitNodeFileFilegroupOption(node, ctx);
        }

        #endregion

        #region File_Or_Filegroups

        /// <summary>
        /// Delegate for TSqlFileOrFilegroups nodes. Its five overrides differ from the neighbouring
        /// classes only in node type and in the provider method names they call.
        /// </summary>
        private class FileOrFilegroupsDelegate : AstDelegate<TSqlFileOrFilegroups, TContext>
        {
            /// <summary>
            /// Holds the provider that implements the FileOrFilegroups callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public FileOrFilegroupsDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // One assignment, no validation. The field is readonly, so this constructor is the
                // only place it can be set.
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlFileOrFilegroups node, TContext ctx) => this.owner.VisitFileOrFilegroups(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlFileOrFilegroups node, TContext ctx) => this.owner.BeforeChildrenFileOrFilegroups(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlFileOrFilegroups node, TContext ctx) => this.owner.AfterChildrenFileOrFilegroups(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlFileOrFilegroups node, TContext ctx) => this.owner.EnterNodeFileOrFilegroups (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlFileOrFilegroups node, TContext ctx) => this.owner.ExitNodeFileOrFilegroups(node, ctx);
        }

        #endregion

        #region File_Password_Restore_Option

        /// <summary>
        /// Forwards hooks for TSqlFilePasswordRestoreOption nodes. The node object itself reaches
        /// the provider unchanged, and nothing in this class reads or copies its contents.
        /// </summary>
        private class FilePasswordRestoreOptionDelegate : AstDelegate<TSqlFilePasswordRestoreOption, TContext>
        {
            /// <summary>
            /// Provider whose FilePasswordRestoreOption methods receive every forwarded call.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public FilePasswordRestoreOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Stores the caller-supplied provider. Construction succeeds even with a null
                // value, and the failure shows up at the first hook.
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlFilePasswordRestoreOption node, TContext ctx) => this.owner.VisitFilePasswordRestoreOption(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlFilePasswordRestoreOption node, TContext ctx) => this.owner.BeforeChildrenFilePasswordRestoreOption(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlFilePasswordRestoreOption node, TContext ctx) => this.owner.AfterChildrenFilePasswordRestoreOption(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlFilePasswordRestoreOption node, TContext ctx) => this.owner.EnterNodeFilePasswordRestoreOption (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlFilePasswordRestoreOption node, TContext ctx) => this.owner.ExitNodeFilePasswordRestoreOption(node, ctx);
        }

        #endregion

        #region Filestream_With_Option

        /// <summary>
        /// Binds TSqlFilestreamWithOption nodes to the provider's FilestreamWithOption callbacks.
        /// Adding another node type means copying this shape: a readonly owner field, a constructor
        /// passing the request to base, and five one-line forwards.
        /// </summary>
        private class FilestreamWithOptionDelegate : AstDelegate<TSqlFilestreamWithOption, TContext>
        {
            /// <summary>
            /// The single piece of state this delegate adds on top of AstDelegate.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public FilestreamWithOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Runs after base(request). The owner is unavailable to anything the base
                // constructor might call.
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlFilestreamWithOption node, TContext ctx) => this.owner.VisitFilestreamWithOption(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlFilestreamWithOption node, TContext ctx) => this.owner.BeforeChildrenFilestreamWithOption(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlFilestreamWithOption node, TContext ctx) => this.owner.AfterChildrenFilestreamWithOption(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlFilestreamWithOption node, TContext ctx) => this.owner.EnterNodeFilestreamWithOption (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlFilestreamWithOption node, TContext ctx) => this.owner.ExitNodeFilestreamWithOption(node, ctx);
        }

        #endregion

        #region From_Backup_Device

        /// <summary>
        /// Routes TSqlFromBackupDevice nodes to the provider. Each hook is a direct one-to-one
        /// call, with no filtering, no reordering and no extra work before or after.
        /// </summary>
        private class FromBackupDeviceDelegate : AstDelegate<TSqlFromBackupDevice, TContext>
        {
            /// <summary>
            /// The provider receiving the FromBackupDevice hook calls.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public FromBackupDeviceDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Captured for later forwards. Without this line every hook would dereference
                // null.
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlFromBackupDevice node, TContext ctx) => this.owner.VisitFromBackupDevice(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlFromBackupDevice node, TContext ctx) => this.owner.BeforeChildrenFromBackupDevice(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlFromBackupDevice node, TContext ctx) => this.owner.AfterChildrenFromBackupDevice(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlFromBackupDevice node, TContext ctx) => this.owner.EnterNodeFromBackupDevice (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlFromBackupDevice node, TContext ctx) => this.owner.ExitNodeFromBackupDevice(node, ctx);
        }

        #endregion

        #region Move_To

        /// <summary>
        /// Delegate for TSqlMoveTo nodes. Its generic argument ties it to that node type, so the
        /// provider's MoveTo methods receive a TSqlMoveTo rather than a base node type.
        /// </summary>
        private class MoveToDelegate : AstDelegate<TSqlMoveTo, TContext>
        {
            /// <summary>
            /// Readonly link to the provider implementing the MoveTo callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public MoveToDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Stores the provider. The request has already been handed to the base
                // constructor.
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlMoveTo node, TContext ctx) => this.owner.VisitMoveTo(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlMoveTo node, TContext ctx) => this.owner.BeforeChildrenMoveTo(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlMoveTo node, TContext ctx) => this.owner.AfterChildrenMoveTo(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlMoveTo node, TContext ctx) => this.owner.EnterNodeMoveTo (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlMoveTo node, TContext ctx) => this.owner.ExitNodeMoveTo(node, ctx);
        }

        #endregion

        #region Move_To_Sequence

        /// <summary>
        /// Forwards hooks for TSqlMoveToSequence nodes, a separate type from TSqlMoveTo with its
        /// own delegate and its own set of provider methods.
        /// </summary>
        private class MoveToSequenceDelegate : AstDelegate<TSqlMoveToSequence, TContext>
        {
            /// <summary>
            /// The provider on which the MoveToSequence methods are called.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public MoveToSequenceDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Assigned exactly once, and a null value is not rejected here.
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlMoveToSequence node, TContext ctx) => this.owner.VisitMoveToSequence(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlMoveToSequence node, TContext ctx) => this.owner.BeforeChildrenMoveToSequence(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlMoveToSequence node, TContext ctx) => this.owner.AfterChildrenMoveToSequence(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlMoveToSequence node, TContext ctx) => this.owner.EnterNodeMoveToSequence (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlMoveToSequence node, TContext ctx) => this.owner.ExitNodeMoveToSequence(node, ctx);
        }

        #endregion

        #region Point_In_Time_With_Option

        /// <summary>
        /// Routes TSqlPointInTimeWithOption nodes to the provider. The base class decides when each
        /// of the five hooks runs, and this class only decides where each call goes.
        /// </summary>
        private class PointInTimeWithOptionDelegate : AstDelegate<TSqlPointInTimeWithOption, TContext>
        {
            /// <summary>
            /// Provider holding the PointInTimeWithOption callbacks and any state they share with
            /// other node types.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public PointInTimeWithOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Set after base construction completes, so owner is null during base(request).
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlPointInTimeWithOption node, TContext ctx) => this.owner.VisitPointInTimeWithOption(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlPointInTimeWithOption node, TContext ctx) => this.owner.BeforeChildrenPointInTimeWithOption(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlPointInTimeWithOption node, TContext ctx) => this.owner.AfterChildrenPointInTimeWithOption(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlPointInTimeWithOption node, TContext ctx) => this.owner.EnterNodePointInTimeWithOption (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlPointInTimeWithOption node, TContext ctx) => this.owner.ExitNodePointInTimeWithOption(node, ctx);
        }

        #endregion

        #region Recovery_Option_Keyword

        /// <summary>
        /// Delegate for TSqlRecoveryOptionKeyword nodes. It follows the same one-to-one forwarding
        /// used throughout this class.
        /// </summary>
        private class RecoveryOptionKeywordDelegate : AstDelegate<TSqlRecoveryOptionKeyword, TContext>
        {
            /// <summary>
            /// The provider that receives RecoveryOptionKeyword calls.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public RecoveryOptionKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Keeps the owner for the delegate's lifetime. The readonly modifier prevents
                // reassignment after this point.
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlRecoveryOptionKeyword node, TContext ctx) => this.owner.VisitRecoveryOptionKeyword(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlRecoveryOptionKeyword node, TContext ctx) => this.owner.BeforeChildrenRecoveryOptionKeyword(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlRecoveryOptionKeyword node, TContext ctx) => this.owner.AfterChildrenRecoveryOptionKeyword(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlRecoveryOptionKeyword node, TContext ctx) => this.owner.EnterNodeRecoveryOptionKeyword (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlRecoveryOptionKeyword node, TContext ctx) => this.owner.ExitNodeRecoveryOptionKeyword(node, ctx);
        }

        #endregion

        #region Restore_Body

        /// <summary>
        /// Forwards the hooks of TSqlRestoreBody nodes. Every forward passes the same ctx instance
        /// it received, so context flows from the caller to the provider without alteration.
        /// </summary>
        private class RestoreBodyDelegate : AstDelegate<TSqlRestoreBody, TContext>
        {
            /// <summary>
            /// Readonly provider reference used by each RestoreBody forward.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public RestoreBodyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Stores the owner. A null here only fails when a hook is first invoked.
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlRestoreBody node, TContext ctx) => this.owner.VisitRestoreBody(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlRestoreBody node, TContext ctx) => this.owner.BeforeChildrenRestoreBody(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlRestoreBody node, TContext ctx) => this.owner.AfterChildrenRestoreBody(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlRestoreBody node, TContext ctx) => this.owner.EnterNodeRestoreBody (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlRestoreBody node, TContext ctx) => this.owner.ExitNodeRestoreBody(node, ctx);
        }

        #endregion

        #region Restore_Database_Base

        /// <summary>
        /// Binds TSqlRestoreDatabaseBase nodes to the provider's RestoreDatabaseBase methods. Calls
        /// are not redirected to the callbacks of any other node type.
        /// </summary>
        private class RestoreDatabaseBaseDelegate : AstDelegate<TSqlRestoreDatabaseBase, TContext>
        {
            /// <summary>
            /// Provider for the RestoreDatabaseBase callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public RestoreDatabaseBaseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Assigned after the base constructor has processed the VisitorRequest.
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlRestoreDatabaseBase node, TContext ctx) => this.owner.VisitRestoreDatabaseBase(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlRestoreDatabaseBase node, TContext ctx) => this.owner.BeforeChildrenRestoreDatabaseBase(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlRestoreDatabaseBase node, TContext ctx) => this.owner.AfterChildrenRestoreDatabaseBase(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlRestoreDatabaseBase node, TContext ctx) => this.owner.EnterNodeRestoreDatabaseBase (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlRestoreDatabaseBase node, TContext ctx) => this.owner.ExitNodeRestoreDatabaseBase(node, ctx);
        }

        #endregion

        #region Restore_Database_Pages

        /// <summary>
        /// Delegate for TSqlRestoreDatabasePages nodes, with its own RestoreDatabasePages methods
        /// on the provider, kept apart from RestoreDatabaseBase.
        /// </summary>
        private class RestoreDatabasePagesDelegate : AstDelegate<TSqlRestoreDatabasePages, TContext>
        {
            /// <summary>
            /// The provider receiving RestoreDatabasePages hook calls.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public RestoreDatabasePagesDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Captures the provider, with no check for null.
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlRestoreDatabasePages node, TContext ctx) => this.owner.VisitRestoreDatabasePages(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlRestoreDatabasePages node, TContext ctx) => this.owner.BeforeChildrenRestoreDatabasePages(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlRestoreDatabasePages node, TContext ctx) => this.owner.AfterChildrenRestoreDatabasePages(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlRestoreDatabasePages node, TContext ctx) => this.owner.EnterNodeRestoreDatabasePages (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlRestoreDatabasePages node, TContext ctx) => this.owner.ExitNodeRestoreDatabasePages(node, ctx);
        }

        #endregion

        #region Restore_Option

        /// <summary>
        /// Routes TSqlRestoreOption nodes. Several restore-option node types in this class each
        /// have their own delegate and their own provider methods.
        /// </summary>
        private class RestoreOptionDelegate : AstDelegate<TSqlRestoreOption, TContext>
        {
            /// <summary>
            /// Readonly reference to the provider implementing the RestoreOption callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public RestoreOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Single assignment. A new provider needs a new delegate.
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlRestoreOption node, TContext ctx) => this.owner.VisitRestoreOption(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlRestoreOption node, TContext ctx) => this.owner.BeforeChildrenRestoreOption(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlRestoreOption node, TContext ctx) => this.owner.AfterChildrenRestoreOption(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlRestoreOption node, TContext ctx) => this.owner.EnterNodeRestoreOption (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlRestoreOption node, TContext ctx) => this.owner.ExitNodeRestoreOption(node, ctx);
        }

        #endregion

        #region Restore_Option_Keyword

        /// <summary>
        /// Forwards hooks for TSqlRestoreOptionKeyword nodes to the matching RestoreOptionKeyword
        /// methods.
        /// </summary>
        private class RestoreOptionKeywordDelegate : AstDelegate<TSqlRestoreOptionKeyword, TContext>
        {
            /// <summary>
            /// Provider whose RestoreOptionKeyword methods are invoked.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public RestoreOptionKeywordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Stores the owner after base(request). Hooks cannot succeed until this line has
                // run.
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlRestoreOptionKeyword node, TContext ctx) => this.owner.VisitRestoreOptionKeyword(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlRestoreOptionKeyword node, TContext ctx) => this.owner.BeforeChildrenRestoreOptionKeyword(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlRestoreOptionKeyword node, TContext ctx) => this.owner.AfterChildrenRestoreOptionKeyword(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlRestoreOptionKeyword node, TContext ctx) => this.owner.EnterNodeRestoreOptionKeyword (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlRestoreOptionKeyword node, TContext ctx) => this.owner.ExitNodeRestoreOptionKeyword(node, ctx);
        }

        #endregion
        #region Restore_Option_Keyword_Equals

        /// <summary>
        /// Delegate for TSqlRestoreOptionKeywordEquals nodes, separate from
        /// RestoreOptionKeywordDelegate even though the names overlap. Each forwards only to
        /// methods ending in its own node name.
        /// </summary>
        private class RestoreOptionKeywordEqualsDelegate : AstDelegate<TSqlRestoreOptionKeywordEquals, TContext>
        {
            /// <summary>
            /// Provider receiving the RestoreOptionKeywordEquals calls.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public RestoreOptionKeywordEqualsDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Keeps the provider reference, and null is accepted without complaint.
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlRestoreOptionKeywordEquals node, TContext ctx) => this.owner.VisitRestoreOptionKeywordEquals(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlRestoreOptionKeywordEquals node, TContext ctx) => this.owner.BeforeChildrenRestoreOptionKeywordEquals(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlRestoreOptionKeywordEquals node, TContext ctx) => this.owner.AfterChildrenRestoreOptionKeywordEquals(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlRestoreOptionKeywordEquals node, TContext ctx) => this.owner.EnterNodeRestoreOptionKeywordEquals (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlRestoreOptionKeywordEquals node, TContext ctx) => this.owner.ExitNodeRestoreOptionKeywordEquals(node, ctx);
        }

        #endregion

        #region Restore_Option_Stats

        /// <summary>
        /// Routes TSqlRestoreOptionStats nodes to the provider. An exception from any
        /// RestoreOptionStats method propagates straight out of the hook.
        /// </summary>
        private class RestoreOptionStatsDelegate : AstDelegate<TSqlRestoreOptionStats, TContext>
        {
            /// <summary>
            /// The provider implementing the RestoreOptionStats callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public RestoreOptionStatsDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Assigned once, after the base constructor.
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlRestoreOptionStats node, TContext ctx) => this.owner.VisitRestoreOptionStats(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlRestoreOptionStats node, TContext ctx) => this.owner.BeforeChildrenRestoreOptionStats(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlRestoreOptionStats node, TContext ctx) => this.owner.AfterChildrenRestoreOptionStats(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlRestoreOptionStats node, TContext ctx) => this.owner.EnterNodeRestoreOptionStats (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlRestoreOptionStats node, TContext ctx) => this.owner.ExitNodeRestoreOptionStats(node, ctx);
        }

        #endregion

        #region Restore_Verify_Only

        /// <summary>
        /// Forwards hooks for TSqlRestoreVerifyOnly nodes to the provider's RestoreVerifyOnly
        /// methods, one call per hook.
        /// </summary>
        private class RestoreVerifyOnlyDelegate : AstDelegate<TSqlRestoreVerifyOnly, TContext>
        {
            /// <summary>
            /// Readonly link to the provider handling RestoreVerifyOnly nodes.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public RestoreVerifyOnlyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Stores the owner. The delegate itself keeps no other per-instance data.
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlRestoreVerifyOnly node, TContext ctx) => this.owner.VisitRestoreVerifyOnly(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlRestoreVerifyOnly node, TContext ctx) => this.owner.BeforeChildrenRestoreVerifyOnly(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlRestoreVerifyOnly node, TContext ctx) => this.owner.AfterChildrenRestoreVerifyOnly(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlRestoreVerifyOnly node, TContext ctx) => this.owner.EnterNodeRestoreVerifyOnly (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlRestoreVerifyOnly node, TContext ctx) => this.owner.ExitNodeRestoreVerifyOnly(node, ctx);
        }

        #endregion

        #region Service_Broker_With_Option

        /// <summary>
        /// Delegate for TSqlServiceBrokerWithOption nodes. It uses the same forwarding shape as the
        /// restore-related delegates around it.
        /// </summary>
        private class ServiceBrokerWithOptionDelegate : AstDelegate<TSqlServiceBrokerWithOption, TContext>
        {
            /// <summary>
            /// Provider that receives the ServiceBrokerWithOption hook calls.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public ServiceBrokerWithOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Captured for the lifetime of the delegate, with no null validation.
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlServiceBrokerWithOption node, TContext ctx) => this.owner.VisitServiceBrokerWithOption(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlServiceBrokerWithOption node, TContext ctx) => this.owner.BeforeChildrenServiceBrokerWithOption(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlServiceBrokerWithOption node, TContext ctx) => this.owner.AfterChildrenServiceBrokerWithOption(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlServiceBrokerWithOption node, TContext ctx) => this.owner.EnterNodeServiceBrokerWithOption (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlServiceBrokerWithOption node, TContext ctx) => this.owner.ExitNodeServiceBrokerWithOption(node, ctx);
        }

        #endregion

        #region Stand_By_Clause

        /// <summary>
        /// Routes TSqlStandByClause nodes to the provider's StandByClause methods.
        /// </summary>
        private class StandByClauseDelegate : AstDelegate<TSqlStandByClause, TContext>
        {
            /// <summary>
            /// Readonly reference to the provider handling StandByClause nodes.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public StandByClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Set after base(request). A null value fails at the first forward.
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlStandByClause node, TContext ctx) => this.owner.VisitStandByClause(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlStandByClause node, TContext ctx) => this.owner.BeforeChildrenStandByClause(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlStandByClause node, TContext ctx) => this.owner.AfterChildrenStandByClause(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlStandByClause node, TContext ctx) => this.owner.EnterNodeStandByClause (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlStandByClause node, TContext ctx) => this.owner.ExitNodeStandByClause(node, ctx);
        }

        #endregion

        #region With_Restore_Option

        /// <summary>
        /// Forwards hooks for TSqlWithRestoreOption nodes. The node reference reaches the provider
        /// as-is, in every one of the five hooks.
        /// </summary>
        private class WithRestoreOptionDelegate : AstDelegate<TSqlWithRestoreOption, TContext>
        {
            /// <summary>
            /// The provider whose WithRestoreOption methods are called.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public WithRestoreOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) 
                : base(request)
            {
                // Stores the owner, which cannot change afterwards because of readonly.
                this.owner = owner;
            }            

            /// <inheritdoc/>
            protected override void Visit(TSqlWithRestoreOption node, TContext ctx) => this.owner.VisitWithRestoreOption(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlWithRestoreOption node, TContext ctx) => this.owner.BeforeChildrenWithRestoreOption(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlWithRestoreOption node, TContext ctx) => this.owner.AfterChildrenWithRestoreOption(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode (TSqlWithRestoreOption node, TContext ctx) => this.owner.EnterNodeWithRestoreOption (node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlWithRestoreOption node, TContext ctx) => this.owner.ExitNodeWithRestoreOption(node, ctx);
        }

        #endregion

        #region default cache

        /// <summary>
        /// Delegate for TSqlDefaultCache nodes, forwarding all five hooks to the provider's
        /// DefaultCache methods.
        /// </summary>
        private class DefaultCacheDelegate : AstDelegate<TSqlDefaultCache, TContext>
        {
            /// <summary>
            /// Provider receiving the DefaultCache calls.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <inheritdoc/>
            public DefaultCacheDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                // Single assignment after the base constructor, with no null check.
                this.owner = owner;
            }

            /// <inheritdoc/>
            protected override void Visit(TSqlDefaultCache node, TContext ctx) => this.owner.VisitDefaultCache(node, ctx);

            /// <inheritdoc/>
            protected override void BeforeChildren(TSqlDefaultCache node, TContext ctx) => this.owner.BeforeChildrenDefaultCache(node, ctx);

            /// <inheritdoc/>
            protected override void AfterChildren(TSqlDefaultCache node, TContext ctx) => this.owner.AfterChildrenDefaultCache(node, ctx);

            /// <inheritdoc/>
            protected override void EnterNode(TSqlDefaultCache node, TContext ctx) => this.owner.EnterNodeDefaultCache(node, ctx);

            /// <inheritdoc/>
            protected override void ExitNode(TSqlDefaultCache node, TContext ctx) => this.owner.ExitNodeDefaultCache(node, ctx);
        }
        #endregion

        #region Else If Start Definition

        private partial class ElseIfStartDefinitionDelegate : AstDelegate<TSqlElseIfStartDefinition, TContext>
        {
            /// <summary>
            /// Provider that receives the ElseIfStartDefinition callbacks. Like the others, it is
            /// set only by the constructor.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Creates a new instance
            /// </summary>
            /// <param name="owner">Reference to the current delegate provider.</param>
            /// <param name="request">The actual request.</param>
            public ElseIfStartDefinitionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                // Stored after base(request) has run, so the owner is still null during the base
                // constructor.
                this.owner = owner;
            }

            /// <summary>
            /// Only Visit, BeforeChildren and AfterChildren are forwarded in this class body.
            /// EnterNode and ExitNode for this node type are not routed to the provider by these
            /// lines.
            /// </summary>
            protected override void Visit(TSqlElseIfStartDefinition node, TContext ctx) => this.owner.VisitElseIfStartDefinition(node, ctx);

            /// <summary>
            /// Forwards BeforeChildren with the node and context unchanged. The base class decides
            /// when it runs relative to the node's children.
            /// </summary>
            protected override void BeforeChildren(TSqlElseIfStartDefinition node, TContext ctx) => this.owner.BeforeChildrenElseIfStartDefinition(node, ctx);

            /// <summary>
            /// Counterpart to BeforeChildren, forwarded the same way to the provider's
            /// AfterChildrenElseIfStartDefinition method.
            /// </summary>
            protected override void AfterChildren(TSqlElseIfStartDefinition node, TContext ctx) => this.owner.AfterChildrenElseIfStartDefinition(node, ctx);
        }

        #endregion
    }
}
