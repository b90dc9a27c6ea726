/*
 * Routes visitor callbacks for the Oracle refresh, materialized-view and create-package syntax
 * tree nodes to hook methods on the enclosing OraDelegateProvider. Each nested class derives from
 * AstDelegate for exactly one node type and overrides the five hooks Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode. Each override calls the provider through its owner
 * reference, using the method named by the hook followed by the node type name without its Ora
 * prefix. Apart from that reference and the VisitorRequest handed to the base, the delegates keep
 * no state, so all behavior and shared state live in the provider and in the TContext passed
 * through. The AstDelegate base decides when and in what order the hooks fire, and these classes
 * do not change it.
 */
using System;
using System.Diagnostics.CodeAnalysis;


using Zenletia;
using Zenletia.Common;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast;



#region Refresh Node Delegate Definitions Impl

public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> {


		private partial class RefreshStartWithDelegate : AstDelegate<OraRefreshStartWith, TContext> {


			
			/// <summary>
			/// Example: for an OraRefreshStartWith node n and context c, this results in exactly
			/// one call, owner.VisitRefreshStartWith(n, c). Nothing is returned, so any effect has
			/// to land on c or on the provider.
			/// </summary>
			protected override void Visit(OraRefreshStartWith node, TContext ctx) {
				owner.VisitRefreshStartWith(node, ctx);
			}

			
			/// <summary>
			/// BeforeChildren and AfterChildren are forwarded separately, so the provider can do
			/// work on both sides of whatever the base runs between them, for example opening
			/// something in one hook and closing it in the other.
			/// </summary>
			protected override void BeforeChildren(OraRefreshStartWith node, TContext ctx) {
				owner.BeforeChildrenRefreshStartWith( node, ctx );
			}

			
			protected override void AfterChildren(OraRefreshStartWith node, TContext ctx) {
				owner.AfterChildrenRefreshStartWith( node, ctx );
			}

			
			/// <summary>
			/// EnterNode and ExitNode map one to one onto the provider's EnterNodeRefreshStartWith
			/// and ExitNodeRefreshStartWith. Pairing work across them depends on the base calling
			/// both for the same node.
			/// </summary>
			protected override void EnterNode(OraRefreshStartWith node, TContext ctx) {
				owner.EnterNodeRefreshStartWith( node, ctx );
			}

			
			protected override void ExitNode(OraRefreshStartWith node, TContext ctx) {
				owner.ExitNodeRefreshStartWith( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraRefreshStartWithNextClause, with the shape every later class here
		/// repeats: an owner set at construction and five single-line overrides. Because the class
		/// is private, only code inside OraDelegateProvider can create it; subclasses cannot.
		/// </summary>
		private class RefreshStartWithNextClauseDelegate : AstDelegate<OraRefreshStartWithNextClause , TContext> {
			/// <summary>
			/// Readonly and assigned once in the constructor. All five hooks dereference it without
			/// a null check, so a null owner surfaces as a NullReferenceException only when a hook
			/// first runs, not at construction.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

			/// <summary>
			/// The request goes to the AstDelegate base before owner is assigned. A hook invoked
			/// while the base constructor is still running would therefore find owner null.
			/// </summary>
			public RefreshStartWithNextClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			/// <summary>
			/// The parameter is already typed as OraRefreshStartWithNextClause, so the provider
			/// method gets the node without a cast here. Any exception it throws propagates out of
			/// this hook unchanged.
			/// </summary>
			protected override void Visit(OraRefreshStartWithNextClause node, TContext ctx) {
				owner.VisitRefreshStartWithNextClause(node, ctx);
			}

			
			protected override void BeforeChildren(OraRefreshStartWithNextClause node, TContext ctx) {
				owner.BeforeChildrenRefreshStartWithNextClause( node, ctx );
			}

			
			protected override void AfterChildren(OraRefreshStartWithNextClause node, TContext ctx) {
				owner.AfterChildrenRefreshStartWithNextClause( node, ctx );
			}

			
			protected override void EnterNode(OraRefreshStartWithNextClause node, TContext ctx) {
				owner.EnterNodeRefreshStartWithNextClause( node, ctx );
			}

			
			protected override void ExitNode(OraRefreshStartWithNextClause node, TContext ctx) {
				owner.ExitNodeRefreshStartWithNextClause( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraRefreshUsingConstraints nodes, forwarding to the provider's
		/// ...RefreshUsingConstraints methods. The node name after the Ora prefix must match the
		/// provider method suffix, or this class will not compile.
		/// </summary>
		private class RefreshUsingConstraintsDelegate : AstDelegate<OraRefreshUsingConstraints , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public RefreshUsingConstraintsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			/// <summary>
			/// Forwards node and ctx in the same order the override received them. Swapping or
			/// wrapping either argument here would change what every provider override sees for
			/// this node type.
			/// </summary>
			protected override void Visit(OraRefreshUsingConstraints node, TContext ctx) {
				owner.VisitRefreshUsingConstraints(node, ctx);
			}

			
			protected override void BeforeChildren(OraRefreshUsingConstraints node, TContext ctx) {
				owner.BeforeChildrenRefreshUsingConstraints( node, ctx );
			}

			
			protected override void AfterChildren(OraRefreshUsingConstraints node, TContext ctx) {
				owner.AfterChildrenRefreshUsingConstraints( node, ctx );
			}

			
			protected override void EnterNode(OraRefreshUsingConstraints node, TContext ctx) {
				owner.EnterNodeRefreshUsingConstraints( node, ctx );
			}

			
			protected override void ExitNode(OraRefreshUsingConstraints node, TContext ctx) {
				owner.ExitNodeRefreshUsingConstraints( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraRefreshUsingRollbackSegments nodes, which calls the provider's
		/// ...RefreshUsingRollbackSegments methods. Individual items have their own delegate,
		/// RollbackSegmentItemDelegate, so the provider's hooks for the container and for each item
		/// are separate methods.
		/// </summary>
		private class RefreshUsingRollbackSegmentsDelegate : AstDelegate<OraRefreshUsingRollbackSegments , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public RefreshUsingRollbackSegmentsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			/// <summary>
			/// One call per invocation: visiting the same node twice calls
			/// VisitRefreshUsingRollbackSegments twice. Guarding against duplicate work is left to
			/// the provider or the base.
			/// </summary>
			protected override void Visit(OraRefreshUsingRollbackSegments node, TContext ctx) {
				owner.VisitRefreshUsingRollbackSegments(node, ctx);
			}

			
			protected override void BeforeChildren(OraRefreshUsingRollbackSegments node, TContext ctx) {
				owner.BeforeChildrenRefreshUsingRollbackSegments( node, ctx );
			}

			
			protected override void AfterChildren(OraRefreshUsingRollbackSegments node, TContext ctx) {
				owner.AfterChildrenRefreshUsingRollbackSegments( node, ctx );
			}

			
			protected override void EnterNode(OraRefreshUsingRollbackSegments node, TContext ctx) {
				owner.EnterNodeRefreshUsingRollbackSegments( node, ctx );
			}

			
			protected override void ExitNode(OraRefreshUsingRollbackSegments node, TContext ctx) {
				owner.ExitNodeRefreshUsingRollbackSegments( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraRefreshWithClause nodes, forwarding to the provider's
		/// ...RefreshWithClause methods with no filtering. Every instance of this node type that
		/// reaches the delegate reaches the provider.
		/// </summary>
		private class RefreshWithClauseDelegate : AstDelegate<OraRefreshWithClause , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public RefreshWithClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraRefreshWithClause node, TContext ctx) {
				owner.VisitRefreshWithClause(node, ctx);
			}

			
			protected override void BeforeChildren(OraRefreshWithClause node, TContext ctx) {
				owner.BeforeChildrenRefreshWithClause( node, ctx );
			}

			
			protected override void AfterChildren(OraRefreshWithClause node, TContext ctx) {
				owner.AfterChildrenRefreshWithClause( node, ctx );
			}

			
			protected override void EnterNode(OraRefreshWithClause node, TContext ctx) {
				owner.EnterNodeRefreshWithClause( node, ctx );
			}

			
			protected override void ExitNode(OraRefreshWithClause node, TContext ctx) {
				owner.ExitNodeRefreshWithClause( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraRollbackSegmentItem. The naming rule still holds without a Refresh
		/// prefix: the node type minus Ora gives RollbackSegmentItem, hence
		/// VisitRollbackSegmentItem and the other four names.
		/// </summary>
		private class RollbackSegmentItemDelegate : AstDelegate<OraRollbackSegmentItem , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public RollbackSegmentItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraRollbackSegmentItem node, TContext ctx) {
				owner.VisitRollbackSegmentItem(node, ctx);
			}

			
			protected override void BeforeChildren(OraRollbackSegmentItem node, TContext ctx) {
				owner.BeforeChildrenRollbackSegmentItem( node, ctx );
			}

			
			protected override void AfterChildren(OraRollbackSegmentItem node, TContext ctx) {
				owner.AfterChildrenRollbackSegmentItem( node, ctx );
			}

			
			protected override void EnterNode(OraRollbackSegmentItem node, TContext ctx) {
				owner.EnterNodeRollbackSegmentItem( node, ctx );
			}

			
			protected override void ExitNode(OraRollbackSegmentItem node, TContext ctx) {
				owner.ExitNodeRollbackSegmentItem( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraBuildClause. Example: when an OraBuildClause node b arrives with context
		/// c, Visit calls owner.VisitBuildClause(b, c), and EnterNode calls
		/// owner.EnterNodeBuildClause(b, c) with the same two arguments.
		/// </summary>
		private class BuildClauseDelegate : AstDelegate<OraBuildClause , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public BuildClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraBuildClause node, TContext ctx) {
				owner.VisitBuildClause(node, ctx);
			}

			
			protected override void BeforeChildren(OraBuildClause node, TContext ctx) {
				owner.BeforeChildrenBuildClause( node, ctx );
			}

			
			/// <summary>
			/// The delegate only mirrors the hook it receives; whether AfterChildren runs when the
			/// node has no children is up to the base.
			/// </summary>
			protected override void AfterChildren(OraBuildClause node, TContext ctx) {
				owner.AfterChildrenBuildClause( node, ctx );
			}

			
			protected override void EnterNode(OraBuildClause node, TContext ctx) {
				owner.EnterNodeBuildClause( node, ctx );
			}

			
			protected override void ExitNode(OraBuildClause node, TContext ctx) {
				owner.ExitNodeBuildClause( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraMaterializedViewColumnAlias nodes; the provider's
		/// ...MaterializedViewColumnAlias methods get each alias node exactly as it is passed in.
		/// </summary>
		private class MaterializedViewColumnAliasDelegate : AstDelegate<OraMaterializedViewColumnAlias , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public MaterializedViewColumnAliasDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraMaterializedViewColumnAlias node, TContext ctx) {
				owner.VisitMaterializedViewColumnAlias(node, ctx);
			}

			
			protected override void BeforeChildren(OraMaterializedViewColumnAlias node, TContext ctx) {
				owner.BeforeChildrenMaterializedViewColumnAlias( node, ctx );
			}

			
			protected override void AfterChildren(OraMaterializedViewColumnAlias node, TContext ctx) {
				owner.AfterChildrenMaterializedViewColumnAlias( node, ctx );
			}

			
			protected override void EnterNode(OraMaterializedViewColumnAlias node, TContext ctx) {
				owner.EnterNodeMaterializedViewColumnAlias( node, ctx );
			}

			
			protected override void ExitNode(OraMaterializedViewColumnAlias node, TContext ctx) {
				owner.ExitNodeMaterializedViewColumnAlias( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraMaterializedViewColumnElementList. The list node gets its own five
		/// hooks, separate from any hooks for the elements it contains, so work that spans the
		/// whole list can live in BeforeChildren and AfterChildren here.
		/// </summary>
		private class MaterializedViewColumnElementListDelegate : AstDelegate<OraMaterializedViewColumnElementList , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public MaterializedViewColumnElementListDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraMaterializedViewColumnElementList node, TContext ctx) {
				owner.VisitMaterializedViewColumnElementList(node, ctx);
			}

			
			protected override void BeforeChildren(OraMaterializedViewColumnElementList node, TContext ctx) {
				owner.BeforeChildrenMaterializedViewColumnElementList( node, ctx );
			}

			
			/// <summary>
			/// Runs the provider's AfterChildrenMaterializedViewColumnElementList. This is where a
			/// provider can act on the list as a whole, once the base has finished with its
			/// children.
			/// </summary>
			protected override void AfterChildren(OraMaterializedViewColumnElementList node, TContext ctx) {
				owner.AfterChildrenMaterializedViewColumnElementList( node, ctx );
			}

			
			protected override void EnterNode(OraMaterializedViewColumnElementList node, TContext ctx) {
				owner.EnterNodeMaterializedViewColumnElementList( node, ctx );
			}

			
			protected override void ExitNode(OraMaterializedViewColumnElementList node, TContext ctx) {
				owner.ExitNodeMaterializedViewColumnElementList( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraMaterializedViewEnableDisableClause. A single node type and a single set
		/// of provider methods cover it, so telling any variants apart has to happen inside the
		/// provider, using the node.
		/// </summary>
		private class MaterializedViewEnableDisableClauseDelegate : AstDelegate<OraMaterializedViewEnableDisableClause , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public MaterializedViewEnableDisableClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraMaterializedViewEnableDisableClause node, TContext ctx) {
				owner.VisitMaterializedViewEnableDisableClause(node, ctx);
			}

			
			protected override void BeforeChildren(OraMaterializedViewEnableDisableClause node, TContext ctx) {
				owner.BeforeChildrenMaterializedViewEnableDisableClause( node, ctx );
			}

			
			protected override void AfterChildren(OraMaterializedViewEnableDisableClause node, TContext ctx) {
				owner.AfterChildrenMaterializedViewEnableDisableClause( node, ctx );
			}

			
			protected override void EnterNode(OraMaterializedViewEnableDisableClause node, TContext ctx) {
				owner.EnterNodeMaterializedViewEnableDisableClause( node, ctx );
			}

			
			protected override void ExitNode(OraMaterializedViewEnableDisableClause node, TContext ctx) {
				owner.ExitNodeMaterializedViewEnableDisableClause( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraMaterializedViewForUpdateClause nodes, forwarding to the
		/// ...MaterializedViewForUpdateClause methods without inspecting the node.
		/// </summary>
		private class MaterializedViewForUpdateClauseDelegate : AstDelegate<OraMaterializedViewForUpdateClause , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public MaterializedViewForUpdateClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraMaterializedViewForUpdateClause node, TContext ctx) {
				owner.VisitMaterializedViewForUpdateClause(node, ctx);
			}

			
			protected override void BeforeChildren(OraMaterializedViewForUpdateClause node, TContext ctx) {
				owner.BeforeChildrenMaterializedViewForUpdateClause( node, ctx );
			}

			
			protected override void AfterChildren(OraMaterializedViewForUpdateClause node, TContext ctx) {
				owner.AfterChildrenMaterializedViewForUpdateClause( node, ctx );
			}

			
			protected override void EnterNode(OraMaterializedViewForUpdateClause node, TContext ctx) {
				owner.EnterNodeMaterializedViewForUpdateClause( node, ctx );
			}

			
			protected override void ExitNode(OraMaterializedViewForUpdateClause node, TContext ctx) {
				owner.ExitNodeMaterializedViewForUpdateClause( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraMaterializedViewIndexClause. It shares no code with
		/// UsingNoIndexClauseDelegate; the two node types reach different provider methods.
		/// </summary>
		private class MaterializedViewIndexClauseDelegate : AstDelegate<OraMaterializedViewIndexClause , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public MaterializedViewIndexClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraMaterializedViewIndexClause node, TContext ctx) {
				owner.VisitMaterializedViewIndexClause(node, ctx);
			}

			
			protected override void BeforeChildren(OraMaterializedViewIndexClause node, TContext ctx) {
				owner.BeforeChildrenMaterializedViewIndexClause( node, ctx );
			}

			
			protected override void AfterChildren(OraMaterializedViewIndexClause node, TContext ctx) {
				owner.AfterChildrenMaterializedViewIndexClause( node, ctx );
			}

			
			protected override void EnterNode(OraMaterializedViewIndexClause node, TContext ctx) {
				owner.EnterNodeMaterializedViewIndexClause( node, ctx );
			}

			
			/// <summary>
			/// ExitNode forwards last among the overrides in source order. That source order has no
			/// effect on the order in which the base invokes them.
			/// </summary>
			protected override void ExitNode(OraMaterializedViewIndexClause node, TContext ctx) {
				owner.ExitNodeMaterializedViewIndexClause( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraMaterializedViewScopedTableRefConstraint nodes, forwarding to the
		/// provider's ...MaterializedViewScopedTableRefConstraint methods.
		/// </summary>
		private class MaterializedViewScopedTableRefConstraintDelegate : AstDelegate<OraMaterializedViewScopedTableRefConstraint , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public MaterializedViewScopedTableRefConstraintDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraMaterializedViewScopedTableRefConstraint node, TContext ctx) {
				owner.VisitMaterializedViewScopedTableRefConstraint(node, ctx);
			}

			
			protected override void BeforeChildren(OraMaterializedViewScopedTableRefConstraint node, TContext ctx) {
				owner.BeforeChildrenMaterializedViewScopedTableRefConstraint( node, ctx );
			}

			
			protected override void AfterChildren(OraMaterializedViewScopedTableRefConstraint node, TContext ctx) {
				owner.AfterChildrenMaterializedViewScopedTableRefConstraint( node, ctx );
			}

			
			protected override void EnterNode(OraMaterializedViewScopedTableRefConstraint node, TContext ctx) {
				owner.EnterNodeMaterializedViewScopedTableRefConstraint( node, ctx );
			}

			
			protected override void ExitNode(OraMaterializedViewScopedTableRefConstraint node, TContext ctx) {
				owner.ExitNodeMaterializedViewScopedTableRefConstraint( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraOfObjectTypeClause nodes. Like all the delegates here, it leaves ctx
		/// untouched before forwarding, so the provider sees the context as the caller passed it.
		/// </summary>
		private class OfObjectTypeClauseDelegate : AstDelegate<OraOfObjectTypeClause , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public OfObjectTypeClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraOfObjectTypeClause node, TContext ctx) {
				owner.VisitOfObjectTypeClause(node, ctx);
			}

			
			protected override void BeforeChildren(OraOfObjectTypeClause node, TContext ctx) {
				owner.BeforeChildrenOfObjectTypeClause( node, ctx );
			}

			
			protected override void AfterChildren(OraOfObjectTypeClause node, TContext ctx) {
				owner.AfterChildrenOfObjectTypeClause( node, ctx );
			}

			
			protected override void EnterNode(OraOfObjectTypeClause node, TContext ctx) {
				owner.EnterNodeOfObjectTypeClause( node, ctx );
			}

			
			protected override void ExitNode(OraOfObjectTypeClause node, TContext ctx) {
				owner.ExitNodeOfObjectTypeClause( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraOnPrebuiltTableClause, forwarding to the ...OnPrebuiltTableClause
		/// methods. Its sibling OnPrebuiltTableOrMaterializedViewPropsDelegate handles a separate
		/// node type with its own provider methods.
		/// </summary>
		private class OnPrebuiltTableClauseDelegate : AstDelegate<OraOnPrebuiltTableClause , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public OnPrebuiltTableClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraOnPrebuiltTableClause node, TContext ctx) {
				owner.VisitOnPrebuiltTableClause(node, ctx);
			}

			
			protected override void BeforeChildren(OraOnPrebuiltTableClause node, TContext ctx) {
				owner.BeforeChildrenOnPrebuiltTableClause( node, ctx );
			}

			
			protected override void AfterChildren(OraOnPrebuiltTableClause node, TContext ctx) {
				owner.AfterChildrenOnPrebuiltTableClause( node, ctx );
			}

			
			protected override void EnterNode(OraOnPrebuiltTableClause node, TContext ctx) {
				owner.EnterNodeOnPrebuiltTableClause( node, ctx );
			}

			
			protected override void ExitNode(OraOnPrebuiltTableClause node, TContext ctx) {
				owner.ExitNodeOnPrebuiltTableClause( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraOnPrebuiltTableOrMaterializedViewProps. The provider receives this node
		/// through its own five hooks, separate from those for the OnPrebuiltTableClause and
		/// PhysicalAndMaterializedViewProperties node types.
		/// </summary>
		private class OnPrebuiltTableOrMaterializedViewPropsDelegate : AstDelegate<OraOnPrebuiltTableOrMaterializedViewProps , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public OnPrebuiltTableOrMaterializedViewPropsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			/// <summary>
			/// Example: a node p of this type with context c yields
			/// owner.VisitOnPrebuiltTableOrMaterializedViewProps(p, c), and no call to the other
			/// two related node types' methods.
			/// </summary>
			protected override void Visit(OraOnPrebuiltTableOrMaterializedViewProps node, TContext ctx) {
				owner.VisitOnPrebuiltTableOrMaterializedViewProps(node, ctx);
			}

			
			protected override void BeforeChildren(OraOnPrebuiltTableOrMaterializedViewProps node, TContext ctx) {
				owner.BeforeChildrenOnPrebuiltTableOrMaterializedViewProps( node, ctx );
			}

			
			protected override void AfterChildren(OraOnPrebuiltTableOrMaterializedViewProps node, TContext ctx) {
				owner.AfterChildrenOnPrebuiltTableOrMaterializedViewProps( node, ctx );
			}

			
			protected override void EnterNode(OraOnPrebuiltTableOrMaterializedViewProps node, TContext ctx) {
				owner.EnterNodeOnPrebuiltTableOrMaterializedViewProps( node, ctx );
			}

			
			protected override void ExitNode(OraOnPrebuiltTableOrMaterializedViewProps node, TContext ctx) {
				owner.ExitNodeOnPrebuiltTableOrMaterializedViewProps( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraOnQueryComputationClause nodes, forwarding to the provider's
		/// ...OnQueryComputationClause methods.
		/// </summary>
		private class OnQueryComputationClauseDelegate : AstDelegate<OraOnQueryComputationClause , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public OnQueryComputationClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraOnQueryComputationClause node, TContext ctx) {
				owner.VisitOnQueryComputationClause(node, ctx);
			}

			
			protected override void BeforeChildren(OraOnQueryComputationClause node, TContext ctx) {
				owner.BeforeChildrenOnQueryComputationClause( node, ctx );
			}

			
			protected override void AfterChildren(OraOnQueryComputationClause node, TContext ctx) {
				owner.AfterChildrenOnQueryComputationClause( node, ctx );
			}

			
			protected override void EnterNode(OraOnQueryComputationClause node, TContext ctx) {
				owner.EnterNodeOnQueryComputationClause( node, ctx );
			}

			
			protected override void ExitNode(OraOnQueryComputationClause node, TContext ctx) {
				owner.ExitNodeOnQueryComputationClause( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraPhysicalAndMaterializedViewProperties nodes. Even with the long name,
		/// the rule is unchanged: the hook name plus PhysicalAndMaterializedViewProperties gives
		/// each provider method.
		/// </summary>
		private class PhysicalAndMaterializedViewPropertiesDelegate : AstDelegate<OraPhysicalAndMaterializedViewProperties , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public PhysicalAndMaterializedViewPropertiesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraPhysicalAndMaterializedViewProperties node, TContext ctx) {
				owner.VisitPhysicalAndMaterializedViewProperties(node, ctx);
			}

			
			protected override void BeforeChildren(OraPhysicalAndMaterializedViewProperties node, TContext ctx) {
				owner.BeforeChildrenPhysicalAndMaterializedViewProperties( node, ctx );
			}

			
			protected override void AfterChildren(OraPhysicalAndMaterializedViewProperties node, TContext ctx) {
				owner.AfterChildrenPhysicalAndMaterializedViewProperties( node, ctx );
			}

			
			protected override void EnterNode(OraPhysicalAndMaterializedViewProperties node, TContext ctx) {
				owner.EnterNodePhysicalAndMaterializedViewProperties( node, ctx );
			}

			
			protected override void ExitNode(OraPhysicalAndMaterializedViewProperties node, TContext ctx) {
				owner.ExitNodePhysicalAndMaterializedViewProperties( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraQueryRewriteClause nodes, forwarding to the ...QueryRewriteClause
		/// methods on the provider.
		/// </summary>
		private class QueryRewriteClauseDelegate : AstDelegate<OraQueryRewriteClause , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public QueryRewriteClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraQueryRewriteClause node, TContext ctx) {
				owner.VisitQueryRewriteClause(node, ctx);
			}

			
			protected override void BeforeChildren(OraQueryRewriteClause node, TContext ctx) {
				owner.BeforeChildrenQueryRewriteClause( node, ctx );
			}

			
			protected override void AfterChildren(OraQueryRewriteClause node, TContext ctx) {
				owner.AfterChildrenQueryRewriteClause( node, ctx );
			}

			
			protected override void EnterNode(OraQueryRewriteClause node, TContext ctx) {
				owner.EnterNodeQueryRewriteClause( node, ctx );
			}

			
			protected override void ExitNode(OraQueryRewriteClause node, TContext ctx) {
				owner.ExitNodeQueryRewriteClause( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraReducedPrecisionClause nodes, forwarding the five hooks to the
		/// provider's ...ReducedPrecisionClause methods.
		/// </summary>
		private class ReducedPrecisionClauseDelegate : AstDelegate<OraReducedPrecisionClause , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public ReducedPrecisionClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraReducedPrecisionClause node, TContext ctx) {
				owner.VisitReducedPrecisionClause(node, ctx);
			}

			
			protected override void BeforeChildren(OraReducedPrecisionClause node, TContext ctx) {
				owner.BeforeChildrenReducedPrecisionClause( node, ctx );
			}

			
			protected override void AfterChildren(OraReducedPrecisionClause node, TContext ctx) {
				owner.AfterChildrenReducedPrecisionClause( node, ctx );
			}

			
			protected override void EnterNode(OraReducedPrecisionClause node, TContext ctx) {
				owner.EnterNodeReducedPrecisionClause( node, ctx );
			}

			
			protected override void ExitNode(OraReducedPrecisionClause node, TContext ctx) {
				owner.ExitNodeReducedPrecisionClause( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraUsingNoIndexClause nodes. It is the last of the materialized-view group;
		/// the classes after it cover the create-package node types.
		/// </summary>
		private class UsingNoIndexClauseDelegate : AstDelegate<OraUsingNoIndexClause , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public UsingNoIndexClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraUsingNoIndexClause node, TContext ctx) {
				owner.VisitUsingNoIndexClause(node, ctx);
			}

			
			protected override void BeforeChildren(OraUsingNoIndexClause node, TContext ctx) {
				owner.BeforeChildrenUsingNoIndexClause( node, ctx );
			}

			
			protected override void AfterChildren(OraUsingNoIndexClause node, TContext ctx) {
				owner.AfterChildrenUsingNoIndexClause( node, ctx );
			}

			
			protected override void EnterNode(OraUsingNoIndexClause node, TContext ctx) {
				owner.EnterNodeUsingNoIndexClause( node, ctx );
			}

			
			/// <summary>
			/// Closes the forwarding for this node type. As elsewhere, the return is void and
			/// nothing is handed back to the base beyond normal completion or an exception.
			/// </summary>
			protected override void ExitNode(OraUsingNoIndexClause node, TContext ctx) {
				owner.ExitNodeUsingNoIndexClause( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraCreatePackage nodes, forwarding to the provider's ...CreatePackage
		/// methods. Package bodies use a separate node type and delegate,
		/// CreatePackageBodyDelegate, so the provider can handle the two differently.
		/// </summary>
		private class CreatePackageDelegate : AstDelegate<OraCreatePackage , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public CreatePackageDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			/// <summary>
			/// Example: visiting an OraCreatePackage node k with context c calls
			/// owner.VisitCreatePackage(k, c); VisitCreatePackageBody is not involved.
			/// </summary>
			protected override void Visit(OraCreatePackage node, TContext ctx) {
				owner.VisitCreatePackage(node, ctx);
			}

			
			protected override void BeforeChildren(OraCreatePackage node, TContext ctx) {
				owner.BeforeChildrenCreatePackage( node, ctx );
			}

			
			protected override void AfterChildren(OraCreatePackage node, TContext ctx) {
				owner.AfterChildrenCreatePackage( node, ctx );
			}

			
			protected override void EnterNode(OraCreatePackage node, TContext ctx) {
				owner.EnterNodeCreatePackage( node, ctx );
			}

			
			protected override void ExitNode(OraCreatePackage node, TContext ctx) {
				owner.ExitNodeCreatePackage( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraCreatePackageBody nodes. Its start and end parts have their own node
		/// types, CreatePackageBodyStart and CreatePackageBlockEnd, each with its own delegate and
		/// provider methods.
		/// </summary>
		private class CreatePackageBodyDelegate : AstDelegate<OraCreatePackageBody , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public CreatePackageBodyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraCreatePackageBody node, TContext ctx) {
				owner.VisitCreatePackageBody(node, ctx);
			}

			
			protected override void BeforeChildren(OraCreatePackageBody node, TContext ctx) {
				owner.BeforeChildrenCreatePackageBody( node, ctx );
			}

			
			protected override void AfterChildren(OraCreatePackageBody node, TContext ctx) {
				owner.AfterChildrenCreatePackageBody( node, ctx );
			}

			
			protected override void EnterNode(OraCreatePackageBody node, TContext ctx) {
				owner.EnterNodeCreatePackageBody( node, ctx );
			}

			
			protected override void ExitNode(OraCreatePackageBody node, TContext ctx) {
				owner.ExitNodeCreatePackageBody( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraCreatePackageBlockEnd nodes, forwarding to the ...CreatePackageBlockEnd
		/// methods. The provider sees this node as a node in its own right, not as a hook of the
		/// enclosing package node.
		/// </summary>
		private class CreatePackageBlockEndDelegate : AstDelegate<OraCreatePackageBlockEnd , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public CreatePackageBlockEndDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraCreatePackageBlockEnd node, TContext ctx) {
				owner.VisitCreatePackageBlockEnd(node, ctx);
			}

			
			protected override void BeforeChildren(OraCreatePackageBlockEnd node, TContext ctx) {
				owner.BeforeChildrenCreatePackageBlockEnd( node, ctx );
			}

			
			protected override void AfterChildren(OraCreatePackageBlockEnd node, TContext ctx) {
				owner.AfterChildrenCreatePackageBlockEnd( node, ctx );
			}

			
			protected override void EnterNode(OraCreatePackageBlockEnd node, TContext ctx) {
				owner.EnterNodeCreatePackageBlockEnd( node, ctx );
			}

			
			protected override void ExitNode(OraCreatePackageBlockEnd node, TContext ctx) {
				owner.ExitNodeCreatePackageBlockEnd( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraPlRoutineHeading nodes. The provider method names keep the Pl spelling
		/// from the type name: VisitPlRoutineHeading, EnterNodePlRoutineHeading and so on.
		/// </summary>
		private class PlRoutineHeadingDelegate : AstDelegate<OraPlRoutineHeading , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public PlRoutineHeadingDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraPlRoutineHeading node, TContext ctx) {
				owner.VisitPlRoutineHeading(node, ctx);
			}

			
			protected override void BeforeChildren(OraPlRoutineHeading node, TContext ctx) {
				owner.BeforeChildrenPlRoutineHeading( node, ctx );
			}

			
			protected override void AfterChildren(OraPlRoutineHeading node, TContext ctx) {
				owner.AfterChildrenPlRoutineHeading( node, ctx );
			}

			
			protected override void EnterNode(OraPlRoutineHeading node, TContext ctx) {
				owner.EnterNodePlRoutineHeading( node, ctx );
			}

			
			protected override void ExitNode(OraPlRoutineHeading node, TContext ctx) {
				owner.ExitNodePlRoutineHeading( node, ctx );
			}
		}
		/// <summary>
		/// Delegate for OraCreatePackageBodyStart nodes, forwarding to the provider's
		/// ...CreatePackageBodyStart methods. Each instance holds only its owner, so instances for
		/// different providers do not interfere.
		/// </summary>
		private class CreatePackageBodyStartDelegate : AstDelegate<OraCreatePackageBodyStart , TContext> {
			private readonly OraDelegateProvider<TContext> owner;

			public CreatePackageBodyStartDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request) {
				this.owner = owner;
			}
		
			protected override void Visit(OraCreatePackageBodyStart node, TContext ctx) {
				owner.VisitCreatePackageBodyStart(node, ctx);
			}

			
			protected override void BeforeChildren(OraCreatePackageBodyStart node, TContext ctx) {
				owner.BeforeChildrenCreatePackageBodyStart( node, ctx );
			}

			
			protected override void AfterChildren(OraCreatePackageBodyStart node, TContext ctx) {
				owner.AfterChildrenCreatePackageBodyStart( node, ctx );
			}

			
			protected override void EnterNode(OraCreatePackageBodyStart node, TContext ctx) {
				owner.EnterNodeCreatePackageBodyStart( node, ctx );
			}

			
			/// <summary>
			/// Last hook of the last delegate in this part. It follows the same one-call pattern,
			/// so a new node type added here needs a matching set of five provider methods to
			/// compile.
			/// </summary>
			protected override void ExitNode(OraCreatePackageBodyStart node, TContext ctx) {
				owner.ExitNodeCreatePackageBodyStart( node, ctx );
			}
		}



}

#endregion
