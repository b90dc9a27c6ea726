/*
 * Adapts nodes of a SQL syntax tree (drop statements, transaction isolation and access modes,
 * session settings and MERGE clauses) to hook methods on SqlDelegateProvider<TContext>. Each
 * nested class derives from AstDelegate for exactly one node type. Its overrides take the typed
 * node and the caller's context and hand both, unchanged, to the provider method whose name joins
 * the hook name and the node type: Visit on a SqlDropTableStatement goes to
 * VisitDropTableStatement. Where a delegate declares a constructor, it stores the provider in a
 * readonly owner field and passes the VisitorRequest to the base class. The context is never
 * stored; it travels through each call. When each hook fires is decided by AstDelegate, so what
 * happens per node lives entirely in the provider's methods.
 */
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    ///<summary>
    /// SqlDelegateProvider Class
    ///</summary>
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {

        private partial class DropSequenceStatementDelegate : AstDelegate<SqlDropSequenceStatement, TContext>
        {
            /// <summary>
            /// Visit hook for DROP SEQUENCE nodes. The node arrives already typed as
            /// SqlDropSequenceStatement because AstDelegate is closed over that type, so no cast or
            /// type test is needed before forwarding to the provider.
            /// </summary>
            protected override void Visit(SqlDropSequenceStatement node, TContext ctx)
            {
                // Node and context go through as received. If TContext is a value type, the
                // provider works on a copy, and changes it makes to ctx are not seen by the
                // caller.
                owner.VisitDropSequenceStatement(node, ctx);
            }

            /// <summary>
            /// Forwards to BeforeChildrenDropSequenceStatement. When this runs relative to the
            /// child nodes is set by AstDelegate, not here.
            /// </summary>
            protected override void BeforeChildren(SqlDropSequenceStatement node, TContext ctx)
            {
                owner.BeforeChildrenDropSequenceStatement(node, ctx);
            }

            /// <summary>
            /// Counterpart of BeforeChildren. It forwards to the provider's AfterChildren method
            /// for the same node type, so a provider that opens something per node in
            /// BeforeChildren can close it here.
            /// </summary>
            protected override void AfterChildren(SqlDropSequenceStatement node, TContext ctx)
            {
                owner.AfterChildrenDropSequenceStatement(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode are forwarded separately from BeforeChildren and
            /// AfterChildren, so a provider can react at each of these points independently for a
            /// DROP SEQUENCE node.
            /// </summary>
            protected override void EnterNode(SqlDropSequenceStatement node, TContext ctx)
            {
                owner.EnterNodeDropSequenceStatement(node, ctx);
            }

            protected override void ExitNode(SqlDropSequenceStatement node, TContext ctx)
            {
                owner.ExitNodeDropSequenceStatement(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlDropTableStatement nodes. It has no logic of its own: it is a fixed
        /// mapping from the five AstDelegate hooks to the five DropTableStatement methods on its
        /// provider. It keeps no per-node state, so one instance can serve any number of nodes.
        /// </summary>
        private class DropTableStatementDelegate : AstDelegate<SqlDropTableStatement, TContext>
        {
            /// <summary>
            /// The provider this delegate forwards to. It is readonly and set only in the
            /// constructor, so a delegate stays bound to one provider for its whole life. Its type
            /// uses the same TContext as the enclosing class, so the delegate cannot be paired with
            /// a provider of a different context type.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The base constructor runs with the request before the body assigns owner. If
            /// AstDelegate's constructor ever invoked one of these overrides, owner would still be
            /// null at that moment.
            /// </summary>
            public DropTableStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                // The constructor does not check for null. A null owner is accepted here and only
                // fails, with a NullReferenceException, when the first hook is called.
                this.owner = owner;
            }

            protected override void Visit(SqlDropTableStatement node, TContext ctx)
            {
                // Because this class is nested inside SqlDelegateProvider<TContext>, it can call
                // the provider's private and protected members. The hook methods therefore need
                // not be public.
                owner.VisitDropTableStatement(node, ctx);
            }

            protected override void BeforeChildren(SqlDropTableStatement node, TContext ctx)
            {
                owner.BeforeChildrenDropTableStatement(node, ctx);
            }

            protected override void AfterChildren(SqlDropTableStatement node, TContext ctx)
            {
                owner.AfterChildrenDropTableStatement(node, ctx);
            }

            protected override void EnterNode(SqlDropTableStatement node, TContext ctx)
            {
                owner.EnterNodeDropTableStatement(node, ctx);
            }

            protected override void ExitNode(SqlDropTableStatement node, TContext ctx)
            {
                owner.ExitNodeDropTableStatement(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlDropTrigger nodes. It follows the same owner-plus-five-forwards pattern
        /// as the table delegate above. If a hook is added to AstDelegate, a matching DropTrigger
        /// method has to exist on the provider before this compiles.
        /// </summary>
        private class DropTriggerDelegate : AstDelegate<SqlDropTrigger, TContext>
        {
            /// <summary>
            /// The provider that receives every DropTrigger hook. It is assigned once in the
            /// constructor and never replaced.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public DropTriggerDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the trigger node to VisitDropTrigger. Any work for a DROP TRIGGER node is
            /// done by the provider, not by this delegate.
            /// </summary>
            protected override void Visit(SqlDropTrigger node, TContext ctx)
            {
                owner.VisitDropTrigger(node, ctx);
            }

            protected override void BeforeChildren(SqlDropTrigger node, TContext ctx)
            {
                owner.BeforeChildrenDropTrigger(node, ctx);
            }

            protected override void AfterChildren(SqlDropTrigger node, TContext ctx)
            {
                owner.AfterChildrenDropTrigger(node, ctx);
            }

            protected override void EnterNode(SqlDropTrigger node, TContext ctx)
            {
                owner.EnterNodeDropTrigger(node, ctx);
            }

            protected override void ExitNode(SqlDropTrigger node, TContext ctx)
            {
                owner.ExitNodeDropTrigger(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlDropViewStatement nodes. Each override calls exactly one provider method
        /// and returns, so the order and the number of provider calls for a view node are the same
        /// as the order and number of hook calls that AstDelegate makes.
        /// </summary>
        private class DropViewStatementDelegate : AstDelegate<SqlDropViewStatement, TContext>
        {
            /// <summary>
            /// The provider that receives every DropViewStatement hook. It is read-only after
            /// construction.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public DropViewStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlDropViewStatement node, TContext ctx)
            {
                owner.VisitDropViewStatement(node, ctx);
            }

            protected override void BeforeChildren(SqlDropViewStatement node, TContext ctx)
            {
                owner.BeforeChildrenDropViewStatement(node, ctx);
            }

            protected override void AfterChildren(SqlDropViewStatement node, TContext ctx)
            {
                owner.AfterChildrenDropViewStatement(node, ctx);
            }

            protected override void EnterNode(SqlDropViewStatement node, TContext ctx)
            {
                owner.EnterNodeDropViewStatement(node, ctx);
            }

            protected override void ExitNode(SqlDropViewStatement node, TContext ctx)
            {
                owner.ExitNodeDropViewStatement(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlIndexOnObject nodes. It sits beside the drop-statement delegates, but it
        /// dispatches only on its own node type, so index-on-object nodes reach the IndexOnObject
        /// family of provider methods and no others.
        /// </summary>
        private class IndexOnObjectDelegate : AstDelegate<SqlIndexOnObject, TContext>
        {
            /// <summary>
            /// The provider that receives the IndexOnObject hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public IndexOnObjectDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlIndexOnObject node, TContext ctx)
            {
                owner.VisitIndexOnObject(node, ctx);
            }

            protected override void BeforeChildren(SqlIndexOnObject node, TContext ctx)
            {
                owner.BeforeChildrenIndexOnObject(node, ctx);
            }

            protected override void AfterChildren(SqlIndexOnObject node, TContext ctx)
            {
                owner.AfterChildrenIndexOnObject(node, ctx);
            }

            protected override void EnterNode(SqlIndexOnObject node, TContext ctx)
            {
                owner.EnterNodeIndexOnObject(node, ctx);
            }

            protected override void ExitNode(SqlIndexOnObject node, TContext ctx)
            {
                owner.ExitNodeIndexOnObject(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlRestrictDropBehavior nodes. The drop behaviour is carried by the node
        /// type itself, so the provider tells it apart by which method is called, not by inspecting
        /// a field.
        /// </summary>
        private class RestrictDropBehaviorDelegate : AstDelegate<SqlRestrictDropBehavior, TContext>
        {
            /// <summary>
            /// The provider that receives the RestrictDropBehavior hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public RestrictDropBehaviorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlRestrictDropBehavior node, TContext ctx)
            {
                // A restrict-behaviour node reaches the provider only through these
                // RestrictDropBehavior methods. Code that handles drop behaviour must therefore
                // implement this family.
                owner.VisitRestrictDropBehavior(node, ctx);
            }

            protected override void BeforeChildren(SqlRestrictDropBehavior node, TContext ctx)
            {
                owner.BeforeChildrenRestrictDropBehavior(node, ctx);
            }

            protected override void AfterChildren(SqlRestrictDropBehavior node, TContext ctx)
            {
                owner.AfterChildrenRestrictDropBehavior(node, ctx);
            }

            protected override void EnterNode(SqlRestrictDropBehavior node, TContext ctx)
            {
                owner.EnterNodeRestrictDropBehavior(node, ctx);
            }

            protected override void ExitNode(SqlRestrictDropBehavior node, TContext ctx)
            {
                owner.ExitNodeRestrictDropBehavior(node, ctx);
            }
        }

        /// <summary>
        /// First of four isolation-level adapters, here for read committed. Each level is its own
        /// node type with its own delegate, so choosing the level is done by type dispatch: a
        /// read-committed node calls only the IsolationLevelReadCommitted methods.
        /// </summary>
        private class IsolationLevelReadCommittedDelegate : AstDelegate<SqlIsolationLevelReadCommitted, TContext>
        {
            /// <summary>
            /// The provider that receives the read-committed hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public IsolationLevelReadCommittedDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlIsolationLevelReadCommitted node, TContext ctx)
            {
                // Visit for a read-committed node forwards to VisitIsolationLevelReadCommitted and
                // to no other isolation-level method.
                owner.VisitIsolationLevelReadCommitted(node, ctx);
            }

            protected override void BeforeChildren(SqlIsolationLevelReadCommitted node, TContext ctx)
            {
                owner.BeforeChildrenIsolationLevelReadCommitted(node, ctx);
            }

            protected override void AfterChildren(SqlIsolationLevelReadCommitted node, TContext ctx)
            {
                owner.AfterChildrenIsolationLevelReadCommitted(node, ctx);
            }

            protected override void EnterNode(SqlIsolationLevelReadCommitted node, TContext ctx)
            {
                owner.EnterNodeIsolationLevelReadCommitted(node, ctx);
            }

            protected override void ExitNode(SqlIsolationLevelReadCommitted node, TContext ctx)
            {
                owner.ExitNodeIsolationLevelReadCommitted(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for read-uncommitted isolation nodes. It mirrors the read-committed delegate,
        /// but it routes to the IsolationLevelReadUncommitted provider methods.
        /// </summary>
        private class IsolationLevelReadUncommittedDelegate : AstDelegate<SqlIsolationLevelReadUncommitted, TContext>
        {
            /// <summary>
            /// The provider that receives the read-uncommitted hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public IsolationLevelReadUncommittedDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlIsolationLevelReadUncommitted node, TContext ctx)
            {
                owner.VisitIsolationLevelReadUncommitted(node, ctx);
            }

            protected override void BeforeChildren(SqlIsolationLevelReadUncommitted node, TContext ctx)
            {
                owner.BeforeChildrenIsolationLevelReadUncommitted(node, ctx);
            }

            protected override void AfterChildren(SqlIsolationLevelReadUncommitted node, TContext ctx)
            {
                owner.AfterChildrenIsolationLevelReadUncommitted(node, ctx);
            }

            protected override void EnterNode(SqlIsolationLevelReadUncommitted node, TContext ctx)
            {
                owner.EnterNodeIsolationLevelReadUncommitted(node, ctx);
            }

            protected override void ExitNode(SqlIsolationLevelReadUncommitted node, TContext ctx)
            {
                owner.ExitNodeIsolationLevelReadUncommitted(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for repeatable-read isolation nodes. It routes all five hooks to the
        /// IsolationLevelRepeatableRead provider methods.
        /// </summary>
        private class IsolationLevelRepeatableReadDelegate : AstDelegate<SqlIsolationLevelRepeatableRead, TContext>
        {
            /// <summary>
            /// The provider that receives the repeatable-read hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public IsolationLevelRepeatableReadDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlIsolationLevelRepeatableRead node, TContext ctx)
            {
                owner.VisitIsolationLevelRepeatableRead(node, ctx);
            }

            protected override void BeforeChildren(SqlIsolationLevelRepeatableRead node, TContext ctx)
            {
                owner.BeforeChildrenIsolationLevelRepeatableRead(node, ctx);
            }

            protected override void AfterChildren(SqlIsolationLevelRepeatableRead node, TContext ctx)
            {
                owner.AfterChildrenIsolationLevelRepeatableRead(node, ctx);
            }

            protected override void EnterNode(SqlIsolationLevelRepeatableRead node, TContext ctx)
            {
                owner.EnterNodeIsolationLevelRepeatableRead(node, ctx);
            }

            protected override void ExitNode(SqlIsolationLevelRepeatableRead node, TContext ctx)
            {
                owner.ExitNodeIsolationLevelRepeatableRead(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for serializable isolation nodes. It is the last of the four level-specific
        /// delegates; a provider that handles isolation levels needs all four method families, one
        /// per node type.
        /// </summary>
        private class IsolationLevelSerializableDelegate : AstDelegate<SqlIsolationLevelSerializable, TContext>
        {
            /// <summary>
            /// The provider that receives the serializable hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public IsolationLevelSerializableDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlIsolationLevelSerializable node, TContext ctx)
            {
                owner.VisitIsolationLevelSerializable(node, ctx);
            }

            protected override void BeforeChildren(SqlIsolationLevelSerializable node, TContext ctx)
            {
                owner.BeforeChildrenIsolationLevelSerializable(node, ctx);
            }

            protected override void AfterChildren(SqlIsolationLevelSerializable node, TContext ctx)
            {
                owner.AfterChildrenIsolationLevelSerializable(node, ctx);
            }

            protected override void EnterNode(SqlIsolationLevelSerializable node, TContext ctx)
            {
                owner.EnterNodeIsolationLevelSerializable(node, ctx);
            }

            protected override void ExitNode(SqlIsolationLevelSerializable node, TContext ctx)
            {
                owner.ExitNodeIsolationLevelSerializable(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlSessionTransactionCharacteristics nodes. It forwards each hook to the
        /// SessionTransactionCharacteristics family on the provider.
        /// </summary>
        private class SessionTransactionCharacteristicsDelegate : AstDelegate<SqlSessionTransactionCharacteristics, TContext>
        {
            /// <summary>
            /// The provider that receives the session transaction characteristics hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public SessionTransactionCharacteristicsDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlSessionTransactionCharacteristics node, TContext ctx)
            {
                owner.VisitSessionTransactionCharacteristics(node, ctx);
            }

            protected override void BeforeChildren(SqlSessionTransactionCharacteristics node, TContext ctx)
            {
                owner.BeforeChildrenSessionTransactionCharacteristics(node, ctx);
            }

            protected override void AfterChildren(SqlSessionTransactionCharacteristics node, TContext ctx)
            {
                owner.AfterChildrenSessionTransactionCharacteristics(node, ctx);
            }

            protected override void EnterNode(SqlSessionTransactionCharacteristics node, TContext ctx)
            {
                owner.EnterNodeSessionTransactionCharacteristics(node, ctx);
            }

            protected override void ExitNode(SqlSessionTransactionCharacteristics node, TContext ctx)
            {
                owner.ExitNodeSessionTransactionCharacteristics(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlSetSession nodes. It is distinct from SetSessionCharacteristicsDelegate
        /// below: the two node types are dispatched to separate provider methods.
        /// </summary>
        private class SetSessionDelegate : AstDelegate<SqlSetSession, TContext>
        {
            /// <summary>
            /// The provider that receives the SetSession hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public SetSessionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlSetSession node, TContext ctx)
            {
                owner.VisitSetSession(node, ctx);
            }

            protected override void BeforeChildren(SqlSetSession node, TContext ctx)
            {
                owner.BeforeChildrenSetSession(node, ctx);
            }

            protected override void AfterChildren(SqlSetSession node, TContext ctx)
            {
                owner.AfterChildrenSetSession(node, ctx);
            }

            protected override void EnterNode(SqlSetSession node, TContext ctx)
            {
                owner.EnterNodeSetSession(node, ctx);
            }

            protected override void ExitNode(SqlSetSession node, TContext ctx)
            {
                owner.ExitNodeSetSession(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlSetSessionCharacteristics nodes. It routes them to the
        /// SetSessionCharacteristics provider methods.
        /// </summary>
        private class SetSessionCharacteristicsDelegate : AstDelegate<SqlSetSessionCharacteristics, TContext>
        {
            /// <summary>
            /// The provider that receives the SetSessionCharacteristics hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public SetSessionCharacteristicsDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlSetSessionCharacteristics node, TContext ctx)
            {
                owner.VisitSetSessionCharacteristics(node, ctx);
            }

            protected override void BeforeChildren(SqlSetSessionCharacteristics node, TContext ctx)
            {
                owner.BeforeChildrenSetSessionCharacteristics(node, ctx);
            }

            protected override void AfterChildren(SqlSetSessionCharacteristics node, TContext ctx)
            {
                owner.AfterChildrenSetSessionCharacteristics(node, ctx);
            }

            protected override void EnterNode(SqlSetSessionCharacteristics node, TContext ctx)
            {
                owner.EnterNodeSetSessionCharacteristics(node, ctx);
            }

            protected override void ExitNode(SqlSetSessionCharacteristics node, TContext ctx)
            {
                owner.ExitNodeSetSessionCharacteristics(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for read-only transaction access mode nodes. Read-only and read-write access are
        /// separate node types, so the access mode is told apart by which provider method family is
        /// called.
        /// </summary>
        private class TransactionModeAccessReadOnlyDelegate : AstDelegate<SqlTransactionModeAccessReadOnly, TContext>
        {
            /// <summary>
            /// The provider that receives the read-only access hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public TransactionModeAccessReadOnlyDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlTransactionModeAccessReadOnly node, TContext ctx)
            {
                owner.VisitTransactionModeAccessReadOnly(node, ctx);
            }

            protected override void BeforeChildren(SqlTransactionModeAccessReadOnly node, TContext ctx)
            {
                owner.BeforeChildrenTransactionModeAccessReadOnly(node, ctx);
            }

            protected override void AfterChildren(SqlTransactionModeAccessReadOnly node, TContext ctx)
            {
                owner.AfterChildrenTransactionModeAccessReadOnly(node, ctx);
            }

            protected override void EnterNode(SqlTransactionModeAccessReadOnly node, TContext ctx)
            {
                owner.EnterNodeTransactionModeAccessReadOnly(node, ctx);
            }

            protected override void ExitNode(SqlTransactionModeAccessReadOnly node, TContext ctx)
            {
                owner.ExitNodeTransactionModeAccessReadOnly(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for read-write transaction access mode nodes. It pairs with the read-only
        /// delegate above.
        /// </summary>
        private class TransactionModeAccessReadWriteDelegate : AstDelegate<SqlTransactionModeAccessReadWrite, TContext>
        {
            /// <summary>
            /// The provider that receives the read-write access hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public TransactionModeAccessReadWriteDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlTransactionModeAccessReadWrite node, TContext ctx)
            {
                owner.VisitTransactionModeAccessReadWrite(node, ctx);
            }

            protected override void BeforeChildren(SqlTransactionModeAccessReadWrite node, TContext ctx)
            {
                owner.BeforeChildrenTransactionModeAccessReadWrite(node, ctx);
            }

            protected override void AfterChildren(SqlTransactionModeAccessReadWrite node, TContext ctx)
            {
                owner.AfterChildrenTransactionModeAccessReadWrite(node, ctx);
            }

            protected override void EnterNode(SqlTransactionModeAccessReadWrite node, TContext ctx)
            {
                owner.EnterNodeTransactionModeAccessReadWrite(node, ctx);
            }

            protected override void ExitNode(SqlTransactionModeAccessReadWrite node, TContext ctx)
            {
                owner.ExitNodeTransactionModeAccessReadWrite(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlTransactionModeDiagnosticsSize nodes. The delegate reads nothing from the
        /// node; any size value it carries is read by the provider's methods.
        /// </summary>
        private class TransactionModeDiagnosticsSizeDelegate : AstDelegate<SqlTransactionModeDiagnosticsSize, TContext>
        {
            /// <summary>
            /// The provider that receives the diagnostics-size hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public TransactionModeDiagnosticsSizeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlTransactionModeDiagnosticsSize node, TContext ctx)
            {
                owner.VisitTransactionModeDiagnosticsSize(node, ctx);
            }

            protected override void BeforeChildren(SqlTransactionModeDiagnosticsSize node, TContext ctx)
            {
                owner.BeforeChildrenTransactionModeDiagnosticsSize(node, ctx);
            }

            protected override void AfterChildren(SqlTransactionModeDiagnosticsSize node, TContext ctx)
            {
                owner.AfterChildrenTransactionModeDiagnosticsSize(node, ctx);
            }

            protected override void EnterNode(SqlTransactionModeDiagnosticsSize node, TContext ctx)
            {
                owner.EnterNodeTransactionModeDiagnosticsSize(node, ctx);
            }

            protected override void ExitNode(SqlTransactionModeDiagnosticsSize node, TContext ctx)
            {
                owner.ExitNodeTransactionModeDiagnosticsSize(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlTransactionModeIsolationLevel nodes. It is a separate type from the four
        /// SqlIsolationLevel* nodes above, so it has its own provider method family.
        /// </summary>
        private class TransactionModeIsolationLevelDelegate : AstDelegate<SqlTransactionModeIsolationLevel, TContext>
        {
            /// <summary>
            /// The provider that receives the TransactionModeIsolationLevel hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public TransactionModeIsolationLevelDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlTransactionModeIsolationLevel node, TContext ctx)
            {
                owner.VisitTransactionModeIsolationLevel(node, ctx);
            }

            protected override void BeforeChildren(SqlTransactionModeIsolationLevel node, TContext ctx)
            {
                owner.BeforeChildrenTransactionModeIsolationLevel(node, ctx);
            }

            protected override void AfterChildren(SqlTransactionModeIsolationLevel node, TContext ctx)
            {
                owner.AfterChildrenTransactionModeIsolationLevel(node, ctx);
            }

            protected override void EnterNode(SqlTransactionModeIsolationLevel node, TContext ctx)
            {
                owner.EnterNodeTransactionModeIsolationLevel(node, ctx);
            }

            protected override void ExitNode(SqlTransactionModeIsolationLevel node, TContext ctx)
            {
                owner.ExitNodeTransactionModeIsolationLevel(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for SqlByTargetSource nodes, the first of the MERGE-related delegates. It
        /// forwards to the ByTargetSource provider methods.
        /// </summary>
        private class ByTargetSourceDelegate : AstDelegate<SqlByTargetSource, TContext>
        {
            /// <summary>
            /// The provider that receives the ByTargetSource hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public ByTargetSourceDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlByTargetSource node, TContext ctx)
            {
                owner.VisitByTargetSource(node, ctx);
            }

            protected override void BeforeChildren(SqlByTargetSource node, TContext ctx)
            {
                owner.BeforeChildrenByTargetSource(node, ctx);
            }

            protected override void AfterChildren(SqlByTargetSource node, TContext ctx)
            {
                owner.AfterChildrenByTargetSource(node, ctx);
            }

            protected override void EnterNode(SqlByTargetSource node, TContext ctx)
            {
                owner.EnterNodeByTargetSource(node, ctx);
            }

            protected override void ExitNode(SqlByTargetSource node, TContext ctx)
            {
                owner.ExitNodeByTargetSource(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for the delete specification inside a MERGE. It routes to the
        /// MergeDeleteSpecification provider methods.
        /// </summary>
        private class MergeDeleteSpecificationDelegate : AstDelegate<SqlMergeDeleteSpecification, TContext>
        {
            /// <summary>
            /// The provider that receives the MergeDeleteSpecification hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public MergeDeleteSpecificationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlMergeDeleteSpecification node, TContext ctx)
            {
                owner.VisitMergeDeleteSpecification(node, ctx);
            }

            protected override void BeforeChildren(SqlMergeDeleteSpecification node, TContext ctx)
            {
                owner.BeforeChildrenMergeDeleteSpecification(node, ctx);
            }

            protected override void AfterChildren(SqlMergeDeleteSpecification node, TContext ctx)
            {
                owner.AfterChildrenMergeDeleteSpecification(node, ctx);
            }

            protected override void EnterNode(SqlMergeDeleteSpecification node, TContext ctx)
            {
                owner.EnterNodeMergeDeleteSpecification(node, ctx);
            }

            protected override void ExitNode(SqlMergeDeleteSpecification node, TContext ctx)
            {
                owner.ExitNodeMergeDeleteSpecification(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for a MERGE insert body given as default values. It is a different node type
        /// from MergeInsertValuesBody, so the two insert bodies reach different provider methods.
        /// </summary>
        private class MergeInsertDefaultValuesBodyDelegate : AstDelegate<SqlMergeInsertDefaultValuesBody, TContext>
        {
            /// <summary>
            /// The provider that receives the MergeInsertDefaultValuesBody hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public MergeInsertDefaultValuesBodyDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlMergeInsertDefaultValuesBody node, TContext ctx)
            {
                owner.VisitMergeInsertDefaultValuesBody(node, ctx);
            }

            protected override void BeforeChildren(SqlMergeInsertDefaultValuesBody node, TContext ctx)
            {
                owner.BeforeChildrenMergeInsertDefaultValuesBody(node, ctx);
            }

            protected override void AfterChildren(SqlMergeInsertDefaultValuesBody node, TContext ctx)
            {
                owner.AfterChildrenMergeInsertDefaultValuesBody(node, ctx);
            }

            protected override void EnterNode(SqlMergeInsertDefaultValuesBody node, TContext ctx)
            {
                owner.EnterNodeMergeInsertDefaultValuesBody(node, ctx);
            }

            protected override void ExitNode(SqlMergeInsertDefaultValuesBody node, TContext ctx)
            {
                owner.ExitNodeMergeInsertDefaultValuesBody(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for the insert specification of a MERGE. It routes to the
        /// MergeInsertSpecification provider methods.
        /// </summary>
        private class MergeInsertSpecificationDelegate : AstDelegate<SqlMergeInsertSpecification, TContext>
        {
            /// <summary>
            /// The provider that receives the MergeInsertSpecification hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public MergeInsertSpecificationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlMergeInsertSpecification node, TContext ctx)
            {
                owner.VisitMergeInsertSpecification(node, ctx);
            }

            protected override void BeforeChildren(SqlMergeInsertSpecification node, TContext ctx)
            {
                owner.BeforeChildrenMergeInsertSpecification(node, ctx);
            }

            protected override void AfterChildren(SqlMergeInsertSpecification node, TContext ctx)
            {
                owner.AfterChildrenMergeInsertSpecification(node, ctx);
            }

            protected override void EnterNode(SqlMergeInsertSpecification node, TContext ctx)
            {
                owner.EnterNodeMergeInsertSpecification(node, ctx);
            }

            protected override void ExitNode(SqlMergeInsertSpecification node, TContext ctx)
            {
                owner.ExitNodeMergeInsertSpecification(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for a MERGE insert body that has explicit values. It routes to the
        /// MergeInsertValuesBody provider methods.
        /// </summary>
        private class MergeInsertValuesBodyDelegate : AstDelegate<SqlMergeInsertValuesBody, TContext>
        {
            /// <summary>
            /// The provider that receives the MergeInsertValuesBody hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public MergeInsertValuesBodyDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlMergeInsertValuesBody node, TContext ctx)
            {
                owner.VisitMergeInsertValuesBody(node, ctx);
            }

            protected override void BeforeChildren(SqlMergeInsertValuesBody node, TContext ctx)
            {
                owner.BeforeChildrenMergeInsertValuesBody(node, ctx);
            }

            protected override void AfterChildren(SqlMergeInsertValuesBody node, TContext ctx)
            {
                owner.AfterChildrenMergeInsertValuesBody(node, ctx);
            }

            protected override void EnterNode(SqlMergeInsertValuesBody node, TContext ctx)
            {
                owner.EnterNodeMergeInsertValuesBody(node, ctx);
            }

            protected override void ExitNode(SqlMergeInsertValuesBody node, TContext ctx)
            {
                owner.ExitNodeMergeInsertValuesBody(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for the MERGE statement node itself. Its hooks reach the MergeStatement provider
        /// methods, while clause nodes such as insert, update and delete specifications go through
        /// their own delegates.
        /// </summary>
        private class MergeStatementDelegate : AstDelegate<SqlMergeStatement, TContext>
        {
            /// <summary>
            /// The provider that receives the MergeStatement hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public MergeStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlMergeStatement node, TContext ctx)
            {
                owner.VisitMergeStatement(node, ctx);
            }

            protected override void BeforeChildren(SqlMergeStatement node, TContext ctx)
            {
                owner.BeforeChildrenMergeStatement(node, ctx);
            }

            protected override void AfterChildren(SqlMergeStatement node, TContext ctx)
            {
                owner.AfterChildrenMergeStatement(node, ctx);
            }

            protected override void EnterNode(SqlMergeStatement node, TContext ctx)
            {
                owner.EnterNodeMergeStatement(node, ctx);
            }

            protected override void ExitNode(SqlMergeStatement node, TContext ctx)
            {
                owner.ExitNodeMergeStatement(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for a MERGE target given by name. A target given as a query is a separate node
        /// type handled by MergeTargetQueryDelegate below.
        /// </summary>
        private class MergeTargetNameDelegate : AstDelegate<SqlMergeTargetName, TContext>
        {
            /// <summary>
            /// The provider that receives the MergeTargetName hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public MergeTargetNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlMergeTargetName node, TContext ctx)
            {
                owner.VisitMergeTargetName(node, ctx);
            }

            protected override void BeforeChildren(SqlMergeTargetName node, TContext ctx)
            {
                owner.BeforeChildrenMergeTargetName(node, ctx);
            }

            protected override void AfterChildren(SqlMergeTargetName node, TContext ctx)
            {
                owner.AfterChildrenMergeTargetName(node, ctx);
            }

            protected override void EnterNode(SqlMergeTargetName node, TContext ctx)
            {
                owner.EnterNodeMergeTargetName(node, ctx);
            }

            protected override void ExitNode(SqlMergeTargetName node, TContext ctx)
            {
                owner.ExitNodeMergeTargetName(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for a MERGE target given as a query. It routes to the MergeTargetQuery provider
        /// methods.
        /// </summary>
        private class MergeTargetQueryDelegate : AstDelegate<SqlMergeTargetQuery, TContext>
        {
            /// <summary>
            /// The provider that receives the MergeTargetQuery hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public MergeTargetQueryDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlMergeTargetQuery node, TContext ctx)
            {
                owner.VisitMergeTargetQuery(node, ctx);
            }

            protected override void BeforeChildren(SqlMergeTargetQuery node, TContext ctx)
            {
                owner.BeforeChildrenMergeTargetQuery(node, ctx);
            }

            protected override void AfterChildren(SqlMergeTargetQuery node, TContext ctx)
            {
                owner.AfterChildrenMergeTargetQuery(node, ctx);
            }

            protected override void EnterNode(SqlMergeTargetQuery node, TContext ctx)
            {
                owner.EnterNodeMergeTargetQuery(node, ctx);
            }

            protected override void ExitNode(SqlMergeTargetQuery node, TContext ctx)
            {
                owner.ExitNodeMergeTargetQuery(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for the update specification of a MERGE. It routes to the
        /// MergeUpdateSpecification provider methods.
        /// </summary>
        private class MergeUpdateSpecificationDelegate : AstDelegate<SqlMergeUpdateSpecification, TContext>
        {
            /// <summary>
            /// The provider that receives the MergeUpdateSpecification hooks.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            public MergeUpdateSpecificationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlMergeUpdateSpecification node, TContext ctx)
            {
                owner.VisitMergeUpdateSpecification(node, ctx);
            }

            protected override void BeforeChildren(SqlMergeUpdateSpecification node, TContext ctx)
            {
                owner.BeforeChildrenMergeUpdateSpecification(node, ctx);
            }

            protected override void AfterChildren(SqlMergeUpdateSpecification node, TContext ctx)
            {
                owner.AfterChildrenMergeUpdateSpecification(node, ctx);
            }

            protected override void EnterNode(SqlMergeUpdateSpecification node, TContext ctx)
            {
                owner.EnterNodeMergeUpdateSpecification(node, ctx);
            }

            protected override void ExitNode(SqlMergeUpdateSpecification node, TContext ctx)
            {
                owner.ExitNodeMergeUpdateSpecification(node, ctx);
            }
        }

        private partial class MergeUsingTableReferenceDelegate : AstDelegate<SqlMergeUsingTableReference, TContext>
        {
            /// <summary>
            /// The provider for SqlMergeUsingTableReference nodes. It is readonly and bound at
            /// construction, like the owner fields of the other delegates.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider after the base constructor has taken the request. As in the
            /// other delegates, a null owner is not checked here.
            /// </summary>
            public MergeUsingTableReferenceDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                      : base(request)
            {
                this.owner = owner;
            }
        }

    }
}
