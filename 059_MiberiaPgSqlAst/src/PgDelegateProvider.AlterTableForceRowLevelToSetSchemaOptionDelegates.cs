/*
 * Connects a set of Pg AST node types to the visitor framework by nesting one small private
 * delegate class per node type inside PgDelegateProvider. Each delegate derives from AstDelegate
 * for its node type and keeps the provider that created it. It turns the five traversal hooks
 * (Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode) into calls on that provider's
 * matching per-node method, named by joining the hook name and the node name. The delegates keep
 * no traversal state of their own, so anything a pass builds up travels in the TContext argument
 * or lives on the provider. Four of the delegates first cast the Pg node to a Sql-prefixed node
 * type, so the call reaches the provider method written for that type.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;

public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    private partial class AlterTableForceRowLevelDelegate : AstDelegate<PgAlterTableForceRowLevel, TContext>
    {
        /// <summary>
        /// Stores the creating provider so each hook below can forward to it, and hands request
        /// unchanged to the AstDelegate base. The constructor does not check owner, so a null
        /// provider would show up only as a NullReferenceException when the first hook forwards.
        /// </summary>
        public AlterTableForceRowLevelDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Each of the five overrides passes the same node and ctx straight to the provider's
        /// method for that hook and node type. None of them calls the base implementation, so any
        /// default body that AstDelegate has for a hook does not run for this node type.
        /// </summary>
        protected override void Visit(PgAlterTableForceRowLevel node, TContext ctx) { owner.VisitAlterTableForceRowLevel(node, ctx); }
        protected override void BeforeChildren(PgAlterTableForceRowLevel node, TContext ctx) { owner.BeforeChildrenAlterTableForceRowLevel(node, ctx); }
        protected override void AfterChildren(PgAlterTableForceRowLevel node, TContext ctx) { owner.AfterChildrenAlterTableForceRowLevel(node, ctx); }
        /// <summary>
        /// EnterNode and ExitNode are forwarded in the same way as the other hooks. The AstDelegate
        /// base decides when they fire relative to BeforeChildren, Visit and AfterChildren; this
        /// class does not.
        /// </summary>
        protected override void EnterNode(PgAlterTableForceRowLevel node, TContext ctx) { owner.EnterNodeAlterTableForceRowLevel(node, ctx); }
        protected override void ExitNode(PgAlterTableForceRowLevel node, TContext ctx) { owner.ExitNodeAlterTableForceRowLevel(node, ctx); }
    }

    /// <summary>
    /// This delegate has the same forwarding shape as the one above, but for
    /// PgAlterTableInheritTable. Because there is one class per node type, AstDelegate binds the
    /// hooks to the exact node type, and the provider methods receive a typed node that they do not
    /// need to cast.
    /// </summary>
    private class AlterTableInheritTableDelegate : AstDelegate<PgAlterTableInheritTable, TContext>
    {
        /// <summary>
        /// This field is needed because a nested C# class can call the enclosing type's private
        /// members but has no implicit reference to an enclosing instance. The field is readonly
        /// and set once in the constructor, so the delegate forwards to one provider for as long as
        /// it lives.
        /// </summary>
        private readonly PgDelegateProvider<TContext> owner;
        /// <summary>
        /// The same two-step construction is used by every delegate in this file: the request goes
        /// to the base, and the owner is kept for forwarding.
        /// </summary>
        public AlterTableInheritTableDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PgAlterTableInheritTable node, TContext ctx) { owner.VisitAlterTableInheritTable(node, ctx); }
        protected override void BeforeChildren(PgAlterTableInheritTable node, TContext ctx) { owner.BeforeChildrenAlterTableInheritTable(node, ctx); }
        protected override void AfterChildren(PgAlterTableInheritTable node, TContext ctx) { owner.AfterChildrenAlterTableInheritTable(node, ctx); }
        protected override void EnterNode(PgAlterTableInheritTable node, TContext ctx) { owner.EnterNodeAlterTableInheritTable(node, ctx); }
        protected override void ExitNode(PgAlterTableInheritTable node, TContext ctx) { owner.ExitNodeAlterTableInheritTable(node, ctx); }
    }

    /// <summary>
    /// Forwards the hooks for PgAlterTableNotOf nodes to the provider's AlterTableNotOf methods.
    /// Node and ctx are not inspected or changed on the way, so whatever the traversal passes in,
    /// including null, reaches the provider as it is.
    /// </summary>
    private class AlterTableNotOfDelegate : AstDelegate<PgAlterTableNotOf, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public AlterTableNotOfDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PgAlterTableNotOf node, TContext ctx) { owner.VisitAlterTableNotOf(node, ctx); }
        protected override void BeforeChildren(PgAlterTableNotOf node, TContext ctx) { owner.BeforeChildrenAlterTableNotOf(node, ctx); }
        protected override void AfterChildren(PgAlterTableNotOf node, TContext ctx) { owner.AfterChildrenAlterTableNotOf(node, ctx); }
        protected override void EnterNode(PgAlterTableNotOf node, TContext ctx) { owner.EnterNodeAlterTableNotOf(node, ctx); }
        protected override void ExitNode(PgAlterTableNotOf node, TContext ctx) { owner.ExitNodeAlterTableNotOf(node, ctx); }
    }

    /// <summary>
    /// Forwards the hooks for PgAlterTableOfTypeName to the provider's AlterTableOfTypeName
    /// methods. The delegate adds no checks, so any rule about the node's content must be enforced
    /// in those provider methods.
    /// </summary>
    private class AlterTableOfTypeNameDelegate : AstDelegate<PgAlterTableOfTypeName, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public AlterTableOfTypeNameDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PgAlterTableOfTypeName node, TContext ctx) { owner.VisitAlterTableOfTypeName(node, ctx); }
        protected override void BeforeChildren(PgAlterTableOfTypeName node, TContext ctx) { owner.BeforeChildrenAlterTableOfTypeName(node, ctx); }
        protected override void AfterChildren(PgAlterTableOfTypeName node, TContext ctx) { owner.AfterChildrenAlterTableOfTypeName(node, ctx); }
        protected override void EnterNode(PgAlterTableOfTypeName node, TContext ctx) { owner.EnterNodeAlterTableOfTypeName(node, ctx); }
        protected override void ExitNode(PgAlterTableOfTypeName node, TContext ctx) { owner.ExitNodeAlterTableOfTypeName(node, ctx); }
    }

    /// <summary>
    /// Handles PgAlterTableOwnerTo. This is a different node type from PgOwnerTo, which
    /// OwnerToDelegate handles further down, so each type reaches its own set of provider methods
    /// and overriding one set does not affect the other.
    /// </summary>
    private class AlterTableOwnerToDelegate : AstDelegate<PgAlterTableOwnerTo, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        /// <summary>
        /// As in every delegate here, the constructor only captures the provider. Creating the
        /// delegate does not call any provider method; forwarding starts only when the base invokes
        /// a hook.
        /// </summary>
        public AlterTableOwnerToDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PgAlterTableOwnerTo node, TContext ctx) { owner.VisitAlterTableOwnerTo(node, ctx); }
        protected override void BeforeChildren(PgAlterTableOwnerTo node, TContext ctx) { owner.BeforeChildrenAlterTableOwnerTo(node, ctx); }
        protected override void AfterChildren(PgAlterTableOwnerTo node, TContext ctx) { owner.AfterChildrenAlterTableOwnerTo(node, ctx); }
        protected override void EnterNode(PgAlterTableOwnerTo node, TContext ctx) { owner.EnterNodeAlterTableOwnerTo(node, ctx); }
        protected override void ExitNode(PgAlterTableOwnerTo node, TContext ctx) { owner.ExitNodeAlterTableOwnerTo(node, ctx); }
    }

    /// <summary>
    /// Forwards the hooks for PgAlterTableReplicaIdentity nodes to the provider's
    /// AlterTableReplicaIdentity methods, with node and ctx passed through unchanged.
    /// </summary>
    private class AlterTableReplicaIdentityDelegate : AstDelegate<PgAlterTableReplicaIdentity, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public AlterTableReplicaIdentityDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PgAlterTableReplicaIdentity node, TContext ctx) { owner.VisitAlterTableReplicaIdentity(node, ctx); }
        protected override void BeforeChildren(PgAlterTableReplicaIdentity node, TContext ctx) { owner.BeforeChildrenAlterTableReplicaIdentity(node, ctx); }
        protected override void AfterChildren(PgAlterTableReplicaIdentity node, TContext ctx) { owner.AfterChildrenAlterTableReplicaIdentity(node, ctx); }
        protected override void EnterNode(PgAlterTableReplicaIdentity node, TContext ctx) { owner.EnterNodeAlterTableReplicaIdentity(node, ctx); }
        protected override void ExitNode(PgAlterTableReplicaIdentity node, TContext ctx) { owner.ExitNodeAlterTableReplicaIdentity(node, ctx); }
    }

    /// <summary>
    /// Forwards the hooks for PgAlterTableSetLogged nodes to the provider's AlterTableSetLogged
    /// methods. Like its siblings, the delegate holds nothing but the provider reference.
    /// </summary>
    private class AlterTableSetLoggedDelegate : AstDelegate<PgAlterTableSetLogged, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public AlterTableSetLoggedDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PgAlterTableSetLogged node, TContext ctx) { owner.VisitAlterTableSetLogged(node, ctx); }
        protected override void BeforeChildren(PgAlterTableSetLogged node, TContext ctx) { owner.BeforeChildrenAlterTableSetLogged(node, ctx); }
        protected override void AfterChildren(PgAlterTableSetLogged node, TContext ctx) { owner.AfterChildrenAlterTableSetLogged(node, ctx); }
        protected override void EnterNode(PgAlterTableSetLogged node, TContext ctx) { owner.EnterNodeAlterTableSetLogged(node, ctx); }
        protected override void ExitNode(PgAlterTableSetLogged node, TContext ctx) { owner.ExitNodeAlterTableSetLogged(node, ctx); }
    }

    /// <summary>
    /// Forwards the hooks for PgAlterTableSetResetStorageParameter. The class handles one node type
    /// and calls one provider method per hook; it makes no choice of its own based on the node's
    /// content.
    /// </summary>
    private class AlterTableSetResetStorageParameterDelegate : AstDelegate<PgAlterTableSetResetStorageParameter, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public AlterTableSetResetStorageParameterDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PgAlterTableSetResetStorageParameter node, TContext ctx) { owner.VisitAlterTableSetResetStorageParameter(node, ctx); }
        protected override void BeforeChildren(PgAlterTableSetResetStorageParameter node, TContext ctx) { owner.BeforeChildrenAlterTableSetResetStorageParameter(node, ctx); }
        protected override void AfterChildren(PgAlterTableSetResetStorageParameter node, TContext ctx) { owner.AfterChildrenAlterTableSetResetStorageParameter(node, ctx); }
        protected override void EnterNode(PgAlterTableSetResetStorageParameter node, TContext ctx) { owner.EnterNodeAlterTableSetResetStorageParameter(node, ctx); }
        protected override void ExitNode(PgAlterTableSetResetStorageParameter node, TContext ctx) { owner.ExitNodeAlterTableSetResetStorageParameter(node, ctx); }
    }

    /// <summary>
    /// Handles PgAlterTableSetSchema, which is a different type from PgSetSchema and
    /// PgSetSchemaOption. Each of these has its own delegate and its own set of provider methods.
    /// </summary>
    private class AlterTableSetSchemaDelegate : AstDelegate<PgAlterTableSetSchema, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public AlterTableSetSchemaDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// The hook name and node name together choose the provider method. For example, Visit on a
        /// PgAlterTableSetSchema node calls VisitAlterTableSetSchema with that node and the same
        /// ctx.
        /// </summary>
        protected override void Visit(PgAlterTableSetSchema node, TContext ctx) { owner.VisitAlterTableSetSchema(node, ctx); }
        protected override void BeforeChildren(PgAlterTableSetSchema node, TContext ctx) { owner.BeforeChildrenAlterTableSetSchema(node, ctx); }
        protected override void AfterChildren(PgAlterTableSetSchema node, TContext ctx) { owner.AfterChildrenAlterTableSetSchema(node, ctx); }
        protected override void EnterNode(PgAlterTableSetSchema node, TContext ctx) { owner.EnterNodeAlterTableSetSchema(node, ctx); }
        protected override void ExitNode(PgAlterTableSetSchema node, TContext ctx) { owner.ExitNodeAlterTableSetSchema(node, ctx); }
    }

    /// <summary>
    /// Handles PgAlterTableSetTablespace. This is a different node type from
    /// PgAlterTableTablespaceStatement, which has its own delegate below, so the two reach separate
    /// provider methods.
    /// </summary>
    private class AlterTableSetTablespaceDelegate : AstDelegate<PgAlterTableSetTablespace, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public AlterTableSetTablespaceDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PgAlterTableSetTablespace node, TContext ctx) { owner.VisitAlterTableSetTablespace(node, ctx); }
        protected override void BeforeChildren(PgAlterTableSetTablespace node, TContext ctx) { owner.BeforeChildrenAlterTableSetTablespace(node, ctx); }
        protected override void AfterChildren(PgAlterTableSetTablespace node, TContext ctx) { owner.AfterChildrenAlterTableSetTablespace(node, ctx); }
        protected override void EnterNode(PgAlterTableSetTablespace node, TContext ctx) { owner.EnterNodeAlterTableSetTablespace(node, ctx); }
        protected override void ExitNode(PgAlterTableSetTablespace node, TContext ctx) { owner.ExitNodeAlterTableSetTablespace(node, ctx); }
    }

    /// <summary>
    /// Forwards the hooks for PgAlterTableSetWithout nodes to the provider's AlterTableSetWithout
    /// methods, unchanged.
    /// </summary>
    private class AlterTableSetWithoutDelegate : AstDelegate<PgAlterTableSetWithout, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public AlterTableSetWithoutDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PgAlterTableSetWithout node, TContext ctx) { owner.VisitAlterTableSetWithout(node, ctx); }
        protected override void BeforeChildren(PgAlterTableSetWithout node, TContext ctx) { owner.BeforeChildrenAlterTableSetWithout(node, ctx); }
        protected override void AfterChildren(PgAlterTableSetWithout node, TContext ctx) { owner.AfterChildrenAlterTableSetWithout(node, ctx); }
        protected override void EnterNode(PgAlterTableSetWithout node, TContext ctx) { owner.EnterNodeAlterTableSetWithout(node, ctx); }
        protected override void ExitNode(PgAlterTableSetWithout node, TContext ctx) { owner.ExitNodeAlterTableSetWithout(node, ctx); }
    }

    /// <summary>
    /// Handles PgAlterTableStatement. Unlike most delegates in this file, it sends the node on as a
    /// SqlAlterTableStatement instead of as the Pg type.
    /// </summary>
    private class AlterTableStatementDelegate : AstDelegate<PgAlterTableStatement, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public AlterTableStatementDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// The cast to SqlAlterTableStatement makes the call bind to the provider's
        /// AlterTableStatement methods that accept that Sql type. Provider code written for
        /// SqlAlterTableStatement therefore also receives the Pg node through this path. All five
        /// hooks apply the same cast, so every hook reaches the same family of methods.
        /// </summary>
        protected override void Visit(PgAlterTableStatement node, TContext ctx) { owner.VisitAlterTableStatement((SqlAlterTableStatement)node, ctx); }
        protected override void BeforeChildren(PgAlterTableStatement node, TContext ctx) { owner.BeforeChildrenAlterTableStatement((SqlAlterTableStatement)node, ctx); }
        protected override void AfterChildren(PgAlterTableStatement node, TContext ctx) { owner.AfterChildrenAlterTableStatement((SqlAlterTableStatement)node, ctx); }
        protected override void EnterNode(PgAlterTableStatement node, TContext ctx) { owner.EnterNodeAlterTableStatement((SqlAlterTableStatement)node, ctx); }
        protected override void ExitNode(PgAlterTableStatement node, TContext ctx) { owner.ExitNodeAlterTableStatement((SqlAlterTableStatement)node, ctx); }
    }

    /// <summary>
    /// Forwards the hooks for PgAlterTableTablespaceStatement to the provider's
    /// AlterTableTablespaceStatement methods. It passes the Pg type directly, with no cast to a Sql
    /// type.
    /// </summary>
    private class AlterTableTablespaceStatementDelegate : AstDelegate<PgAlterTableTablespaceStatement, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public AlterTableTablespaceStatementDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PgAlterTableTablespaceStatement node, TContext ctx) { owner.VisitAlterTableTablespaceStatement(node, ctx); }
        protected override void BeforeChildren(PgAlterTableTablespaceStatement node, TContext ctx) { owner.BeforeChildrenAlterTableTablespaceStatement(node, ctx); }
        protected override void AfterChildren(PgAlterTableTablespaceStatement node, TContext ctx) { owner.AfterChildrenAlterTableTablespaceStatement(node, ctx); }
        protected override void EnterNode(PgAlterTableTablespaceStatement node, TContext ctx) { owner.EnterNodeAlterTableTablespaceStatement(node, ctx); }
        protected override void ExitNode(PgAlterTableTablespaceStatement node, TContext ctx) { owner.ExitNodeAlterTableTablespaceStatement(node, ctx); }
    }

    /// <summary>
    /// Forwards the hooks for PgAlterTableValidateConstraint nodes to the provider's
    /// AlterTableValidateConstraint methods, with node and ctx unchanged.
    /// </summary>
    private class AlterTableValidateConstraintDelegate : AstDelegate<PgAlterTableValidateConstraint, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public AlterTableValidateConstraintDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PgAlterTableValidateConstraint node, TContext ctx) { owner.VisitAlterTableValidateConstraint(node, ctx); }
        protected override void BeforeChildren(PgAlterTableValidateConstraint node, TContext ctx) { owner.BeforeChildrenAlterTableValidateConstraint(node, ctx); }
        protected override void AfterChildren(PgAlterTableValidateConstraint node, TContext ctx) { owner.AfterChildrenAlterTableValidateConstraint(node, ctx); }
        protected override void EnterNode(PgAlterTableValidateConstraint node, TContext ctx) { owner.EnterNodeAlterTableValidateConstraint(node, ctx); }
        protected override void ExitNode(PgAlterTableValidateConstraint node, TContext ctx) { owner.ExitNodeAlterTableValidateConstraint(node, ctx); }
    }

    /// <summary>
    /// Forwards the hooks for PgDependsOnExtension nodes to the provider's DependsOnExtension
    /// methods. As elsewhere in this file, ctx is the only place where state moves between hooks.
    /// </summary>
    private class DependsOnExtensionDelegate : AstDelegate<PgDependsOnExtension, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public DependsOnExtensionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PgDependsOnExtension node, TContext ctx) { owner.VisitDependsOnExtension(node, ctx); }
        protected override void BeforeChildren(PgDependsOnExtension node, TContext ctx) { owner.BeforeChildrenDependsOnExtension(node, ctx); }
        protected override void AfterChildren(PgDependsOnExtension node, TContext ctx) { owner.AfterChildrenDependsOnExtension(node, ctx); }
        protected override void EnterNode(PgDependsOnExtension node, TContext ctx) { owner.EnterNodeDependsOnExtension(node, ctx); }
        protected override void ExitNode(PgDependsOnExtension node, TContext ctx) { owner.ExitNodeDependsOnExtension(node, ctx); }
    }

    /// <summary>
    /// Handles PgDropGenerationExpressionClause. Like the AlterTableStatement delegate, it hands
    /// the node on as a Sql-prefixed type.
    /// </summary>
    private class DropGenerationExpressionClauseDelegate : AstDelegate<PgDropGenerationExpressionClause, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public DropGenerationExpressionClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Each hook casts to SqlDropGenerationExpressionClause, so the call lands on the
        /// provider's DropGenerationExpressionClause methods that take the Sql type. Provider logic
        /// written for that type handles the Pg node with no separate Pg-specific method.
        /// </summary>
        protected override void Visit(PgDropGenerationExpressionClause node, TContext ctx) { owner.VisitDropGenerationExpressionClause((SqlDropGenerationExpressionClause)node, ctx); }
        protected override void BeforeChildren(PgDropGenerationExpressionClause node, TContext ctx) { owner.BeforeChildrenDropGenerationExpressionClause((SqlDropGenerationExpressionClause)node, ctx); }
        protected override void AfterChildren(PgDropGenerationExpressionClause node, TContext ctx) { owner.AfterChildrenDropGenerationExpressionClause((SqlDropGenerationExpressionClause)node, ctx); }
        protected override void EnterNode(PgDropGenerationExpressionClause node, TContext ctx) { owner.EnterNodeDropGenerationExpressionClause((SqlDropGenerationExpressionClause)node, ctx); }
        protected override void ExitNode(PgDropGenerationExpressionClause node, TContext ctx) { owner.ExitNodeDropGenerationExpressionClause((SqlDropGenerationExpressionClause)node, ctx); }
    }

    /// <summary>
    /// Handles PgDropIdentityPropertyClause and casts the node to SqlDropIdentityPropertyClause in
    /// every hook.
    /// </summary>
    private class DropIdentityPropertyClauseDelegate : AstDelegate<PgDropIdentityPropertyClause, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public DropIdentityPropertyClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Because of the cast, the provider's DropIdentityPropertyClause methods see this node
        /// only through its Sql type. Any member found only on the Pg type cannot be reached there
        /// without casting back.
        /// </summary>
        protected override void Visit(PgDropIdentityPropertyClause node, TContext ctx) { owner.VisitDropIdentityPropertyClause((SqlDropIdentityPropertyClause)node, ctx); }
        protected override void BeforeChildren(PgDropIdentityPropertyClause node, TContext ctx) { owner.BeforeChildrenDropIdentityPropertyClause((SqlDropIdentityPropertyClause)node, ctx); }
        protected override void AfterChildren(PgDropIdentityPropertyClause node, TContext ctx) { owner.AfterChildrenDropIdentityPropertyClause((SqlDropIdentityPropertyClause)node, ctx); }
        protected override void EnterNode(PgDropIdentityPropertyClause node, TContext ctx) { owner.EnterNodeDropIdentityPropertyClause((SqlDropIdentityPropertyClause)node, ctx); }
        protected override void ExitNode(PgDropIdentityPropertyClause node, TContext ctx) { owner.ExitNodeDropIdentityPropertyClause((SqlDropIdentityPropertyClause)node, ctx); }
    }

    /// <summary>
    /// Handles PgDropTableConstraintDefinition. This is the fourth and last delegate in the file
    /// that casts to a Sql type before forwarding.
    /// </summary>
    private class DropTableConstraintDefinitionDelegate : AstDelegate<PgDropTableConstraintDefinition, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public DropTableConstraintDefinitionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        /// <summary>
        /// Every hook casts to SqlDropTableConstraintDefinition, so one set of provider methods
        /// serves this Pg node and the Sql type alike.
        /// </summary>
        protected override void Visit(PgDropTableConstraintDefinition node, TContext ctx) { owner.VisitDropTableConstraintDefinition((SqlDropTableConstraintDefinition)node, ctx); }
        protected override void BeforeChildren(PgDropTableConstraintDefinition node, TContext ctx) { owner.BeforeChildrenDropTableConstraintDefinition((SqlDropTableConstraintDefinition)node, ctx); }
        protected override void AfterChildren(PgDropTableConstraintDefinition node, TContext ctx) { owner.AfterChildrenDropTableConstraintDefinition((SqlDropTableConstraintDefinition)node, ctx); }
        protected override void EnterNode(PgDropTableConstraintDefinition node, TContext ctx) { owner.EnterNodeDropTableConstraintDefinition((SqlDropTableConstraintDefinition)node, ctx); }
        protected override void ExitNode(PgDropTableConstraintDefinition node, TContext ctx) { owner.ExitNodeDropTableConstraintDefinition((SqlDropTableConstraintDefinition)node, ctx); }
    }

    /// <summary>
    /// Forwards the hooks for PgEnableDisableReplicaAlways nodes to the provider's
    /// EnableDisableReplicaAlways methods, with node and ctx unchanged.
    /// </summary>
    private class EnableDisableReplicaAlwaysDelegate : AstDelegate<PgEnableDisableReplicaAlways, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public EnableDisableReplicaAlwaysDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PgEnableDisableReplicaAlways node, TContext ctx) { owner.VisitEnableDisableReplicaAlways(node, ctx); }
        protected override void BeforeChildren(PgEnableDisableReplicaAlways node, TContext ctx) { owner.BeforeChildrenEnableDisableReplicaAlways(node, ctx); }
        protected override void AfterChildren(PgEnableDisableReplicaAlways node, TContext ctx) { owner.AfterChildrenEnableDisableReplicaAlways(node, ctx); }
        protected override void EnterNode(PgEnableDisableReplicaAlways node, TContext ctx) { owner.EnterNodeEnableDisableReplicaAlways(node, ctx); }
        protected override void ExitNode(PgEnableDisableReplicaAlways node, TContext ctx) { owner.ExitNodeEnableDisableReplicaAlways(node, ctx); }
    }

    /// <summary>
    /// Handles PgOwnerTo, which is separate from PgAlterTableOwnerTo and PgOwnerToOption. Each of
    /// these three types is routed to its own provider methods.
    /// </summary>
    private class OwnerToDelegate : AstDelegate<PgOwnerTo, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public OwnerToDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PgOwnerTo node, TContext ctx) { owner.VisitOwnerTo(node, ctx); }
        protected override void BeforeChildren(PgOwnerTo node, TContext ctx) { owner.BeforeChildrenOwnerTo(node, ctx); }
        protected override void AfterChildren(PgOwnerTo node, TContext ctx) { owner.AfterChildrenOwnerTo(node, ctx); }
        protected override void EnterNode(PgOwnerTo node, TContext ctx) { owner.EnterNodeOwnerTo(node, ctx); }
        protected override void ExitNode(PgOwnerTo node, TContext ctx) { owner.ExitNodeOwnerTo(node, ctx); }
    }

    /// <summary>
    /// Forwards the hooks for PgOwnerToOption nodes to the provider's OwnerToOption methods.
    /// </summary>
    private class OwnerToOptionDelegate : AstDelegate<PgOwnerToOption, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public OwnerToOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PgOwnerToOption node, TContext ctx) { owner.VisitOwnerToOption(node, ctx); }
        protected override void BeforeChildren(PgOwnerToOption node, TContext ctx) { owner.BeforeChildrenOwnerToOption(node, ctx); }
        protected override void AfterChildren(PgOwnerToOption node, TContext ctx) { owner.AfterChildrenOwnerToOption(node, ctx); }
        protected override void EnterNode(PgOwnerToOption node, TContext ctx) { owner.EnterNodeOwnerToOption(node, ctx); }
        protected override void ExitNode(PgOwnerToOption node, TContext ctx) { owner.ExitNodeOwnerToOption(node, ctx); }
    }

    /// <summary>
    /// Forwards the hooks for PgRenameToOption nodes to the provider's RenameToOption methods. The
    /// delegate only picks the method and adds nothing else.
    /// </summary>
    private class RenameToOptionDelegate : AstDelegate<PgRenameToOption, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public RenameToOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PgRenameToOption node, TContext ctx) { owner.VisitRenameToOption(node, ctx); }
        protected override void BeforeChildren(PgRenameToOption node, TContext ctx) { owner.BeforeChildrenRenameToOption(node, ctx); }
        protected override void AfterChildren(PgRenameToOption node, TContext ctx) { owner.AfterChildrenRenameToOption(node, ctx); }
        protected override void EnterNode(PgRenameToOption node, TContext ctx) { owner.EnterNodeRenameToOption(node, ctx); }
        protected override void ExitNode(PgRenameToOption node, TContext ctx) { owner.ExitNodeRenameToOption(node, ctx); }
    }

    /// <summary>
    /// Forwards the hooks for PgResetOption nodes to the provider's ResetOption methods, with node
    /// and ctx passed through unchanged.
    /// </summary>
    private class ResetOptionDelegate : AstDelegate<PgResetOption, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public ResetOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PgResetOption node, TContext ctx) { owner.VisitResetOption(node, ctx); }
        protected override void BeforeChildren(PgResetOption node, TContext ctx) { owner.BeforeChildrenResetOption(node, ctx); }
        protected override void AfterChildren(PgResetOption node, TContext ctx) { owner.AfterChildrenResetOption(node, ctx); }
        protected override void EnterNode(PgResetOption node, TContext ctx) { owner.EnterNodeResetOption(node, ctx); }
        protected override void ExitNode(PgResetOption node, TContext ctx) { owner.ExitNodeResetOption(node, ctx); }
    }

    /// <summary>
    /// Handles PgSetSchema, which is a different type from PgAlterTableSetSchema and
    /// PgSetSchemaOption. Its hooks reach only the provider's SetSchema methods.
    /// </summary>
    private class SetSchemaDelegate : AstDelegate<PgSetSchema, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;
        public SetSchemaDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
        protected override void Visit(PgSetSchema node, TContext ctx) { owner.VisitSetSchema(node, ctx); }
        protected override void BeforeChildren(PgSetSchema node, TContext ctx) { owner.BeforeChildrenSetSchema(node, ctx); }
        protected override void AfterChildren(PgSetSchema node, TContext ctx) { owner.AfterChildrenSetSchema(node, ctx); }
        protected override void EnterNode(PgSetSchema node, TContext ctx) { owner.EnterNodeSetSchema(node, ctx); }
        protected override void ExitNode(PgSetSchema node, TContext ctx) { owner.ExitNodeSetSchema(node, ctx); }
    }

    private partial class SetSchemaOptionDelegate : AstDelegate<PgSetSchemaOption, TContext>
    {
        /// <summary>
        /// Holds the provider this delegate forwards to, as in the other delegates. Because the
        /// field is readonly, it can be assigned only in a constructor of this class, in whichever
        /// part of the partial class that constructor is declared.
        /// </summary>
        private readonly PgDelegateProvider<TContext> owner;
    }
}
