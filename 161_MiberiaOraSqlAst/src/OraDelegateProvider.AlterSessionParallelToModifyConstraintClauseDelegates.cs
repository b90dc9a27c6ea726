/*
 * Wraps a set of Oracle SQL AST node types so that a generic visitor can call back into
 * OraDelegateProvider. Each type gets a private nested class derived from AstDelegate<TNode,
 * TContext>. Its constructor passes a VisitorRequest to the base class and keeps a reference to
 * the owning provider. Its overrides (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode)
 * forward the typed node and the context to the owner method named after the hook and the node
 * type. The wrappers keep no other fields, so node handling and any traversal state belong to the
 * provider's methods and to TContext. The OraAlterTableStatement wrapper passes its node as
 * SqlAlterTableStatement, and the partial OraModifyConstraintClause wrapper overrides only Visit
 * and BeforeChildren in this declaration.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Delegate Provider base class for use with the Zenletia.Common.Visitor.NodeVisitor&lt;;Tcontext&gt; class.
    /// </summary>
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region Internal helper classes

        #region AlterSessionParallelDelegate
        /// <summary>
        /// Relay for OraAlterSessionParallel nodes. The generic argument fixes the node type that
        /// the base class hands to the overrides below, so each hook receives an already typed node
        /// and calls the owner without a cast.
        /// </summary>
        private class AlterSessionParallelDelegate : AstDelegate<OraAlterSessionParallel, TContext>
        {
            /// <summary>
            /// The provider that holds the real handling. It is readonly, so it is fixed for the
            /// life of this delegate and every hook of the instance reaches the same provider.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// base(request) runs before the constructor body, so owner is still null while the
            /// AstDelegate constructor executes and is assigned only afterwards.
            /// </summary>
            public AlterSessionParallelDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards node and ctx unchanged. The method returns void, so any outcome must be
            /// recorded in ctx or in the provider itself.
            /// </summary>
            protected override void Visit(OraAlterSessionParallel node, TContext ctx)
            {
                owner.VisitAlterSessionParallel(node, ctx);
            }

            protected override void BeforeChildren(OraAlterSessionParallel node, TContext ctx)
            {
                owner.BeforeChildrenAlterSessionParallel(node, ctx);
            }

            protected override void AfterChildren(OraAlterSessionParallel node, TContext ctx)
            {
                owner.AfterChildrenAlterSessionParallel(node, ctx);
            }

            /// <summary>
            /// Which of the five hooks is invoked, and in what order, is decided by the AstDelegate
            /// base, not by this class. Each override only relays to the matching owner method.
            /// </summary>
            protected override void EnterNode(OraAlterSessionParallel node, TContext ctx)
            {
                owner.EnterNodeAlterSessionParallel(node, ctx);
            }

            protected override void ExitNode(OraAlterSessionParallel node, TContext ctx)
            {
                owner.ExitNodeAlterSessionParallel(node, ctx);
            }
        }
        #endregion AlterSessionParallelDelegate

        #region AlterSessionStatementDelegate
        /// <summary>
        /// Same relay shape as the previous wrapper, for OraAlterSessionStatement nodes. Each
        /// override calls the owner method whose name is the hook name followed by
        /// AlterSessionStatement.
        /// </summary>
        private class AlterSessionStatementDelegate : AstDelegate<OraAlterSessionStatement, TContext>
        {
            /// <summary>
            /// This reference is not checked for null. With a null owner, the first hook call would
            /// throw NullReferenceException rather than the constructor.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            public AlterSessionStatementDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// ctx is passed along exactly as received. If TContext is a reference type, any change
            /// the owner makes to it is visible to every other holder of that same context object.
            /// </summary>
            protected override void Visit(OraAlterSessionStatement node, TContext ctx)
            {
                owner.VisitAlterSessionStatement(node, ctx);
            }

            protected override void BeforeChildren(OraAlterSessionStatement node, TContext ctx)
            {
                owner.BeforeChildrenAlterSessionStatement(node, ctx);
            }

            protected override void AfterChildren(OraAlterSessionStatement node, TContext ctx)
            {
                owner.AfterChildrenAlterSessionStatement(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode map to their own owner methods, separate from the
            /// BeforeChildren/AfterChildren pair, so the owner can handle each of the four points
            /// differently.
            /// </summary>
            protected override void EnterNode(OraAlterSessionStatement node, TContext ctx)
            {
                owner.EnterNodeAlterSessionStatement(node, ctx);
            }

            protected override void ExitNode(OraAlterSessionStatement node, TContext ctx)
            {
                owner.ExitNodeAlterSessionStatement(node, ctx);
            }
        }
        #endregion AlterSessionStatementDelegate

        #region AlterSessionSetClauseDelegate
        /// <summary>
        /// Relay for OraAlterSessionSetClause nodes. The class is private and nested, so only code
        /// inside OraDelegateProvider can create it and supply the owner.
        /// </summary>
        private class AlterSessionSetClauseDelegate : AstDelegate<OraAlterSessionSetClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The VisitorRequest is given only to the base constructor and is not stored here; the
            /// wrapper itself keeps just the owner.
            /// </summary>
            public AlterSessionSetClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Exceptions thrown by VisitAlterSessionSetClause are not caught here; they propagate
            /// to whatever called Visit.
            /// </summary>
            protected override void Visit(OraAlterSessionSetClause node, TContext ctx)
            {
                owner.VisitAlterSessionSetClause(node, ctx);
            }

            protected override void BeforeChildren(OraAlterSessionSetClause node, TContext ctx)
            {
                owner.BeforeChildrenAlterSessionSetClause(node, ctx);
            }

            protected override void AfterChildren(OraAlterSessionSetClause node, TContext ctx)
            {
                owner.AfterChildrenAlterSessionSetClause(node, ctx);
            }

            protected override void EnterNode(OraAlterSessionSetClause node, TContext ctx)
            {
                owner.EnterNodeAlterSessionSetClause(node, ctx);
            }

            protected override void ExitNode(OraAlterSessionSetClause node, TContext ctx)
            {
                owner.ExitNodeAlterSessionSetClause(node, ctx);
            }
        }
        #endregion AlterSessionSetClauseDelegate

        #region ParameterAssignOptionDelegate
        /// <summary>
        /// Relay for OraParameterAssignOption nodes, routing all five hooks to the owner's
        /// ParameterAssignOption methods.
        /// </summary>
        private class ParameterAssignOptionDelegate : AstDelegate<OraParameterAssignOption, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The provider is passed explicitly because, in C#, a nested class has no implicit
            /// reference to an instance of its enclosing class.
            /// </summary>
            public ParameterAssignOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraParameterAssignOption node, TContext ctx)
            {
                owner.VisitParameterAssignOption(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren each call a distinct owner method, so the owner can
            /// treat the two points differently for this node type.
            /// </summary>
            protected override void BeforeChildren(OraParameterAssignOption node, TContext ctx)
            {
                owner.BeforeChildrenParameterAssignOption(node, ctx);
            }

            protected override void AfterChildren(OraParameterAssignOption node, TContext ctx)
            {
                owner.AfterChildrenParameterAssignOption(node, ctx);
            }

            protected override void EnterNode(OraParameterAssignOption node, TContext ctx)
            {
                owner.EnterNodeParameterAssignOption(node, ctx);
            }

            protected override void ExitNode(OraParameterAssignOption node, TContext ctx)
            {
                owner.ExitNodeParameterAssignOption(node, ctx);
            }
        }
        #endregion ParameterAssignOptionDelegate

        #region AllTriggersDelegate
        /// <summary>
        /// Relay for OraAllTriggers nodes. It adds no logic of its own, so changing how these nodes
        /// are handled means changing the owner's AllTriggers methods.
        /// </summary>
        private class AllTriggersDelegate : AstDelegate<OraAllTriggers, TContext>
        {
            /// <summary>
            /// Because the field is readonly, serving a different provider requires a new delegate
            /// instance.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            public AllTriggersDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The compiler picks the owner's VisitAllTriggers overload from the static type
            /// OraAllTriggers of the argument.
            /// </summary>
            protected override void Visit(OraAllTriggers node, TContext ctx)
            {
                owner.VisitAllTriggers(node, ctx);
            }

            protected override void BeforeChildren(OraAllTriggers node, TContext ctx)
            {
                owner.BeforeChildrenAllTriggers(node, ctx);
            }

            protected override void AfterChildren(OraAllTriggers node, TContext ctx)
            {
                owner.AfterChildrenAllTriggers(node, ctx);
            }

            protected override void EnterNode(OraAllTriggers node, TContext ctx)
            {
                owner.EnterNodeAllTriggers(node, ctx);
            }

            protected override void ExitNode(OraAllTriggers node, TContext ctx)
            {
                owner.ExitNodeAllTriggers(node, ctx);
            }
        }
        #endregion AllTriggersDelegate

        #region AlterTableStatementDelegate
        /// <summary>
        /// Relay for OraAlterTableStatement nodes. Unlike its neighbours, it casts each node to
        /// SqlAlterTableStatement before calling the owner.
        /// </summary>
        private class AlterTableStatementDelegate : AstDelegate<OraAlterTableStatement, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public AlterTableStatementDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The explicit cast makes the compiler bind to the owner's VisitAlterTableStatement
            /// that accepts SqlAlterTableStatement. The owner's handler therefore sees the node
            /// through that type, not OraAlterTableStatement.
            /// </summary>
            protected override void Visit(OraAlterTableStatement node, TContext ctx)
            {
                owner.VisitAlterTableStatement((SqlAlterTableStatement)node, ctx);
            }

            protected override void BeforeChildren(OraAlterTableStatement node, TContext ctx)
            {
                owner.BeforeChildrenAlterTableStatement((SqlAlterTableStatement)node, ctx);
            }

            protected override void AfterChildren(OraAlterTableStatement node, TContext ctx)
            {
                owner.AfterChildrenAlterTableStatement((SqlAlterTableStatement)node, ctx);
            }

            /// <summary>
            /// Overload resolution uses the static type of the argument, so the cast decides which
            /// owner method is bound. Changing it in one hook but not in the other four would split
            /// this node's handling across different methods.
            /// </summary>
            protected override void EnterNode(OraAlterTableStatement node, TContext ctx)
            {
                owner.EnterNodeAlterTableStatement((SqlAlterTableStatement)node, ctx);
            }

            protected override void ExitNode(OraAlterTableStatement node, TContext ctx)
            {
                owner.ExitNodeAlterTableStatement((SqlAlterTableStatement)node, ctx);
            }
        }
        #endregion AlterTableStatementDelegate

        #region PostAlterTableAllConstraintsDelegate
        /// <summary>
        /// Relay for OraPostAlterTableAllConstraints nodes. It follows the same five-hook
        /// forwarding pattern as the other OraPostAlterTable wrappers next to it.
        /// </summary>
        private class PostAlterTableAllConstraintsDelegate : AstDelegate<OraPostAlterTableAllConstraints, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Must be constructed with the provider whose methods should handle these nodes,
            /// because nothing in the class can change owner afterwards.
            /// </summary>
            public PostAlterTableAllConstraintsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPostAlterTableAllConstraints node, TContext ctx)
            {
                owner.VisitPostAlterTableAllConstraints(node, ctx);
            }

            protected override void BeforeChildren(OraPostAlterTableAllConstraints node, TContext ctx)
            {
                owner.BeforeChildrenPostAlterTableAllConstraints(node, ctx);
            }

            protected override void AfterChildren(OraPostAlterTableAllConstraints node, TContext ctx)
            {
                owner.AfterChildrenPostAlterTableAllConstraints(node, ctx);
            }

            /// <summary>
            /// Relays to EnterNodePostAlterTableAllConstraints with no work before or after, so the
            /// owner's method is the only effect of this hook.
            /// </summary>
            protected override void EnterNode(OraPostAlterTableAllConstraints node, TContext ctx)
            {
                owner.EnterNodePostAlterTableAllConstraints(node, ctx);
            }

            protected override void ExitNode(OraPostAlterTableAllConstraints node, TContext ctx)
            {
                owner.ExitNodePostAlterTableAllConstraints(node, ctx);
            }
        }
        #endregion PostAlterTableAllConstraintsDelegate

        #region PostAlterTableEnableDisableClauseDelegate
        /// <summary>
        /// Relay for OraPostAlterTableEnableDisableClause nodes; each hook maps one-to-one onto an
        /// owner method with the same suffix.
        /// </summary>
        private class PostAlterTableEnableDisableClauseDelegate : AstDelegate<OraPostAlterTableEnableDisableClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PostAlterTableEnableDisableClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// As in every wrapper here, the override neither reads nor alters the node; it only
            /// hands the node on.
            /// </summary>
            protected override void Visit(OraPostAlterTableEnableDisableClause node, TContext ctx)
            {
                owner.VisitPostAlterTableEnableDisableClause(node, ctx);
            }

            protected override void BeforeChildren(OraPostAlterTableEnableDisableClause node, TContext ctx)
            {
                owner.BeforeChildrenPostAlterTableEnableDisableClause(node, ctx);
            }

            protected override void AfterChildren(OraPostAlterTableEnableDisableClause node, TContext ctx)
            {
                owner.AfterChildrenPostAlterTableEnableDisableClause(node, ctx);
            }

            protected override void EnterNode(OraPostAlterTableEnableDisableClause node, TContext ctx)
            {
                owner.EnterNodePostAlterTableEnableDisableClause(node, ctx);
            }

            /// <summary>
            /// The wrapper never inspects ctx, so it places no constraint on TContext beyond what
            /// the provider and AstDelegate declare.
            /// </summary>
            protected override void ExitNode(OraPostAlterTableEnableDisableClause node, TContext ctx)
            {
                owner.ExitNodePostAlterTableEnableDisableClause(node, ctx);
            }
        }
        #endregion PostAlterTableEnableDisableClauseDelegate

        #region PostAlterTablePropertyDelegate
        /// <summary>
        /// Relay for OraPostAlterTableProperty nodes; the node type in the base class argument must
        /// match the parameter type of every override below.
        /// </summary>
        private class PostAlterTablePropertyDelegate : AstDelegate<OraPostAlterTableProperty, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner is the first constructor argument and the request the second. The request
            /// goes to the base class, and only the owner is kept here.
            /// </summary>
            public PostAlterTablePropertyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPostAlterTableProperty node, TContext ctx)
            {
                owner.VisitPostAlterTableProperty(node, ctx);
            }

            protected override void BeforeChildren(OraPostAlterTableProperty node, TContext ctx)
            {
                owner.BeforeChildrenPostAlterTableProperty(node, ctx);
            }

            /// <summary>
            /// AfterChildrenPostAlterTableProperty runs in whatever order the base class invokes
            /// this hook relative to the others; this override adds no ordering of its own.
            /// </summary>
            protected override void AfterChildren(OraPostAlterTableProperty node, TContext ctx)
            {
                owner.AfterChildrenPostAlterTableProperty(node, ctx);
            }

            protected override void EnterNode(OraPostAlterTableProperty node, TContext ctx)
            {
                owner.EnterNodePostAlterTableProperty(node, ctx);
            }

            protected override void ExitNode(OraPostAlterTableProperty node, TContext ctx)
            {
                owner.ExitNodePostAlterTableProperty(node, ctx);
            }
        }
        #endregion PostAlterTablePropertyDelegate

        #region TableLockDelegate
        /// <summary>
        /// Relay for OraTableLock nodes, forwarding to the owner's TableLock methods.
        /// </summary>
        private class TableLockDelegate : AstDelegate<OraTableLock, TContext>
        {
            /// <summary>
            /// The field is private, so neither provider subclasses nor other wrappers can read or
            /// replace the owner of this delegate.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            public TableLockDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls VisitTableLock synchronously on the same thread, so the owner's work is
            /// finished before this override returns.
            /// </summary>
            protected override void Visit(OraTableLock node, TContext ctx)
            {
                owner.VisitTableLock(node, ctx);
            }

            protected override void BeforeChildren(OraTableLock node, TContext ctx)
            {
                owner.BeforeChildrenTableLock(node, ctx);
            }

            protected override void AfterChildren(OraTableLock node, TContext ctx)
            {
                owner.AfterChildrenTableLock(node, ctx);
            }

            protected override void EnterNode(OraTableLock node, TContext ctx)
            {
                owner.EnterNodeTableLock(node, ctx);
            }

            protected override void ExitNode(OraTableLock node, TContext ctx)
            {
                owner.ExitNodeTableLock(node, ctx);
            }
        }
        #endregion TableLockDelegate

        #region AddAttributeClusteringClauseDelegate
        /// <summary>
        /// Relay for OraAddAttributeClusteringClause nodes; it reuses the outer class's TContext
        /// type parameter rather than declaring its own.
        /// </summary>
        private class AddAttributeClusteringClauseDelegate : AstDelegate<OraAddAttributeClusteringClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Because AstDelegate&lt;..., TContext&gt; shares TContext with the provider, the
            /// context type the base class passes in is exactly the one the owner's methods accept.
            /// </summary>
            public AddAttributeClusteringClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraAddAttributeClusteringClause node, TContext ctx)
            {
                owner.VisitAddAttributeClusteringClause(node, ctx);
            }

            protected override void BeforeChildren(OraAddAttributeClusteringClause node, TContext ctx)
            {
                owner.BeforeChildrenAddAttributeClusteringClause(node, ctx);
            }

            /// <summary>
            /// Forwards to AfterChildrenAddAttributeClusteringClause with node and ctx unchanged.
            /// </summary>
            protected override void AfterChildren(OraAddAttributeClusteringClause node, TContext ctx)
            {
                owner.AfterChildrenAddAttributeClusteringClause(node, ctx);
            }

            protected override void EnterNode(OraAddAttributeClusteringClause node, TContext ctx)
            {
                owner.EnterNodeAddAttributeClusteringClause(node, ctx);
            }

            protected override void ExitNode(OraAddAttributeClusteringClause node, TContext ctx)
            {
                owner.ExitNodeAddAttributeClusteringClause(node, ctx);
            }
        }
        #endregion AddAttributeClusteringClauseDelegate

        #region AddColumnClauseDelegate
        /// <summary>
        /// Relay for OraAddColumnClause nodes. Adding a new node type means adding a wrapper of
        /// this shape and owner methods with the matching names.
        /// </summary>
        private class AddColumnClauseDelegate : AstDelegate<OraAddColumnClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Holds the provider for later hooks. No work is done at construction beyond the base
            /// call and this assignment.
            /// </summary>
            public AddColumnClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraAddColumnClause node, TContext ctx)
            {
                owner.VisitAddColumnClause(node, ctx);
            }

            protected override void BeforeChildren(OraAddColumnClause node, TContext ctx)
            {
                owner.BeforeChildrenAddColumnClause(node, ctx);
            }

            protected override void AfterChildren(OraAddColumnClause node, TContext ctx)
            {
                owner.AfterChildrenAddColumnClause(node, ctx);
            }

            /// <summary>
            /// EnterNodeAddColumnClause receives the same node instance as the other four hooks on
            /// any call that the base class makes with it.
            /// </summary>
            protected override void EnterNode(OraAddColumnClause node, TContext ctx)
            {
                owner.EnterNodeAddColumnClause(node, ctx);
            }

            protected override void ExitNode(OraAddColumnClause node, TContext ctx)
            {
                owner.ExitNodeAddColumnClause(node, ctx);
            }
        }
        #endregion AddColumnClauseDelegate

        #region AddConstraintDelegate
        /// <summary>
        /// Relay for OraAddConstraint nodes; all five hooks forward to the owner's AddConstraint
        /// methods.
        /// </summary>
        private class AddConstraintDelegate : AstDelegate<OraAddConstraint, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public AddConstraintDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraAddConstraint node, TContext ctx)
            {
                // A thin call with no guard, so whatever preconditions VisitAddConstraint has on
                // node or ctx apply directly to the caller of this hook.
                owner.VisitAddConstraint(node, ctx);
            }

            protected override void BeforeChildren(OraAddConstraint node, TContext ctx)
            {
                owner.BeforeChildrenAddConstraint(node, ctx);
            }

            protected override void AfterChildren(OraAddConstraint node, TContext ctx)
            {
                owner.AfterChildrenAddConstraint(node, ctx);
            }

            protected override void EnterNode(OraAddConstraint node, TContext ctx)
            {
                owner.EnterNodeAddConstraint(node, ctx);
            }

            /// <summary>
            /// Relays to ExitNodeAddConstraint; the override keeps no record of having been called.
            /// </summary>
            protected override void ExitNode(OraAddConstraint node, TContext ctx)
            {
                owner.ExitNodeAddConstraint(node, ctx);
            }
        }
        #endregion AddConstraintDelegate

        #region AlterTablePropertiesSequenceDelegate
        /// <summary>
        /// Relay for OraAlterTablePropertiesSequence nodes.
        /// </summary>
        private class AlterTablePropertiesSequenceDelegate : AstDelegate<OraAlterTablePropertiesSequence, TContext>
        {
            /// <summary>
            /// Set once in the constructor and only read afterwards, so concurrent hook calls on
            /// one instance never write this field.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            public AlterTablePropertiesSequenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraAlterTablePropertiesSequence node, TContext ctx)
            {
                owner.VisitAlterTablePropertiesSequence(node, ctx);
            }

            protected override void BeforeChildren(OraAlterTablePropertiesSequence node, TContext ctx)
            {
                // Forwards to BeforeChildrenAlterTablePropertiesSequence; whether children follow
                // is up to the base class.
                owner.BeforeChildrenAlterTablePropertiesSequence(node, ctx);
            }

            protected override void AfterChildren(OraAlterTablePropertiesSequence node, TContext ctx)
            {
                owner.AfterChildrenAlterTablePropertiesSequence(node, ctx);
            }

            protected override void EnterNode(OraAlterTablePropertiesSequence node, TContext ctx)
            {
                owner.EnterNodeAlterTablePropertiesSequence(node, ctx);
            }

            protected override void ExitNode(OraAlterTablePropertiesSequence node, TContext ctx)
            {
                owner.ExitNodeAlterTablePropertiesSequence(node, ctx);
            }
        }
        #endregion AlterTablePropertiesSequenceDelegate

        #region AlterVarrayColPropertiesDelegate
        /// <summary>
        /// Relay for OraAlterVarrayColProperties nodes, mapping each hook to the owner method with
        /// the AlterVarrayColProperties suffix.
        /// </summary>
        private class AlterVarrayColPropertiesDelegate : AstDelegate<OraAlterVarrayColProperties, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner after the base class has taken the request. The two are
            /// independent: the request is never forwarded to the owner.
            /// </summary>
            public AlterVarrayColPropertiesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraAlterVarrayColProperties node, TContext ctx)
            {
                // The owner receives the node typed as OraAlterVarrayColProperties, so it needs no
                // type test of its own.
                owner.VisitAlterVarrayColProperties(node, ctx);
            }

            protected override void BeforeChildren(OraAlterVarrayColProperties node, TContext ctx)
            {
                owner.BeforeChildrenAlterVarrayColProperties(node, ctx);
            }

            protected override void AfterChildren(OraAlterVarrayColProperties node, TContext ctx)
            {
                owner.AfterChildrenAlterVarrayColProperties(node, ctx);
            }

            protected override void EnterNode(OraAlterVarrayColProperties node, TContext ctx)
            {
                owner.EnterNodeAlterVarrayColProperties(node, ctx);
            }

            protected override void ExitNode(OraAlterVarrayColProperties node, TContext ctx)
            {
                owner.ExitNodeAlterVarrayColProperties(node, ctx);
            }
        }
        #endregion AlterVarrayColPropertiesDelegate

        #region ColumnClausesActionSequenceDelegate
        /// <summary>
        /// Relay for OraColumnClausesActionSequence nodes.
        /// </summary>
        private class ColumnClausesActionSequenceDelegate : AstDelegate<OraColumnClausesActionSequence, TContext>
        {
            /// <summary>
            /// The only state of the wrapper; two delegates built with different owners route the
            /// same node type to different providers.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            public ColumnClausesActionSequenceDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraColumnClausesActionSequence node, TContext ctx)
            {
                owner.VisitColumnClausesActionSequence(node, ctx);
            }

            protected override void BeforeChildren(OraColumnClausesActionSequence node, TContext ctx)
            {
                owner.BeforeChildrenColumnClausesActionSequence(node, ctx);
            }

            protected override void AfterChildren(OraColumnClausesActionSequence node, TContext ctx)
            {
                // Forwards to AfterChildrenColumnClausesActionSequence without touching ctx.
                owner.AfterChildrenColumnClausesActionSequence(node, ctx);
            }

            protected override void EnterNode(OraColumnClausesActionSequence node, TContext ctx)
            {
                owner.EnterNodeColumnClausesActionSequence(node, ctx);
            }

            protected override void ExitNode(OraColumnClausesActionSequence node, TContext ctx)
            {
                owner.ExitNodeColumnClausesActionSequence(node, ctx);
            }
        }
        #endregion ColumnClausesActionSequenceDelegate

        #region DefaultCollationAlterTableDelegate
        /// <summary>
        /// Relay for OraDefaultCollationAlterTable nodes; its five overrides correspond one-to-one
        /// with the owner's DefaultCollationAlterTable methods.
        /// </summary>
        private class DefaultCollationAlterTableDelegate : AstDelegate<OraDefaultCollationAlterTable, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The request parameter is handed straight to the base class; this class adds no
            /// handling of it.
            /// </summary>
            public DefaultCollationAlterTableDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraDefaultCollationAlterTable node, TContext ctx)
            {
                owner.VisitDefaultCollationAlterTable(node, ctx);
            }

            protected override void BeforeChildren(OraDefaultCollationAlterTable node, TContext ctx)
            {
                owner.BeforeChildrenDefaultCollationAlterTable(node, ctx);
            }

            protected override void AfterChildren(OraDefaultCollationAlterTable node, TContext ctx)
            {
                owner.AfterChildrenDefaultCollationAlterTable(node, ctx);
            }

            protected override void EnterNode(OraDefaultCollationAlterTable node, TContext ctx)
            {
                // Forwards to EnterNodeDefaultCollationAlterTable; any exception from it surfaces
                // from this hook.
                owner.EnterNodeDefaultCollationAlterTable(node, ctx);
            }

            protected override void ExitNode(OraDefaultCollationAlterTable node, TContext ctx)
            {
                owner.ExitNodeDefaultCollationAlterTable(node, ctx);
            }
        }
        #endregion DefaultCollationAlterTableDelegate

        #region DropClusteringDelegate
        /// <summary>
        /// Relay for OraDropClustering nodes, forwarding each hook to the owner's DropClustering
        /// methods.
        /// </summary>
        private class DropClusteringDelegate : AstDelegate<OraDropClustering, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Creates a delegate bound to one provider. Since the class is private, the only code
            /// that can construct it is inside OraDelegateProvider.
            /// </summary>
            public DropClusteringDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraDropClustering node, TContext ctx)
            {
                // VisitDropClustering gets the node and the context in the same argument order
                // used by every other owner call here: node first, then ctx.
                owner.VisitDropClustering(node, ctx);
            }

            protected override void BeforeChildren(OraDropClustering node, TContext ctx)
            {
                owner.BeforeChildrenDropClustering(node, ctx);
            }

            protected override void AfterChildren(OraDropClustering node, TContext ctx)
            {
                owner.AfterChildrenDropClustering(node, ctx);
            }

            protected override void EnterNode(OraDropClustering node, TContext ctx)
            {
                owner.EnterNodeDropClustering(node, ctx);
            }

            protected override void ExitNode(OraDropClustering node, TContext ctx)
            {
                owner.ExitNodeDropClustering(node, ctx);
            }
        }
        #endregion DropClusteringDelegate

        #region DropConstraintClauseDelegate
        /// <summary>
        /// Relay for OraDropConstraintClause nodes.
        /// </summary>
        private class DropConstraintClauseDelegate : AstDelegate<OraDropConstraintClause, TContext>
        {
            /// <summary>
            /// Readonly owner reference; its type is the open generic provider, so the wrapper
            /// works for any TContext the provider is built with.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            public DropConstraintClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraDropConstraintClause node, TContext ctx)
            {
                owner.VisitDropConstraintClause(node, ctx);
            }

            protected override void BeforeChildren(OraDropConstraintClause node, TContext ctx)
            {
                owner.BeforeChildrenDropConstraintClause(node, ctx);
            }

            protected override void AfterChildren(OraDropConstraintClause node, TContext ctx)
            {
                // Forwards to AfterChildrenDropConstraintClause with no extra logic.
                owner.AfterChildrenDropConstraintClause(node, ctx);
            }

            protected override void EnterNode(OraDropConstraintClause node, TContext ctx)
            {
                owner.EnterNodeDropConstraintClause(node, ctx);
            }

            protected override void ExitNode(OraDropConstraintClause node, TContext ctx)
            {
                owner.ExitNodeDropConstraintClause(node, ctx);
            }
        }
        #endregion DropConstraintClauseDelegate

        #region DropPeriodClauseDelegate
        /// <summary>
        /// Relay for OraDropPeriodClause nodes, forwarding all five hooks to the owner's
        /// DropPeriodClause methods.
        /// </summary>
        private class DropPeriodClauseDelegate : AstDelegate<OraDropPeriodClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public DropPeriodClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraDropPeriodClause node, TContext ctx)
            {
                // The override has the same void signature as the base member, so it cannot report
                // anything back except through ctx or exceptions.
                owner.VisitDropPeriodClause(node, ctx);
            }

            protected override void BeforeChildren(OraDropPeriodClause node, TContext ctx)
            {
                owner.BeforeChildrenDropPeriodClause(node, ctx);
            }

            protected override void AfterChildren(OraDropPeriodClause node, TContext ctx)
            {
                owner.AfterChildrenDropPeriodClause(node, ctx);
            }

            protected override void EnterNode(OraDropPeriodClause node, TContext ctx)
            {
                owner.EnterNodeDropPeriodClause(node, ctx);
            }

            protected override void ExitNode(OraDropPeriodClause node, TContext ctx)
            {
                owner.ExitNodeDropPeriodClause(node, ctx);
            }
        }
        #endregion DropPeriodClauseDelegate

        #region KeepDropIndexDelegate
        /// <summary>
        /// Relay for OraKeepDropIndex nodes.
        /// </summary>
        private class KeepDropIndexDelegate : AstDelegate<OraKeepDropIndex, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the owner for the hooks; the base constructor receives only the request.
            /// </summary>
            public KeepDropIndexDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraKeepDropIndex node, TContext ctx)
            {
                owner.VisitKeepDropIndex(node, ctx);
            }

            protected override void BeforeChildren(OraKeepDropIndex node, TContext ctx)
            {
                // Forwards to BeforeChildrenKeepDropIndex, passing the node without conversion.
                owner.BeforeChildrenKeepDropIndex(node, ctx);
            }

            protected override void AfterChildren(OraKeepDropIndex node, TContext ctx)
            {
                owner.AfterChildrenKeepDropIndex(node, ctx);
            }

            protected override void EnterNode(OraKeepDropIndex node, TContext ctx)
            {
                owner.EnterNodeKeepDropIndex(node, ctx);
            }

            protected override void ExitNode(OraKeepDropIndex node, TContext ctx)
            {
                owner.ExitNodeKeepDropIndex(node, ctx);
            }
        }
        #endregion KeepDropIndexDelegate

        #region LOBParametersItemStorageClauseDelegate
        /// <summary>
        /// Relay for OraLOBParametersItemStorageClause nodes; the owner methods it calls carry the
        /// LOBParametersItemStorageClause suffix exactly as written.
        /// </summary>
        private class LOBParametersItemStorageClauseDelegate : AstDelegate<OraLOBParametersItemStorageClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public LOBParametersItemStorageClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraLOBParametersItemStorageClause node, TContext ctx)
            {
                // Calls VisitLOBParametersItemStorageClause; the wrapper does not filter nodes, so
                // every node delivered to this hook reaches the owner.
                owner.VisitLOBParametersItemStorageClause(node, ctx);
            }

            protected override void BeforeChildren(OraLOBParametersItemStorageClause node, TContext ctx)
            {
                owner.BeforeChildrenLOBParametersItemStorageClause(node, ctx);
            }

            protected override void AfterChildren(OraLOBParametersItemStorageClause node, TContext ctx)
            {
                owner.AfterChildrenLOBParametersItemStorageClause(node, ctx);
            }

            protected override void EnterNode(OraLOBParametersItemStorageClause node, TContext ctx)
            {
                owner.EnterNodeLOBParametersItemStorageClause(node, ctx);
            }

            protected override void ExitNode(OraLOBParametersItemStorageClause node, TContext ctx)
            {
                owner.ExitNodeLOBParametersItemStorageClause(node, ctx);
            }
        }
        #endregion LOBParametersItemStorageClauseDelegate

        #region ModifyClusteringDelegate
        /// <summary>
        /// Relay for OraModifyClustering nodes, forwarding to the owner's ModifyClustering methods.
        /// </summary>
        private class ModifyClusteringDelegate : AstDelegate<OraModifyClustering, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ModifyClusteringDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraModifyClustering node, TContext ctx)
            {
                // Forwards to VisitModifyClustering; node and ctx are not stored, so nothing from
                // this call stays in the wrapper.
                owner.VisitModifyClustering(node, ctx);
            }

            protected override void BeforeChildren(OraModifyClustering node, TContext ctx)
            {
                owner.BeforeChildrenModifyClustering(node, ctx);
            }

            protected override void AfterChildren(OraModifyClustering node, TContext ctx)
            {
                owner.AfterChildrenModifyClustering(node, ctx);
            }

            protected override void EnterNode(OraModifyClustering node, TContext ctx)
            {
                owner.EnterNodeModifyClustering(node, ctx);
            }

            protected override void ExitNode(OraModifyClustering node, TContext ctx)
            {
                owner.ExitNodeModifyClustering(node, ctx);
            }
        }
        #endregion ModifyClusteringDelegate

        #region ModifyCollectionRetrievalDelegate
        /// <summary>
        /// Relay for OraModifyCollectionRetrieval nodes.
        /// </summary>
        private class ModifyCollectionRetrievalDelegate : AstDelegate<OraModifyCollectionRetrieval, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ModifyCollectionRetrievalDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraModifyCollectionRetrieval node, TContext ctx)
            {
                // Calls VisitModifyCollectionRetrieval on the one provider fixed at construction.
                owner.VisitModifyCollectionRetrieval(node, ctx);
            }

            protected override void BeforeChildren(OraModifyCollectionRetrieval node, TContext ctx)
            {
                owner.BeforeChildrenModifyCollectionRetrieval(node, ctx);
            }

            protected override void AfterChildren(OraModifyCollectionRetrieval node, TContext ctx)
            {
                owner.AfterChildrenModifyCollectionRetrieval(node, ctx);
            }

            protected override void EnterNode(OraModifyCollectionRetrieval node, TContext ctx)
            {
                owner.EnterNodeModifyCollectionRetrieval(node, ctx);
            }

            protected override void ExitNode(OraModifyCollectionRetrieval node, TContext ctx)
            {
                owner.ExitNodeModifyCollectionRetrieval(node, ctx);
            }
        }
        #endregion ModifyCollectionRetrievalDelegate

        #region ModifyColSubstituableDelegate
        /// <summary>
        /// Relay for OraModifyColSubstituable nodes. The owner method names reuse the node type's
        /// spelling, so a rename on either side must change both.
        /// </summary>
        private class ModifyColSubstituableDelegate : AstDelegate<OraModifyColSubstituable, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ModifyColSubstituableDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraModifyColSubstituable node, TContext ctx)
            {
                // Forwards to VisitModifyColSubstituable with the node typed as
                // OraModifyColSubstituable.
                owner.VisitModifyColSubstituable(node, ctx);
            }

            protected override void BeforeChildren(OraModifyColSubstituable node, TContext ctx)
            {
                owner.BeforeChildrenModifyColSubstituable(node, ctx);
            }

            protected override void AfterChildren(OraModifyColSubstituable node, TContext ctx)
            {
                owner.AfterChildrenModifyColSubstituable(node, ctx);
            }

            protected override void EnterNode(OraModifyColSubstituable node, TContext ctx)
            {
                owner.EnterNodeModifyColSubstituable(node, ctx);
            }

            protected override void ExitNode(OraModifyColSubstituable node, TContext ctx)
            {
                owner.ExitNodeModifyColSubstituable(node, ctx);
            }
        }
        #endregion ModifyColSubstituableDelegate

        #region ModifyColVisibilityDelegate
        /// <summary>
        /// Relay for OraModifyColVisibility nodes, mapping all five hooks to the owner's
        /// ModifyColVisibility methods.
        /// </summary>
        private class ModifyColVisibilityDelegate : AstDelegate<OraModifyColVisibility, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ModifyColVisibilityDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraModifyColVisibility node, TContext ctx)
            {
                owner.VisitModifyColVisibility(node, ctx);
            }

            protected override void BeforeChildren(OraModifyColVisibility node, TContext ctx)
            {
                owner.BeforeChildrenModifyColVisibility(node, ctx);
            }

            protected override void AfterChildren(OraModifyColVisibility node, TContext ctx)
            {
                owner.AfterChildrenModifyColVisibility(node, ctx);
            }

            protected override void EnterNode(OraModifyColVisibility node, TContext ctx)
            {
                // Forwards to EnterNodeModifyColVisibility; the hook adds nothing before or after
                // the call.
                owner.EnterNodeModifyColVisibility(node, ctx);
            }

            protected override void ExitNode(OraModifyColVisibility node, TContext ctx)
            {
                owner.ExitNodeModifyColVisibility(node, ctx);
            }
        }
        #endregion ModifyColVisibilityDelegate

        #region ModifyConstraintClauseDelegate
        private partial class ModifyConstraintClauseDelegate : AstDelegate<OraModifyConstraintClause, TContext>
        {
            /// <summary>
            /// Owner reference for the OraModifyConstraintClause wrapper. The class is declared
            /// partial, and in this declaration only two hooks use this field.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Same construction as the other wrappers: the request goes to the base class and the
            /// owner is stored here.
            /// </summary>
            public ModifyConstraintClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitModifyConstraintClause. This declaration overrides only Visit and
            /// BeforeChildren, so any other hook behaviour for this node type is not defined in
            /// this code.
            /// </summary>
            protected override void Visit(OraModifyConstraintClause node, TContext ctx)
            {
                owner.VisitModifyConstraintClause(node, ctx);
            }

            /// <summary>
            /// Forwards to BeforeChildrenModifyConstraintClause with node and ctx unchanged.
            /// </summary>
            protected override void BeforeChildren(OraModifyConstraintClause node, TContext ctx)
            {
                owner.BeforeChildrenModifyConstraintClause(node, ctx);
            }
        }
        #endregion ModifyConstraintClauseDelegate

        #endregion Internal helper classes
    }
}
