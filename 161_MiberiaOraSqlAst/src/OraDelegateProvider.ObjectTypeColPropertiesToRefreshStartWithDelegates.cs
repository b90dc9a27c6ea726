/*
 * Connects visitor callbacks for a set of AST node types back to one OraDelegateProvider. Each
 * nested delegate subclasses AstDelegate for a single node type and overrides Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode. Each override passes the node and context
 * unchanged to the owner method whose name joins the hook name with the node type's name. The
 * delegates hold nothing but the owner reference and the VisitorRequest given to the base
 * constructor, so behaviour and state live in the provider and in the TContext value carried
 * through each call. When each hook fires is decided by AstDelegate and whatever drives the visit;
 * these classes add no ordering of their own.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class ObjectTypeColPropertiesDelegate : AstDelegate<OraObjectTypeColProperties, TContext>
        {
            /// <summary>
            /// Binds this delegate to the provider whose ObjectTypeColProperties methods it calls.
            /// The request goes to the AstDelegate base unchanged. The owner is not checked for
            /// null here, so a null owner only shows up when a hook runs, as a
            /// NullReferenceException.
            /// </summary>
            public ObjectTypeColPropertiesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                // The owner must be set before any hook runs, because every override below
                // dereferences it.
                this.owner = owner;
            }

            /// <summary>
            /// Does no work of its own: OraObjectTypeColProperties nodes are handled by
            /// VisitObjectTypeColProperties on the owner. Changing the handling means overriding
            /// that provider method, not this one.
            /// </summary>
            protected override void Visit(OraObjectTypeColProperties node, TContext ctx)
            {
                owner.VisitObjectTypeColProperties(node, ctx);
            }
            /// <summary>
            /// The hook name and the owner method prefix match one to one. Renaming either side
            /// breaks the link at compile time rather than silently.
            /// </summary>
            protected override void BeforeChildren(OraObjectTypeColProperties node, TContext ctx)
            {
                owner.BeforeChildrenObjectTypeColProperties(node, ctx);
            }

            protected override void AfterChildren(OraObjectTypeColProperties node, TContext ctx)
            {
                owner.AfterChildrenObjectTypeColProperties(node, ctx);
            }
            /// <summary>
            /// The same node and ctx instances are passed on, so any state the owner keeps in ctx
            /// is seen by the next hook for this node.
            /// </summary>
            protected override void EnterNode(OraObjectTypeColProperties node, TContext ctx)
            {
                owner.EnterNodeObjectTypeColProperties(node, ctx);
            }

            protected override void ExitNode(OraObjectTypeColProperties node, TContext ctx)
            {
                owner.ExitNodeObjectTypeColProperties(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for OraVarrayColProperties nodes. It lets the visitor framework, which works
        /// with AstDelegate subclasses, reach the provider's VarrayColProperties methods. TContext
        /// is the provider's own type parameter, so both sides use the same context type.
        /// </summary>
        private class VarrayColPropertiesDelegate : AstDelegate<OraVarrayColProperties, TContext>
        {
            /// <summary>
            /// Readonly, so once set in the constructor the delegate stays tied to one provider for
            /// its whole life.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the provider to forward to and the VisitorRequest that the AstDelegate base
            /// keeps. Nothing else is stored.
            /// </summary>
            public VarrayColPropertiesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to the owner. What happens for a VARRAY column properties node is decided
            /// entirely by VisitVarrayColProperties on the provider.
            /// </summary>
            protected override void Visit(OraVarrayColProperties node, TContext ctx)
            {
                owner.VisitVarrayColProperties(node, ctx);
            }
            protected override void BeforeChildren(OraVarrayColProperties node, TContext ctx)
            {
                owner.BeforeChildrenVarrayColProperties(node, ctx);
            }

            /// <summary>
            /// Passes the node and context through unchanged. Any bookkeeping done in
            /// BeforeChildrenVarrayColProperties can be closed here through ctx.
            /// </summary>
            protected override void AfterChildren(OraVarrayColProperties node, TContext ctx)
            {
                owner.AfterChildrenVarrayColProperties(node, ctx);
            }
            protected override void EnterNode(OraVarrayColProperties node, TContext ctx)
            {
                owner.EnterNodeVarrayColProperties(node, ctx);
            }

            protected override void ExitNode(OraVarrayColProperties node, TContext ctx)
            {
                owner.ExitNodeVarrayColProperties(node, ctx);
            }
        }
        /// <summary>
        /// Routes the five hooks for OraVarrayColumnPropertyDescription nodes to the matching
        /// provider methods. Like its siblings it has no branching, so the node type alone picks
        /// the target method.
        /// </summary>
        private class VarrayColumnPropertyDescriptionDelegate : AstDelegate<OraVarrayColumnPropertyDescription, TContext>
        {
            /// <summary>
            /// The only state this delegate holds. All per-visit data travels in the TContext
            /// argument, not in fields.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The base constructor receives the request first; the owner is stored afterwards and
            /// is not used until a hook is called.
            /// </summary>
            public VarrayColumnPropertyDescriptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraVarrayColumnPropertyDescription node, TContext ctx)
            {
                // A nested class may call members of its enclosing type, so this call works even
                // if the provider keeps these methods non-public.
                owner.VisitVarrayColumnPropertyDescription(node, ctx);
            }
            protected override void BeforeChildren(OraVarrayColumnPropertyDescription node, TContext ctx)
            {
                owner.BeforeChildrenVarrayColumnPropertyDescription(node, ctx);
            }

            protected override void AfterChildren(OraVarrayColumnPropertyDescription node, TContext ctx)
            {
                owner.AfterChildrenVarrayColumnPropertyDescription(node, ctx);
            }
            protected override void EnterNode(OraVarrayColumnPropertyDescription node, TContext ctx)
            {
                // EnterNode and ExitNode go to their own owner methods, kept apart from the Before
                // and After children hooks.
                owner.EnterNodeVarrayColumnPropertyDescription(node, ctx);
            }

            protected override void ExitNode(OraVarrayColumnPropertyDescription node, TContext ctx)
            {
                owner.ExitNodeVarrayColumnPropertyDescription(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for OraVarrayLobStorage nodes. Each override hands its arguments to the provider
        /// method named after the hook plus VarrayLobStorage.
        /// </summary>
        private class VarrayLobStorageDelegate : AstDelegate<OraVarrayLobStorage, TContext>
        {
            /// <summary>
            /// Set once in the constructor and read by each of the five overrides below.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider that receives every callback for OraVarrayLobStorage nodes. The
            /// request is kept by the AstDelegate base.
            /// </summary>
            public VarrayLobStorageDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraVarrayLobStorage node, TContext ctx)
            {
                // The delegate returns nothing and keeps no result; any output of the visit must
                // be recorded by the owner, for example in ctx.
                owner.VisitVarrayLobStorage(node, ctx);
            }
            protected override void BeforeChildren(OraVarrayLobStorage node, TContext ctx)
            {
                owner.BeforeChildrenVarrayLobStorage(node, ctx);
            }

            protected override void AfterChildren(OraVarrayLobStorage node, TContext ctx)
            {
                // Mirrors the BeforeChildren forward above, so the owner can pair work done on
                // either side of the children.
                owner.AfterChildrenVarrayLobStorage(node, ctx);
            }
            protected override void EnterNode(OraVarrayLobStorage node, TContext ctx)
            {
                owner.EnterNodeVarrayLobStorage(node, ctx);
            }

            protected override void ExitNode(OraVarrayLobStorage node, TContext ctx)
            {
                owner.ExitNodeVarrayLobStorage(node, ctx);
            }
        }
        /// <summary>
        /// Routes hooks for OraVarrayStorageClause nodes to the provider. Its shape matches every
        /// other delegate here, so a new node type can follow the same five-override pattern.
        /// </summary>
        private class VarrayStorageClauseDelegate : AstDelegate<OraVarrayStorageClause, TContext>
        {
            /// <summary>
            /// Holds the provider, typed with the same TContext, so forwarded calls need no casts.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Captures the owner. The request is passed on to the base without inspection.
            /// </summary>
            public VarrayStorageClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraVarrayStorageClause node, TContext ctx)
            {
                // Handling of OraVarrayStorageClause is entirely up to VisitVarrayStorageClause on
                // the owner.
                owner.VisitVarrayStorageClause(node, ctx);
            }
            protected override void BeforeChildren(OraVarrayStorageClause node, TContext ctx)
            {
                owner.BeforeChildrenVarrayStorageClause(node, ctx);
            }

            protected override void AfterChildren(OraVarrayStorageClause node, TContext ctx)
            {
                owner.AfterChildrenVarrayStorageClause(node, ctx);
            }
            protected override void EnterNode(OraVarrayStorageClause node, TContext ctx)
            {
                // Called with the same ctx the other hooks receive, which lets the owner share
                // state across the hooks for one node.
                owner.EnterNodeVarrayStorageClause(node, ctx);
            }

            protected override void ExitNode(OraVarrayStorageClause node, TContext ctx)
            {
                owner.ExitNodeVarrayStorageClause(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for OraVarrayStorageLobSegment nodes that forwards each lifecycle hook to the
        /// provider method with the matching suffix.
        /// </summary>
        private class VarrayStorageLobSegmentDelegate : AstDelegate<OraVarrayStorageLobSegment, TContext>
        {
            /// <summary>
            /// The provider that handles OraVarrayStorageLobSegment callbacks; it is never replaced
            /// after construction.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps a reference to the provider, not a copy, so provider state changed elsewhere
            /// is visible to later hooks.
            /// </summary>
            public VarrayStorageLobSegmentDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraVarrayStorageLobSegment node, TContext ctx)
            {
                // Pure forwarding: the delegate adds no filtering, so every node routed here
                // reaches the owner.
                owner.VisitVarrayStorageLobSegment(node, ctx);
            }
            protected override void BeforeChildren(OraVarrayStorageLobSegment node, TContext ctx)
            {
                owner.BeforeChildrenVarrayStorageLobSegment(node, ctx);
            }

            protected override void AfterChildren(OraVarrayStorageLobSegment node, TContext ctx)
            {
                // The AfterChildren owner method sees the same node instance as BeforeChildren
                // did.
                owner.AfterChildrenVarrayStorageLobSegment(node, ctx);
            }
            protected override void EnterNode(OraVarrayStorageLobSegment node, TContext ctx)
            {
                owner.EnterNodeVarrayStorageLobSegment(node, ctx);
            }

            protected override void ExitNode(OraVarrayStorageLobSegment node, TContext ctx)
            {
                owner.ExitNodeVarrayStorageLobSegment(node, ctx);
            }
        }
        /// <summary>
        /// Routes the hooks for OraXMLTypeColumnProperties nodes to the provider's
        /// XMLTypeColumnProperties methods.
        /// </summary>
        private class XMLTypeColumnPropertiesDelegate : AstDelegate<OraXMLTypeColumnProperties, TContext>
        {
            /// <summary>
            /// Readonly link to the provider; it is the only field this delegate declares.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner and lets AstDelegate keep the request. No other setup is done.
            /// </summary>
            public XMLTypeColumnPropertiesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraXMLTypeColumnProperties node, TContext ctx)
            {
                // Everything specific to OraXMLTypeColumnProperties is done by the owner, so this
                // override need not change when that handling does.
                owner.VisitXMLTypeColumnProperties(node, ctx);
            }
            protected override void BeforeChildren(OraXMLTypeColumnProperties node, TContext ctx)
            {
                owner.BeforeChildrenXMLTypeColumnProperties(node, ctx);
            }

            protected override void AfterChildren(OraXMLTypeColumnProperties node, TContext ctx)
            {
                owner.AfterChildrenXMLTypeColumnProperties(node, ctx);
            }
            protected override void EnterNode(OraXMLTypeColumnProperties node, TContext ctx)
            {
                // As with the other hooks, the call goes straight through with no guard on node or
                // ctx.
                owner.EnterNodeXMLTypeColumnProperties(node, ctx);
            }

            protected override void ExitNode(OraXMLTypeColumnProperties node, TContext ctx)
            {
                owner.ExitNodeXMLTypeColumnProperties(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for OraXMLTypeStorage nodes, mapping each AstDelegate hook onto the provider
        /// method named for XMLTypeStorage.
        /// </summary>
        private class XMLTypeStorageDelegate : AstDelegate<OraXMLTypeStorage, TContext>
        {
            /// <summary>
            /// Bound once and shared by the five overrides of this delegate.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the provider; the request goes to the base constructor as given.
            /// </summary>
            public XMLTypeStorageDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraXMLTypeStorage node, TContext ctx)
            {
                // The result of visiting an OraXMLTypeStorage node depends only on
                // VisitXMLTypeStorage in the provider.
                owner.VisitXMLTypeStorage(node, ctx);
            }
            protected override void BeforeChildren(OraXMLTypeStorage node, TContext ctx)
            {
                owner.BeforeChildrenXMLTypeStorage(node, ctx);
            }

            protected override void AfterChildren(OraXMLTypeStorage node, TContext ctx)
            {
                // Gives the owner a point after the children are handled, paired with the
                // BeforeChildren forward.
                owner.AfterChildrenXMLTypeStorage(node, ctx);
            }
            protected override void EnterNode(OraXMLTypeStorage node, TContext ctx)
            {
                owner.EnterNodeXMLTypeStorage(node, ctx);
            }

            protected override void ExitNode(OraXMLTypeStorage node, TContext ctx)
            {
                owner.ExitNodeXMLTypeStorage(node, ctx);
            }
        }
        /// <summary>
        /// Routes the hooks for OraAsSubquery nodes to the provider's AsSubquery methods.
        /// </summary>
        private class AsSubqueryDelegate : AstDelegate<OraAsSubquery, TContext>
        {
            /// <summary>
            /// The provider instance this delegate reports to; fixed for the delegate's lifetime.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the owner and request; only the owner is kept in this class.
            /// </summary>
            public AsSubqueryDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraAsSubquery node, TContext ctx)
            {
                // The owner decides what an OraAsSubquery node produces. This delegate only relays
                // the call.
                owner.VisitAsSubquery(node, ctx);
            }
            protected override void BeforeChildren(OraAsSubquery node, TContext ctx)
            {
                owner.BeforeChildrenAsSubquery(node, ctx);
            }

            protected override void AfterChildren(OraAsSubquery node, TContext ctx)
            {
                owner.AfterChildrenAsSubquery(node, ctx);
            }
            protected override void EnterNode(OraAsSubquery node, TContext ctx)
            {
                // The context value passes through untouched, so the owner controls any change to
                // it.
                owner.EnterNodeAsSubquery(node, ctx);
            }

            protected override void ExitNode(OraAsSubquery node, TContext ctx)
            {
                owner.ExitNodeAsSubquery(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for OraFlashbackArchiveClause nodes that relays every lifecycle hook to the
        /// provider.
        /// </summary>
        private class FlashbackArchiveClauseDelegate : AstDelegate<OraFlashbackArchiveClause, TContext>
        {
            /// <summary>
            /// Readonly, so the target of the FlashbackArchiveClause callbacks cannot change
            /// mid-visit.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Links the delegate to its provider and passes the request to AstDelegate.
            /// </summary>
            public FlashbackArchiveClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraFlashbackArchiveClause node, TContext ctx)
            {
                // Forwards without examining the node, so an OraFlashbackArchiveClause of any
                // content reaches the owner.
                owner.VisitFlashbackArchiveClause(node, ctx);
            }
            protected override void BeforeChildren(OraFlashbackArchiveClause node, TContext ctx)
            {
                owner.BeforeChildrenFlashbackArchiveClause(node, ctx);
            }

            protected override void AfterChildren(OraFlashbackArchiveClause node, TContext ctx)
            {
                // The owner method with the AfterChildren prefix and FlashbackArchiveClause suffix
                // receives this call.
                owner.AfterChildrenFlashbackArchiveClause(node, ctx);
            }
            protected override void EnterNode(OraFlashbackArchiveClause node, TContext ctx)
            {
                owner.EnterNodeFlashbackArchiveClause(node, ctx);
            }

            protected override void ExitNode(OraFlashbackArchiveClause node, TContext ctx)
            {
                owner.ExitNodeFlashbackArchiveClause(node, ctx);
            }
        }
        /// <summary>
        /// Routes hooks for OraForExchangeOrSubquery nodes to the matching provider methods.
        /// </summary>
        private class ForExchangeOrSubqueryDelegate : AstDelegate<OraForExchangeOrSubquery, TContext>
        {
            /// <summary>
            /// The provider reference used by every override below.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the owner for later forwarding. The request is handled by the base.
            /// </summary>
            public ForExchangeOrSubqueryDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraForExchangeOrSubquery node, TContext ctx)
            {
                // VisitForExchangeOrSubquery on the owner does the real work for this node type.
                owner.VisitForExchangeOrSubquery(node, ctx);
            }
            protected override void BeforeChildren(OraForExchangeOrSubquery node, TContext ctx)
            {
                owner.BeforeChildrenForExchangeOrSubquery(node, ctx);
            }

            protected override void AfterChildren(OraForExchangeOrSubquery node, TContext ctx)
            {
                owner.AfterChildrenForExchangeOrSubquery(node, ctx);
            }
            protected override void EnterNode(OraForExchangeOrSubquery node, TContext ctx)
            {
                // Entry hook for OraForExchangeOrSubquery, passed on with the same node and ctx.
                owner.EnterNodeForExchangeOrSubquery(node, ctx);
            }

            protected override void ExitNode(OraForExchangeOrSubquery node, TContext ctx)
            {
                owner.ExitNodeForExchangeOrSubquery(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for OraPhysicalAndTableProperties nodes. All five hooks reach the provider's
        /// PhysicalAndTableProperties methods.
        /// </summary>
        private class PhysicalAndTablePropertiesDelegate : AstDelegate<OraPhysicalAndTableProperties, TContext>
        {
            /// <summary>
            /// Set in the constructor; the overrides rely on it being non-null.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner; nothing about the node type is configured here because the generic
            /// argument already fixes it.
            /// </summary>
            public PhysicalAndTablePropertiesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPhysicalAndTableProperties node, TContext ctx)
            {
                // Behaviour for OraPhysicalAndTableProperties belongs to
                // VisitPhysicalAndTableProperties on the provider.
                owner.VisitPhysicalAndTableProperties(node, ctx);
            }
            protected override void BeforeChildren(OraPhysicalAndTableProperties node, TContext ctx)
            {
                owner.BeforeChildrenPhysicalAndTableProperties(node, ctx);
            }

            protected override void AfterChildren(OraPhysicalAndTableProperties node, TContext ctx)
            {
                owner.AfterChildrenPhysicalAndTableProperties(node, ctx);
            }
            protected override void EnterNode(OraPhysicalAndTableProperties node, TContext ctx)
            {
                owner.EnterNodePhysicalAndTableProperties(node, ctx);
            }

            protected override void ExitNode(OraPhysicalAndTableProperties node, TContext ctx)
            {
                // Exit hook, forwarded so the owner can finish whatever it began in
                // EnterNodePhysicalAndTableProperties.
                owner.ExitNodePhysicalAndTableProperties(node, ctx);
            }
        }
        /// <summary>
        /// Routes the hooks for OraRowArchival nodes to the provider's RowArchival methods.
        /// </summary>
        private class RowArchivalDelegate : AstDelegate<OraRowArchival, TContext>
        {
            /// <summary>
            /// The provider receiving RowArchival callbacks; never reassigned.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Captures the owner and hands the request to the base.
            /// </summary>
            public RowArchivalDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraRowArchival node, TContext ctx)
            {
                // Only the owner's VisitRowArchival decides what an OraRowArchival node does.
                owner.VisitRowArchival(node, ctx);
            }
            protected override void BeforeChildren(OraRowArchival node, TContext ctx)
            {
                owner.BeforeChildrenRowArchival(node, ctx);
            }

            protected override void AfterChildren(OraRowArchival node, TContext ctx)
            {
                // Paired with the BeforeChildren forward; the owner sees both with the same node.
                owner.AfterChildrenRowArchival(node, ctx);
            }
            protected override void EnterNode(OraRowArchival node, TContext ctx)
            {
                owner.EnterNodeRowArchival(node, ctx);
            }

            protected override void ExitNode(OraRowArchival node, TContext ctx)
            {
                owner.ExitNodeRowArchival(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for OraRowMovementClause nodes, forwarding each hook to the provider method with
        /// the RowMovementClause suffix.
        /// </summary>
        private class RowMovementClauseDelegate : AstDelegate<OraRowMovementClause, TContext>
        {
            /// <summary>
            /// Readonly owner shared by this delegate's overrides.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds the delegate to its provider; the request goes to AstDelegate.
            /// </summary>
            public RowMovementClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraRowMovementClause node, TContext ctx)
            {
                // Relays to VisitRowMovementClause with the node and context exactly as received.
                owner.VisitRowMovementClause(node, ctx);
            }
            protected override void BeforeChildren(OraRowMovementClause node, TContext ctx)
            {
                owner.BeforeChildrenRowMovementClause(node, ctx);
            }

            protected override void AfterChildren(OraRowMovementClause node, TContext ctx)
            {
                owner.AfterChildrenRowMovementClause(node, ctx);
            }
            protected override void EnterNode(OraRowMovementClause node, TContext ctx)
            {
                // No checks are made before forwarding the entry hook.
                owner.EnterNodeRowMovementClause(node, ctx);
            }

            protected override void ExitNode(OraRowMovementClause node, TContext ctx)
            {
                owner.ExitNodeRowMovementClause(node, ctx);
            }
        }
        /// <summary>
        /// Routes the hooks for OraDollarElse nodes to the provider's DollarElse methods.
        /// </summary>
        private class DollarElseDelegate : AstDelegate<OraDollarElse, TContext>
        {
            /// <summary>
            /// The provider that handles DollarElse callbacks, fixed at construction.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner; the request is passed to the base without change.
            /// </summary>
            public DollarElseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraDollarElse node, TContext ctx)
            {
                // All handling of an OraDollarElse node happens in VisitDollarElse on the owner.
                owner.VisitDollarElse(node, ctx);
            }
            protected override void BeforeChildren(OraDollarElse node, TContext ctx)
            {
                owner.BeforeChildrenDollarElse(node, ctx);
            }

            protected override void AfterChildren(OraDollarElse node, TContext ctx)
            {
                // Forwarded after the children, so the owner can close what
                // BeforeChildrenDollarElse opened.
                owner.AfterChildrenDollarElse(node, ctx);
            }
            protected override void EnterNode(OraDollarElse node, TContext ctx)
            {
                owner.EnterNodeDollarElse(node, ctx);
            }

            protected override void ExitNode(OraDollarElse node, TContext ctx)
            {
                owner.ExitNodeDollarElse(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for OraDollarElsif nodes with the same five-hook forwarding as the DollarElse
        /// delegate.
        /// </summary>
        private class DollarElsifDelegate : AstDelegate<OraDollarElsif, TContext>
        {
            /// <summary>
            /// Readonly provider reference used by each DollarElsif override.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the owner and request; keeps only the owner here.
            /// </summary>
            public DollarElsifDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraDollarElsif node, TContext ctx)
            {
                // The owner's VisitDollarElsif decides what this node does.
                owner.VisitDollarElsif(node, ctx);
            }
            protected override void BeforeChildren(OraDollarElsif node, TContext ctx)
            {
                owner.BeforeChildrenDollarElsif(node, ctx);
            }

            protected override void AfterChildren(OraDollarElsif node, TContext ctx)
            {
                owner.AfterChildrenDollarElsif(node, ctx);
            }
            protected override void EnterNode(OraDollarElsif node, TContext ctx)
            {
                // Entry hook relayed with the original node and ctx.
                owner.EnterNodeDollarElsif(node, ctx);
            }

            protected override void ExitNode(OraDollarElsif node, TContext ctx)
            {
                owner.ExitNodeDollarElsif(node, ctx);
            }
        }
        /// <summary>
        /// Routes the hooks for OraDollarIfPackageItem nodes to the provider methods with the
        /// DollarIfPackageItem suffix.
        /// </summary>
        private class DollarIfPackageItemDelegate : AstDelegate<OraDollarIfPackageItem, TContext>
        {
            /// <summary>
            /// The provider for DollarIfPackageItem callbacks, set once.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the owner; AstDelegate keeps the request.
            /// </summary>
            public DollarIfPackageItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraDollarIfPackageItem node, TContext ctx)
            {
                // Visiting is left to VisitDollarIfPackageItem on the owner.
                owner.VisitDollarIfPackageItem(node, ctx);
            }
            protected override void BeforeChildren(OraDollarIfPackageItem node, TContext ctx)
            {
                owner.BeforeChildrenDollarIfPackageItem(node, ctx);
            }

            protected override void AfterChildren(OraDollarIfPackageItem node, TContext ctx)
            {
                // After-children hook forwarded to its matching owner method.
                owner.AfterChildrenDollarIfPackageItem(node, ctx);
            }
            protected override void EnterNode(OraDollarIfPackageItem node, TContext ctx)
            {
                owner.EnterNodeDollarIfPackageItem(node, ctx);
            }

            protected override void ExitNode(OraDollarIfPackageItem node, TContext ctx)
            {
                owner.ExitNodeDollarIfPackageItem(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for OraDollarIfPackageItemElse nodes, relaying each hook to the
        /// DollarIfPackageItemElse methods on the provider.
        /// </summary>
        private class DollarIfPackageItemElseDelegate : AstDelegate<OraDollarIfPackageItemElse, TContext>
        {
            /// <summary>
            /// Readonly, so this delegate always reports to one provider.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds the owner and passes the request to the base.
            /// </summary>
            public DollarIfPackageItemElseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraDollarIfPackageItemElse node, TContext ctx)
            {
                // The else branch node is handled only by the owner's
                // VisitDollarIfPackageItemElse.
                owner.VisitDollarIfPackageItemElse(node, ctx);
            }
            protected override void BeforeChildren(OraDollarIfPackageItemElse node, TContext ctx)
            {
                owner.BeforeChildrenDollarIfPackageItemElse(node, ctx);
            }

            protected override void AfterChildren(OraDollarIfPackageItemElse node, TContext ctx)
            {
                owner.AfterChildrenDollarIfPackageItemElse(node, ctx);
            }
            protected override void EnterNode(OraDollarIfPackageItemElse node, TContext ctx)
            {
                // Entry hook passed on without change.
                owner.EnterNodeDollarIfPackageItemElse(node, ctx);
            }

            protected override void ExitNode(OraDollarIfPackageItemElse node, TContext ctx)
            {
                owner.ExitNodeDollarIfPackageItemElse(node, ctx);
            }
        }
        /// <summary>
        /// Routes hooks for OraDollarIfPackageItemElsif nodes to the matching provider methods.
        /// </summary>
        private class DollarIfPackageItemElsifDelegate : AstDelegate<OraDollarIfPackageItemElsif, TContext>
        {
            /// <summary>
            /// The provider receiving DollarIfPackageItemElsif callbacks.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the owner and sends the request to AstDelegate.
            /// </summary>
            public DollarIfPackageItemElsifDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraDollarIfPackageItemElsif node, TContext ctx)
            {
                // VisitDollarIfPackageItemElsif on the owner does the work for this node.
                owner.VisitDollarIfPackageItemElsif(node, ctx);
            }
            protected override void BeforeChildren(OraDollarIfPackageItemElsif node, TContext ctx)
            {
                owner.BeforeChildrenDollarIfPackageItemElsif(node, ctx);
            }

            protected override void AfterChildren(OraDollarIfPackageItemElsif node, TContext ctx)
            {
                // Forwarded so the owner can act once the children are done.
                owner.AfterChildrenDollarIfPackageItemElsif(node, ctx);
            }
            protected override void EnterNode(OraDollarIfPackageItemElsif node, TContext ctx)
            {
                owner.EnterNodeDollarIfPackageItemElsif(node, ctx);
            }

            protected override void ExitNode(OraDollarIfPackageItemElsif node, TContext ctx)
            {
                owner.ExitNodeDollarIfPackageItemElsif(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for OraDollarIfPropertyClause nodes that relays all five hooks to the provider.
        /// </summary>
        private class DollarIfPropertyClauseDelegate : AstDelegate<OraDollarIfPropertyClause, TContext>
        {
            /// <summary>
            /// Readonly owner used by every override of this delegate.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider; the request goes to the base.
            /// </summary>
            public DollarIfPropertyClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraDollarIfPropertyClause node, TContext ctx)
            {
                // The owner's VisitDollarIfPropertyClause fully decides handling of this node.
                owner.VisitDollarIfPropertyClause(node, ctx);
            }
            protected override void BeforeChildren(OraDollarIfPropertyClause node, TContext ctx)
            {
                owner.BeforeChildrenDollarIfPropertyClause(node, ctx);
            }

            protected override void AfterChildren(OraDollarIfPropertyClause node, TContext ctx)
            {
                owner.AfterChildrenDollarIfPropertyClause(node, ctx);
            }
            protected override void EnterNode(OraDollarIfPropertyClause node, TContext ctx)
            {
                // Entry hook forwarded with the same ctx as the others.
                owner.EnterNodeDollarIfPropertyClause(node, ctx);
            }

            protected override void ExitNode(OraDollarIfPropertyClause node, TContext ctx)
            {
                owner.ExitNodeDollarIfPropertyClause(node, ctx);
            }
        }
        /// <summary>
        /// Routes the hooks for OraDollarIfPropertyElse nodes to the provider's
        /// DollarIfPropertyElse methods.
        /// </summary>
        private class DollarIfPropertyElseDelegate : AstDelegate<OraDollarIfPropertyElse, TContext>
        {
            /// <summary>
            /// Provider reference for DollarIfPropertyElse callbacks, set once.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Captures the owner; the request goes to AstDelegate.
            /// </summary>
            public DollarIfPropertyElseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraDollarIfPropertyElse node, TContext ctx)
            {
                // Relays to VisitDollarIfPropertyElse with the node and context as given.
                owner.VisitDollarIfPropertyElse(node, ctx);
            }
            protected override void BeforeChildren(OraDollarIfPropertyElse node, TContext ctx)
            {
                owner.BeforeChildrenDollarIfPropertyElse(node, ctx);
            }

            protected override void AfterChildren(OraDollarIfPropertyElse node, TContext ctx)
            {
                // After-children hook forwarded to its matching owner method.
                owner.AfterChildrenDollarIfPropertyElse(node, ctx);
            }
            protected override void EnterNode(OraDollarIfPropertyElse node, TContext ctx)
            {
                owner.EnterNodeDollarIfPropertyElse(node, ctx);
            }

            protected override void ExitNode(OraDollarIfPropertyElse node, TContext ctx)
            {
                owner.ExitNodeDollarIfPropertyElse(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for OraDollarIfStatement nodes, forwarding each hook to the DollarIfStatement
        /// methods on the provider.
        /// </summary>
        private class DollarIfStatementDelegate : AstDelegate<OraDollarIfStatement, TContext>
        {
            /// <summary>
            /// Readonly link to the provider handling DollarIfStatement callbacks.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner and passes the request to the base.
            /// </summary>
            public DollarIfStatementDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraDollarIfStatement node, TContext ctx)
            {
                // What an OraDollarIfStatement node does is decided by VisitDollarIfStatement on
                // the owner.
                owner.VisitDollarIfStatement(node, ctx);
            }
            protected override void BeforeChildren(OraDollarIfStatement node, TContext ctx)
            {
                owner.BeforeChildrenDollarIfStatement(node, ctx);
            }

            protected override void AfterChildren(OraDollarIfStatement node, TContext ctx)
            {
                owner.AfterChildrenDollarIfStatement(node, ctx);
            }
            protected override void EnterNode(OraDollarIfStatement node, TContext ctx)
            {
                owner.EnterNodeDollarIfStatement(node, ctx);
            }

            protected override void ExitNode(OraDollarIfStatement node, TContext ctx)
            {
                // Exit hook relayed so the owner can finish work begun on entry.
                owner.ExitNodeDollarIfStatement(node, ctx);
            }
        }
        /// <summary>
        /// Routes hooks for OraMaterializedViewRefresh nodes to the provider's
        /// MaterializedViewRefresh methods.
        /// </summary>
        private class MaterializedViewRefreshDelegate : AstDelegate<OraMaterializedViewRefresh, TContext>
        {
            /// <summary>
            /// The provider for MaterializedViewRefresh callbacks; fixed after construction.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the owner; the request is kept by the base.
            /// </summary>
            public MaterializedViewRefreshDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraMaterializedViewRefresh node, TContext ctx)
            {
                // Handling lives in VisitMaterializedViewRefresh on the owner.
                owner.VisitMaterializedViewRefresh(node, ctx);
            }
            protected override void BeforeChildren(OraMaterializedViewRefresh node, TContext ctx)
            {
                owner.BeforeChildrenMaterializedViewRefresh(node, ctx);
            }

            protected override void AfterChildren(OraMaterializedViewRefresh node, TContext ctx)
            {
                owner.AfterChildrenMaterializedViewRefresh(node, ctx);
            }
            protected override void EnterNode(OraMaterializedViewRefresh node, TContext ctx)
            {
                // Entry hook forwarded unchanged.
                owner.EnterNodeMaterializedViewRefresh(node, ctx);
            }

            protected override void ExitNode(OraMaterializedViewRefresh node, TContext ctx)
            {
                owner.ExitNodeMaterializedViewRefresh(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for OraNeverRefresh nodes that passes each hook to the provider's NeverRefresh
        /// methods.
        /// </summary>
        private class NeverRefreshDelegate : AstDelegate<OraNeverRefresh, TContext>
        {
            /// <summary>
            /// Readonly owner used by all overrides here.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds the delegate to its provider; the request goes to AstDelegate.
            /// </summary>
            public NeverRefreshDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraNeverRefresh node, TContext ctx)
            {
                // The owner's VisitNeverRefresh decides what an OraNeverRefresh node does.
                owner.VisitNeverRefresh(node, ctx);
            }
            protected override void BeforeChildren(OraNeverRefresh node, TContext ctx)
            {
                owner.BeforeChildrenNeverRefresh(node, ctx);
            }

            protected override void AfterChildren(OraNeverRefresh node, TContext ctx)
            {
                // Forwarded after the children, paired with BeforeChildrenNeverRefresh.
                owner.AfterChildrenNeverRefresh(node, ctx);
            }
            protected override void EnterNode(OraNeverRefresh node, TContext ctx)
            {
                owner.EnterNodeNeverRefresh(node, ctx);
            }

            protected override void ExitNode(OraNeverRefresh node, TContext ctx)
            {
                owner.ExitNodeNeverRefresh(node, ctx);
            }
        }
        /// <summary>
        /// Routes the hooks for OraRefreshMethod nodes to the RefreshMethod methods on the
        /// provider.
        /// </summary>
        private class RefreshMethodDelegate : AstDelegate<OraRefreshMethod, TContext>
        {
            /// <summary>
            /// Provider reference receiving RefreshMethod callbacks.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner and passes the request to the base.
            /// </summary>
            public RefreshMethodDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraRefreshMethod node, TContext ctx)
            {
                // VisitRefreshMethod on the owner handles this node.
                owner.VisitRefreshMethod(node, ctx);
            }
            protected override void BeforeChildren(OraRefreshMethod node, TContext ctx)
            {
                owner.BeforeChildrenRefreshMethod(node, ctx);
            }

            protected override void AfterChildren(OraRefreshMethod node, TContext ctx)
            {
                owner.AfterChildrenRefreshMethod(node, ctx);
            }
            protected override void EnterNode(OraRefreshMethod node, TContext ctx)
            {
                // Entry hook relayed with the original arguments.
                owner.EnterNodeRefreshMethod(node, ctx);
            }

            protected override void ExitNode(OraRefreshMethod node, TContext ctx)
            {
                owner.ExitNodeRefreshMethod(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for OraRefreshNext nodes forwarding all five hooks to the provider.
        /// </summary>
        private class RefreshNextDelegate : AstDelegate<OraRefreshNext, TContext>
        {
            /// <summary>
            /// Readonly, so RefreshNext callbacks always go to the same provider.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the owner; the base keeps the request.
            /// </summary>
            public RefreshNextDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraRefreshNext node, TContext ctx)
            {
                // The owner's VisitRefreshNext decides the handling of this node.
                owner.VisitRefreshNext(node, ctx);
            }
            protected override void BeforeChildren(OraRefreshNext node, TContext ctx)
            {
                owner.BeforeChildrenRefreshNext(node, ctx);
            }

            protected override void AfterChildren(OraRefreshNext node, TContext ctx)
            {
                // After-children hook passed on to its matching owner method.
                owner.AfterChildrenRefreshNext(node, ctx);
            }
            protected override void EnterNode(OraRefreshNext node, TContext ctx)
            {
                owner.EnterNodeRefreshNext(node, ctx);
            }

            protected override void ExitNode(OraRefreshNext node, TContext ctx)
            {
                owner.ExitNodeRefreshNext(node, ctx);
            }
        }
        /// <summary>
        /// Routes the hooks for OraRefreshOnOption nodes to the provider's RefreshOnOption methods.
        /// </summary>
        private class RefreshOnOptionDelegate : AstDelegate<OraRefreshOnOption, TContext>
        {
            /// <summary>
            /// The provider for RefreshOnOption callbacks, set once.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the owner and hands the request to AstDelegate.
            /// </summary>
            public RefreshOnOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraRefreshOnOption node, TContext ctx)
            {
                // Handling belongs to VisitRefreshOnOption on the owner.
                owner.VisitRefreshOnOption(node, ctx);
            }
            protected override void BeforeChildren(OraRefreshOnOption node, TContext ctx)
            {
                owner.BeforeChildrenRefreshOnOption(node, ctx);
            }

            protected override void AfterChildren(OraRefreshOnOption node, TContext ctx)
            {
                owner.AfterChildrenRefreshOnOption(node, ctx);
            }
            protected override void EnterNode(OraRefreshOnOption node, TContext ctx)
            {
                owner.EnterNodeRefreshOnOption(node, ctx);
            }

            protected override void ExitNode(OraRefreshOnOption node, TContext ctx)
            {
                // Exit hook forwarded so the owner can finish the node's work.
                owner.ExitNodeRefreshOnOption(node, ctx);
            }
        }
        private partial class RefreshStartWithDelegate : AstDelegate<OraRefreshStartWith, TContext>
        {
            /// <summary>
            /// The provider that RefreshStartWith callbacks go to; readonly, so it is fixed once
            /// the constructor runs.
            /// </summary>
            readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner for OraRefreshStartWith nodes and passes the request to the
            /// AstDelegate base, as the other delegates do.
            /// </summary>
            public RefreshStartWithDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
        }
    }
}
