#pragma warning disable
namespace Miberia.AnsiSql.AST
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Tools;

public abstract partial class SqlDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext> {

	/// <summary>
	/// Class for AlterRoutineStatement nodes delegates
	/// </summary>
	private class AlterRoutineStatementDelegate : Zenletia.Common.Tools.AstDelegate<SqlAlterRoutineStatement,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the AlterRoutineStatementDelegate clas.
		/// </summary>
		public AlterRoutineStatementDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// Every delegate keeps a reference back to the provider that built it. Each hook
			// override does nothing but call the matching method on this owner, so behaviour is
			// changed by overriding the provider's methods, not this class. The request goes to
			// the AstDelegate base unchanged.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a AlterRoutineStatement node
		/// </summary>
		protected override void Visit(SqlAlterRoutineStatement node, TContext ctx) {
			// This is the node's own visit. It forwards the node and the context object unchanged,
			// so any state a subclass keeps in the context carries across the hooks. When it runs
			// relative to the child hooks is set by the AstDelegate base, not here.
			this.owner.VisitAlterRoutineStatement(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a AlterRoutineStatement node
		/// </summary>
		protected override void BeforeChildren(SqlAlterRoutineStatement node, TContext ctx) {
			// The children have not been visited yet at this point, so a hook here sees the
			// subtree as it was before any child handler touched it.
			this.owner.BeforeChildrenAlterRoutineStatement(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a AlterRoutineStatement node
		/// </summary>
		protected override void AfterChildren(SqlAlterRoutineStatement node, TContext ctx) { 
			// All children have been visited by now, so anything a child handler recorded in the
			// context can be read here.
			this.owner.AfterChildrenAlterRoutineStatement(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlAlterRoutineStatement node, TContext ctx) {
			// This is the entry hook. It is paired with ExitNode below, and the two bracket all
			// other work on this node.
			this.owner.EnterNodeAlterRoutineStatement(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlAlterRoutineStatement node, TContext ctx) {
			// This is the exit hook and the last one forwarded for the node. Undo or pop any
			// per-node state pushed in EnterNode here, so sibling nodes don't see it.
			this.owner.ExitNodeAlterRoutineStatement(node, ctx);
		}
	}

	/// <summary>
	/// Class for AlterSequenceStatement nodes delegates
	/// </summary>
	private class AlterSequenceStatementDelegate : Zenletia.Common.Tools.AstDelegate<SqlAlterSequenceStatement,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the AlterSequenceStatementDelegate clas.
		/// </summary>
		public AlterSequenceStatementDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// The sequence delegate follows the same pattern, with the owner as the only target of
			// every hook.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a AlterSequenceStatement node
		/// </summary>
		protected override void Visit(SqlAlterSequenceStatement node, TContext ctx) {
			// Visiting an ALTER SEQUENCE node is handed entirely to the provider.
			this.owner.VisitAlterSequenceStatement(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a AlterSequenceStatement node
		/// </summary>
		protected override void BeforeChildren(SqlAlterSequenceStatement node, TContext ctx) {
			// This runs before the sequence node's children are visited.
			this.owner.BeforeChildrenAlterSequenceStatement(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a AlterSequenceStatement node
		/// </summary>
		protected override void AfterChildren(SqlAlterSequenceStatement node, TContext ctx) { 
			// This runs after the sequence node's children are visited.
			this.owner.AfterChildrenAlterSequenceStatement(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlAlterSequenceStatement node, TContext ctx) {
			// Entry hook for a sequence node. It pairs with the exit hook below.
			this.owner.EnterNodeAlterSequenceStatement(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlAlterSequenceStatement node, TContext ctx) {
			// Exit hook for a sequence node. It closes what the entry hook opened.
			this.owner.ExitNodeAlterSequenceStatement(node, ctx);
		}
	}

	/// <summary>
	/// Class for AddColumnTableElement nodes delegates
	/// </summary>
	private class AddColumnTableElementDelegate : Zenletia.Common.Tools.AstDelegate<SqlAddColumnTableElement,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the AddColumnTableElementDelegate clas.
		/// </summary>
		public AddColumnTableElementDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// One delegate type exists per node type. The generic argument of AstDelegate ties
			// this one to add-column elements only.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a AddColumnTableElement node
		/// </summary>
		protected override void Visit(SqlAddColumnTableElement node, TContext ctx) {
			// This forwards the add-column node to the provider's Visit hook.
			this.owner.VisitAddColumnTableElement(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a AddColumnTableElement node
		/// </summary>
		protected override void BeforeChildren(SqlAddColumnTableElement node, TContext ctx) {
			// This runs before the children of the add-column node are visited.
			this.owner.BeforeChildrenAddColumnTableElement(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a AddColumnTableElement node
		/// </summary>
		protected override void AfterChildren(SqlAddColumnTableElement node, TContext ctx) { 
			// This runs after the children of the add-column node are visited.
			this.owner.AfterChildrenAddColumnTableElement(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlAddColumnTableElement node, TContext ctx) {
			// Entry hook for an add-column node.
			this.owner.EnterNodeAddColumnTableElement(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlAddColumnTableElement node, TContext ctx) {
			// Exit hook for an add-column node.
			this.owner.ExitNodeAddColumnTableElement(node, ctx);
		}
	}

	/// <summary>
	/// Class for AddColumnScopeClause nodes delegates
	/// </summary>
	private class AddColumnScopeClauseDelegate : Zenletia.Common.Tools.AstDelegate<SqlAddColumnScopeClause,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the AddColumnScopeClauseDelegate clas.
		/// </summary>
		public AddColumnScopeClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// This delegate is bound to add-column scope clauses.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a AddColumnScopeClause node
		/// </summary>
		protected override void Visit(SqlAddColumnScopeClause node, TContext ctx) {
			// This forwards the scope-clause node to the provider.
			this.owner.VisitAddColumnScopeClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a AddColumnScopeClause node
		/// </summary>
		protected override void BeforeChildren(SqlAddColumnScopeClause node, TContext ctx) {
			this.owner.BeforeChildrenAddColumnScopeClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a AddColumnScopeClause node
		/// </summary>
		protected override void AfterChildren(SqlAddColumnScopeClause node, TContext ctx) { 
			this.owner.AfterChildrenAddColumnScopeClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlAddColumnScopeClause node, TContext ctx) {
			this.owner.EnterNodeAddColumnScopeClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlAddColumnScopeClause node, TContext ctx) {
			this.owner.ExitNodeAddColumnScopeClause(node, ctx);
		}
	}

	/// <summary>
	/// Class for AlterColumnDataTypeClause nodes delegates
	/// </summary>
	private class AlterColumnDataTypeClauseDelegate : Zenletia.Common.Tools.AstDelegate<SqlAlterColumnDataTypeClause,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the AlterColumnDataTypeClauseDelegate clas.
		/// </summary>
		public AlterColumnDataTypeClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// This delegate is bound to data-type change clauses.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a AlterColumnDataTypeClause node
		/// </summary>
		protected override void Visit(SqlAlterColumnDataTypeClause node, TContext ctx) {
			// A data-type change node is handed to the provider unchanged.
			this.owner.VisitAlterColumnDataTypeClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a AlterColumnDataTypeClause node
		/// </summary>
		protected override void BeforeChildren(SqlAlterColumnDataTypeClause node, TContext ctx) {
			this.owner.BeforeChildrenAlterColumnDataTypeClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a AlterColumnDataTypeClause node
		/// </summary>
		protected override void AfterChildren(SqlAlterColumnDataTypeClause node, TContext ctx) { 
			this.owner.AfterChildrenAlterColumnDataTypeClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlAlterColumnDataTypeClause node, TContext ctx) {
			this.owner.EnterNodeAlterColumnDataTypeClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlAlterColumnDataTypeClause node, TContext ctx) {
			this.owner.ExitNodeAlterColumnDataTypeClause(node, ctx);
		}
	}

	/// <summary>
	/// Class for AlterDropColumnDefaultClause nodes delegates
	/// </summary>
	private class AlterDropColumnDefaultClauseDelegate : Zenletia.Common.Tools.AstDelegate<SqlAlterDropColumnDefaultClause,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the AlterDropColumnDefaultClauseDelegate clas.
		/// </summary>
		public AlterDropColumnDefaultClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// AlterDropColumnDefaultClause and AlterTableDropColumnDefaultClause are separate node
			// types, each with its own delegate. A hook written for one does not fire for the
			// other.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a AlterDropColumnDefaultClause node
		/// </summary>
		protected override void Visit(SqlAlterDropColumnDefaultClause node, TContext ctx) {
			// Only the non-table drop-default variant reaches this hook.
			this.owner.VisitAlterDropColumnDefaultClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a AlterDropColumnDefaultClause node
		/// </summary>
		protected override void BeforeChildren(SqlAlterDropColumnDefaultClause node, TContext ctx) {
			this.owner.BeforeChildrenAlterDropColumnDefaultClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a AlterDropColumnDefaultClause node
		/// </summary>
		protected override void AfterChildren(SqlAlterDropColumnDefaultClause node, TContext ctx) { 
			this.owner.AfterChildrenAlterDropColumnDefaultClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlAlterDropColumnDefaultClause node, TContext ctx) {
			this.owner.EnterNodeAlterDropColumnDefaultClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlAlterDropColumnDefaultClause node, TContext ctx) {
			this.owner.ExitNodeAlterDropColumnDefaultClause(node, ctx);
		}
	}

	/// <summary>
	/// Class for AlterIdentityColumnSpecification1 nodes delegates
	/// </summary>
	private class AlterIdentityColumnSpecification1Delegate : Zenletia.Common.Tools.AstDelegate<SqlAlterIdentityColumnSpecification1,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the AlterIdentityColumnSpecification1Delegate clas.
		/// </summary>
		public AlterIdentityColumnSpecification1Delegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// The identity specification comes in two node types, suffixed 1 and 2, and each
			// routes to its own set of hooks. Handle both if the dialect rewrite must cover every
			// identity change.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a AlterIdentityColumnSpecification1 node
		/// </summary>
		protected override void Visit(SqlAlterIdentityColumnSpecification1 node, TContext ctx) {
			// Only the variant-1 identity node reaches this hook.
			this.owner.VisitAlterIdentityColumnSpecification1(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a AlterIdentityColumnSpecification1 node
		/// </summary>
		protected override void BeforeChildren(SqlAlterIdentityColumnSpecification1 node, TContext ctx) {
			this.owner.BeforeChildrenAlterIdentityColumnSpecification1(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a AlterIdentityColumnSpecification1 node
		/// </summary>
		protected override void AfterChildren(SqlAlterIdentityColumnSpecification1 node, TContext ctx) { 
			this.owner.AfterChildrenAlterIdentityColumnSpecification1(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlAlterIdentityColumnSpecification1 node, TContext ctx) {
			this.owner.EnterNodeAlterIdentityColumnSpecification1(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlAlterIdentityColumnSpecification1 node, TContext ctx) {
			this.owner.ExitNodeAlterIdentityColumnSpecification1(node, ctx);
		}
	}

	/// <summary>
	/// Class for AlterIdentityColumnSpecification2 nodes delegates
	/// </summary>
	private class AlterIdentityColumnSpecification2Delegate : Zenletia.Common.Tools.AstDelegate<SqlAlterIdentityColumnSpecification2,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the AlterIdentityColumnSpecification2Delegate clas.
		/// </summary>
		public AlterIdentityColumnSpecification2Delegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// This delegate is bound to the variant-2 identity node only.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a AlterIdentityColumnSpecification2 node
		/// </summary>
		protected override void Visit(SqlAlterIdentityColumnSpecification2 node, TContext ctx) {
			// Only the variant-2 identity node reaches this hook. The variant-1 hooks are not
			// called for it.
			this.owner.VisitAlterIdentityColumnSpecification2(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a AlterIdentityColumnSpecification2 node
		/// </summary>
		protected override void BeforeChildren(SqlAlterIdentityColumnSpecification2 node, TContext ctx) {
			this.owner.BeforeChildrenAlterIdentityColumnSpecification2(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a AlterIdentityColumnSpecification2 node
		/// </summary>
		protected override void AfterChildren(SqlAlterIdentityColumnSpecification2 node, TContext ctx) { 
			this.owner.AfterChildrenAlterIdentityColumnSpecification2(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlAlterIdentityColumnSpecification2 node, TContext ctx) {
			this.owner.EnterNodeAlterIdentityColumnSpecification2(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlAlterIdentityColumnSpecification2 node, TContext ctx) {
			this.owner.ExitNodeAlterIdentityColumnSpecification2(node, ctx);
		}
	}

	/// <summary>
	/// Class for AlterTableDropColumnDefaultClause nodes delegates
	/// </summary>
	private class AlterTableDropColumnDefaultClauseDelegate : Zenletia.Common.Tools.AstDelegate<SqlAlterTableDropColumnDefaultClause,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the AlterTableDropColumnDefaultClauseDelegate clas.
		/// </summary>
		public AlterTableDropColumnDefaultClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// This is the table-level drop-default variant. It is kept apart from
			// AlterDropColumnDefaultClause.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a AlterTableDropColumnDefaultClause node
		/// </summary>
		protected override void Visit(SqlAlterTableDropColumnDefaultClause node, TContext ctx) {
			// Only the table-level drop-default node reaches this hook.
			this.owner.VisitAlterTableDropColumnDefaultClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a AlterTableDropColumnDefaultClause node
		/// </summary>
		protected override void BeforeChildren(SqlAlterTableDropColumnDefaultClause node, TContext ctx) {
			this.owner.BeforeChildrenAlterTableDropColumnDefaultClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a AlterTableDropColumnDefaultClause node
		/// </summary>
		protected override void AfterChildren(SqlAlterTableDropColumnDefaultClause node, TContext ctx) { 
			this.owner.AfterChildrenAlterTableDropColumnDefaultClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlAlterTableDropColumnDefaultClause node, TContext ctx) {
			this.owner.EnterNodeAlterTableDropColumnDefaultClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlAlterTableDropColumnDefaultClause node, TContext ctx) {
			this.owner.ExitNodeAlterTableDropColumnDefaultClause(node, ctx);
		}
	}

	/// <summary>
	/// Class for DropColumnNotNullClause nodes delegates
	/// </summary>
	private class DropColumnNotNullClauseDelegate : Zenletia.Common.Tools.AstDelegate<SqlDropColumnNotNullClause,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the DropColumnNotNullClauseDelegate clas.
		/// </summary>
		public DropColumnNotNullClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// This delegate is bound to the clause that drops a column's NOT NULL.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a DropColumnNotNullClause node
		/// </summary>
		protected override void Visit(SqlDropColumnNotNullClause node, TContext ctx) {
			// This forwards the drop-not-null node to the provider.
			this.owner.VisitDropColumnNotNullClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a DropColumnNotNullClause node
		/// </summary>
		protected override void BeforeChildren(SqlDropColumnNotNullClause node, TContext ctx) {
			this.owner.BeforeChildrenDropColumnNotNullClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a DropColumnNotNullClause node
		/// </summary>
		protected override void AfterChildren(SqlDropColumnNotNullClause node, TContext ctx) { 
			this.owner.AfterChildrenDropColumnNotNullClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlDropColumnNotNullClause node, TContext ctx) {
			this.owner.EnterNodeDropColumnNotNullClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlDropColumnNotNullClause node, TContext ctx) {
			this.owner.ExitNodeDropColumnNotNullClause(node, ctx);
		}
	}

	/// <summary>
	/// Class for DropColumnScopeClause nodes delegates
	/// </summary>
	private class DropColumnScopeClauseDelegate : Zenletia.Common.Tools.AstDelegate<SqlDropColumnScopeClause,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the DropColumnScopeClauseDelegate clas.
		/// </summary>
		public DropColumnScopeClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// This delegate is bound to drop-scope clauses. It is the counterpart of
			// AddColumnScopeClauseDelegate.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a DropColumnScopeClause node
		/// </summary>
		protected override void Visit(SqlDropColumnScopeClause node, TContext ctx) {
			this.owner.VisitDropColumnScopeClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a DropColumnScopeClause node
		/// </summary>
		protected override void BeforeChildren(SqlDropColumnScopeClause node, TContext ctx) {
			this.owner.BeforeChildrenDropColumnScopeClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a DropColumnScopeClause node
		/// </summary>
		protected override void AfterChildren(SqlDropColumnScopeClause node, TContext ctx) { 
			this.owner.AfterChildrenDropColumnScopeClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlDropColumnScopeClause node, TContext ctx) {
			this.owner.EnterNodeDropColumnScopeClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlDropColumnScopeClause node, TContext ctx) {
			this.owner.ExitNodeDropColumnScopeClause(node, ctx);
		}
	}

	/// <summary>
	/// Class for DropGenerationExpressionClause nodes delegates
	/// </summary>
	private class DropGenerationExpressionClauseDelegate : Zenletia.Common.Tools.AstDelegate<SqlDropGenerationExpressionClause,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the DropGenerationExpressionClauseDelegate clas.
		/// </summary>
		public DropGenerationExpressionClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// This delegate is bound to clauses that drop a generation expression.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a DropGenerationExpressionClause node
		/// </summary>
		protected override void Visit(SqlDropGenerationExpressionClause node, TContext ctx) {
			this.owner.VisitDropGenerationExpressionClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a DropGenerationExpressionClause node
		/// </summary>
		protected override void BeforeChildren(SqlDropGenerationExpressionClause node, TContext ctx) {
			this.owner.BeforeChildrenDropGenerationExpressionClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a DropGenerationExpressionClause node
		/// </summary>
		protected override void AfterChildren(SqlDropGenerationExpressionClause node, TContext ctx) { 
			this.owner.AfterChildrenDropGenerationExpressionClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlDropGenerationExpressionClause node, TContext ctx) {
			this.owner.EnterNodeDropGenerationExpressionClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlDropGenerationExpressionClause node, TContext ctx) {
			this.owner.ExitNodeDropGenerationExpressionClause(node, ctx);
		}
	}

	/// <summary>
	/// Class for DropIdentityPropertyClause nodes delegates
	/// </summary>
	private class DropIdentityPropertyClauseDelegate : Zenletia.Common.Tools.AstDelegate<SqlDropIdentityPropertyClause,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the DropIdentityPropertyClauseDelegate clas.
		/// </summary>
		public DropIdentityPropertyClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// This delegate is bound to clauses that drop the identity property.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a DropIdentityPropertyClause node
		/// </summary>
		protected override void Visit(SqlDropIdentityPropertyClause node, TContext ctx) {
			this.owner.VisitDropIdentityPropertyClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a DropIdentityPropertyClause node
		/// </summary>
		protected override void BeforeChildren(SqlDropIdentityPropertyClause node, TContext ctx) {
			this.owner.BeforeChildrenDropIdentityPropertyClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a DropIdentityPropertyClause node
		/// </summary>
		protected override void AfterChildren(SqlDropIdentityPropertyClause node, TContext ctx) { 
			this.owner.AfterChildrenDropIdentityPropertyClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlDropIdentityPropertyClause node, TContext ctx) {
			this.owner.EnterNodeDropIdentityPropertyClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlDropIdentityPropertyClause node, TContext ctx) {
			this.owner.ExitNodeDropIdentityPropertyClause(node, ctx);
		}
	}

	/// <summary>
	/// Class for SetColumnDefaultClause nodes delegates
	/// </summary>
	private class SetColumnDefaultClauseDelegate : Zenletia.Common.Tools.AstDelegate<SqlSetColumnDefaultClause,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the SetColumnDefaultClauseDelegate clas.
		/// </summary>
		public SetColumnDefaultClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// SetColumnDefaultClause and TableSetColumnDefaultClause are distinct node types with
			// separate hooks, like the drop-default pair.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a SetColumnDefaultClause node
		/// </summary>
		protected override void Visit(SqlSetColumnDefaultClause node, TContext ctx) {
			// Only the non-table set-default variant reaches this hook.
			this.owner.VisitSetColumnDefaultClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a SetColumnDefaultClause node
		/// </summary>
		protected override void BeforeChildren(SqlSetColumnDefaultClause node, TContext ctx) {
			this.owner.BeforeChildrenSetColumnDefaultClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a SetColumnDefaultClause node
		/// </summary>
		protected override void AfterChildren(SqlSetColumnDefaultClause node, TContext ctx) { 
			this.owner.AfterChildrenSetColumnDefaultClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlSetColumnDefaultClause node, TContext ctx) {
			this.owner.EnterNodeSetColumnDefaultClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlSetColumnDefaultClause node, TContext ctx) {
			this.owner.ExitNodeSetColumnDefaultClause(node, ctx);
		}
	}

	/// <summary>
	/// Class for SetColumnNotNullClause nodes delegates
	/// </summary>
	private class SetColumnNotNullClauseDelegate : Zenletia.Common.Tools.AstDelegate<SqlSetColumnNotNullClause,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the SetColumnNotNullClauseDelegate clas.
		/// </summary>
		public SetColumnNotNullClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// This delegate is bound to clauses that set a column to NOT NULL.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a SetColumnNotNullClause node
		/// </summary>
		protected override void Visit(SqlSetColumnNotNullClause node, TContext ctx) {
			this.owner.VisitSetColumnNotNullClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a SetColumnNotNullClause node
		/// </summary>
		protected override void BeforeChildren(SqlSetColumnNotNullClause node, TContext ctx) {
			this.owner.BeforeChildrenSetColumnNotNullClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a SetColumnNotNullClause node
		/// </summary>
		protected override void AfterChildren(SqlSetColumnNotNullClause node, TContext ctx) { 
			this.owner.AfterChildrenSetColumnNotNullClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlSetColumnNotNullClause node, TContext ctx) {
			this.owner.EnterNodeSetColumnNotNullClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlSetColumnNotNullClause node, TContext ctx) {
			this.owner.ExitNodeSetColumnNotNullClause(node, ctx);
		}
	}

	/// <summary>
	/// Class for TableSetColumnDefaultClause nodes delegates
	/// </summary>
	private class TableSetColumnDefaultClauseDelegate : Zenletia.Common.Tools.AstDelegate<SqlTableSetColumnDefaultClause,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the TableSetColumnDefaultClauseDelegate clas.
		/// </summary>
		public TableSetColumnDefaultClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// This is the table-level set-default variant. Its hooks are separate from
			// SetColumnDefaultClause's.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a TableSetColumnDefaultClause node
		/// </summary>
		protected override void Visit(SqlTableSetColumnDefaultClause node, TContext ctx) {
			// Only the table-level set-default node reaches this hook.
			this.owner.VisitTableSetColumnDefaultClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a TableSetColumnDefaultClause node
		/// </summary>
		protected override void BeforeChildren(SqlTableSetColumnDefaultClause node, TContext ctx) {
			this.owner.BeforeChildrenTableSetColumnDefaultClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a TableSetColumnDefaultClause node
		/// </summary>
		protected override void AfterChildren(SqlTableSetColumnDefaultClause node, TContext ctx) { 
			this.owner.AfterChildrenTableSetColumnDefaultClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlTableSetColumnDefaultClause node, TContext ctx) {
			this.owner.EnterNodeTableSetColumnDefaultClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlTableSetColumnDefaultClause node, TContext ctx) {
			this.owner.ExitNodeTableSetColumnDefaultClause(node, ctx);
		}
	}

	/// <summary>
	/// Class for DropColumnDefinition nodes delegates
	/// </summary>
	private class DropColumnDefinitionDelegate : Zenletia.Common.Tools.AstDelegate<SqlDropColumnDefinition,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the DropColumnDefinitionDelegate clas.
		/// </summary>
		public DropColumnDefinitionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// This delegate is bound to drop-column definitions.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a DropColumnDefinition node
		/// </summary>
		protected override void Visit(SqlDropColumnDefinition node, TContext ctx) {
			this.owner.VisitDropColumnDefinition(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a DropColumnDefinition node
		/// </summary>
		protected override void BeforeChildren(SqlDropColumnDefinition node, TContext ctx) {
			this.owner.BeforeChildrenDropColumnDefinition(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a DropColumnDefinition node
		/// </summary>
		protected override void AfterChildren(SqlDropColumnDefinition node, TContext ctx) { 
			this.owner.AfterChildrenDropColumnDefinition(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlDropColumnDefinition node, TContext ctx) {
			this.owner.EnterNodeDropColumnDefinition(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlDropColumnDefinition node, TContext ctx) {
			this.owner.ExitNodeDropColumnDefinition(node, ctx);
		}
	}

	/// <summary>
	/// Class for DropSystemVersioningClause nodes delegates
	/// </summary>
	private class DropSystemVersioningClauseDelegate : Zenletia.Common.Tools.AstDelegate<SqlDropSystemVersioningClause,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the DropSystemVersioningClauseDelegate clas.
		/// </summary>
		public DropSystemVersioningClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// This delegate is bound to clauses that drop system versioning.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a DropSystemVersioningClause node
		/// </summary>
		protected override void Visit(SqlDropSystemVersioningClause node, TContext ctx) {
			this.owner.VisitDropSystemVersioningClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a DropSystemVersioningClause node
		/// </summary>
		protected override void BeforeChildren(SqlDropSystemVersioningClause node, TContext ctx) {
			this.owner.BeforeChildrenDropSystemVersioningClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a DropSystemVersioningClause node
		/// </summary>
		protected override void AfterChildren(SqlDropSystemVersioningClause node, TContext ctx) { 
			this.owner.AfterChildrenDropSystemVersioningClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlDropSystemVersioningClause node, TContext ctx) {
			this.owner.EnterNodeDropSystemVersioningClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlDropSystemVersioningClause node, TContext ctx) {
			this.owner.ExitNodeDropSystemVersioningClause(node, ctx);
		}
	}

	/// <summary>
	/// Class for DropTableConstraintDefinition nodes delegates
	/// </summary>
	private class DropTableConstraintDefinitionDelegate : Zenletia.Common.Tools.AstDelegate<SqlDropTableConstraintDefinition,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the DropTableConstraintDefinitionDelegate clas.
		/// </summary>
		public DropTableConstraintDefinitionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// This delegate is bound to drop-constraint definitions.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a DropTableConstraintDefinition node
		/// </summary>
		protected override void Visit(SqlDropTableConstraintDefinition node, TContext ctx) {
			this.owner.VisitDropTableConstraintDefinition(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a DropTableConstraintDefinition node
		/// </summary>
		protected override void BeforeChildren(SqlDropTableConstraintDefinition node, TContext ctx) {
			this.owner.BeforeChildrenDropTableConstraintDefinition(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a DropTableConstraintDefinition node
		/// </summary>
		protected override void AfterChildren(SqlDropTableConstraintDefinition node, TContext ctx) { 
			this.owner.AfterChildrenDropTableConstraintDefinition(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlDropTableConstraintDefinition node, TContext ctx) {
			this.owner.EnterNodeDropTableConstraintDefinition(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlDropTableConstraintDefinition node, TContext ctx) {
			this.owner.ExitNodeDropTableConstraintDefinition(node, ctx);
		}
	}

	/// <summary>
	/// Class for DropTablePeriodDefinition nodes delegates
	/// </summary>
	private class DropTablePeriodDefinitionDelegate : Zenletia.Common.Tools.AstDelegate<SqlDropTablePeriodDefinition,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the DropTablePeriodDefinitionDelegate clas.
		/// </summary>
		public DropTablePeriodDefinitionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// This delegate is bound to drop-period definitions.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a DropTablePeriodDefinition node
		/// </summary>
		protected override void Visit(SqlDropTablePeriodDefinition node, TContext ctx) {
			this.owner.VisitDropTablePeriodDefinition(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a DropTablePeriodDefinition node
		/// </summary>
		protected override void BeforeChildren(SqlDropTablePeriodDefinition node, TContext ctx) {
			this.owner.BeforeChildrenDropTablePeriodDefinition(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a DropTablePeriodDefinition node
		/// </summary>
		protected override void AfterChildren(SqlDropTablePeriodDefinition node, TContext ctx) { 
			this.owner.AfterChildrenDropTablePeriodDefinition(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlDropTablePeriodDefinition node, TContext ctx) {
			this.owner.EnterNodeDropTablePeriodDefinition(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlDropTablePeriodDefinition node, TContext ctx) {
			this.owner.ExitNodeDropTablePeriodDefinition(node, ctx);
		}
	}

	/// <summary>
	/// Class for AddSystemTimePeriodColumnList nodes delegates
	/// </summary>
	private class AddSystemTimePeriodColumnListDelegate : Zenletia.Common.Tools.AstDelegate<SqlAddSystemTimePeriodColumnList,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the AddSystemTimePeriodColumnListDelegate clas.
		/// </summary>
		public AddSystemTimePeriodColumnListDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// This delegate is bound to the column list of an added system-time period.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a AddSystemTimePeriodColumnList node
		/// </summary>
		protected override void Visit(SqlAddSystemTimePeriodColumnList node, TContext ctx) {
			this.owner.VisitAddSystemTimePeriodColumnList(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a AddSystemTimePeriodColumnList node
		/// </summary>
		protected override void BeforeChildren(SqlAddSystemTimePeriodColumnList node, TContext ctx) {
			this.owner.BeforeChildrenAddSystemTimePeriodColumnList(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a AddSystemTimePeriodColumnList node
		/// </summary>
		protected override void AfterChildren(SqlAddSystemTimePeriodColumnList node, TContext ctx) { 
			this.owner.AfterChildrenAddSystemTimePeriodColumnList(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlAddSystemTimePeriodColumnList node, TContext ctx) {
			this.owner.EnterNodeAddSystemTimePeriodColumnList(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlAddSystemTimePeriodColumnList node, TContext ctx) {
			this.owner.ExitNodeAddSystemTimePeriodColumnList(node, ctx);
		}
	}

	/// <summary>
	/// Class for AddSystemVersioningClause nodes delegates
	/// </summary>
	private class AddSystemVersioningClauseDelegate : Zenletia.Common.Tools.AstDelegate<SqlAddSystemVersioningClause,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the AddSystemVersioningClauseDelegate clas.
		/// </summary>
		public AddSystemVersioningClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// This delegate is bound to clauses that add system versioning. It is the counterpart
			// of DropSystemVersioningClauseDelegate.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a AddSystemVersioningClause node
		/// </summary>
		protected override void Visit(SqlAddSystemVersioningClause node, TContext ctx) {
			this.owner.VisitAddSystemVersioningClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a AddSystemVersioningClause node
		/// </summary>
		protected override void BeforeChildren(SqlAddSystemVersioningClause node, TContext ctx) {
			this.owner.BeforeChildrenAddSystemVersioningClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a AddSystemVersioningClause node
		/// </summary>
		protected override void AfterChildren(SqlAddSystemVersioningClause node, TContext ctx) { 
			this.owner.AfterChildrenAddSystemVersioningClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlAddSystemVersioningClause node, TContext ctx) {
			this.owner.EnterNodeAddSystemVersioningClause(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlAddSystemVersioningClause node, TContext ctx) {
			this.owner.ExitNodeAddSystemVersioningClause(node, ctx);
		}
	}

	/// <summary>
	/// Class for AddTableElement nodes delegates
	/// </summary>
	private class AddTableElementDelegate : Zenletia.Common.Tools.AstDelegate<SqlAddTableElement,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the AddTableElementDelegate clas.
		/// </summary>
		public AddTableElementDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// This delegate is bound to the general add-table-element node.
			// SqlAddColumnTableElement has its own delegate, so add-column nodes are routed there
			// rather than here.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a AddTableElement node
		/// </summary>
		protected override void Visit(SqlAddTableElement node, TContext ctx) {
			this.owner.VisitAddTableElement(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a AddTableElement node
		/// </summary>
		protected override void BeforeChildren(SqlAddTableElement node, TContext ctx) {
			this.owner.BeforeChildrenAddTableElement(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a AddTableElement node
		/// </summary>
		protected override void AfterChildren(SqlAddTableElement node, TContext ctx) { 
			this.owner.AfterChildrenAddTableElement(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlAddTableElement node, TContext ctx) {
			this.owner.EnterNodeAddTableElement(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlAddTableElement node, TContext ctx) {
			this.owner.ExitNodeAddTableElement(node, ctx);
		}
	}

	/// <summary>
	/// Class for AlterColumnDefinition nodes delegates
	/// </summary>
	private class AlterColumnDefinitionDelegate : Zenletia.Common.Tools.AstDelegate<SqlAlterColumnDefinition,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the AlterColumnDefinitionDelegate clas.
		/// </summary>
		public AlterColumnDefinitionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// This delegate is bound to alter-column definitions. The individual column clauses
			// above each have their own delegates.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a AlterColumnDefinition node
		/// </summary>
		protected override void Visit(SqlAlterColumnDefinition node, TContext ctx) {
			this.owner.VisitAlterColumnDefinition(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a AlterColumnDefinition node
		/// </summary>
		protected override void BeforeChildren(SqlAlterColumnDefinition node, TContext ctx) {
			this.owner.BeforeChildrenAlterColumnDefinition(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a AlterColumnDefinition node
		/// </summary>
		protected override void AfterChildren(SqlAlterColumnDefinition node, TContext ctx) { 
			this.owner.AfterChildrenAlterColumnDefinition(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlAlterColumnDefinition node, TContext ctx) {
			this.owner.EnterNodeAlterColumnDefinition(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlAlterColumnDefinition node, TContext ctx) {
			this.owner.ExitNodeAlterColumnDefinition(node, ctx);
		}
	}

	/// <summary>
	/// Class for AlterRename nodes delegates
	/// </summary>
	private class AlterRenameDelegate : Zenletia.Common.Tools.AstDelegate<SqlAlterRename,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the AlterRenameDelegate clas.
		/// </summary>
		public AlterRenameDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// This delegate is bound to rename nodes.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a AlterRename node
		/// </summary>
		protected override void Visit(SqlAlterRename node, TContext ctx) {
			// A rename node is handed to the provider's Visit hook unchanged.
			this.owner.VisitAlterRename(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits of the children nodes of a AlterRename node
		/// </summary>
		protected override void BeforeChildren(SqlAlterRename node, TContext ctx) {
			this.owner.BeforeChildrenAlterRename(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits of the children nodes of a AlterRename node
		/// </summary>
		protected override void AfterChildren(SqlAlterRename node, TContext ctx) { 
			this.owner.AfterChildrenAlterRename(node, ctx);
		}
		/// <summary>
		/// Use to process logic before the visits shared by all nodes
		/// </summary>
		protected override void EnterNode(SqlAlterRename node, TContext ctx) {
			this.owner.EnterNodeAlterRename(node, ctx);
		}
		/// <summary>
		/// Use to process logic after the visits shared by all nodes
		/// </summary>
		protected override void ExitNode(SqlAlterRename node, TContext ctx) {
			this.owner.ExitNodeAlterRename(node, ctx);
		}
	}

	/// <summary>
	/// Class for AlterTableAttachPartition nodes delegates
	/// </summary>
	private partial class AlterTableAttachPartitionDelegate : Zenletia.Common.Tools.AstDelegate<SqlAlterTableAttachPartition,TContext>
	{
		/// <summary>
		/// The delegate provider
		/// </summary>
		private readonly SqlDelegateProvider<TContext> owner;

		/// <summary>
		/// It Initializes a new instance of the AlterTableAttachPartitionDelegate clas.
		/// </summary>
		public AlterTableAttachPartitionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base (request) { 
			// The owner is kept so the one overridden hook, Visit, can call back into the
			// provider, just as the other delegates do.
			this.owner = owner;
		}
		/// <summary>
		/// Use to visit a AlterTableAttachPartition node
		/// </summary>
		protected override void Visit(SqlAlterTableAttachPartition node, TContext ctx) {
			// Only Visit is forwarded in this part of the partial class, so for attach-partition
			// nodes the owner's BeforeChildren, AfterChildren, EnterNode and ExitNode hooks are
			// not reached from here. A handler added to those hooks will not run for this node
			// unless another part of the class forwards it.
			this.owner.VisitAlterTableAttachPartition(node, ctx);
		}
	}
}
}
#pragma warning restore
