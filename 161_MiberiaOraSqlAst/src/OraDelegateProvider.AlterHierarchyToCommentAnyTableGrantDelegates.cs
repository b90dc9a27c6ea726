/*
 * Routes visitor callbacks for Oracle grant-statement nodes to handler methods on the enclosing
 * provider. Each nested delegate class is bound to one node type through AstDelegate<TNode,
 * TContext> and overrides some of the hooks Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode. Every override passes its node and context straight to an owner method. That method's
 * name is the hook name followed by the node type's name without the Ora prefix. The forwarding
 * methods add no logic, so any behavior, and any state shared between hooks, lives in the
 * provider's methods and in the TContext value passed along.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;

	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		#region Specific delegates
		///////////////////////////// Specifics delegates/////////////////////
		private partial class AlterDimensionGrantDelegate : AstDelegate<OraAlterDimensionGrant, TContext>
		{
			/// <summary>
			/// Hands the enter event for a dimension grant to EnterNodeAlterDimensionGrant with the
			/// node and context unchanged; what actually happens on entry is decided entirely by
			/// that provider method.
			/// </summary>
			protected override void EnterNode (OraAlterDimensionGrant node, TContext ctx) 
			{
				owner.EnterNodeAlterDimensionGrant (node, ctx);
			}
			/// <summary>
			/// Pairs with EnterNode: the same node instance and the same ctx reach
			/// ExitNodeAlterDimensionGrant, so a handler that sets something up in the context on
			/// enter can find it again on exit.
			/// </summary>
			protected override void ExitNode (OraAlterDimensionGrant node, TContext ctx) 
			{
				owner.ExitNodeAlterDimensionGrant (node, ctx);
			}
		}
		/// <summary>
		/// Binds the OraAlterHierarchyGrant node type to the provider's five AlterHierarchyGrant
		/// handlers; every later delegate in this region except the last repeats this exact
		/// five-hook pattern with its own node type.
		/// </summary>
		private class AlterHierarchyGrantDelegate : AstDelegate<OraAlterHierarchyGrant, TContext>
		{
            /// <summary>
            /// Back-reference to the provider whose handler methods receive every hook call; it is
            /// readonly, so a delegate stays tied to the provider it was built with for its whole
            /// life.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
			/// <summary>
			/// The request goes unchanged to the AstDelegate base; owner is not checked here, so a
			/// null owner only shows up as a NullReferenceException the first time one of the hooks
			/// runs.
			/// </summary>
			public AlterHierarchyGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Returns nothing and catches nothing, so an exception thrown by
			/// VisitAlterHierarchyGrant propagates out to whatever code invoked this hook.
			/// </summary>
			protected override void Visit (OraAlterHierarchyGrant node, TContext ctx) 
			{
				owner.VisitAlterHierarchyGrant (node, ctx);
			}
            /// <summary>
            /// The code here only relays to BeforeChildrenAlterHierarchyGrant; when this runs
            /// relative to the node's children is set by AstDelegate, not by this class.
            /// </summary>
            protected override void BeforeChildren (OraAlterHierarchyGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAlterHierarchyGrant (node, ctx);
			}
            /// <summary>
            /// Counterpart of BeforeChildren; the provider receives the same node and ctx, so work
            /// started before the children can be finished here through the context.
            /// </summary>
            protected override void AfterChildren (OraAlterHierarchyGrant node, TContext ctx) 
			{
				owner.AfterChildrenAlterHierarchyGrant (node, ctx);
			}
			/// <summary>
			/// EnterNode and ExitNode are separate hooks from Visit and the children pair, and each
			/// has its own provider method, so changing one handler does not affect the others.
			/// </summary>
			protected override void EnterNode (OraAlterHierarchyGrant node, TContext ctx) 
			{
				owner.EnterNodeAlterHierarchyGrant (node, ctx);
			}
			protected override void ExitNode (OraAlterHierarchyGrant node, TContext ctx) 
			{
				owner.ExitNodeAlterHierarchyGrant (node, ctx);
			}
		}
		/// <summary>
		/// Same five-hook relay for OraAlterIndexTypeGrant; the handler name is derived
		/// mechanically, so Visit on an OraAlterIndexTypeGrant reaches VisitAlterIndexTypeGrant and
		/// ExitNode reaches ExitNodeAlterIndexTypeGrant.
		/// </summary>
		private class AlterIndexTypeGrantDelegate : AstDelegate<OraAlterIndexTypeGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AlterIndexTypeGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// ctx is passed by value: if TContext is a class the handler sees the caller's object,
			/// but if it is a struct any change the handler makes to its parameter is lost when it
			/// returns.
			/// </summary>
			protected override void Visit (OraAlterIndexTypeGrant node, TContext ctx) 
			{
				owner.VisitAlterIndexTypeGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAlterIndexTypeGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAlterIndexTypeGrant (node, ctx);
			}
            protected override void AfterChildren (OraAlterIndexTypeGrant node, TContext ctx) 
			{
				owner.AfterChildrenAlterIndexTypeGrant (node, ctx);
			}
			protected override void EnterNode (OraAlterIndexTypeGrant node, TContext ctx) 
			{
				owner.EnterNodeAlterIndexTypeGrant (node, ctx);
			}
			protected override void ExitNode (OraAlterIndexTypeGrant node, TContext ctx) 
			{
				owner.ExitNodeAlterIndexTypeGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAlterLibraryGrant nodes; because these classes hold no logic, a change in
		/// how library grants are handled belongs in the provider's AlterLibraryGrant methods, not
		/// here.
		/// </summary>
		private class AlterLibraryGrantDelegate : AstDelegate<OraAlterLibraryGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AlterLibraryGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAlterLibraryGrant node, TContext ctx) 
			{
				owner.VisitAlterLibraryGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAlterLibraryGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAlterLibraryGrant (node, ctx);
			}
            protected override void AfterChildren (OraAlterLibraryGrant node, TContext ctx) 
			{
				owner.AfterChildrenAlterLibraryGrant (node, ctx);
			}
			protected override void EnterNode (OraAlterLibraryGrant node, TContext ctx) 
			{
				owner.EnterNodeAlterLibraryGrant (node, ctx);
			}
			protected override void ExitNode (OraAlterLibraryGrant node, TContext ctx) 
			{
				owner.ExitNodeAlterLibraryGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAlterLockdownProfileGrant nodes; none of the five overrides calls its base
		/// implementation, so any body AstDelegate has for these hooks does not run for this node
		/// type.
		/// </summary>
		private class AlterLockdownProfileGrantDelegate : AstDelegate<OraAlterLockdownProfileGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AlterLockdownProfileGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAlterLockdownProfileGrant node, TContext ctx) 
			{
				owner.VisitAlterLockdownProfileGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAlterLockdownProfileGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAlterLockdownProfileGrant (node, ctx);
			}
            protected override void AfterChildren (OraAlterLockdownProfileGrant node, TContext ctx) 
			{
				owner.AfterChildrenAlterLockdownProfileGrant (node, ctx);
			}
			protected override void EnterNode (OraAlterLockdownProfileGrant node, TContext ctx) 
			{
				owner.EnterNodeAlterLockdownProfileGrant (node, ctx);
			}
			protected override void ExitNode (OraAlterLockdownProfileGrant node, TContext ctx) 
			{
				owner.ExitNodeAlterLockdownProfileGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAlterMaterializedViewGrant nodes; the generic argument fixes the node
		/// parameter type, so the provider's handlers receive the concrete grant type without a
		/// cast.
		/// </summary>
		private class AlterMaterializedViewGrantDelegate : AstDelegate<OraAlterMaterializedViewGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AlterMaterializedViewGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAlterMaterializedViewGrant node, TContext ctx) 
			{
				owner.VisitAlterMaterializedViewGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAlterMaterializedViewGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAlterMaterializedViewGrant (node, ctx);
			}
            protected override void AfterChildren (OraAlterMaterializedViewGrant node, TContext ctx) 
			{
				owner.AfterChildrenAlterMaterializedViewGrant (node, ctx);
			}
			protected override void EnterNode (OraAlterMaterializedViewGrant node, TContext ctx) 
			{
				owner.EnterNodeAlterMaterializedViewGrant (node, ctx);
			}
			protected override void ExitNode (OraAlterMaterializedViewGrant node, TContext ctx) 
			{
				owner.ExitNodeAlterMaterializedViewGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAlterMiningModelGrant nodes; the constructor takes the same owner and
		/// VisitorRequest pair as its siblings, so all full relays in this region are created the
		/// same way.
		/// </summary>
		private class AlterMiningModelGrantDelegate : AstDelegate<OraAlterMiningModelGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AlterMiningModelGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAlterMiningModelGrant node, TContext ctx) 
			{
				owner.VisitAlterMiningModelGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAlterMiningModelGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAlterMiningModelGrant (node, ctx);
			}
            protected override void AfterChildren (OraAlterMiningModelGrant node, TContext ctx) 
			{
				owner.AfterChildrenAlterMiningModelGrant (node, ctx);
			}
			protected override void EnterNode (OraAlterMiningModelGrant node, TContext ctx) 
			{
				owner.EnterNodeAlterMiningModelGrant (node, ctx);
			}
			protected override void ExitNode (OraAlterMiningModelGrant node, TContext ctx) 
			{
				owner.ExitNodeAlterMiningModelGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAlterOperatorGrant nodes; owner is per instance, so delegates built by two
		/// different providers dispatch to their own provider's handlers.
		/// </summary>
		private class AlterOperatorGrantDelegate : AstDelegate<OraAlterOperatorGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AlterOperatorGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAlterOperatorGrant node, TContext ctx) 
			{
				owner.VisitAlterOperatorGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAlterOperatorGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAlterOperatorGrant (node, ctx);
			}
            protected override void AfterChildren (OraAlterOperatorGrant node, TContext ctx) 
			{
				owner.AfterChildrenAlterOperatorGrant (node, ctx);
			}
			protected override void EnterNode (OraAlterOperatorGrant node, TContext ctx) 
			{
				owner.EnterNodeAlterOperatorGrant (node, ctx);
			}
			protected override void ExitNode (OraAlterOperatorGrant node, TContext ctx) 
			{
				owner.ExitNodeAlterOperatorGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAlterOutlineGrant nodes; each override names its target method directly, so
		/// renaming a provider handler means renaming the call here too.
		/// </summary>
		private class AlterOutlineGrantDelegate : AstDelegate<OraAlterOutlineGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AlterOutlineGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAlterOutlineGrant node, TContext ctx) 
			{
				owner.VisitAlterOutlineGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAlterOutlineGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAlterOutlineGrant (node, ctx);
			}
            protected override void AfterChildren (OraAlterOutlineGrant node, TContext ctx) 
			{
				owner.AfterChildrenAlterOutlineGrant (node, ctx);
			}
			protected override void EnterNode (OraAlterOutlineGrant node, TContext ctx) 
			{
				owner.EnterNodeAlterOutlineGrant (node, ctx);
			}
			protected override void ExitNode (OraAlterOutlineGrant node, TContext ctx) 
			{
				owner.ExitNodeAlterOutlineGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAlterProfileGrant nodes; it is a different class from the LockdownProfile,
		/// SqlProfile and SqlTranslationProfile relays and names a different set of provider
		/// methods.
		/// </summary>
		private class AlterProfileGrantDelegate : AstDelegate<OraAlterProfileGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AlterProfileGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAlterProfileGrant node, TContext ctx) 
			{
				owner.VisitAlterProfileGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAlterProfileGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAlterProfileGrant (node, ctx);
			}
            protected override void AfterChildren (OraAlterProfileGrant node, TContext ctx) 
			{
				owner.AfterChildrenAlterProfileGrant (node, ctx);
			}
			protected override void EnterNode (OraAlterProfileGrant node, TContext ctx) 
			{
				owner.EnterNodeAlterProfileGrant (node, ctx);
			}
			protected override void ExitNode (OraAlterProfileGrant node, TContext ctx) 
			{
				owner.ExitNodeAlterProfileGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAlterResourceCostGrant nodes; node is handed over with no null test, so a
		/// null node reaches the provider handler unchanged.
		/// </summary>
		private class AlterResourceCostGrantDelegate : AstDelegate<OraAlterResourceCostGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AlterResourceCostGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAlterResourceCostGrant node, TContext ctx) 
			{
				owner.VisitAlterResourceCostGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAlterResourceCostGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAlterResourceCostGrant (node, ctx);
			}
            protected override void AfterChildren (OraAlterResourceCostGrant node, TContext ctx) 
			{
				owner.AfterChildrenAlterResourceCostGrant (node, ctx);
			}
			protected override void EnterNode (OraAlterResourceCostGrant node, TContext ctx) 
			{
				owner.EnterNodeAlterResourceCostGrant (node, ctx);
			}
			protected override void ExitNode (OraAlterResourceCostGrant node, TContext ctx) 
			{
				owner.ExitNodeAlterResourceCostGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAlterRollbackSegmentGrant nodes; every hook returns void, so a handler can
		/// influence the traversal only through side effects such as changes to ctx or the node, or
		/// by throwing.
		/// </summary>
		private class AlterRollbackSegmentGrantDelegate : AstDelegate<OraAlterRollbackSegmentGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AlterRollbackSegmentGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAlterRollbackSegmentGrant node, TContext ctx) 
			{
				owner.VisitAlterRollbackSegmentGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAlterRollbackSegmentGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAlterRollbackSegmentGrant (node, ctx);
			}
            protected override void AfterChildren (OraAlterRollbackSegmentGrant node, TContext ctx) 
			{
				owner.AfterChildrenAlterRollbackSegmentGrant (node, ctx);
			}
			protected override void EnterNode (OraAlterRollbackSegmentGrant node, TContext ctx) 
			{
				owner.EnterNodeAlterRollbackSegmentGrant (node, ctx);
			}
			protected override void ExitNode (OraAlterRollbackSegmentGrant node, TContext ctx) 
			{
				owner.ExitNodeAlterRollbackSegmentGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAlterSequenceGrant nodes; the overrides appear as Visit, BeforeChildren,
		/// AfterChildren, EnterNode, ExitNode, which is source order only and says nothing about
		/// the order in which they are called.
		/// </summary>
		private class AlterSequenceGrantDelegate : AstDelegate<OraAlterSequenceGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AlterSequenceGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAlterSequenceGrant node, TContext ctx) 
			{
				owner.VisitAlterSequenceGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAlterSequenceGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAlterSequenceGrant (node, ctx);
			}
            protected override void AfterChildren (OraAlterSequenceGrant node, TContext ctx) 
			{
				owner.AfterChildrenAlterSequenceGrant (node, ctx);
			}
			protected override void EnterNode (OraAlterSequenceGrant node, TContext ctx) 
			{
				owner.EnterNodeAlterSequenceGrant (node, ctx);
			}
			protected override void ExitNode (OraAlterSequenceGrant node, TContext ctx) 
			{
				owner.ExitNodeAlterSequenceGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAlterSessionGrant nodes; the class is private and nested, so only code
		/// inside OraDelegateProvider&lt;TContext&gt; and its nested types can create it.
		/// </summary>
		private class AlterSessionGrantDelegate : AstDelegate<OraAlterSessionGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AlterSessionGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAlterSessionGrant node, TContext ctx) 
			{
				owner.VisitAlterSessionGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAlterSessionGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAlterSessionGrant (node, ctx);
			}
            protected override void AfterChildren (OraAlterSessionGrant node, TContext ctx) 
			{
				owner.AfterChildrenAlterSessionGrant (node, ctx);
			}
			protected override void EnterNode (OraAlterSessionGrant node, TContext ctx) 
			{
				owner.EnterNodeAlterSessionGrant (node, ctx);
			}
			protected override void ExitNode (OraAlterSessionGrant node, TContext ctx) 
			{
				owner.ExitNodeAlterSessionGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAlterSqlProfileGrant nodes, forwarding each of the five hooks to the
		/// matching AlterSqlProfileGrant method on the provider.
		/// </summary>
		private class AlterSqlProfileGrantDelegate : AstDelegate<OraAlterSqlProfileGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AlterSqlProfileGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAlterSqlProfileGrant node, TContext ctx) 
			{
				owner.VisitAlterSqlProfileGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAlterSqlProfileGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAlterSqlProfileGrant (node, ctx);
			}
            protected override void AfterChildren (OraAlterSqlProfileGrant node, TContext ctx) 
			{
				owner.AfterChildrenAlterSqlProfileGrant (node, ctx);
			}
			protected override void EnterNode (OraAlterSqlProfileGrant node, TContext ctx) 
			{
				owner.EnterNodeAlterSqlProfileGrant (node, ctx);
			}
			protected override void ExitNode (OraAlterSqlProfileGrant node, TContext ctx) 
			{
				owner.ExitNodeAlterSqlProfileGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAlterSqlTranslationProfileGrant nodes; its handlers are the
		/// AlterSqlTranslationProfileGrant family, separate from those the AlterSqlProfileGrant
		/// relay calls.
		/// </summary>
		private class AlterSqlTranslationProfileGrantDelegate : AstDelegate<OraAlterSqlTranslationProfileGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AlterSqlTranslationProfileGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAlterSqlTranslationProfileGrant node, TContext ctx) 
			{
				owner.VisitAlterSqlTranslationProfileGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAlterSqlTranslationProfileGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAlterSqlTranslationProfileGrant (node, ctx);
			}
            protected override void AfterChildren (OraAlterSqlTranslationProfileGrant node, TContext ctx) 
			{
				owner.AfterChildrenAlterSqlTranslationProfileGrant (node, ctx);
			}
			protected override void EnterNode (OraAlterSqlTranslationProfileGrant node, TContext ctx) 
			{
				owner.EnterNodeAlterSqlTranslationProfileGrant (node, ctx);
			}
			protected override void ExitNode (OraAlterSqlTranslationProfileGrant node, TContext ctx) 
			{
				owner.ExitNodeAlterSqlTranslationProfileGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAlterSystemGrant nodes; AuditSystemGrantDelegate further down binds a
		/// different node type and calls a different set of provider methods.
		/// </summary>
		private class AlterSystemGrantDelegate : AstDelegate<OraAlterSystemGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AlterSystemGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAlterSystemGrant node, TContext ctx) 
			{
				owner.VisitAlterSystemGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAlterSystemGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAlterSystemGrant (node, ctx);
			}
            protected override void AfterChildren (OraAlterSystemGrant node, TContext ctx) 
			{
				owner.AfterChildrenAlterSystemGrant (node, ctx);
			}
			protected override void EnterNode (OraAlterSystemGrant node, TContext ctx) 
			{
				owner.EnterNodeAlterSystemGrant (node, ctx);
			}
			protected override void ExitNode (OraAlterSystemGrant node, TContext ctx) 
			{
				owner.ExitNodeAlterSystemGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAlterTablespaceGrant nodes, forwarding all five hooks to the
		/// AlterTablespaceGrant handlers with node and ctx untouched.
		/// </summary>
		private class AlterTablespaceGrantDelegate : AstDelegate<OraAlterTablespaceGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AlterTablespaceGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAlterTablespaceGrant node, TContext ctx) 
			{
				owner.VisitAlterTablespaceGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAlterTablespaceGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAlterTablespaceGrant (node, ctx);
			}
            protected override void AfterChildren (OraAlterTablespaceGrant node, TContext ctx) 
			{
				owner.AfterChildrenAlterTablespaceGrant (node, ctx);
			}
			protected override void EnterNode (OraAlterTablespaceGrant node, TContext ctx) 
			{
				owner.EnterNodeAlterTablespaceGrant (node, ctx);
			}
			protected override void ExitNode (OraAlterTablespaceGrant node, TContext ctx) 
			{
				owner.ExitNodeAlterTablespaceGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAlterUserGrant nodes; BecomeUserGrantDelegate further down is a separate
		/// class with its own node type and handlers.
		/// </summary>
		private class AlterUserGrantDelegate : AstDelegate<OraAlterUserGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AlterUserGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAlterUserGrant node, TContext ctx) 
			{
				owner.VisitAlterUserGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAlterUserGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAlterUserGrant (node, ctx);
			}
            protected override void AfterChildren (OraAlterUserGrant node, TContext ctx) 
			{
				owner.AfterChildrenAlterUserGrant (node, ctx);
			}
			protected override void EnterNode (OraAlterUserGrant node, TContext ctx) 
			{
				owner.EnterNodeAlterUserGrant (node, ctx);
			}
			protected override void ExitNode (OraAlterUserGrant node, TContext ctx) 
			{
				owner.ExitNodeAlterUserGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAnalyzeAnyDictionaryGrant nodes; it names the AnalyzeAnyDictionaryGrant
		/// handlers, not the AnalyzeAnyGrant ones used by the next class.
		/// </summary>
		private class AnalyzeAnyDictionaryGrantDelegate : AstDelegate<OraAnalyzeAnyDictionaryGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AnalyzeAnyDictionaryGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAnalyzeAnyDictionaryGrant node, TContext ctx) 
			{
				owner.VisitAnalyzeAnyDictionaryGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAnalyzeAnyDictionaryGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAnalyzeAnyDictionaryGrant (node, ctx);
			}
            protected override void AfterChildren (OraAnalyzeAnyDictionaryGrant node, TContext ctx) 
			{
				owner.AfterChildrenAnalyzeAnyDictionaryGrant (node, ctx);
			}
			protected override void EnterNode (OraAnalyzeAnyDictionaryGrant node, TContext ctx) 
			{
				owner.EnterNodeAnalyzeAnyDictionaryGrant (node, ctx);
			}
			protected override void ExitNode (OraAnalyzeAnyDictionaryGrant node, TContext ctx) 
			{
				owner.ExitNodeAnalyzeAnyDictionaryGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAnalyzeAnyGrant nodes, forwarding the five hooks to the provider's
		/// AnalyzeAnyGrant methods.
		/// </summary>
		private class AnalyzeAnyGrantDelegate : AstDelegate<OraAnalyzeAnyGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AnalyzeAnyGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAnalyzeAnyGrant node, TContext ctx) 
			{
				owner.VisitAnalyzeAnyGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAnalyzeAnyGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAnalyzeAnyGrant (node, ctx);
			}
            protected override void AfterChildren (OraAnalyzeAnyGrant node, TContext ctx) 
			{
				owner.AfterChildrenAnalyzeAnyGrant (node, ctx);
			}
			protected override void EnterNode (OraAnalyzeAnyGrant node, TContext ctx) 
			{
				owner.EnterNodeAnalyzeAnyGrant (node, ctx);
			}
			protected override void ExitNode (OraAnalyzeAnyGrant node, TContext ctx) 
			{
				owner.ExitNodeAnalyzeAnyGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAuditAnyGrant nodes; like every delegate here, it forwards synchronously
		/// and does not wrap or retry the provider call.
		/// </summary>
		private class AuditAnyGrantDelegate : AstDelegate<OraAuditAnyGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AuditAnyGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAuditAnyGrant node, TContext ctx) 
			{
				owner.VisitAuditAnyGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAuditAnyGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAuditAnyGrant (node, ctx);
			}
            protected override void AfterChildren (OraAuditAnyGrant node, TContext ctx) 
			{
				owner.AfterChildrenAuditAnyGrant (node, ctx);
			}
			protected override void EnterNode (OraAuditAnyGrant node, TContext ctx) 
			{
				owner.EnterNodeAuditAnyGrant (node, ctx);
			}
			protected override void ExitNode (OraAuditAnyGrant node, TContext ctx) 
			{
				owner.ExitNodeAuditAnyGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraAuditSystemGrant nodes, forwarding all five hooks to the AuditSystemGrant
		/// handlers.
		/// </summary>
		private class AuditSystemGrantDelegate : AstDelegate<OraAuditSystemGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public AuditSystemGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraAuditSystemGrant node, TContext ctx) 
			{
				owner.VisitAuditSystemGrant (node, ctx);
			}
            protected override void BeforeChildren (OraAuditSystemGrant node, TContext ctx) 
			{
				owner.BeforeChildrenAuditSystemGrant (node, ctx);
			}
            protected override void AfterChildren (OraAuditSystemGrant node, TContext ctx) 
			{
				owner.AfterChildrenAuditSystemGrant (node, ctx);
			}
			protected override void EnterNode (OraAuditSystemGrant node, TContext ctx) 
			{
				owner.EnterNodeAuditSystemGrant (node, ctx);
			}
			protected override void ExitNode (OraAuditSystemGrant node, TContext ctx) 
			{
				owner.ExitNodeAuditSystemGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraBackupAnyTableGrant nodes; the node and ctx each handler receives are the
		/// very arguments this override was given.
		/// </summary>
		private class BackupAnyTableGrantDelegate : AstDelegate<OraBackupAnyTableGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public BackupAnyTableGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraBackupAnyTableGrant node, TContext ctx) 
			{
				owner.VisitBackupAnyTableGrant (node, ctx);
			}
            protected override void BeforeChildren (OraBackupAnyTableGrant node, TContext ctx) 
			{
				owner.BeforeChildrenBackupAnyTableGrant (node, ctx);
			}
            protected override void AfterChildren (OraBackupAnyTableGrant node, TContext ctx) 
			{
				owner.AfterChildrenBackupAnyTableGrant (node, ctx);
			}
			protected override void EnterNode (OraBackupAnyTableGrant node, TContext ctx) 
			{
				owner.EnterNodeBackupAnyTableGrant (node, ctx);
			}
			protected override void ExitNode (OraBackupAnyTableGrant node, TContext ctx) 
			{
				owner.ExitNodeBackupAnyTableGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraBecomeUserGrant nodes, forwarding all five hooks to the BecomeUserGrant
		/// handlers on the provider.
		/// </summary>
		private class BecomeUserGrantDelegate : AstDelegate<OraBecomeUserGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public BecomeUserGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraBecomeUserGrant node, TContext ctx) 
			{
				owner.VisitBecomeUserGrant (node, ctx);
			}
            protected override void BeforeChildren (OraBecomeUserGrant node, TContext ctx) 
			{
				owner.BeforeChildrenBecomeUserGrant (node, ctx);
			}
            protected override void AfterChildren (OraBecomeUserGrant node, TContext ctx) 
			{
				owner.AfterChildrenBecomeUserGrant (node, ctx);
			}
			protected override void EnterNode (OraBecomeUserGrant node, TContext ctx) 
			{
				owner.EnterNodeBecomeUserGrant (node, ctx);
			}
			protected override void ExitNode (OraBecomeUserGrant node, TContext ctx) 
			{
				owner.ExitNodeBecomeUserGrant (node, ctx);
			}
		}
		/// <summary>
		/// Relay for OraChangeNotificationGrant nodes; this is the last delegate in the region that
		/// forwards all five hooks.
		/// </summary>
		private class ChangeNotificationGrantDelegate : AstDelegate<OraChangeNotificationGrant, TContext>
		{
            private readonly OraDelegateProvider<TContext> owner;
			public ChangeNotificationGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit (OraChangeNotificationGrant node, TContext ctx) 
			{
				owner.VisitChangeNotificationGrant (node, ctx);
			}
            protected override void BeforeChildren (OraChangeNotificationGrant node, TContext ctx) 
			{
				owner.BeforeChildrenChangeNotificationGrant (node, ctx);
			}
            protected override void AfterChildren (OraChangeNotificationGrant node, TContext ctx) 
			{
				owner.AfterChildrenChangeNotificationGrant (node, ctx);
			}
			protected override void EnterNode (OraChangeNotificationGrant node, TContext ctx) 
			{
				owner.EnterNodeChangeNotificationGrant (node, ctx);
			}
			protected override void ExitNode (OraChangeNotificationGrant node, TContext ctx) 
			{
				owner.ExitNodeChangeNotificationGrant (node, ctx);
			}
		}
		private partial class CommentAnyTableGrantDelegate : AstDelegate<OraCommentAnyTableGrant, TContext>
		{
            /// <summary>
            /// Back-reference for the comment-any-table grant relay; unlike the earlier full
            /// relays, this class's body forwards only Visit, BeforeChildren and AfterChildren.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
			/// <summary>
			/// Built like its siblings: request to the base, owner stored without a null check.
			/// </summary>
			public CommentAnyTableGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards the visit of an OraCommentAnyTableGrant node to VisitCommentAnyTableGrant
			/// with node and ctx unchanged.
			/// </summary>
			protected override void Visit (OraCommentAnyTableGrant node, TContext ctx) 
			{
				owner.VisitCommentAnyTableGrant (node, ctx);
			}
            /// <summary>
            /// Relays to BeforeChildrenCommentAnyTableGrant; any exception from the provider
            /// propagates to the caller of this hook.
            /// </summary>
            protected override void BeforeChildren (OraCommentAnyTableGrant node, TContext ctx) 
			{
				owner.BeforeChildrenCommentAnyTableGrant (node, ctx);
			}
            /// <summary>
            /// Relays to AfterChildrenCommentAnyTableGrant with the same node and ctx that
            /// BeforeChildren received, so work begun there can be completed through the context.
            /// </summary>
            protected override void AfterChildren (OraCommentAnyTableGrant node, TContext ctx) 
			{
				owner.AfterChildrenCommentAnyTableGrant (node, ctx);
			}
		}
		#endregion


	}
}
