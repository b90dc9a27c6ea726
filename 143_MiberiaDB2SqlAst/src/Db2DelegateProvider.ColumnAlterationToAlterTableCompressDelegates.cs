/*
 * Routes visitor callbacks for DB2 column-alteration, compress and ALTER TABLE syntax-tree nodes
 * to per-node hook methods on the enclosing Db2DelegateProvider. Each private nested class binds
 * one node type to AstDelegate. It takes the owning provider and a VisitorRequest when built, and
 * forwards every hook it overrides, with the same node and context, to the owner method named
 * after that hook and node. The wrappers keep no state beyond the owner reference, so all
 * behaviour and shared data live in the provider and in TContext. The attach-partition wrapper
 * converts its node to SqlAlterTableAttachPartition before forwarding, and the compress wrapper
 * forwards only Visit and BeforeChildren.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast;

public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
{

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class ColumnAlterationCompressDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2ColumnAlterationCompress, TContext>(request)
	{
		/// <summary>
		/// The primary-constructor parameter is copied into a readonly field so the owner cannot be
		/// reassigned after construction. Every hook below calls through this one provider
		/// instance.
		/// </summary>
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// The generic base already types the node as Db2ColumnAlterationCompress, so no cast is
		/// needed here. The owner method receives exactly the node and context passed in.
		/// </summary>
		protected override void Visit(Db2ColumnAlterationCompress node, TContext ctx)
		{
			this.owner.VisitColumnAlterationCompress(node, ctx);
		}

		/// <summary>
		/// As a private nested class, this delegate may call members of Db2DelegateProvider
		/// whatever their access level. The per-node hook methods can therefore be non-public and
		/// still be reached from here.
		/// </summary>
		protected override void BeforeChildren(Db2ColumnAlterationCompress node, TContext ctx)
		{
			this.owner.BeforeChildrenColumnAlterationCompress(node, ctx);
		}

		/// <summary>
		/// AfterChildren and BeforeChildren forward to separate owner methods, so work placed in
		/// one never runs from the other. When each is invoked relative to the children is decided
		/// by the AstDelegate base, not here.
		/// </summary>
		protected override void AfterChildren(Db2ColumnAlterationCompress node, TContext ctx)
		{
			this.owner.AfterChildrenColumnAlterationCompress(node, ctx);
		}

		/// <summary>
		/// EnterNode and ExitNode are a second pair of hooks. Like the others, they pass ctx
		/// through unchanged, so anything gathered between them must be kept in TContext or in the
		/// owner.
		/// </summary>
		protected override void EnterNode(Db2ColumnAlterationCompress node, TContext ctx)
		{
			this.owner.EnterNodeColumnAlterationCompress(node, ctx);
		}

		protected override void ExitNode(Db2ColumnAlterationCompress node, TContext ctx)
		{
			this.owner.ExitNodeColumnAlterationCompress(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class ColumnAlterationDropColumnSecurityDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2ColumnAlterationDropColumnSecurity, TContext>(request)
	{
		/// <summary>
		/// This reference is the only state the delegate keeps. Two delegates built with the same
		/// owner therefore share everything through that provider and affect each other only
		/// through it.
		/// </summary>
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// The VisitorRequest given at construction goes only to the AstDelegate base; this
		/// override neither reads nor changes it. It just hands node and ctx to the owner's
		/// drop-column-security visit hook.
		/// </summary>
		protected override void Visit(Db2ColumnAlterationDropColumnSecurity node, TContext ctx)
		{
			this.owner.VisitColumnAlterationDropColumnSecurity(node, ctx);
		}

		protected override void BeforeChildren(Db2ColumnAlterationDropColumnSecurity node, TContext ctx)
		{
			this.owner.BeforeChildrenColumnAlterationDropColumnSecurity(node, ctx);
		}

		protected override void AfterChildren(Db2ColumnAlterationDropColumnSecurity node, TContext ctx)
		{
			this.owner.AfterChildrenColumnAlterationDropColumnSecurity(node, ctx);
		}

		protected override void EnterNode(Db2ColumnAlterationDropColumnSecurity node, TContext ctx)
		{
			this.owner.EnterNodeColumnAlterationDropColumnSecurity(node, ctx);
		}

		/// <summary>
		/// Exceptions thrown by the owner's hook are not caught here. They propagate to whatever
		/// invoked this delegate, and any later hooks for the node are then up to the caller.
		/// </summary>
		protected override void ExitNode(Db2ColumnAlterationDropColumnSecurity node, TContext ctx)
		{
			this.owner.ExitNodeColumnAlterationDropColumnSecurity(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class ColumnAlterationDropGeneratedDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2ColumnAlterationDropGenerated, TContext>(request)
	{
		/// <summary>
		/// A null owner passed to the constructor is not checked. It would only show up as a
		/// NullReferenceException when the first hook calls through this field.
		/// </summary>
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// Each override maps one-to-one onto an owner method named after the hook followed by
		/// ColumnAlterationDropGenerated. Renaming either side means renaming the other for this
		/// wrapper to compile.
		/// </summary>
		protected override void Visit(Db2ColumnAlterationDropGenerated node, TContext ctx)
		{
			this.owner.VisitColumnAlterationDropGenerated(node, ctx);
		}

		protected override void BeforeChildren(Db2ColumnAlterationDropGenerated node, TContext ctx)
		{
			this.owner.BeforeChildrenColumnAlterationDropGenerated(node, ctx);
		}

		protected override void AfterChildren(Db2ColumnAlterationDropGenerated node, TContext ctx)
		{
			this.owner.AfterChildrenColumnAlterationDropGenerated(node, ctx);
		}

		protected override void EnterNode(Db2ColumnAlterationDropGenerated node, TContext ctx)
		{
			this.owner.EnterNodeColumnAlterationDropGenerated(node, ctx);
		}

		protected override void ExitNode(Db2ColumnAlterationDropGenerated node, TContext ctx)
		{
			this.owner.ExitNodeColumnAlterationDropGenerated(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class ColumnAlterationSecuredDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2ColumnAlterationSecured, TContext>(request)
	{
		/// <summary>
		/// Like the other wrappers, this delegate holds its provider for its whole lifetime and
		/// never swaps it, so every call for Db2ColumnAlterationSecured nodes reaches the same
		/// owner.
		/// </summary>
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// No hook returns a value. The result of visiting a Db2ColumnAlterationSecured node can
		/// only come back through side effects on ctx or on the owner.
		/// </summary>
		protected override void Visit(Db2ColumnAlterationSecured node, TContext ctx)
		{
			this.owner.VisitColumnAlterationSecured(node, ctx);
		}

		protected override void BeforeChildren(Db2ColumnAlterationSecured node, TContext ctx)
		{
			this.owner.BeforeChildrenColumnAlterationSecured(node, ctx);
		}

		protected override void AfterChildren(Db2ColumnAlterationSecured node, TContext ctx)
		{
			this.owner.AfterChildrenColumnAlterationSecured(node, ctx);
		}

		protected override void EnterNode(Db2ColumnAlterationSecured node, TContext ctx)
		{
			this.owner.EnterNodeColumnAlterationSecured(node, ctx);
		}

		protected override void ExitNode(Db2ColumnAlterationSecured node, TContext ctx)
		{
			this.owner.ExitNodeColumnAlterationSecured(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class ColumnAlterationSetDataTypeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2ColumnAlterationSetDataType, TContext>(request)
	{
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// The override's parameter fixes the node type at compile time. For example, visiting a
		/// Db2ColumnAlterationSetDataType node n with context c calls exactly
		/// owner.VisitColumnAlterationSetDataType(n, c).
		/// </summary>
		protected override void Visit(Db2ColumnAlterationSetDataType node, TContext ctx)
		{
			this.owner.VisitColumnAlterationSetDataType(node, ctx);
		}

		protected override void BeforeChildren(Db2ColumnAlterationSetDataType node, TContext ctx)
		{
			this.owner.BeforeChildrenColumnAlterationSetDataType(node, ctx);
		}

		protected override void AfterChildren(Db2ColumnAlterationSetDataType node, TContext ctx)
		{
			this.owner.AfterChildrenColumnAlterationSetDataType(node, ctx);
		}

		protected override void EnterNode(Db2ColumnAlterationSetDataType node, TContext ctx)
		{
			this.owner.EnterNodeColumnAlterationSetDataType(node, ctx);
		}

		protected override void ExitNode(Db2ColumnAlterationSetDataType node, TContext ctx)
		{
			this.owner.ExitNodeColumnAlterationSetDataType(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class ColumnAlterationSetExpressionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2ColumnAlterationSetExpression, TContext>(request)
	{
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// Forwarding is direct and unconditional: the node is passed on even if the owner's method
		/// does nothing with it, and no filtering happens here.
		/// </summary>
		protected override void Visit(Db2ColumnAlterationSetExpression node, TContext ctx)
		{
			this.owner.VisitColumnAlterationSetExpression(node, ctx);
		}

		protected override void BeforeChildren(Db2ColumnAlterationSetExpression node, TContext ctx)
		{
			this.owner.BeforeChildrenColumnAlterationSetExpression(node, ctx);
		}

		protected override void AfterChildren(Db2ColumnAlterationSetExpression node, TContext ctx)
		{
			this.owner.AfterChildrenColumnAlterationSetExpression(node, ctx);
		}

		protected override void EnterNode(Db2ColumnAlterationSetExpression node, TContext ctx)
		{
			this.owner.EnterNodeColumnAlterationSetExpression(node, ctx);
		}

		protected override void ExitNode(Db2ColumnAlterationSetExpression node, TContext ctx)
		{
			this.owner.ExitNodeColumnAlterationSetExpression(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class ColumnAlterationSetGeneratedClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2ColumnAlterationSetGeneratedClause, TContext>(request)
	{
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// The node is forwarded as-is; this wrapper neither inspects nor copies the
		/// generated-clause node before the owner sees it.
		/// </summary>
		protected override void Visit(Db2ColumnAlterationSetGeneratedClause node, TContext ctx)
		{
			this.owner.VisitColumnAlterationSetGeneratedClause(node, ctx);
		}

		protected override void BeforeChildren(Db2ColumnAlterationSetGeneratedClause node, TContext ctx)
		{
			this.owner.BeforeChildrenColumnAlterationSetGeneratedClause(node, ctx);
		}

		protected override void AfterChildren(Db2ColumnAlterationSetGeneratedClause node, TContext ctx)
		{
			this.owner.AfterChildrenColumnAlterationSetGeneratedClause(node, ctx);
		}

		protected override void EnterNode(Db2ColumnAlterationSetGeneratedClause node, TContext ctx)
		{
			this.owner.EnterNodeColumnAlterationSetGeneratedClause(node, ctx);
		}

		protected override void ExitNode(Db2ColumnAlterationSetGeneratedClause node, TContext ctx)
		{
			this.owner.ExitNodeColumnAlterationSetGeneratedClause(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class ColumnAlterationSetHiddenDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2ColumnAlterationSetHidden, TContext>(request)
	{
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// The same node reference and context reach the owner's SetHidden visit hook. Changes the
		/// owner makes to either are visible to whatever traverses next.
		/// </summary>
		protected override void Visit(Db2ColumnAlterationSetHidden node, TContext ctx)
		{
			this.owner.VisitColumnAlterationSetHidden(node, ctx);
		}

		protected override void BeforeChildren(Db2ColumnAlterationSetHidden node, TContext ctx)
		{
			this.owner.BeforeChildrenColumnAlterationSetHidden(node, ctx);
		}

		protected override void AfterChildren(Db2ColumnAlterationSetHidden node, TContext ctx)
		{
			this.owner.AfterChildrenColumnAlterationSetHidden(node, ctx);
		}

		protected override void EnterNode(Db2ColumnAlterationSetHidden node, TContext ctx)
		{
			this.owner.EnterNodeColumnAlterationSetHidden(node, ctx);
		}

		protected override void ExitNode(Db2ColumnAlterationSetHidden node, TContext ctx)
		{
			this.owner.ExitNodeColumnAlterationSetHidden(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class ColumnAlterationSetInlineDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2ColumnAlterationSetInline, TContext>(request)
	{
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// The owner is accessed through this.owner in each hook. Replacing the provider's hook
		/// methods changes what every SetInline callback does without touching this class.
		/// </summary>
		protected override void Visit(Db2ColumnAlterationSetInline node, TContext ctx)
		{
			this.owner.VisitColumnAlterationSetInline(node, ctx);
		}

		protected override void BeforeChildren(Db2ColumnAlterationSetInline node, TContext ctx)
		{
			this.owner.BeforeChildrenColumnAlterationSetInline(node, ctx);
		}

		protected override void AfterChildren(Db2ColumnAlterationSetInline node, TContext ctx)
		{
			this.owner.AfterChildrenColumnAlterationSetInline(node, ctx);
		}

		protected override void EnterNode(Db2ColumnAlterationSetInline node, TContext ctx)
		{
			this.owner.EnterNodeColumnAlterationSetInline(node, ctx);
		}

		protected override void ExitNode(Db2ColumnAlterationSetInline node, TContext ctx)
		{
			this.owner.ExitNodeColumnAlterationSetInline(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class CompressOffDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2CompressOff, TContext>(request)
	{
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// The CompressOff node is handed straight to the owner's visit hook. This wrapper adds no
		/// checks on the node's contents before the call.
		/// </summary>
		protected override void Visit(Db2CompressOff node, TContext ctx)
		{
			this.owner.VisitCompressOff(node, ctx);
		}

		protected override void BeforeChildren(Db2CompressOff node, TContext ctx)
		{
			this.owner.BeforeChildrenCompressOff(node, ctx);
		}

		protected override void AfterChildren(Db2CompressOff node, TContext ctx)
		{
			this.owner.AfterChildrenCompressOff(node, ctx);
		}

		protected override void EnterNode(Db2CompressOff node, TContext ctx)
		{
			this.owner.EnterNodeCompressOff(node, ctx);
		}

		protected override void ExitNode(Db2CompressOff node, TContext ctx)
		{
			this.owner.ExitNodeCompressOff(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class AlterTableAccessControlDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2AlterTableAccessControl, TContext>(request)
	{
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// The owner's AccessControl visit hook receives the Db2AlterTableAccessControl node
		/// unchanged and the caller's context, and whatever it does decides the outcome.
		/// </summary>
		protected override void Visit(Db2AlterTableAccessControl node, TContext ctx)
		{
			this.owner.VisitAlterTableAccessControl(node, ctx);
		}

		protected override void BeforeChildren(Db2AlterTableAccessControl node, TContext ctx)
		{
			this.owner.BeforeChildrenAlterTableAccessControl(node, ctx);
		}

		protected override void AfterChildren(Db2AlterTableAccessControl node, TContext ctx)
		{
			this.owner.AfterChildrenAlterTableAccessControl(node, ctx);
		}

		protected override void EnterNode(Db2AlterTableAccessControl node, TContext ctx)
		{
			this.owner.EnterNodeAlterTableAccessControl(node, ctx);
		}

		protected override void ExitNode(Db2AlterTableAccessControl node, TContext ctx)
		{
			this.owner.ExitNodeAlterTableAccessControl(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class AlterTableActivateNotLoggedDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2AlterTableActivateNotLogged, TContext>(request)
	{
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// Calls go through the field set at construction, never through a new provider, so state
		/// the owner keeps between nodes carries over into this call.
		/// </summary>
		protected override void Visit(Db2AlterTableActivateNotLogged node, TContext ctx)
		{
			this.owner.VisitAlterTableActivateNotLogged(node, ctx);
		}

		protected override void BeforeChildren(Db2AlterTableActivateNotLogged node, TContext ctx)
		{
			this.owner.BeforeChildrenAlterTableActivateNotLogged(node, ctx);
		}

		protected override void AfterChildren(Db2AlterTableActivateNotLogged node, TContext ctx)
		{
			this.owner.AfterChildrenAlterTableActivateNotLogged(node, ctx);
		}

		protected override void EnterNode(Db2AlterTableActivateNotLogged node, TContext ctx)
		{
			this.owner.EnterNodeAlterTableActivateNotLogged(node, ctx);
		}

		protected override void ExitNode(Db2AlterTableActivateNotLogged node, TContext ctx)
		{
			this.owner.ExitNodeAlterTableActivateNotLogged(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class AlterTableAddDistributionClauseDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2AlterTableAddDistributionClause, TContext>(request)
	{
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// A Db2AlterTableAddDistributionClause node reaches the owner under its own DB2 type,
		/// unlike the attach-partition wrapper further down, which converts its node first.
		/// </summary>
		protected override void Visit(Db2AlterTableAddDistributionClause node, TContext ctx)
		{
			this.owner.VisitAlterTableAddDistributionClause(node, ctx);
		}

		protected override void BeforeChildren(Db2AlterTableAddDistributionClause node, TContext ctx)
		{
			this.owner.BeforeChildrenAlterTableAddDistributionClause(node, ctx);
		}

		protected override void AfterChildren(Db2AlterTableAddDistributionClause node, TContext ctx)
		{
			this.owner.AfterChildrenAlterTableAddDistributionClause(node, ctx);
		}

		protected override void EnterNode(Db2AlterTableAddDistributionClause node, TContext ctx)
		{
			this.owner.EnterNodeAlterTableAddDistributionClause(node, ctx);
		}

		protected override void ExitNode(Db2AlterTableAddDistributionClause node, TContext ctx)
		{
			this.owner.ExitNodeAlterTableAddDistributionClause(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class AlterTableAddMaterializedDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2AlterTableAddMaterialized, TContext>(request)
	{
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// The owner method for the AddMaterialized node is resolved at compile time from the
		/// declared node type.
		/// </summary>
		protected override void Visit(Db2AlterTableAddMaterialized node, TContext ctx)
		{
			this.owner.VisitAlterTableAddMaterialized(node, ctx);
		}

		protected override void BeforeChildren(Db2AlterTableAddMaterialized node, TContext ctx)
		{
			this.owner.BeforeChildrenAlterTableAddMaterialized(node, ctx);
		}

		protected override void AfterChildren(Db2AlterTableAddMaterialized node, TContext ctx)
		{
			this.owner.AfterChildrenAlterTableAddMaterialized(node, ctx);
		}

		protected override void EnterNode(Db2AlterTableAddMaterialized node, TContext ctx)
		{
			this.owner.EnterNodeAlterTableAddMaterialized(node, ctx);
		}

		protected override void ExitNode(Db2AlterTableAddMaterialized node, TContext ctx)
		{
			this.owner.ExitNodeAlterTableAddMaterialized(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class AlterTableAddPartitionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2AlterTableAddPartition, TContext>(request)
	{
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// For example, visiting a Db2AlterTableAddPartition node p with context c ends in
		/// owner.VisitAlterTableAddPartition(p, c), with nothing done before or after the call.
		/// </summary>
		protected override void Visit(Db2AlterTableAddPartition node, TContext ctx)
		{
			this.owner.VisitAlterTableAddPartition(node, ctx);
		}

		protected override void BeforeChildren(Db2AlterTableAddPartition node, TContext ctx)
		{
			this.owner.BeforeChildrenAlterTableAddPartition(node, ctx);
		}

		protected override void AfterChildren(Db2AlterTableAddPartition node, TContext ctx)
		{
			this.owner.AfterChildrenAlterTableAddPartition(node, ctx);
		}

		protected override void EnterNode(Db2AlterTableAddPartition node, TContext ctx)
		{
			this.owner.EnterNodeAlterTableAddPartition(node, ctx);
		}

		protected override void ExitNode(Db2AlterTableAddPartition node, TContext ctx)
		{
			this.owner.ExitNodeAlterTableAddPartition(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class AlterTableAddPeriodDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2AlterTableAddPeriod, TContext>(request)
	{
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// The same one-call pattern holds for the period node: the context object is not replaced,
		/// so the owner sees the instance the traversal passed in.
		/// </summary>
		protected override void Visit(Db2AlterTableAddPeriod node, TContext ctx)
		{
			this.owner.VisitAlterTableAddPeriod(node, ctx);
		}

		protected override void BeforeChildren(Db2AlterTableAddPeriod node, TContext ctx)
		{
			this.owner.BeforeChildrenAlterTableAddPeriod(node, ctx);
		}

		protected override void AfterChildren(Db2AlterTableAddPeriod node, TContext ctx)
		{
			this.owner.AfterChildrenAlterTableAddPeriod(node, ctx);
		}

		protected override void EnterNode(Db2AlterTableAddPeriod node, TContext ctx)
		{
			this.owner.EnterNodeAlterTableAddPeriod(node, ctx);
		}

		protected override void ExitNode(Db2AlterTableAddPeriod node, TContext ctx)
		{
			this.owner.ExitNodeAlterTableAddPeriod(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class AlterTableAddRestrictDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2AlterTableAddRestrict, TContext>(request)
	{
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// The delegate adds no ordering between hooks itself. Any order the owner relies on across
		/// the five AddRestrict hooks comes from the base type that calls them.
		/// </summary>
		protected override void Visit(Db2AlterTableAddRestrict node, TContext ctx)
		{
			this.owner.VisitAlterTableAddRestrict(node, ctx);
		}

		protected override void BeforeChildren(Db2AlterTableAddRestrict node, TContext ctx)
		{
			this.owner.BeforeChildrenAlterTableAddRestrict(node, ctx);
		}

		protected override void AfterChildren(Db2AlterTableAddRestrict node, TContext ctx)
		{
			this.owner.AfterChildrenAlterTableAddRestrict(node, ctx);
		}

		protected override void EnterNode(Db2AlterTableAddRestrict node, TContext ctx)
		{
			this.owner.EnterNodeAlterTableAddRestrict(node, ctx);
		}

		protected override void ExitNode(Db2AlterTableAddRestrict node, TContext ctx)
		{
			this.owner.ExitNodeAlterTableAddRestrict(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class AlterTableAddSecurityPolicyDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2AlterTableAddSecurityPolicy, TContext>(request)
	{
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// The security-policy node goes to the owner's visit hook with no access checks here. Any
		/// such rule has to live in the owner method.
		/// </summary>
		protected override void Visit(Db2AlterTableAddSecurityPolicy node, TContext ctx)
		{
			this.owner.VisitAlterTableAddSecurityPolicy(node, ctx);
		}

		protected override void BeforeChildren(Db2AlterTableAddSecurityPolicy node, TContext ctx)
		{
			this.owner.BeforeChildrenAlterTableAddSecurityPolicy(node, ctx);
		}

		protected override void AfterChildren(Db2AlterTableAddSecurityPolicy node, TContext ctx)
		{
			this.owner.AfterChildrenAlterTableAddSecurityPolicy(node, ctx);
		}

		protected override void EnterNode(Db2AlterTableAddSecurityPolicy node, TContext ctx)
		{
			this.owner.EnterNodeAlterTableAddSecurityPolicy(node, ctx);
		}

		protected override void ExitNode(Db2AlterTableAddSecurityPolicy node, TContext ctx)
		{
			this.owner.ExitNodeAlterTableAddSecurityPolicy(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class AlterTableAddVersioningDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2AlterTableAddVersioning, TContext>(request)
	{
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// The node is forwarded with its static type Db2AlterTableAddVersioning, so the owner
		/// overload chosen is the one for that exact type.
		/// </summary>
		protected override void Visit(Db2AlterTableAddVersioning node, TContext ctx)
		{
			this.owner.VisitAlterTableAddVersioning(node, ctx);
		}

		protected override void BeforeChildren(Db2AlterTableAddVersioning node, TContext ctx)
		{
			this.owner.BeforeChildrenAlterTableAddVersioning(node, ctx);
		}

		protected override void AfterChildren(Db2AlterTableAddVersioning node, TContext ctx)
		{
			this.owner.AfterChildrenAlterTableAddVersioning(node, ctx);
		}

		protected override void EnterNode(Db2AlterTableAddVersioning node, TContext ctx)
		{
			this.owner.EnterNodeAlterTableAddVersioning(node, ctx);
		}

		protected override void ExitNode(Db2AlterTableAddVersioning node, TContext ctx)
		{
			this.owner.ExitNodeAlterTableAddVersioning(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class AlterTableAlterCheckDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2AlterTableAlterCheck, TContext>(request)
	{
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// The AlterCheck node and context go to the owner unaltered. Throwing from the owner ends
		/// this call without any cleanup here.
		/// </summary>
		protected override void Visit(Db2AlterTableAlterCheck node, TContext ctx)
		{
			this.owner.VisitAlterTableAlterCheck(node, ctx);
		}

		protected override void BeforeChildren(Db2AlterTableAlterCheck node, TContext ctx)
		{
			this.owner.BeforeChildrenAlterTableAlterCheck(node, ctx);
		}

		protected override void AfterChildren(Db2AlterTableAlterCheck node, TContext ctx)
		{
			this.owner.AfterChildrenAlterTableAlterCheck(node, ctx);
		}

		protected override void EnterNode(Db2AlterTableAlterCheck node, TContext ctx)
		{
			this.owner.EnterNodeAlterTableAlterCheck(node, ctx);
		}

		protected override void ExitNode(Db2AlterTableAlterCheck node, TContext ctx)
		{
			this.owner.ExitNodeAlterTableAlterCheck(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class AlterTableAlterConstraintDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2AlterTableAlterConstraint, TContext>(request)
	{
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// Each hook of this wrapper is a single call. Adding logic here would run for every
		/// Db2AlterTableAlterConstraint visit, before or instead of the owner's method.
		/// </summary>
		protected override void Visit(Db2AlterTableAlterConstraint node, TContext ctx)
		{
			this.owner.VisitAlterTableAlterConstraint(node, ctx);
		}

		protected override void BeforeChildren(Db2AlterTableAlterConstraint node, TContext ctx)
		{
			this.owner.BeforeChildrenAlterTableAlterConstraint(node, ctx);
		}

		protected override void AfterChildren(Db2AlterTableAlterConstraint node, TContext ctx)
		{
			this.owner.AfterChildrenAlterTableAlterConstraint(node, ctx);
		}

		protected override void EnterNode(Db2AlterTableAlterConstraint node, TContext ctx)
		{
			this.owner.EnterNodeAlterTableAlterConstraint(node, ctx);
		}

		protected override void ExitNode(Db2AlterTableAlterConstraint node, TContext ctx)
		{
			this.owner.ExitNodeAlterTableAlterConstraint(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class AlterTableAlterForeignKeyDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2AlterTableAlterForeignKey, TContext>(request)
	{
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// Forwards the foreign-key alteration node to its owner visit hook. The owner's method
		/// alone decides whether anything is emitted or changed.
		/// </summary>
		protected override void Visit(Db2AlterTableAlterForeignKey node, TContext ctx)
		{
			this.owner.VisitAlterTableAlterForeignKey(node, ctx);
		}

		protected override void BeforeChildren(Db2AlterTableAlterForeignKey node, TContext ctx)
		{
			this.owner.BeforeChildrenAlterTableAlterForeignKey(node, ctx);
		}

		protected override void AfterChildren(Db2AlterTableAlterForeignKey node, TContext ctx)
		{
			this.owner.AfterChildrenAlterTableAlterForeignKey(node, ctx);
		}

		protected override void EnterNode(Db2AlterTableAlterForeignKey node, TContext ctx)
		{
			this.owner.EnterNodeAlterTableAlterForeignKey(node, ctx);
		}

		protected override void ExitNode(Db2AlterTableAlterForeignKey node, TContext ctx)
		{
			this.owner.ExitNodeAlterTableAlterForeignKey(node, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private class AlterTableAppendDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2AlterTableAppend, TContext>(request)
	{
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// The Append node is passed through like the others. The delegate relies on the owner
		/// defining all five AlterTableAppend hook methods with matching parameters.
		/// </summary>
		protected override void Visit(Db2AlterTableAppend node, TContext ctx)
		{
			this.owner.VisitAlterTableAppend(node, ctx);
		}

		protected override void BeforeChildren(Db2AlterTableAppend node, TContext ctx)
		{
			this.owner.BeforeChildrenAlterTableAppend(node, ctx);
		}

		protected override void AfterChildren(Db2AlterTableAppend node, TContext ctx)
		{
			this.owner.AfterChildrenAlterTableAppend(node, ctx);
		}

		protected override void EnterNode(Db2AlterTableAppend node, TContext ctx)
		{
			this.owner.EnterNodeAlterTableAppend(node, ctx);
		}

		protected override void ExitNode(Db2AlterTableAppend node, TContext ctx)
		{
			this.owner.ExitNodeAlterTableAppend(node, ctx);
		}
	}

	/// <summary>
	/// Required for enforcing invariant node children
	/// </summary>
	private class AlterTableAttachPartitionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2AlterTableAttachPartition, TContext>(request)
	{
		/// <summary>
		/// This wrapper holds its owner like the others but calls it without the this qualifier;
		/// both forms refer to the same field.
		/// </summary>
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// Assigning the DB2 node to a SqlAlterTableAttachPartition local converts it to that type.
		/// Overload resolution then picks the owner method that accepts the SQL node type rather
		/// than a DB2-specific one.
		/// </summary>
		protected override void Visit(Db2AlterTableAttachPartition node, TContext ctx)
		{
			SqlAlterTableAttachPartition sqlNode = node;
			owner.VisitAlterTableAttachPartition(sqlNode, ctx);
		}

		/// <summary>
		/// Every hook repeats the conversion, so all five owner calls take
		/// SqlAlterTableAttachPartition. A Db2AlterTableAttachPartition node is therefore handled
		/// by the owner methods written for that SQL type.
		/// </summary>
		protected override void BeforeChildren(Db2AlterTableAttachPartition node, TContext ctx)
		{
			SqlAlterTableAttachPartition sqlNode = node;
			owner.BeforeChildrenAlterTableAttachPartition(sqlNode, ctx);
		}

		protected override void AfterChildren(Db2AlterTableAttachPartition node, TContext ctx)
		{
			SqlAlterTableAttachPartition sqlNode = node;
			owner.AfterChildrenAlterTableAttachPartition(sqlNode, ctx);
		}

		/// <summary>
		/// The conversion happens on each call rather than being stored. EnterNode sees the same
		/// converted view of whatever node it is given.
		/// </summary>
		protected override void EnterNode(Db2AlterTableAttachPartition node, TContext ctx)
		{
			SqlAlterTableAttachPartition sqlNode = node;
			owner.EnterNodeAlterTableAttachPartition(sqlNode, ctx);
		}

		/// <summary>
		/// ExitNode follows the same conversion. If the local's declared type were changed to the
		/// DB2 type, the call would bind to a different owner overload, if one exists.
		/// </summary>
		protected override void ExitNode(Db2AlterTableAttachPartition node, TContext ctx)
		{
			SqlAlterTableAttachPartition sqlNode = node;
			owner.ExitNodeAlterTableAttachPartition(sqlNode, ctx);
		}
	}

	/// <summary>
	/// Provides invariant node types
	/// </summary>
	private partial class AlterTableCompressDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request)
		: AstDelegate<Db2AlterTableCompress, TContext>(request)
	{
		/// <summary>
		/// Holds the provider for the compress wrapper. It is built with the same owner and request
		/// shape as the other delegates in this class.
		/// </summary>
		private readonly Db2DelegateProvider<TContext> owner = owner;

		/// <summary>
		/// Forwards the Db2AlterTableCompress node and context directly to the owner's visit hook.
		/// </summary>
		protected override void Visit(Db2AlterTableCompress node, TContext ctx)
		{
			this.owner.VisitAlterTableCompress(node, ctx);
		}

		/// <summary>
		/// In this class only Visit and BeforeChildren are overridden. AfterChildren, EnterNode and
		/// ExitNode for Db2AlterTableCompress do not reach owner methods through this code.
		/// </summary>
		protected override void BeforeChildren(Db2AlterTableCompress node, TContext ctx)
		{
			this.owner.BeforeChildrenAlterTableCompress(node, ctx);
		}
	}
}
