/*
 * Connects the visitor framework to the owning OraDelegateProvider, one Oracle AST node type at a
 * time. Each nested class is an AstDelegate for a single node type. Its only field here is a
 * reference to the provider, and each hook it overrides forwards to an owner method named after
 * the hook plus the node type. The node and the TContext value are passed on as received, so any
 * state a traversal builds up sits in the context or the owner, not in these delegates. The
 * generated-as-identity and default-clause delegates cast the node to its Sql counterpart, so the
 * owner's ANSI-level hooks handle those nodes.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> :
    SqlDelegateProvider<TContext>
    {


        /// <summary>
        /// Routes OraNestedTableColProperties nodes to the owner's NestedTableColProperties hooks.
        /// All five overrides are one-line forwards, so to change how these nodes are handled,
        /// override the owner methods rather than this class.
        /// </summary>
        private class NestedTableColPropertiesDelegate : AstDelegate<OraNestedTableColProperties, TContext>
        {
            /// <summary>
            /// This is the provider that built the delegate, and every hook below forwards to it.
            /// Because the field is readonly, a delegate stays tied to one provider for its whole
            /// life, and two providers never share a delegate instance.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the AstDelegate base unchanged. Apart from that, the
            /// constructor's only job is to capture the owner.
            /// </summary>
            public NestedTableColPropertiesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                // Assigned before any hook can run. Each override dereferences owner with no null
                // check, so a null owner passed here would only fail later, as a
                // NullReferenceException on the first hook call.
                this.owner = owner;
            }
            /// <summary>
            /// Hands the node and ctx to the owner exactly as received, without inspecting,
            /// replacing or wrapping either one.
            /// </summary>
            protected override void Visit(OraNestedTableColProperties node, TContext ctx)
            {
                owner.VisitNestedTableColProperties(node, ctx);
            }

            /// <summary>
            /// This hook and AfterChildren give the owner one point before and one point after the
            /// node's children, at whatever moments the base class schedules them.
            /// </summary>
            protected override void BeforeChildren(OraNestedTableColProperties node, TContext ctx)
            {
                owner.BeforeChildrenNestedTableColProperties(node, ctx);
            }

            /// <summary>
            /// Closing counterpart of BeforeChildren. If the owner opens something in
            /// BeforeChildrenNestedTableColProperties, this forward is where it gets the chance to
            /// close it.
            /// </summary>
            protected override void AfterChildren(OraNestedTableColProperties node, TContext ctx)
            {
                owner.AfterChildrenNestedTableColProperties(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode are forwarded separately from Visit, so the owner can react
            /// to entering and leaving the node apart from the visit itself.
            /// </summary>
            protected override void EnterNode(OraNestedTableColProperties node, TContext ctx)
            {
                owner.EnterNodeNestedTableColProperties(node, ctx);
            }

            protected override void ExitNode(OraNestedTableColProperties node, TContext ctx)
            {
                owner.ExitNodeNestedTableColProperties(node, ctx);
            }

        }
        /// <summary>
        /// Same forwarding scheme for OraNestedTableProperties. For example, an
        /// OraNestedTableProperties node arriving at ExitNode becomes
        /// owner.ExitNodeNestedTableProperties(node, ctx). This type has its own delegate, separate
        /// from the col-properties one above, so the owner can treat the two node types
        /// differently.
        /// </summary>
        private class NestedTablePropertiesDelegate : AstDelegate<OraNestedTableProperties, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public NestedTablePropertiesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Passes the node and context straight through. The delegate adds no behaviour, so the
            /// owner's VisitNestedTableProperties decides everything that happens at this hook.
            /// </summary>
            protected override void Visit(OraNestedTableProperties node, TContext ctx)
            {
                owner.VisitNestedTableProperties(node, ctx);
            }

            protected override void BeforeChildren(OraNestedTableProperties node, TContext ctx)
            {
                owner.BeforeChildrenNestedTableProperties(node, ctx);
            }

            protected override void AfterChildren(OraNestedTableProperties node, TContext ctx)
            {
                owner.AfterChildrenNestedTableProperties(node, ctx);
            }

            protected override void EnterNode(OraNestedTableProperties node, TContext ctx)
            {
                owner.EnterNodeNestedTableProperties(node, ctx);
            }

            protected override void ExitNode(OraNestedTableProperties node, TContext ctx)
            {
                owner.ExitNodeNestedTableProperties(node, ctx);
            }

        }
        /// <summary>
        /// Forwards the five hooks for OraObjectRelational nodes to the owner's ObjectRelational
        /// methods. Like the others, it keeps no per-node state, so one instance can serve every
        /// OraObjectRelational node in a tree.
        /// </summary>
        private class ObjectRelationalDelegate : AstDelegate<OraObjectRelational, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public ObjectRelationalDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// For an OraObjectRelational node, the visit lands in owner.VisitObjectRelational with
            /// the same node and ctx the base supplied.
            /// </summary>
            protected override void Visit(OraObjectRelational node, TContext ctx)
            {
                owner.VisitObjectRelational(node, ctx);
            }

            protected override void BeforeChildren(OraObjectRelational node, TContext ctx)
            {
                owner.BeforeChildrenObjectRelational(node, ctx);
            }

            protected override void AfterChildren(OraObjectRelational node, TContext ctx)
            {
                owner.AfterChildrenObjectRelational(node, ctx);
            }

            protected override void EnterNode(OraObjectRelational node, TContext ctx)
            {
                owner.EnterNodeObjectRelational(node, ctx);
            }

            protected override void ExitNode(OraObjectRelational node, TContext ctx)
            {
                owner.ExitNodeObjectRelational(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraObjectTable nodes. Each override maps hook name X to owner method X +
        /// "ObjectTable", for example Visit to VisitObjectTable and EnterNode to
        /// EnterNodeObjectTable.
        /// </summary>
        private class ObjectTableDelegate : AstDelegate<OraObjectTable, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public ObjectTableDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraObjectTable node, TContext ctx)
            {
                owner.VisitObjectTable(node, ctx);
            }

            protected override void BeforeChildren(OraObjectTable node, TContext ctx)
            {
                owner.BeforeChildrenObjectTable(node, ctx);
            }

            /// <summary>
            /// The owner receives ctx after the children have been handled, so it sees whatever
            /// those children's own hooks left in the context.
            /// </summary>
            protected override void AfterChildren(OraObjectTable node, TContext ctx)
            {
                owner.AfterChildrenObjectTable(node, ctx);
            }

            protected override void EnterNode(OraObjectTable node, TContext ctx)
            {
                owner.EnterNodeObjectTable(node, ctx);
            }

            protected override void ExitNode(OraObjectTable node, TContext ctx)
            {
                owner.ExitNodeObjectTable(node, ctx);
            }
        }


        /// <summary>
        /// Routes OraOutOfLineConstraintProperty nodes to the owner's OutOfLineConstraintProperty
        /// hooks, with no filtering or transformation in between.
        /// </summary>
        private class OutOfLineConstraintPropertyDelegate : AstDelegate<OraOutOfLineConstraintProperty, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public OutOfLineConstraintPropertyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The owner's VisitOutOfLineConstraintProperty gets the node itself. Any children are
            /// dealt with through the owner's hooks for their own node types.
            /// </summary>
            protected override void Visit(OraOutOfLineConstraintProperty node, TContext ctx)
            {
                owner.VisitOutOfLineConstraintProperty(node, ctx);
            }

            protected override void BeforeChildren(OraOutOfLineConstraintProperty node, TContext ctx)
            {
                owner.BeforeChildrenOutOfLineConstraintProperty(node, ctx);
            }

            protected override void AfterChildren(OraOutOfLineConstraintProperty node, TContext ctx)
            {
                owner.AfterChildrenOutOfLineConstraintProperty(node, ctx);
            }

            protected override void EnterNode(OraOutOfLineConstraintProperty node, TContext ctx)
            {
                owner.EnterNodeOutOfLineConstraintProperty(node, ctx);
            }

            protected override void ExitNode(OraOutOfLineConstraintProperty node, TContext ctx)
            {
                owner.ExitNodeOutOfLineConstraintProperty(node, ctx);
            }
        }

        /// <summary>
        /// Forwards the traversal hooks for OraPrivateTableScope nodes to the owner's
        /// PrivateTableScope methods.
        /// </summary>
        private class PrivateTableScopeDelegate : AstDelegate<OraPrivateTableScope, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public PrivateTableScopeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraPrivateTableScope node, TContext ctx)
            {
                owner.VisitPrivateTableScope(node, ctx);
            }

            protected override void BeforeChildren(OraPrivateTableScope node, TContext ctx)
            {
                owner.BeforeChildrenPrivateTableScope(node, ctx);
            }

            protected override void AfterChildren(OraPrivateTableScope node, TContext ctx)
            {
                owner.AfterChildrenPrivateTableScope(node, ctx);
            }

            /// <summary>
            /// An exception thrown by the owner's EnterNodePrivateTableScope propagates out of this
            /// call, because nothing here catches it.
            /// </summary>
            protected override void EnterNode(OraPrivateTableScope node, TContext ctx)
            {
                owner.EnterNodePrivateTableScope(node, ctx);
            }

            protected override void ExitNode(OraPrivateTableScope node, TContext ctx)
            {
                owner.ExitNodePrivateTableScope(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraRejectLimit nodes, forwarding to the owner's RejectLimit methods.
        /// </summary>
        private class RejectLimitDelegate : AstDelegate<OraRejectLimit, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public RejectLimitDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// For example, an OraRejectLimit node reaching Visit becomes
            /// owner.VisitRejectLimit(node, ctx). The RejectLimitValue hooks are not involved,
            /// because they belong to a different node type.
            /// </summary>
            protected override void Visit(OraRejectLimit node, TContext ctx)
            {
                owner.VisitRejectLimit(node, ctx);
            }

            protected override void BeforeChildren(OraRejectLimit node, TContext ctx)
            {
                owner.BeforeChildrenRejectLimit(node, ctx);
            }

            protected override void AfterChildren(OraRejectLimit node, TContext ctx)
            {
                owner.AfterChildrenRejectLimit(node, ctx);
            }

            protected override void EnterNode(OraRejectLimit node, TContext ctx)
            {
                owner.EnterNodeRejectLimit(node, ctx);
            }

            protected override void ExitNode(OraRejectLimit node, TContext ctx)
            {
                owner.ExitNodeRejectLimit(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraRejectLimitValue nodes on their own, apart from OraRejectLimit. This lets the
        /// owner handle the value node without checking its type inside the RejectLimit hooks.
        /// </summary>
        private class RejectLimitValueDelegate : AstDelegate<OraRejectLimitValue, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public RejectLimitValueDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraRejectLimitValue node, TContext ctx)
            {
                owner.VisitRejectLimitValue(node, ctx);
            }

            protected override void BeforeChildren(OraRejectLimitValue node, TContext ctx)
            {
                owner.BeforeChildrenRejectLimitValue(node, ctx);
            }

            protected override void AfterChildren(OraRejectLimitValue node, TContext ctx)
            {
                owner.AfterChildrenRejectLimitValue(node, ctx);
            }

            protected override void EnterNode(OraRejectLimitValue node, TContext ctx)
            {
                owner.EnterNodeRejectLimitValue(node, ctx);
            }

            protected override void ExitNode(OraRejectLimitValue node, TContext ctx)
            {
                owner.ExitNodeRejectLimitValue(node, ctx);
            }
        }

        /// <summary>
        /// Forwards the hooks for OraRelationalTable nodes to the owner's RelationalTable methods.
        /// Node and context pass through by reference for class types, or by value for value types,
        /// exactly as the base supplies them.
        /// </summary>
        private class RelationalTableDelegate : AstDelegate<OraRelationalTable, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public RelationalTableDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraRelationalTable node, TContext ctx)
            {
                owner.VisitRelationalTable(node, ctx);
            }

            protected override void BeforeChildren(OraRelationalTable node, TContext ctx)
            {
                owner.BeforeChildrenRelationalTable(node, ctx);
            }

            /// <summary>
            /// Paired with BeforeChildrenRelationalTable. Any bracketing work the owner does around
            /// the table's children depends on both forwards staying in place.
            /// </summary>
            protected override void AfterChildren(OraRelationalTable node, TContext ctx)
            {
                owner.AfterChildrenRelationalTable(node, ctx);
            }

            protected override void EnterNode(OraRelationalTable node, TContext ctx)
            {
                owner.EnterNodeRelationalTable(node, ctx);
            }

            protected override void ExitNode(OraRelationalTable node, TContext ctx)
            {
                owner.ExitNodeRelationalTable(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraRelationalTableDefaultCollation nodes. It is separate from
        /// RelationalTableDelegate, so the collation node gets its own owner hooks rather than
        /// being handled inside the table's hooks.
        /// </summary>
        private class RelationalTableDefaultCollationDelegate : AstDelegate<OraRelationalTableDefaultCollation, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public RelationalTableDefaultCollationDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Calls owner.VisitRelationalTableDefaultCollation with the node and context
            /// unchanged.
            /// </summary>
            protected override void Visit(OraRelationalTableDefaultCollation node, TContext ctx)
            {
                owner.VisitRelationalTableDefaultCollation(node, ctx);
            }

            protected override void BeforeChildren(OraRelationalTableDefaultCollation node, TContext ctx)
            {
                owner.BeforeChildrenRelationalTableDefaultCollation(node, ctx);
            }

            protected override void AfterChildren(OraRelationalTableDefaultCollation node, TContext ctx)
            {
                owner.AfterChildrenRelationalTableDefaultCollation(node, ctx);
            }

            protected override void EnterNode(OraRelationalTableDefaultCollation node, TContext ctx)
            {
                owner.EnterNodeRelationalTableDefaultCollation(node, ctx);
            }

            protected override void ExitNode(OraRelationalTableDefaultCollation node, TContext ctx)
            {
                owner.ExitNodeRelationalTableDefaultCollation(node, ctx);
            }
        }

        /// <summary>
        /// Forwards all five traversal hooks of OraReturnAs nodes to the owner's ReturnAs methods.
        /// </summary>
        private class ReturnAsDelegate : AstDelegate<OraReturnAs, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public ReturnAsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The delegate does no work of its own, so an OraReturnAs node's visit has exactly the
            /// effect of the owner's VisitReturnAs.
            /// </summary>
            protected override void Visit(OraReturnAs node, TContext ctx)
            {
                owner.VisitReturnAs(node, ctx);
            }

            protected override void BeforeChildren(OraReturnAs node, TContext ctx)
            {
                owner.BeforeChildrenReturnAs(node, ctx);
            }

            protected override void AfterChildren(OraReturnAs node, TContext ctx)
            {
                owner.AfterChildrenReturnAs(node, ctx);
            }

            protected override void EnterNode(OraReturnAs node, TContext ctx)
            {
                owner.EnterNodeReturnAs(node, ctx);
            }

            protected override void ExitNode(OraReturnAs node, TContext ctx)
            {
                owner.ExitNodeReturnAs(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraSaltNoSalt nodes to the owner's SaltNoSalt hooks. Each override is a single
        /// call, so the order in which the hooks fire is entirely the base class's.
        /// </summary>
        private class SaltNoSaltDelegate : AstDelegate<OraSaltNoSalt, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public SaltNoSaltDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to VisitSaltNoSalt. The delegate does not look at the node's contents
            /// before passing it on.
            /// </summary>
            protected override void Visit(OraSaltNoSalt node, TContext ctx)
            {
                owner.VisitSaltNoSalt(node, ctx);
            }

            protected override void BeforeChildren(OraSaltNoSalt node, TContext ctx)
            {
                owner.BeforeChildrenSaltNoSalt(node, ctx);
            }

            protected override void AfterChildren(OraSaltNoSalt node, TContext ctx)
            {
                owner.AfterChildrenSaltNoSalt(node, ctx);
            }

            protected override void EnterNode(OraSaltNoSalt node, TContext ctx)
            {
                owner.EnterNodeSaltNoSalt(node, ctx);
            }

            protected override void ExitNode(OraSaltNoSalt node, TContext ctx)
            {
                owner.ExitNodeSaltNoSalt(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraSharingExtendedData nodes, forwarding to the owner's SharingExtendedData
        /// methods.
        /// </summary>
        private class SharingExtendedDataDelegate : AstDelegate<OraSharingExtendedData, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public SharingExtendedDataDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraSharingExtendedData node, TContext ctx)
            {
                owner.VisitSharingExtendedData(node, ctx);
            }

            /// <summary>
            /// The owner is called before the children with the same ctx the children will later
            /// receive, which lets it prepare the context for them.
            /// </summary>
            protected override void BeforeChildren(OraSharingExtendedData node, TContext ctx)
            {
                owner.BeforeChildrenSharingExtendedData(node, ctx);
            }

            protected override void AfterChildren(OraSharingExtendedData node, TContext ctx)
            {
                owner.AfterChildrenSharingExtendedData(node, ctx);
            }

            protected override void EnterNode(OraSharingExtendedData node, TContext ctx)
            {
                owner.EnterNodeSharingExtendedData(node, ctx);
            }

            protected override void ExitNode(OraSharingExtendedData node, TContext ctx)
            {
                owner.ExitNodeSharingExtendedData(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraSharingValue nodes to the owner's SharingValue hooks. This type has its own
        /// delegate, separate from SharingExtendedData, so each node type reaches its own owner
        /// methods.
        /// </summary>
        private class SharingValueDelegate : AstDelegate<OraSharingValue, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public SharingValueDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The visit goes to owner.VisitSharingValue, with the node and ctx passed on
            /// unchanged.
            /// </summary>
            protected override void Visit(OraSharingValue node, TContext ctx)
            {
                owner.VisitSharingValue(node, ctx);
            }

            protected override void BeforeChildren(OraSharingValue node, TContext ctx)
            {
                owner.BeforeChildrenSharingValue(node, ctx);
            }

            protected override void AfterChildren(OraSharingValue node, TContext ctx)
            {
                owner.AfterChildrenSharingValue(node, ctx);
            }

            protected override void EnterNode(OraSharingValue node, TContext ctx)
            {
                owner.EnterNodeSharingValue(node, ctx);
            }

            protected override void ExitNode(OraSharingValue node, TContext ctx)
            {
                owner.ExitNodeSharingValue(node, ctx);
            }
        }

        /// <summary>
        /// Forwards the hooks of OraSortColumnOption nodes to the owner's SortColumnOption methods.
        /// </summary>
        private class SortColumnOptionDelegate : AstDelegate<OraSortColumnOption, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public SortColumnOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraSortColumnOption node, TContext ctx)
            {
                owner.VisitSortColumnOption(node, ctx);
            }

            protected override void BeforeChildren(OraSortColumnOption node, TContext ctx)
            {
                owner.BeforeChildrenSortColumnOption(node, ctx);
            }

            protected override void AfterChildren(OraSortColumnOption node, TContext ctx)
            {
                owner.AfterChildrenSortColumnOption(node, ctx);
            }

            protected override void EnterNode(OraSortColumnOption node, TContext ctx)
            {
                owner.EnterNodeSortColumnOption(node, ctx);
            }

            /// <summary>
            /// This is the last hook forwarded for this node type. The owner's
            /// ExitNodeSortColumnOption is its final chance to act on the node through this
            /// delegate.
            /// </summary>
            protected override void ExitNode(OraSortColumnOption node, TContext ctx)
            {
                owner.ExitNodeSortColumnOption(node, ctx);
            }
        }

        private partial class StoreAsObjectOrFileDelegate : AstDelegate<OraStoreAsObjectOrFile, TContext>
        {
            /// <summary>
            /// This delegate overrides only Visit, BeforeChildren and AfterChildren. EnterNode and
            /// ExitNode for OraStoreAsObjectOrFile are not routed to the owner by this declaration,
            /// so the AstDelegate base handles them.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            public StoreAsObjectOrFileDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to owner.VisitStoreAsObjectOrFile in the same way as the other delegates.
            /// </summary>
            protected override void Visit(OraStoreAsObjectOrFile node, TContext ctx)
            {
                owner.VisitStoreAsObjectOrFile(node, ctx);
            }

            protected override void BeforeChildren(OraStoreAsObjectOrFile node, TContext ctx)
            {
                owner.BeforeChildrenStoreAsObjectOrFile(node, ctx);
            }

            /// <summary>
            /// Last hook overridden in this class. No ExitNode forward follows it here, unlike the
            /// other delegates.
            /// </summary>
            protected override void AfterChildren(OraStoreAsObjectOrFile node, TContext ctx)
            {
                owner.AfterChildrenStoreAsObjectOrFile(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraForeignKey nodes to the owner's ForeignKey hooks, passing the Oracle node type
        /// itself without any cast.
        /// </summary>
        private class ForeignKeyDelegate : AstDelegate<OraForeignKey, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public ForeignKeyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// For example, an OraForeignKey node at Visit becomes owner.VisitForeignKey(node,
            /// ctx).
            /// </summary>
            protected override void Visit(OraForeignKey node, TContext ctx)
            {
                owner.VisitForeignKey(node, ctx);
            }

            protected override void BeforeChildren(OraForeignKey node, TContext ctx)
            {
                owner.BeforeChildrenForeignKey(node, ctx);
            }

            protected override void AfterChildren(OraForeignKey node, TContext ctx)
            {
                owner.AfterChildrenForeignKey(node, ctx);
            }

            protected override void EnterNode(OraForeignKey node, TContext ctx)
            {
                owner.EnterNodeForeignKey(node, ctx);
            }

            protected override void ExitNode(OraForeignKey node, TContext ctx)
            {
                owner.ExitNodeForeignKey(node, ctx);
            }

        }
        /// <summary>
        /// Delegate for OraIdentityLimitValue nodes, forwarding each hook to the matching
        /// IdentityLimitValue method on the owner.
        /// </summary>
        private class IdentityLimitValueDelegate : AstDelegate<OraIdentityLimitValue, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public IdentityLimitValueDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraIdentityLimitValue node, TContext ctx)
            {
                owner.VisitIdentityLimitValue(node, ctx);
            }

            protected override void BeforeChildren(OraIdentityLimitValue node, TContext ctx)
            {
                owner.BeforeChildrenIdentityLimitValue(node, ctx);
            }

            protected override void AfterChildren(OraIdentityLimitValue node, TContext ctx)
            {
                owner.AfterChildrenIdentityLimitValue(node, ctx);
            }

            protected override void EnterNode(OraIdentityLimitValue node, TContext ctx)
            {
                owner.EnterNodeIdentityLimitValue(node, ctx);
            }

            protected override void ExitNode(OraIdentityLimitValue node, TContext ctx)
            {
                owner.ExitNodeIdentityLimitValue(node, ctx);
            }

        }

        /// <summary>
        /// Forwards the hooks of OraIdentitySequenceOptions nodes to the owner's
        /// IdentitySequenceOptions methods.
        /// </summary>
        private class IdentitySequenceOptionsDelegate : AstDelegate<OraIdentitySequenceOptions, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public IdentitySequenceOptionsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraIdentitySequenceOptions node, TContext ctx)
            {
                owner.VisitIdentitySequenceOptions(node, ctx);
            }

            /// <summary>
            /// The owner's BeforeChildrenIdentitySequenceOptions runs with the node and ctx the
            /// base supplied, and this delegate adds nothing to either.
            /// </summary>
            protected override void BeforeChildren(OraIdentitySequenceOptions node, TContext ctx)
            {
                owner.BeforeChildrenIdentitySequenceOptions(node, ctx);
            }

            protected override void AfterChildren(OraIdentitySequenceOptions node, TContext ctx)
            {
                owner.AfterChildrenIdentitySequenceOptions(node, ctx);
            }

            protected override void EnterNode(OraIdentitySequenceOptions node, TContext ctx)
            {
                owner.EnterNodeIdentitySequenceOptions(node, ctx);
            }

            protected override void ExitNode(OraIdentitySequenceOptions node, TContext ctx)
            {
                owner.ExitNodeIdentitySequenceOptions(node, ctx);
            }

        }

        /// <summary>
        /// Routes OraIdentityStartWithOption nodes to the owner's IdentityStartWithOption hooks.
        /// </summary>
        private class IdentityStartWithOptionDelegate : AstDelegate<OraIdentityStartWithOption, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public IdentityStartWithOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraIdentityStartWithOption node, TContext ctx)
            {
                owner.VisitIdentityStartWithOption(node, ctx);
            }

            protected override void BeforeChildren(OraIdentityStartWithOption node, TContext ctx)
            {
                owner.BeforeChildrenIdentityStartWithOption(node, ctx);
            }

            protected override void AfterChildren(OraIdentityStartWithOption node, TContext ctx)
            {
                owner.AfterChildrenIdentityStartWithOption(node, ctx);
            }

            protected override void EnterNode(OraIdentityStartWithOption node, TContext ctx)
            {
                owner.EnterNodeIdentityStartWithOption(node, ctx);
            }

            protected override void ExitNode(OraIdentityStartWithOption node, TContext ctx)
            {
                owner.ExitNodeIdentityStartWithOption(node, ctx);
            }

        }

        /// <summary>
        /// Delegate for OraLogicalReplication nodes. All five hooks map one-to-one onto the owner's
        /// LogicalReplication methods.
        /// </summary>
        private class LogicalReplicationDelegate : AstDelegate<OraLogicalReplication, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public LogicalReplicationDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Calls owner.VisitLogicalReplication. Any failure inside that method reaches the
            /// caller of this hook unchanged.
            /// </summary>
            protected override void Visit(OraLogicalReplication node, TContext ctx)
            {
                owner.VisitLogicalReplication(node, ctx);
            }

            protected override void BeforeChildren(OraLogicalReplication node, TContext ctx)
            {
                owner.BeforeChildrenLogicalReplication(node, ctx);
            }

            protected override void AfterChildren(OraLogicalReplication node, TContext ctx)
            {
                owner.AfterChildrenLogicalReplication(node, ctx);
            }

            protected override void EnterNode(OraLogicalReplication node, TContext ctx)
            {
                owner.EnterNodeLogicalReplication(node, ctx);
            }

            protected override void ExitNode(OraLogicalReplication node, TContext ctx)
            {
                owner.ExitNodeLogicalReplication(node, ctx);
            }
        }

        /// <summary>
        /// Forwards the hooks of OraFileWithClobOrBinaryAndLobParameter nodes to the owner methods
        /// with the same suffix. Renaming the node type means renaming all five owner methods as
        /// well, because the forwarding calls name them directly.
        /// </summary>
        private class FileWithClobOrBinaryAndLobParameterDelegate : AstDelegate<OraFileWithClobOrBinaryAndLobParameter, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public FileWithClobOrBinaryAndLobParameterDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraFileWithClobOrBinaryAndLobParameter node, TContext ctx)
            {
                owner.VisitFileWithClobOrBinaryAndLobParameter(node, ctx);
            }

            protected override void BeforeChildren(OraFileWithClobOrBinaryAndLobParameter node, TContext ctx)
            {
                owner.BeforeChildrenFileWithClobOrBinaryAndLobParameter(node, ctx);
            }

            protected override void AfterChildren(OraFileWithClobOrBinaryAndLobParameter node, TContext ctx)
            {
                owner.AfterChildrenFileWithClobOrBinaryAndLobParameter(node, ctx);
            }

            protected override void EnterNode(OraFileWithClobOrBinaryAndLobParameter node, TContext ctx)
            {
                owner.EnterNodeFileWithClobOrBinaryAndLobParameter(node, ctx);
            }

            protected override void ExitNode(OraFileWithClobOrBinaryAndLobParameter node, TContext ctx)
            {
                owner.ExitNodeFileWithClobOrBinaryAndLobParameter(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraForExchange nodes to the owner's ForExchange hooks.
        /// </summary>
        private class ForExchangeDelegate : AstDelegate<OraForExchange, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public ForExchangeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraForExchange node, TContext ctx)
            {
                owner.VisitForExchange(node, ctx);
            }

            protected override void BeforeChildren(OraForExchange node, TContext ctx)
            {
                owner.BeforeChildrenForExchange(node, ctx);
            }

            protected override void AfterChildren(OraForExchange node, TContext ctx)
            {
                owner.AfterChildrenForExchange(node, ctx);
            }

            protected override void EnterNode(OraForExchange node, TContext ctx)
            {
                owner.EnterNodeForExchange(node, ctx);
            }

            protected override void ExitNode(OraForExchange node, TContext ctx)
            {
                owner.ExitNodeForExchange(node, ctx);
            }

        }

        /// <summary>
        /// Unlike most delegates here, this one casts each OraGeneratedAsIdentity node to
        /// SqlGeneratedAsIdentity before forwarding. The cast selects the owner's
        /// GeneratedAsIdentity methods that take the Sql type, so Oracle identity nodes are handled
        /// by those ANSI-level hooks.
        /// </summary>
        private class GeneratedAsIdentityDelegate : AstDelegate<OraGeneratedAsIdentity, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public GeneratedAsIdentityDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(OraGeneratedAsIdentity node, TContext ctx)
            {
                // The explicit cast decides which owner method receives the node, and the same
                // cast appears in all five hooks. Changing it in only some of them would split one
                // node's hooks across different owner methods.
                owner.VisitGeneratedAsIdentity((SqlGeneratedAsIdentity)node, ctx);
            }

            protected override void BeforeChildren(OraGeneratedAsIdentity node, TContext ctx)
            {
                owner.BeforeChildrenGeneratedAsIdentity((SqlGeneratedAsIdentity)node, ctx);
            }

            protected override void AfterChildren(OraGeneratedAsIdentity node, TContext ctx)
            {
                owner.AfterChildrenGeneratedAsIdentity((SqlGeneratedAsIdentity)node, ctx);
            }

            /// <summary>
            /// Casts again so that EnterNode, like the other hooks of this delegate, reaches the
            /// SqlGeneratedAsIdentity overload.
            /// </summary>
            protected override void EnterNode(OraGeneratedAsIdentity node, TContext ctx)
            {
                owner.EnterNodeGeneratedAsIdentity((SqlGeneratedAsIdentity)node, ctx);
            }

            protected override void ExitNode(OraGeneratedAsIdentity node, TContext ctx)
            {
                owner.ExitNodeGeneratedAsIdentity((SqlGeneratedAsIdentity)node, ctx);
            }
        }

        private partial class DefaultClauseDelegate : AstDelegate<OraDefaultClause, TContext>
        {
            /// <summary>
            /// Wired the same way as the other delegates: the request goes to the base and the
            /// owner is kept for the forwards below.
            /// </summary>
            public DefaultClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Casts the OraDefaultClause node to SqlDefaultClause, so the owner's DefaultClause
            /// methods that take the Sql type handle Oracle default clauses.
            /// </summary>
            protected override void Visit(OraDefaultClause node, TContext ctx)
            {
                owner.VisitDefaultClause((SqlDefaultClause)node, ctx);
            }

            protected override void BeforeChildren(OraDefaultClause node, TContext ctx)
            {
                owner.BeforeChildrenDefaultClause((SqlDefaultClause)node, ctx);
            }

            protected override void AfterChildren(OraDefaultClause node, TContext ctx)
            {
                owner.AfterChildrenDefaultClause((SqlDefaultClause)node, ctx);
            }

            protected override void EnterNode(OraDefaultClause node, TContext ctx)
            {
                owner.EnterNodeDefaultClause((SqlDefaultClause)node, ctx);
            }

            /// <summary>
            /// Uses the same cast as the other four hooks, so the whole lifecycle of an
            /// OraDefaultClause node goes through the SqlDefaultClause owner methods.
            /// </summary>
            protected override void ExitNode(OraDefaultClause node, TContext ctx)
            {
                owner.ExitNodeDefaultClause((SqlDefaultClause)node, ctx);
            }
        }

        /// <summary>
        /// Routes OraEnableDisableClause nodes to the owner's EnableDisableClause hooks. These pass
        /// the Oracle type directly, with no cast to a Sql counterpart.
        /// </summary>
        private class EnableDisableClauseDelegate : AstDelegate<OraEnableDisableClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public EnableDisableClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards to owner.VisitEnableDisableClause with the node and context unchanged.
            /// </summary>
            protected override void Visit(OraEnableDisableClause node, TContext ctx)
            {
                owner.VisitEnableDisableClause(node, ctx);
            }

            protected override void BeforeChildren(OraEnableDisableClause node, TContext ctx)
            {
                owner.BeforeChildrenEnableDisableClause(node, ctx);
            }

            protected override void AfterChildren(OraEnableDisableClause node, TContext ctx)
            {
                owner.AfterChildrenEnableDisableClause(node, ctx);
            }

            protected override void EnterNode(OraEnableDisableClause node, TContext ctx)
            {
                owner.EnterNodeEnableDisableClause(node, ctx);
            }

            protected override void ExitNode(OraEnableDisableClause node, TContext ctx)
            {
                owner.ExitNodeEnableDisableClause(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for OraEncryptionSpec nodes, forwarding each hook to the matching
        /// EncryptionSpec method on the owner.
        /// </summary>
        private class EncryptionSpecDelegate : AstDelegate<OraEncryptionSpec, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            public EncryptionSpecDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// For example, an OraEncryptionSpec node at Visit becomes
            /// owner.VisitEncryptionSpec(node, ctx). The delegate keeps nothing between calls, so
            /// repeated visits behave the same.
            /// </summary>
            protected override void Visit(OraEncryptionSpec node, TContext ctx)
            {
                owner.VisitEncryptionSpec(node, ctx);
            }

            protected override void BeforeChildren(OraEncryptionSpec node, TContext ctx)
            {
                owner.BeforeChildrenEncryptionSpec(node, ctx);
            }

            protected override void AfterChildren(OraEncryptionSpec node, TContext ctx)
            {
                owner.AfterChildrenEncryptionSpec(node, ctx);
            }

            protected override void EnterNode(OraEncryptionSpec node, TContext ctx)
            {
                owner.EnterNodeEncryptionSpec(node, ctx);
            }

            /// <summary>
            /// Closing hook for encryption-spec nodes. As in the other delegates, whatever the
            /// owner does on exit is decided entirely by ExitNodeEncryptionSpec.
            /// </summary>
            protected override void ExitNode(OraEncryptionSpec node, TContext ctx)
            {
                owner.ExitNodeEncryptionSpec(node, ctx);
            }
        }
    }
}
