/*
 * Routes tree-walk callbacks for a set of PostgreSQL node types back to the enclosing
 * PgDelegateProvider. Each nested delegate derives from AstDelegate for one node type and
 * overrides traversal hooks so that each hook calls the matching provider method, passing the node
 * and context through unchanged. Every delegate here that declares a constructor stores the
 * provider in a readonly field and overrides Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode. The VisitorRequest each constructor receives goes straight to the base class, which
 * decides when the hooks run. The delegates add no ordering or state of their own beyond that
 * provider reference, so anything a traversal gathers lives in the TContext value or in the
 * provider.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.Pg.Sql.Ast
{
	/// <summary>
	/// Provide visit methods for PostgreSQL nodes and their children
	/// </summary>
	public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		private partial class RowShareDelegate : AstDelegate<PgRowShare, TContext>
		{
	        /// <summary>
	        /// Forwards AfterChildren for PgRowShare nodes to the provider's AfterChildrenRowShare.
	        /// The hook returns nothing, so any outcome must be recorded in ctx or in the provider.
	        /// </summary>
	        protected override void AfterChildren(PgRowShare node, TContext ctx)
			{
				owner.AfterChildrenRowShare(node, ctx);
			}

	       /// <summary>
	       /// The provider's EnterNodeRowShare receives the node already typed as PgRowShare, so
	       /// neither side needs a cast.
	       /// </summary>
	       protected override void EnterNode(PgRowShare node, TContext ctx)
			{
				owner.EnterNodeRowShare(node, ctx);
			}

			/// <summary>
			/// No hook in this file catches exceptions, so anything thrown by ExitNodeRowShare
			/// propagates straight out to the caller.
			/// </summary>
			protected override void ExitNode(PgRowShare node, TContext ctx)
			{
				owner.ExitNodeRowShare(node, ctx);
			}
		}

		/// <summary>
		/// Adapter for PgShare nodes. It ties the generic AstDelegate machinery to the provider's
		/// Share hooks, so the per-type behaviour lives in the provider rather than in this class.
		/// </summary>
		private class ShareDelegate : AstDelegate<PgShare, TContext>
        {
            /// <summary>
            /// C# runs base(request) before this body, so owner is assigned only afterwards. There
            /// is no null check, so a null owner throws NullReferenceException when a hook first
            /// fires, not here.
            /// </summary>
            public ShareDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Being readonly, this field keeps one delegate forwarding to the same provider for
			/// its whole life. To route calls to another provider, build a new delegate.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;

			/// <summary>
			/// This class is nested inside the provider, so it may call the provider's hooks even
			/// if the provider declares them private or protected.
			/// </summary>
			protected override void Visit(PgShare node, TContext ctx)
			{
				owner.VisitShare(node, ctx);
			}

			protected override void BeforeChildren(PgShare node, TContext ctx)
			{
				owner.BeforeChildrenShare(node, ctx);
			}

			protected override void AfterChildren(PgShare node, TContext ctx)
			{
				owner.AfterChildrenShare(node, ctx);
			}

	       protected override void EnterNode(PgShare node, TContext ctx)
			{
				owner.EnterNodeShare(node, ctx);
			}

			protected override void ExitNode(PgShare node, TContext ctx)
			{
				owner.ExitNodeShare(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgShareRowExclusive nodes, built like ShareDelegate. The two differ only in
		/// the node type and in which provider hooks they name.
		/// </summary>
		private class ShareRowExclusiveDelegate : AstDelegate<PgShareRowExclusive, TContext>
        {
            /// <summary>
            /// Takes the provider that creates it. The request is handed to the base class, which
            /// alone decides when the five hooks below run.
            /// </summary>
            public ShareRowExclusiveDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			/// <summary>
			/// This call binds to VisitShareRowExclusive by name at compile time, so renaming that
			/// provider method means renaming this call too.
			/// </summary>
			protected override void Visit(PgShareRowExclusive node, TContext ctx)
			{
				owner.VisitShareRowExclusive(node, ctx);
			}

			protected override void BeforeChildren(PgShareRowExclusive node, TContext ctx)
			{
				owner.BeforeChildrenShareRowExclusive(node, ctx);
			}

			protected override void AfterChildren(PgShareRowExclusive node, TContext ctx)
			{
				owner.AfterChildrenShareRowExclusive(node, ctx);
			}

	       protected override void EnterNode(PgShareRowExclusive node, TContext ctx)
			{
				owner.EnterNodeShareRowExclusive(node, ctx);
			}

			protected override void ExitNode(PgShareRowExclusive node, TContext ctx)
			{
				owner.ExitNodeShareRowExclusive(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgShareUpdateExclusive nodes. TContext comes from the enclosing provider, so
		/// a provider closed over one context type only produces delegates for that same type.
		/// </summary>
		private class ShareUpdateExclusiveDelegate : AstDelegate<PgShareUpdateExclusive, TContext>
        {
            public ShareUpdateExclusiveDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The field is typed as the abstract provider, so at run time it always refers to an
			/// instance of some concrete subclass of PgDelegateProvider.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;

			protected override void Visit(PgShareUpdateExclusive node, TContext ctx)
			{
				owner.VisitShareUpdateExclusive(node, ctx);
			}

			/// <summary>
			/// ctx is passed by value. If TContext is a value type, the provider gets a copy, and
			/// changes it makes are not seen by whoever called this hook.
			/// </summary>
			protected override void BeforeChildren(PgShareUpdateExclusive node, TContext ctx)
			{
				owner.BeforeChildrenShareUpdateExclusive(node, ctx);
			}

			protected override void AfterChildren(PgShareUpdateExclusive node, TContext ctx)
			{
				owner.AfterChildrenShareUpdateExclusive(node, ctx);
			}

	       protected override void EnterNode(PgShareUpdateExclusive node, TContext ctx)
			{
				owner.EnterNodeShareUpdateExclusive(node, ctx);
			}

			protected override void ExitNode(PgShareUpdateExclusive node, TContext ctx)
			{
				owner.ExitNodeShareUpdateExclusive(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgLockMode nodes. It keeps no state besides owner, so anything gathered
		/// while visiting these nodes has to live in ctx or in the provider.
		/// </summary>
		private class LockModeDelegate : AstDelegate<PgLockMode, TContext>
        {
            public LockModeDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			/// <summary>
			/// The hooks are protected overrides, so only AstDelegate and its subclasses can call
			/// them. Outside code drives them through the base class, not directly.
			/// </summary>
			protected override void Visit(PgLockMode node, TContext ctx)
			{
				owner.VisitLockMode(node, ctx);
			}

			protected override void BeforeChildren(PgLockMode node, TContext ctx)
			{
				owner.BeforeChildrenLockMode(node, ctx);
			}

			protected override void AfterChildren(PgLockMode node, TContext ctx)
			{
				owner.AfterChildrenLockMode(node, ctx);
			}

	       protected override void EnterNode(PgLockMode node, TContext ctx)
			{
				owner.EnterNodeLockMode(node, ctx);
			}

			protected override void ExitNode(PgLockMode node, TContext ctx)
			{
				owner.ExitNodeLockMode(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgLockTable nodes. To change which provider hook a node type reaches, edit
		/// the single call in the matching override here.
		/// </summary>
		private class LockTableDelegate : AstDelegate<PgLockTable, TContext>
        {
            public LockTableDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			/// <summary>
			/// Visit hands the node to VisitLockTable without filtering, so every call the base
			/// class makes reaches the provider.
			/// </summary>
			protected override void Visit(PgLockTable node, TContext ctx)
			{
				owner.VisitLockTable(node, ctx);
			}

			protected override void BeforeChildren(PgLockTable node, TContext ctx)
			{
				owner.BeforeChildrenLockTable(node, ctx);
			}

			protected override void AfterChildren(PgLockTable node, TContext ctx)
			{
				owner.AfterChildrenLockTable(node, ctx);
			}

	       protected override void EnterNode(PgLockTable node, TContext ctx)
			{
				owner.EnterNodeLockTable(node, ctx);
			}

			protected override void ExitNode(PgLockTable node, TContext ctx)
			{
				owner.ExitNodeLockTable(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgMergeDoNothingSpecification nodes. As with every delegate here, the
		/// provider hook names repeat the node type name without its Pg prefix after the hook name.
		/// </summary>
		private class MergeDoNothingSpecificationDelegate : AstDelegate<PgMergeDoNothingSpecification, TContext>
        {
            public MergeDoNothingSpecificationDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			protected override void Visit(PgMergeDoNothingSpecification node, TContext ctx)
			{
				owner.VisitMergeDoNothingSpecification(node, ctx);
			}

			/// <summary>
			/// BeforeChildren and AfterChildren reach two separate provider methods. The provider
			/// can therefore act at both points for this node type without telling them apart
			/// itself.
			/// </summary>
			protected override void BeforeChildren(PgMergeDoNothingSpecification node, TContext ctx)
			{
				owner.BeforeChildrenMergeDoNothingSpecification(node, ctx);
			}

			protected override void AfterChildren(PgMergeDoNothingSpecification node, TContext ctx)
			{
				owner.AfterChildrenMergeDoNothingSpecification(node, ctx);
			}

	       protected override void EnterNode(PgMergeDoNothingSpecification node, TContext ctx)
			{
				owner.EnterNodeMergeDoNothingSpecification(node, ctx);
			}

			protected override void ExitNode(PgMergeDoNothingSpecification node, TContext ctx)
			{
				owner.ExitNodeMergeDoNothingSpecification(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgAdjacentOperator nodes. Each of its five overrides makes exactly one
		/// provider call and nothing else, so the delegate adds no behaviour of its own.
		/// </summary>
		private class AdjacentOperatorDelegate : AstDelegate<PgAdjacentOperator, TContext>
        {
            public AdjacentOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			protected override void Visit(PgAdjacentOperator node, TContext ctx)
			{
				owner.VisitAdjacentOperator(node, ctx);
			}

			protected override void BeforeChildren(PgAdjacentOperator node, TContext ctx)
			{
				owner.BeforeChildrenAdjacentOperator(node, ctx);
			}

			protected override void AfterChildren(PgAdjacentOperator node, TContext ctx)
			{
				owner.AfterChildrenAdjacentOperator(node, ctx);
			}

	       /// <summary>
	       /// EnterNode and BeforeChildren reach distinct provider methods, so the provider can act
	       /// separately at each point the base class distinguishes for this node.
	       /// </summary>
	       protected override void EnterNode(PgAdjacentOperator node, TContext ctx)
			{
				owner.EnterNodeAdjacentOperator(node, ctx);
			}

			protected override void ExitNode(PgAdjacentOperator node, TContext ctx)
			{
				owner.ExitNodeAdjacentOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgAllTopKeyOperator nodes. It is a separate class from
		/// AnyTopKeyOperatorDelegate, so the provider can handle the two node types differently.
		/// </summary>
		private class AllTopKeyOperatorDelegate : AstDelegate<PgAllTopKeyOperator, TContext>
        {
            public AllTopKeyOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			protected override void Visit(PgAllTopKeyOperator node, TContext ctx)
			{
				owner.VisitAllTopKeyOperator(node, ctx);
			}

			protected override void BeforeChildren(PgAllTopKeyOperator node, TContext ctx)
			{
				owner.BeforeChildrenAllTopKeyOperator(node, ctx);
			}

			protected override void AfterChildren(PgAllTopKeyOperator node, TContext ctx)
			{
				owner.AfterChildrenAllTopKeyOperator(node, ctx);
			}

	       protected override void EnterNode(PgAllTopKeyOperator node, TContext ctx)
			{
				owner.EnterNodeAllTopKeyOperator(node, ctx);
			}

			/// <summary>
			/// When TContext is a reference type, ExitNodeAllTopKeyOperator gets the same ctx
			/// object as the earlier hooks, so state stored there carries across them.
			/// </summary>
			protected override void ExitNode(PgAllTopKeyOperator node, TContext ctx)
			{
				owner.ExitNodeAllTopKeyOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgAndQueryOperator nodes. Its constructor takes the provider and then the
		/// request, the same shape every constructor in this file uses.
		/// </summary>
		private class AndQueryOperatorDelegate : AstDelegate<PgAndQueryOperator, TContext>
        {
            public AndQueryOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			protected override void Visit(PgAndQueryOperator node, TContext ctx)
			{
				owner.VisitAndQueryOperator(node, ctx);
			}

			protected override void BeforeChildren(PgAndQueryOperator node, TContext ctx)
			{
				owner.BeforeChildrenAndQueryOperator(node, ctx);
			}

			/// <summary>
			/// The delegate never reads the node, so any check on its contents belongs in
			/// AfterChildrenAndQueryOperator.
			/// </summary>
			protected override void AfterChildren(PgAndQueryOperator node, TContext ctx)
			{
				owner.AfterChildrenAndQueryOperator(node, ctx);
			}

	       protected override void EnterNode(PgAndQueryOperator node, TContext ctx)
			{
				owner.EnterNodeAndQueryOperator(node, ctx);
			}

			protected override void ExitNode(PgAndQueryOperator node, TContext ctx)
			{
				owner.ExitNodeAndQueryOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgAnyTopKeyOperator nodes. Its owner field is private to this class, so
		/// sibling delegates cannot read or replace it.
		/// </summary>
		private class AnyTopKeyOperatorDelegate : AstDelegate<PgAnyTopKeyOperator, TContext>
        {
            public AnyTopKeyOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			/// <summary>
			/// Logic placed here rather than in VisitAnyTopKeyOperator would run whichever provider
			/// subclass owner turns out to be.
			/// </summary>
			protected override void Visit(PgAnyTopKeyOperator node, TContext ctx)
			{
				owner.VisitAnyTopKeyOperator(node, ctx);
			}

			protected override void BeforeChildren(PgAnyTopKeyOperator node, TContext ctx)
			{
				owner.BeforeChildrenAnyTopKeyOperator(node, ctx);
			}

			protected override void AfterChildren(PgAnyTopKeyOperator node, TContext ctx)
			{
				owner.AfterChildrenAnyTopKeyOperator(node, ctx);
			}

	       protected override void EnterNode(PgAnyTopKeyOperator node, TContext ctx)
			{
				owner.EnterNodeAnyTopKeyOperator(node, ctx);
			}

			protected override void ExitNode(PgAnyTopKeyOperator node, TContext ctx)
			{
				owner.ExitNodeAnyTopKeyOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgArePararellOperator nodes. Renaming the node type means renaming all five
		/// matching provider hooks and these calls together.
		/// </summary>
		private class ArePararellOperatorDelegate : AstDelegate<PgArePararellOperator, TContext>
        {
            public ArePararellOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			/// <summary>
			/// No type test happens here, because the generic base parameter already fixes the
			/// node's static type as PgArePararellOperator.
			/// </summary>
			protected override void Visit(PgArePararellOperator node, TContext ctx)
			{
				owner.VisitArePararellOperator(node, ctx);
			}

			protected override void BeforeChildren(PgArePararellOperator node, TContext ctx)
			{
				owner.BeforeChildrenArePararellOperator(node, ctx);
			}

			protected override void AfterChildren(PgArePararellOperator node, TContext ctx)
			{
				owner.AfterChildrenArePararellOperator(node, ctx);
			}

	       protected override void EnterNode(PgArePararellOperator node, TContext ctx)
			{
				owner.EnterNodeArePararellOperator(node, ctx);
			}

			protected override void ExitNode(PgArePararellOperator node, TContext ctx)
			{
				owner.ExitNodeArePararellOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgArePerpendicularOperator nodes. It shares nothing with the other delegates
		/// here beyond the AstDelegate base, and none of them call one another.
		/// </summary>
		private class ArePerpendicularOperatorDelegate : AstDelegate<PgArePerpendicularOperator, TContext>
        {
            public ArePerpendicularOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			protected override void Visit(PgArePerpendicularOperator node, TContext ctx)
			{
				owner.VisitArePerpendicularOperator(node, ctx);
			}

			protected override void BeforeChildren(PgArePerpendicularOperator node, TContext ctx)
			{
				owner.BeforeChildrenArePerpendicularOperator(node, ctx);
			}

			protected override void AfterChildren(PgArePerpendicularOperator node, TContext ctx)
			{
				owner.AfterChildrenArePerpendicularOperator(node, ctx);
			}

	       /// <summary>
	       /// EnterNodeArePerpendicularOperator runs synchronously inside this call, and the
	       /// delegate returns only once the provider hook returns.
	       /// </summary>
	       protected override void EnterNode(PgArePerpendicularOperator node, TContext ctx)
			{
				owner.EnterNodeArePerpendicularOperator(node, ctx);
			}

			protected override void ExitNode(PgArePerpendicularOperator node, TContext ctx)
			{
				owner.ExitNodeArePerpendicularOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgAreTheSameOperator nodes. The stored provider reference is the only link
		/// from this per-node-type object back to the provider's behaviour.
		/// </summary>
		private class AreTheSameOperatorDelegate : AstDelegate<PgAreTheSameOperator, TContext>
        {
            public AreTheSameOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			protected override void Visit(PgAreTheSameOperator node, TContext ctx)
			{
				owner.VisitAreTheSameOperator(node, ctx);
			}

			protected override void BeforeChildren(PgAreTheSameOperator node, TContext ctx)
			{
				owner.BeforeChildrenAreTheSameOperator(node, ctx);
			}

			protected override void AfterChildren(PgAreTheSameOperator node, TContext ctx)
			{
				owner.AfterChildrenAreTheSameOperator(node, ctx);
			}

	       protected override void EnterNode(PgAreTheSameOperator node, TContext ctx)
			{
				owner.EnterNodeAreTheSameOperator(node, ctx);
			}

			/// <summary>
			/// ExitNode mirrors EnterNode on the provider side, with each reaching its own
			/// AreTheSameOperator hook.
			/// </summary>
			protected override void ExitNode(PgAreTheSameOperator node, TContext ctx)
			{
				owner.ExitNodeAreTheSameOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgClosestPointOperator nodes. As a private nested class, it can be created
		/// only by code inside PgDelegateProvider.
		/// </summary>
		private class ClosestPointOperatorDelegate : AstDelegate<PgClosestPointOperator, TContext>
        {
            public ClosestPointOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			protected override void Visit(PgClosestPointOperator node, TContext ctx)
			{
				owner.VisitClosestPointOperator(node, ctx);
			}

			/// <summary>
			/// BeforeChildrenClosestPointOperator takes the node first and ctx second, the same
			/// order as the override's own parameters.
			/// </summary>
			protected override void BeforeChildren(PgClosestPointOperator node, TContext ctx)
			{
				owner.BeforeChildrenClosestPointOperator(node, ctx);
			}

			protected override void AfterChildren(PgClosestPointOperator node, TContext ctx)
			{
				owner.AfterChildrenClosestPointOperator(node, ctx);
			}

	       protected override void EnterNode(PgClosestPointOperator node, TContext ctx)
			{
				owner.EnterNodeClosestPointOperator(node, ctx);
			}

			protected override void ExitNode(PgClosestPointOperator node, TContext ctx)
			{
				owner.ExitNodeClosestPointOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgDeleteFieldOperator nodes. The provider is captured at construction, so it
		/// must exist before any of its delegates can be built.
		/// </summary>
		private class DeleteFieldOperatorDelegate : AstDelegate<PgDeleteFieldOperator, TContext>
        {
            public DeleteFieldOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			protected override void Visit(PgDeleteFieldOperator node, TContext ctx)
			{
				owner.VisitDeleteFieldOperator(node, ctx);
			}

			/// <summary>
			/// The provider sees this hook only through BeforeChildrenDeleteFieldOperator. Skipping
			/// this forward would hide the event from every provider subclass.
			/// </summary>
			protected override void BeforeChildren(PgDeleteFieldOperator node, TContext ctx)
			{
				owner.BeforeChildrenDeleteFieldOperator(node, ctx);
			}

			protected override void AfterChildren(PgDeleteFieldOperator node, TContext ctx)
			{
				owner.AfterChildrenDeleteFieldOperator(node, ctx);
			}

	       protected override void EnterNode(PgDeleteFieldOperator node, TContext ctx)
			{
				owner.EnterNodeDeleteFieldOperator(node, ctx);
			}

			protected override void ExitNode(PgDeleteFieldOperator node, TContext ctx)
			{
				owner.ExitNodeDeleteFieldOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgDistanceBetweenOperator nodes. Nothing here depends on the node's
		/// operands, because the node is never opened before it is passed on.
		/// </summary>
		private class DistanceBetweenOperatorDelegate : AstDelegate<PgDistanceBetweenOperator, TContext>
        {
            public DistanceBetweenOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			protected override void Visit(PgDistanceBetweenOperator node, TContext ctx)
			{
				owner.VisitDistanceBetweenOperator(node, ctx);
			}

			protected override void BeforeChildren(PgDistanceBetweenOperator node, TContext ctx)
			{
				owner.BeforeChildrenDistanceBetweenOperator(node, ctx);
			}

			/// <summary>
			/// AfterChildrenDistanceBetweenOperator receives exactly the arguments the base class
			/// supplied, with no wrapping or conversion.
			/// </summary>
			protected override void AfterChildren(PgDistanceBetweenOperator node, TContext ctx)
			{
				owner.AfterChildrenDistanceBetweenOperator(node, ctx);
			}

	       protected override void EnterNode(PgDistanceBetweenOperator node, TContext ctx)
			{
				owner.EnterNodeDistanceBetweenOperator(node, ctx);
			}

			protected override void ExitNode(PgDistanceBetweenOperator node, TContext ctx)
			{
				owner.ExitNodeDistanceBetweenOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgExclusiveOrOperator nodes. Its five hooks and five provider methods
		/// correspond one to one.
		/// </summary>
		private class ExclusiveOrOperatorDelegate : AstDelegate<PgExclusiveOrOperator, TContext>
        {
            public ExclusiveOrOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			protected override void Visit(PgExclusiveOrOperator node, TContext ctx)
			{
				owner.VisitExclusiveOrOperator(node, ctx);
			}

			protected override void BeforeChildren(PgExclusiveOrOperator node, TContext ctx)
			{
				owner.BeforeChildrenExclusiveOrOperator(node, ctx);
			}

			/// <summary>
			/// Forwarding happens after the base class has decided to call AfterChildren, so the
			/// provider hook cannot see whether any children were walked.
			/// </summary>
			protected override void AfterChildren(PgExclusiveOrOperator node, TContext ctx)
			{
				owner.AfterChildrenExclusiveOrOperator(node, ctx);
			}

	       protected override void EnterNode(PgExclusiveOrOperator node, TContext ctx)
			{
				owner.EnterNodeExclusiveOrOperator(node, ctx);
			}

			protected override void ExitNode(PgExclusiveOrOperator node, TContext ctx)
			{
				owner.ExitNodeExclusiveOrOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgExponentiationOperator nodes. Adding a sixth hook means overriding it here
		/// and adding a matching method on the provider.
		/// </summary>
		private class ExponentiationOperatorDelegate : AstDelegate<PgExponentiationOperator, TContext>
        {
            public ExponentiationOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			protected override void Visit(PgExponentiationOperator node, TContext ctx)
			{
				owner.VisitExponentiationOperator(node, ctx);
			}

			protected override void BeforeChildren(PgExponentiationOperator node, TContext ctx)
			{
				owner.BeforeChildrenExponentiationOperator(node, ctx);
			}

			/// <summary>
			/// AfterChildrenExponentiationOperator is the only place this event is handled for this
			/// node type, because the override adds nothing before or after the call.
			/// </summary>
			protected override void AfterChildren(PgExponentiationOperator node, TContext ctx)
			{
				owner.AfterChildrenExponentiationOperator(node, ctx);
			}

	       protected override void EnterNode(PgExponentiationOperator node, TContext ctx)
			{
				owner.EnterNodeExponentiationOperator(node, ctx);
			}

			protected override void ExitNode(PgExponentiationOperator node, TContext ctx)
			{
				owner.ExitNodeExponentiationOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgExtendAboveOperator, the first of four Extend delegates. Each is an
		/// independent class, so editing one leaves the routing of the other three unchanged.
		/// </summary>
		private class ExtendAboveOperatorDelegate : AstDelegate<PgExtendAboveOperator, TContext>
        {
            public ExtendAboveOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			/// <summary>
			/// VisitExtendAboveOperator gets the node with its compile-time type intact, so the
			/// provider needs no downcast from a general node type.
			/// </summary>
			protected override void Visit(PgExtendAboveOperator node, TContext ctx)
			{
				owner.VisitExtendAboveOperator(node, ctx);
			}

			protected override void BeforeChildren(PgExtendAboveOperator node, TContext ctx)
			{
				owner.BeforeChildrenExtendAboveOperator(node, ctx);
			}

			protected override void AfterChildren(PgExtendAboveOperator node, TContext ctx)
			{
				owner.AfterChildrenExtendAboveOperator(node, ctx);
			}

	       protected override void EnterNode(PgExtendAboveOperator node, TContext ctx)
			{
				owner.EnterNodeExtendAboveOperator(node, ctx);
			}

			protected override void ExitNode(PgExtendAboveOperator node, TContext ctx)
			{
				owner.ExitNodeExtendAboveOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgExtendBelowOperator nodes. Its routing mirrors
		/// ExtendAboveOperatorDelegate, but it calls the provider methods with the
		/// ExtendBelowOperator suffix.
		/// </summary>
		private class ExtendBelowOperatorDelegate : AstDelegate<PgExtendBelowOperator, TContext>
        {
            public ExtendBelowOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			protected override void Visit(PgExtendBelowOperator node, TContext ctx)
			{
				owner.VisitExtendBelowOperator(node, ctx);
			}

			protected override void BeforeChildren(PgExtendBelowOperator node, TContext ctx)
			{
				owner.BeforeChildrenExtendBelowOperator(node, ctx);
			}

			/// <summary>
			/// The base class alone decides when this hook runs, and the forward passes that timing
			/// unchanged to AfterChildrenExtendBelowOperator.
			/// </summary>
			protected override void AfterChildren(PgExtendBelowOperator node, TContext ctx)
			{
				owner.AfterChildrenExtendBelowOperator(node, ctx);
			}

	       protected override void EnterNode(PgExtendBelowOperator node, TContext ctx)
			{
				owner.EnterNodeExtendBelowOperator(node, ctx);
			}

			protected override void ExitNode(PgExtendBelowOperator node, TContext ctx)
			{
				owner.ExitNodeExtendBelowOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgExtendLeftOperator nodes. Like its siblings, it gives the provider a
		/// strongly typed hook set for one node type.
		/// </summary>
		private class ExtendLeftOperatorDelegate : AstDelegate<PgExtendLeftOperator, TContext>
        {
            public ExtendLeftOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			protected override void Visit(PgExtendLeftOperator node, TContext ctx)
			{
				owner.VisitExtendLeftOperator(node, ctx);
			}

			protected override void BeforeChildren(PgExtendLeftOperator node, TContext ctx)
			{
				owner.BeforeChildrenExtendLeftOperator(node, ctx);
			}

			/// <summary>
			/// AfterChildrenExtendLeftOperator receives the same ctx the earlier hooks for this
			/// node received, whether as a shared reference or as copies, depending on TContext.
			/// </summary>
			protected override void AfterChildren(PgExtendLeftOperator node, TContext ctx)
			{
				owner.AfterChildrenExtendLeftOperator(node, ctx);
			}

	       protected override void EnterNode(PgExtendLeftOperator node, TContext ctx)
			{
				owner.EnterNodeExtendLeftOperator(node, ctx);
			}

			protected override void ExitNode(PgExtendLeftOperator node, TContext ctx)
			{
				owner.ExitNodeExtendLeftOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgExtendRightOperator, the last of the four Extend delegates.
		/// </summary>
		private class ExtendRightOperatorDelegate : AstDelegate<PgExtendRightOperator, TContext>
        {
            public ExtendRightOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			protected override void Visit(PgExtendRightOperator node, TContext ctx)
			{
				owner.VisitExtendRightOperator(node, ctx);
			}

			protected override void BeforeChildren(PgExtendRightOperator node, TContext ctx)
			{
				owner.BeforeChildrenExtendRightOperator(node, ctx);
			}

			protected override void AfterChildren(PgExtendRightOperator node, TContext ctx)
			{
				owner.AfterChildrenExtendRightOperator(node, ctx);
			}

	       protected override void EnterNode(PgExtendRightOperator node, TContext ctx)
			{
				owner.EnterNodeExtendRightOperator(node, ctx);
			}

			/// <summary>
			/// ExitNodeExtendRightOperator is the provider's last chance, among this delegate's
			/// hooks, to act on this node with this ctx.
			/// </summary>
			protected override void ExitNode(PgExtendRightOperator node, TContext ctx)
			{
				owner.ExitNodeExtendRightOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgExtractNOperator nodes. It is kept separate from
		/// ExtractNTextOperatorDelegate, so the provider can treat the two node types differently.
		/// </summary>
		private class ExtractNOperatorDelegate : AstDelegate<PgExtractNOperator, TContext>
        {
            public ExtractNOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			/// <summary>
			/// Visit routes to VisitExtractNOperator only. Nothing here passes a
			/// PgExtractNTextOperator node to these hooks, because the base type parameter fixes
			/// the node type.
			/// </summary>
			protected override void Visit(PgExtractNOperator node, TContext ctx)
			{
				owner.VisitExtractNOperator(node, ctx);
			}

			protected override void BeforeChildren(PgExtractNOperator node, TContext ctx)
			{
				owner.BeforeChildrenExtractNOperator(node, ctx);
			}

			protected override void AfterChildren(PgExtractNOperator node, TContext ctx)
			{
				owner.AfterChildrenExtractNOperator(node, ctx);
			}

	       protected override void EnterNode(PgExtractNOperator node, TContext ctx)
			{
				owner.EnterNodeExtractNOperator(node, ctx);
			}

			protected override void ExitNode(PgExtractNOperator node, TContext ctx)
			{
				owner.ExitNodeExtractNOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgExtractNTextOperator nodes. Its constructor, field and hook routing follow
		/// the same layout as ExtractNOperatorDelegate.
		/// </summary>
		private class ExtractNTextOperatorDelegate : AstDelegate<PgExtractNTextOperator, TContext>
        {
            public ExtractNTextOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			protected override void Visit(PgExtractNTextOperator node, TContext ctx)
			{
				owner.VisitExtractNTextOperator(node, ctx);
			}

			protected override void BeforeChildren(PgExtractNTextOperator node, TContext ctx)
			{
				owner.BeforeChildrenExtractNTextOperator(node, ctx);
			}

			/// <summary>
			/// As elsewhere, the call's void result means AfterChildrenExtractNTextOperator reports
			/// back only through ctx or provider state.
			/// </summary>
			protected override void AfterChildren(PgExtractNTextOperator node, TContext ctx)
			{
				owner.AfterChildrenExtractNTextOperator(node, ctx);
			}

	       protected override void EnterNode(PgExtractNTextOperator node, TContext ctx)
			{
				owner.EnterNodeExtractNTextOperator(node, ctx);
			}

			protected override void ExitNode(PgExtractNTextOperator node, TContext ctx)
			{
				owner.ExitNodeExtractNTextOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgExtractSubObjectOperator nodes. It pairs with
		/// ExtractSubObjectTextOperatorDelegate, which forwards to a separate set of provider
		/// hooks.
		/// </summary>
		private class ExtractSubObjectOperatorDelegate : AstDelegate<PgExtractSubObjectOperator, TContext>
        {
            public ExtractSubObjectOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			protected override void Visit(PgExtractSubObjectOperator node, TContext ctx)
			{
				owner.VisitExtractSubObjectOperator(node, ctx);
			}

			protected override void BeforeChildren(PgExtractSubObjectOperator node, TContext ctx)
			{
				owner.BeforeChildrenExtractSubObjectOperator(node, ctx);
			}

			/// <summary>
			/// Only the provider's AfterChildrenExtractSubObjectOperator sees this event, because
			/// this delegate records nothing itself.
			/// </summary>
			protected override void AfterChildren(PgExtractSubObjectOperator node, TContext ctx)
			{
				owner.AfterChildrenExtractSubObjectOperator(node, ctx);
			}

	       protected override void EnterNode(PgExtractSubObjectOperator node, TContext ctx)
			{
				owner.EnterNodeExtractSubObjectOperator(node, ctx);
			}

			protected override void ExitNode(PgExtractSubObjectOperator node, TContext ctx)
			{
				owner.ExitNodeExtractSubObjectOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgExtractSubObjectTextOperator nodes. The provider reference is fixed at
		/// construction, exactly as in the other delegates.
		/// </summary>
		private class ExtractSubObjectTextOperatorDelegate : AstDelegate<PgExtractSubObjectTextOperator, TContext>
        {
            public ExtractSubObjectTextOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			protected override void Visit(PgExtractSubObjectTextOperator node, TContext ctx)
			{
				owner.VisitExtractSubObjectTextOperator(node, ctx);
			}

			protected override void BeforeChildren(PgExtractSubObjectTextOperator node, TContext ctx)
			{
				owner.BeforeChildrenExtractSubObjectTextOperator(node, ctx);
			}

			protected override void AfterChildren(PgExtractSubObjectTextOperator node, TContext ctx)
			{
				owner.AfterChildrenExtractSubObjectTextOperator(node, ctx);
			}

	       protected override void EnterNode(PgExtractSubObjectTextOperator node, TContext ctx)
			{
				owner.EnterNodeExtractSubObjectTextOperator(node, ctx);
			}

			/// <summary>
			/// ExitNodeExtractSubObjectTextOperator receives the node and ctx exactly as the base
			/// class passed them to this override.
			/// </summary>
			protected override void ExitNode(PgExtractSubObjectTextOperator node, TContext ctx)
			{
				owner.ExitNodeExtractSubObjectTextOperator(node, ctx);
			}
        }

		/// <summary>
		/// Adapter for PgIsAboveOperator nodes. Its five overrides each forward to the
		/// IsAboveOperator-suffixed provider method with the same name prefix.
		/// </summary>
		private class IsAboveOperatorDelegate : AstDelegate<PgIsAboveOperator, TContext>
        {
            public IsAboveOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request):base(request)
			{
				this.owner = owner;
			}

			private readonly PgDelegateProvider<TContext> owner;

			/// <summary>
			/// VisitIsAboveOperator runs on whatever concrete provider was passed to the
			/// constructor, so one delegate class serves every provider subclass.
			/// </summary>
			protected override void Visit(PgIsAboveOperator node, TContext ctx)
			{
				owner.VisitIsAboveOperator(node, ctx);
			}

			protected override void BeforeChildren(PgIsAboveOperator node, TContext ctx)
			{
				owner.BeforeChildrenIsAboveOperator(node, ctx);
			}

			protected override void AfterChildren(PgIsAboveOperator node, TContext ctx)
			{
				owner.AfterChildrenIsAboveOperator(node, ctx);
			}

	       protected override void EnterNode(PgIsAboveOperator node, TContext ctx)
			{
				owner.EnterNodeIsAboveOperator(node, ctx);
			}

			/// <summary>
			/// ExitNode forwards to ExitNodeIsAboveOperator, and any exception from it propagates
			/// to whatever drove the base class.
			/// </summary>
			protected override void ExitNode(PgIsAboveOperator node, TContext ctx)
			{
				owner.ExitNodeIsAboveOperator(node, ctx);
			}
        }

		private partial class IsBelowOperatorDelegate : AstDelegate<PgIsBelowOperator, TContext>
        {
		}
	}
}
