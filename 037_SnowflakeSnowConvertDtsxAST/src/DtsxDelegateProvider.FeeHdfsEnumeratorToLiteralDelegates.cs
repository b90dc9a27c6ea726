/*
 * Adapts each DTSX AST node type to the visitor framework by giving it a small nested class
 * derived from AstDelegate<T, TContext>. Each hook override (Visit, BeforeChildren, AfterChildren,
 * EnterNode, ExitNode) passes its node and context, unchanged, to the provider method named after
 * the hook and the node type. For example, ExitNode on a DtsxInput calls owner.ExitNodeInput(node,
 * ctx). Traversal behaviour is therefore changed by overriding those provider methods, not by
 * editing the adapters. Apart from the calls inside FeeHdfsEnumeratorDelegate, the only state an
 * adapter holds is the owner reference set in its constructor; anything that must carry over
 * between hooks travels in TContext, which every call shares.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public abstract partial class DtsxDelegateProvider<TContext>
        : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        private partial class FeeHdfsEnumeratorDelegate 
            : AstDelegate<DtsxFeeHdfsEnumerator, TContext>
        {
            /// <summary>
            /// Forwards BeforeChildren for a DtsxFeeHdfsEnumerator node to
            /// owner.BeforeChildrenFeeHdfsEnumerator. This declaration overrides only the four
            /// traversal hooks and no Visit, so Visit for this node type keeps whatever AstDelegate
            /// supplies.
            /// </summary>
            protected override void BeforeChildren(DtsxFeeHdfsEnumerator node, TContext ctx)
            {
                // The node and ctx objects are passed as received, so whatever the provider method
                // changes in ctx is what the following hooks and sibling nodes see.
                owner.BeforeChildrenFeeHdfsEnumerator(node, ctx);
            }

            /// <summary>
            /// Mirrors BeforeChildren: it forwards the same node and context to
            /// owner.AfterChildrenFeeHdfsEnumerator, so any setup a provider does before the
            /// children can be undone here.
            /// </summary>
            protected override void AfterChildren(DtsxFeeHdfsEnumerator node, TContext ctx)
            {
                owner.AfterChildrenFeeHdfsEnumerator(node, ctx);
            }

            /// <summary>
            /// Forwards EnterNode to owner.EnterNodeFeeHdfsEnumerator with no check or
            /// transformation of its own.
            /// </summary>
            protected override void EnterNode(DtsxFeeHdfsEnumerator node, TContext ctx)
            {
                owner.EnterNodeFeeHdfsEnumerator(node, ctx);
            }

            /// <summary>
            /// Forwards ExitNode to owner.ExitNodeFeeHdfsEnumerator. The call order of EnterNode
            /// and ExitNode relative to the children hooks is decided by AstDelegate, not by this
            /// class.
            /// </summary>
            protected override void ExitNode(DtsxFeeHdfsEnumerator node, TContext ctx)
            {
                owner.ExitNodeFeeHdfsEnumerator(node, ctx);
            }
        }

        /// <summary>
        /// Routes all five hooks for DtsxFeeNodeList nodes to the provider. Visit reaches
        /// owner.VisitFeeNodeList, BeforeChildren reaches owner.BeforeChildrenFeeNodeList, and so
        /// on, one call per hook.
        /// </summary>
        private class FeeNodeListDelegate
            : AstDelegate<DtsxFeeNodeList, TContext>
        {
            /// <summary>
            /// Provider that receives every forwarded hook call. It is readonly and set once in the
            /// constructor, so one adapter always talks to the same provider for its whole life.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Takes the provider to forward to and the VisitorRequest, which is handed straight to
            /// the AstDelegate base constructor. No null check is made on owner, so a null owner
            /// would only show up as a NullReferenceException on the first hook call.
            /// </summary>
            public FeeNodeListDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Visit forwards to owner.VisitFeeNodeList. Its return is void, so any result must be
            /// written into ctx or into the node.
            /// </summary>
            protected override void Visit(DtsxFeeNodeList node, TContext ctx)
            {
                owner.VisitFeeNodeList(node, ctx);
            }

            protected override void BeforeChildren(DtsxFeeNodeList node, TContext ctx)
            {
                owner.BeforeChildrenFeeNodeList(node, ctx);
            }

            protected override void AfterChildren(DtsxFeeNodeList node, TContext ctx)
            {
                owner.AfterChildrenFeeNodeList(node, ctx);
            }

            protected override void EnterNode(DtsxFeeNodeList node, TContext ctx)
            {
                owner.EnterNodeFeeNodeList(node, ctx);
            }

            protected override void ExitNode(DtsxFeeNodeList node, TContext ctx)
            {
                owner.ExitNodeFeeNodeList(node, ctx);
            }
        }

        /// <summary>
        /// Same forwarding pattern for DtsxFeeSchemaRowset nodes. For example, EnterNode(node, ctx)
        /// becomes owner.EnterNodeFeeSchemaRowset(node, ctx) with the identical arguments.
        /// </summary>
        private class FeeSchemaRowsetDelegate
            : AstDelegate<DtsxFeeSchemaRowset, TContext>
        {
            /// <summary>
            /// Readonly provider reference. Every hook below dereferences it, so the constructor
            /// must receive a non-null provider.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider and passes the VisitorRequest on to AstDelegate; the request is
            /// not kept in this class.
            /// </summary>
            public FeeSchemaRowsetDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Visit is forwarded to owner.VisitFeeSchemaRowset. Overriding that provider method is
            /// how a subclass changes handling of this node type.
            /// </summary>
            protected override void Visit(DtsxFeeSchemaRowset node, TContext ctx)
            {
                owner.VisitFeeSchemaRowset(node, ctx);
            }

            protected override void BeforeChildren(DtsxFeeSchemaRowset node, TContext ctx)
            {
                owner.BeforeChildrenFeeSchemaRowset(node, ctx);
            }

            protected override void AfterChildren(DtsxFeeSchemaRowset node, TContext ctx)
            {
                owner.AfterChildrenFeeSchemaRowset(node, ctx);
            }

            protected override void EnterNode(DtsxFeeSchemaRowset node, TContext ctx)
            {
                owner.EnterNodeFeeSchemaRowset(node, ctx);
            }

            protected override void ExitNode(DtsxFeeSchemaRowset node, TContext ctx)
            {
                owner.ExitNodeFeeSchemaRowset(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxFeeSmo nodes. Each of its five overrides is a single call to the
        /// provider method with the matching name suffix FeeSmo.
        /// </summary>
        private class FeeSmoDelegate
            : AstDelegate<DtsxFeeSmo, TContext>
        {
            /// <summary>
            /// Provider target of the forwarded calls, fixed at construction.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// The request argument goes only to the base constructor; the owner argument is the
            /// one field this class keeps.
            /// </summary>
            public FeeSmoDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitFeeSmo without inspecting the node.
            /// </summary>
            protected override void Visit(DtsxFeeSmo node, TContext ctx)
            {
                owner.VisitFeeSmo(node, ctx);
            }

            protected override void BeforeChildren(DtsxFeeSmo node, TContext ctx)
            {
                owner.BeforeChildrenFeeSmo(node, ctx);
            }

            protected override void AfterChildren(DtsxFeeSmo node, TContext ctx)
            {
                owner.AfterChildrenFeeSmo(node, ctx);
            }

            protected override void EnterNode(DtsxFeeSmo node, TContext ctx)
            {
                owner.EnterNodeFeeSmo(node, ctx);
            }

            /// <summary>
            /// Forwards ExitNode to owner.ExitNodeFeeSmo; like the other hooks, it adds no logic of
            /// its own.
            /// </summary>
            protected override void ExitNode(DtsxFeeSmo node, TContext ctx)
            {
                owner.ExitNodeFeeSmo(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxFeiei nodes. Its item containers and item values have their own adapters
        /// below, so each of those node types can be handled separately in the provider.
        /// </summary>
        private class FeieiDelegate
            : AstDelegate<DtsxFeiei, TContext>
        {
            /// <summary>
            /// Readonly owner through which all Feiei hook calls pass.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Binds this adapter to a provider and forwards the VisitorRequest to AstDelegate.
            /// </summary>
            public FeieiDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Visit calls owner.VisitFeiei with the same node and context, so state built up in
            /// ctx before this point is visible to the provider method.
            /// </summary>
            protected override void Visit(DtsxFeiei node, TContext ctx)
            {
                owner.VisitFeiei(node, ctx);
            }

            protected override void BeforeChildren(DtsxFeiei node, TContext ctx)
            {
                owner.BeforeChildrenFeiei(node, ctx);
            }

            protected override void AfterChildren(DtsxFeiei node, TContext ctx)
            {
                owner.AfterChildrenFeiei(node, ctx);
            }

            protected override void EnterNode(DtsxFeiei node, TContext ctx)
            {
                owner.EnterNodeFeiei(node, ctx);
            }

            protected override void ExitNode(DtsxFeiei node, TContext ctx)
            {
                owner.ExitNodeFeiei(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxFeieiItems nodes. It forwards each hook to the FeieiItems-suffixed
        /// provider method, for example BeforeChildren to owner.BeforeChildrenFeieiItems.
        /// </summary>
        private class FeieiItemsDelegate
            : AstDelegate<DtsxFeieiItems, TContext>
        {
            /// <summary>
            /// Provider reference, assigned once and never reassigned.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores owner and hands request to the base class.
            /// </summary>
            public FeieiItemsDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitFeieiItems.
            /// </summary>
            protected override void Visit(DtsxFeieiItems node, TContext ctx)
            {
                owner.VisitFeieiItems(node, ctx);
            }

            protected override void BeforeChildren(DtsxFeieiItems node, TContext ctx)
            {
                owner.BeforeChildrenFeieiItems(node, ctx);
            }

            protected override void AfterChildren(DtsxFeieiItems node, TContext ctx)
            {
                owner.AfterChildrenFeieiItems(node, ctx);
            }

            protected override void EnterNode(DtsxFeieiItems node, TContext ctx)
            {
                owner.EnterNodeFeieiItems(node, ctx);
            }

            protected override void ExitNode(DtsxFeieiItems node, TContext ctx)
            {
                owner.ExitNodeFeieiItems(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxFeieiItemValue nodes, following the same one-call-per-hook forwarding as
        /// its neighbours.
        /// </summary>
        private class FeieiItemValueDelegate
            : AstDelegate<DtsxFeieiItemValue, TContext>
        {
            /// <summary>
            /// Readonly provider reference used by all five overrides.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Constructor: the provider is kept, and the VisitorRequest is passed to AstDelegate.
            /// </summary>
            public FeieiItemValueDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Visit is forwarded unchanged to owner.VisitFeieiItemValue.
            /// </summary>
            protected override void Visit(DtsxFeieiItemValue node, TContext ctx)
            {
                owner.VisitFeieiItemValue(node, ctx);
            }

            protected override void BeforeChildren(DtsxFeieiItemValue node, TContext ctx)
            {
                owner.BeforeChildrenFeieiItemValue(node, ctx);
            }

            protected override void AfterChildren(DtsxFeieiItemValue node, TContext ctx)
            {
                owner.AfterChildrenFeieiItemValue(node, ctx);
            }

            protected override void EnterNode(DtsxFeieiItemValue node, TContext ctx)
            {
                owner.EnterNodeFeieiItemValue(node, ctx);
            }

            protected override void ExitNode(DtsxFeieiItemValue node, TContext ctx)
            {
                owner.ExitNodeFeieiItemValue(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxForEachFileEnumeratorProperties nodes. Hook names combine with that full
        /// suffix, so AfterChildren reaches owner.AfterChildrenForEachFileEnumeratorProperties.
        /// </summary>
        private class ForEachFileEnumeratorPropertiesDelegate
            : AstDelegate<DtsxForEachFileEnumeratorProperties, TContext>
        {
            /// <summary>
            /// Provider that handles every forwarded call for this node type.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the owner and gives the request to the base constructor.
            /// </summary>
            public ForEachFileEnumeratorPropertiesDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitForEachFileEnumeratorProperties.
            /// </summary>
            protected override void Visit(DtsxForEachFileEnumeratorProperties node, TContext ctx)
            {
                owner.VisitForEachFileEnumeratorProperties(node, ctx);
            }

            protected override void BeforeChildren(DtsxForEachFileEnumeratorProperties node, TContext ctx)
            {
                owner.BeforeChildrenForEachFileEnumeratorProperties(node, ctx);
            }

            protected override void AfterChildren(DtsxForEachFileEnumeratorProperties node, TContext ctx)
            {
                owner.AfterChildrenForEachFileEnumeratorProperties(node, ctx);
            }

            protected override void EnterNode(DtsxForEachFileEnumeratorProperties node, TContext ctx)
            {
                owner.EnterNodeForEachFileEnumeratorProperties(node, ctx);
            }

            protected override void ExitNode(DtsxForEachFileEnumeratorProperties node, TContext ctx)
            {
                owner.ExitNodeForEachFileEnumeratorProperties(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxRestriction nodes, routing each hook to the Restriction-suffixed
        /// provider method.
        /// </summary>
        private class RestrictionDelegate
            : AstDelegate<DtsxRestriction, TContext>
        {
            /// <summary>
            /// Readonly owner reference for the Restriction hooks.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider and passes the VisitorRequest to AstDelegate.
            /// </summary>
            public RestrictionDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Visit is forwarded to owner.VisitRestriction with the node and context as given.
            /// </summary>
            protected override void Visit(DtsxRestriction node, TContext ctx)
            {
                owner.VisitRestriction(node, ctx);
            }

            protected override void BeforeChildren(DtsxRestriction node, TContext ctx)
            {
                owner.BeforeChildrenRestriction(node, ctx);
            }

            protected override void AfterChildren(DtsxRestriction node, TContext ctx)
            {
                owner.AfterChildrenRestriction(node, ctx);
            }

            protected override void EnterNode(DtsxRestriction node, TContext ctx)
            {
                owner.EnterNodeRestriction(node, ctx);
            }

            protected override void ExitNode(DtsxRestriction node, TContext ctx)
            {
                owner.ExitNodeRestriction(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxComponent nodes. DtsxComponentConnection has its own adapter right
        /// below, so component nodes and their connection nodes are dispatched to different
        /// provider methods.
        /// </summary>
        private class ComponentDelegate
            : AstDelegate<DtsxComponent, TContext>
        {
            /// <summary>
            /// Provider reference fixed at construction.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps owner; request is only handed to the base class.
            /// </summary>
            public ComponentDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitComponent.
            /// </summary>
            protected override void Visit(DtsxComponent node, TContext ctx)
            {
                owner.VisitComponent(node, ctx);
            }

            protected override void BeforeChildren(DtsxComponent node, TContext ctx)
            {
                owner.BeforeChildrenComponent(node, ctx);
            }

            protected override void AfterChildren(DtsxComponent node, TContext ctx)
            {
                owner.AfterChildrenComponent(node, ctx);
            }

            protected override void EnterNode(DtsxComponent node, TContext ctx)
            {
                owner.EnterNodeComponent(node, ctx);
            }

            protected override void ExitNode(DtsxComponent node, TContext ctx)
            {
                owner.ExitNodeComponent(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxComponentConnection nodes. For example, EnterNode here calls
        /// owner.EnterNodeComponentConnection, not owner.EnterNodeComponent.
        /// </summary>
        private class ComponentConnectionDelegate
            : AstDelegate<DtsxComponentConnection, TContext>
        {
            /// <summary>
            /// Readonly provider used by the five forwarding overrides.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner and forwards request to AstDelegate.
            /// </summary>
            public ComponentConnectionDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Visit is forwarded to owner.VisitComponentConnection.
            /// </summary>
            protected override void Visit(DtsxComponentConnection node, TContext ctx)
            {
                owner.VisitComponentConnection(node, ctx);
            }

            protected override void BeforeChildren(DtsxComponentConnection node, TContext ctx)
            {
                owner.BeforeChildrenComponentConnection(node, ctx);
            }

            protected override void AfterChildren(DtsxComponentConnection node, TContext ctx)
            {
                owner.AfterChildrenComponentConnection(node, ctx);
            }

            protected override void EnterNode(DtsxComponentConnection node, TContext ctx)
            {
                owner.EnterNodeComponentConnection(node, ctx);
            }

            protected override void ExitNode(DtsxComponentConnection node, TContext ctx)
            {
                owner.ExitNodeComponentConnection(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxConnectionManager nodes. It is separate from
        /// ExecutableConnectionManagerDelegate and ConnectionManagerObjectDataDelegate, each of
        /// which forwards to its own provider methods.
        /// </summary>
        private class ConnectionManagerDelegate
            : AstDelegate<DtsxConnectionManager, TContext>
        {
            /// <summary>
            /// Owner receiving all ConnectionManager hook calls.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider and hands the request to the base constructor.
            /// </summary>
            public ConnectionManagerDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitConnectionManager.
            /// </summary>
            protected override void Visit(DtsxConnectionManager node, TContext ctx)
            {
                owner.VisitConnectionManager(node, ctx);
            }

            protected override void BeforeChildren(DtsxConnectionManager node, TContext ctx)
            {
                owner.BeforeChildrenConnectionManager(node, ctx);
            }

            protected override void AfterChildren(DtsxConnectionManager node, TContext ctx)
            {
                owner.AfterChildrenConnectionManager(node, ctx);
            }

            protected override void EnterNode(DtsxConnectionManager node, TContext ctx)
            {
                owner.EnterNodeConnectionManager(node, ctx);
            }

            protected override void ExitNode(DtsxConnectionManager node, TContext ctx)
            {
                owner.ExitNodeConnectionManager(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxControlFlowExecutable nodes, with one forwarding call per hook to the
        /// ControlFlowExecutable-suffixed provider methods.
        /// </summary>
        private class ControlFlowExecutableDelegate
            : AstDelegate<DtsxControlFlowExecutable, TContext>
        {
            /// <summary>
            /// Readonly owner reference.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores owner and passes request to AstDelegate.
            /// </summary>
            public ControlFlowExecutableDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Visit is forwarded to owner.VisitControlFlowExecutable.
            /// </summary>
            protected override void Visit(DtsxControlFlowExecutable node, TContext ctx)
            {
                owner.VisitControlFlowExecutable(node, ctx);
            }

            protected override void BeforeChildren(DtsxControlFlowExecutable node, TContext ctx)
            {
                owner.BeforeChildrenControlFlowExecutable(node, ctx);
            }

            protected override void AfterChildren(DtsxControlFlowExecutable node, TContext ctx)
            {
                owner.AfterChildrenControlFlowExecutable(node, ctx);
            }

            protected override void EnterNode(DtsxControlFlowExecutable node, TContext ctx)
            {
                owner.EnterNodeControlFlowExecutable(node, ctx);
            }

            protected override void ExitNode(DtsxControlFlowExecutable node, TContext ctx)
            {
                owner.ExitNodeControlFlowExecutable(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxEventHandler nodes. Each hook is forwarded to the EventHandler-suffixed
        /// provider method, for example ExitNode to owner.ExitNodeEventHandler.
        /// </summary>
        private class EventHandlerDelegate
            : AstDelegate<DtsxEventHandler, TContext>
        {
            /// <summary>
            /// Provider reference set once in the constructor.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Binds to the provider; the request goes to the base class.
            /// </summary>
            public EventHandlerDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitEventHandler.
            /// </summary>
            protected override void Visit(DtsxEventHandler node, TContext ctx)
            {
                owner.VisitEventHandler(node, ctx);
            }

            protected override void BeforeChildren(DtsxEventHandler node, TContext ctx)
            {
                owner.BeforeChildrenEventHandler(node, ctx);
            }

            protected override void AfterChildren(DtsxEventHandler node, TContext ctx)
            {
                owner.AfterChildrenEventHandler(node, ctx);
            }

            protected override void EnterNode(DtsxEventHandler node, TContext ctx)
            {
                owner.EnterNodeEventHandler(node, ctx);
            }

            protected override void ExitNode(DtsxEventHandler node, TContext ctx)
            {
                owner.ExitNodeEventHandler(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for single DtsxExecutable nodes. The collection type DtsxExecutables is handled
        /// by ExecutablesDelegate, so provider methods named Executable and Executables are
        /// separate targets.
        /// </summary>
        private class ExecutableDelegate
            : AstDelegate<DtsxExecutable, TContext>
        {
            /// <summary>
            /// Readonly owner for the Executable hooks.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider and forwards the VisitorRequest to AstDelegate.
            /// </summary>
            public ExecutableDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Visit calls owner.VisitExecutable; mind the singular name when overriding, because
            /// VisitExecutables belongs to the collection adapter.
            /// </summary>
            protected override void Visit(DtsxExecutable node, TContext ctx)
            {
                owner.VisitExecutable(node, ctx);
            }

            protected override void BeforeChildren(DtsxExecutable node, TContext ctx)
            {
                owner.BeforeChildrenExecutable(node, ctx);
            }

            protected override void AfterChildren(DtsxExecutable node, TContext ctx)
            {
                owner.AfterChildrenExecutable(node, ctx);
            }

            protected override void EnterNode(DtsxExecutable node, TContext ctx)
            {
                owner.EnterNodeExecutable(node, ctx);
            }

            protected override void ExitNode(DtsxExecutable node, TContext ctx)
            {
                owner.ExitNodeExecutable(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxExecutableConnectionManager nodes, forwarding each hook to the provider
        /// method with that exact suffix.
        /// </summary>
        private class ExecutableConnectionManagerDelegate
            : AstDelegate<DtsxExecutableConnectionManager, TContext>
        {
            /// <summary>
            /// Provider reference for all forwarded calls.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores owner and passes request on to the base class.
            /// </summary>
            public ExecutableConnectionManagerDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitExecutableConnectionManager.
            /// </summary>
            protected override void Visit(DtsxExecutableConnectionManager node, TContext ctx)
            {
                owner.VisitExecutableConnectionManager(node, ctx);
            }

            protected override void BeforeChildren(DtsxExecutableConnectionManager node, TContext ctx)
            {
                owner.BeforeChildrenExecutableConnectionManager(node, ctx);
            }

            protected override void AfterChildren(DtsxExecutableConnectionManager node, TContext ctx)
            {
                owner.AfterChildrenExecutableConnectionManager(node, ctx);
            }

            protected override void EnterNode(DtsxExecutableConnectionManager node, TContext ctx)
            {
                owner.EnterNodeExecutableConnectionManager(node, ctx);
            }

            protected override void ExitNode(DtsxExecutableConnectionManager node, TContext ctx)
            {
                owner.ExitNodeExecutableConnectionManager(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxConnectionManagerObjectData nodes, forwarding each hook to the
        /// ConnectionManagerObjectData-suffixed provider method.
        /// </summary>
        private class ConnectionManagerObjectDataDelegate
            : AstDelegate<DtsxConnectionManagerObjectData, TContext>
        {
            /// <summary>
            /// Readonly owner fixed at construction.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider and hands request to AstDelegate.
            /// </summary>
            public ConnectionManagerObjectDataDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Visit is forwarded to owner.VisitConnectionManagerObjectData.
            /// </summary>
            protected override void Visit(DtsxConnectionManagerObjectData node, TContext ctx)
            {
                owner.VisitConnectionManagerObjectData(node, ctx);
            }

            protected override void BeforeChildren(DtsxConnectionManagerObjectData node, TContext ctx)
            {
                owner.BeforeChildrenConnectionManagerObjectData(node, ctx);
            }

            protected override void AfterChildren(DtsxConnectionManagerObjectData node, TContext ctx)
            {
                owner.AfterChildrenConnectionManagerObjectData(node, ctx);
            }

            protected override void EnterNode(DtsxConnectionManagerObjectData node, TContext ctx)
            {
                owner.EnterNodeConnectionManagerObjectData(node, ctx);
            }

            protected override void ExitNode(DtsxConnectionManagerObjectData node, TContext ctx)
            {
                owner.ExitNodeConnectionManagerObjectData(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxExecutables collection nodes. For example, BeforeChildren calls
        /// owner.BeforeChildrenExecutables, which gives the provider a point to act around the
        /// child executables as a group.
        /// </summary>
        private class ExecutablesDelegate
            : AstDelegate<DtsxExecutables, TContext>
        {
            /// <summary>
            /// Provider reference used by every override below.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores owner; the VisitorRequest is passed to the base constructor.
            /// </summary>
            public ExecutablesDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitExecutables.
            /// </summary>
            protected override void Visit(DtsxExecutables node, TContext ctx)
            {
                owner.VisitExecutables(node, ctx);
            }

            protected override void BeforeChildren(DtsxExecutables node, TContext ctx)
            {
                owner.BeforeChildrenExecutables(node, ctx);
            }

            protected override void AfterChildren(DtsxExecutables node, TContext ctx)
            {
                owner.AfterChildrenExecutables(node, ctx);
            }

            protected override void EnterNode(DtsxExecutables node, TContext ctx)
            {
                owner.EnterNodeExecutables(node, ctx);
            }

            protected override void ExitNode(DtsxExecutables node, TContext ctx)
            {
                owner.ExitNodeExecutables(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxExternalMetadataColumn nodes, one forwarding call per hook.
        /// </summary>
        private class ExternalMetadataColumnDelegate
            : AstDelegate<DtsxExternalMetadataColumn, TContext>
        {
            /// <summary>
            /// Readonly owner for the ExternalMetadataColumn hooks.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider and forwards the request to AstDelegate.
            /// </summary>
            public ExternalMetadataColumnDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Visit is forwarded to owner.VisitExternalMetadataColumn.
            /// </summary>
            protected override void Visit(DtsxExternalMetadataColumn node, TContext ctx)
            {
                owner.VisitExternalMetadataColumn(node, ctx);
            }

            protected override void BeforeChildren(DtsxExternalMetadataColumn node, TContext ctx)
            {
                owner.BeforeChildrenExternalMetadataColumn(node, ctx);
            }

            protected override void AfterChildren(DtsxExternalMetadataColumn node, TContext ctx)
            {
                owner.AfterChildrenExternalMetadataColumn(node, ctx);
            }

            protected override void EnterNode(DtsxExternalMetadataColumn node, TContext ctx)
            {
                owner.EnterNodeExternalMetadataColumn(node, ctx);
            }

            protected override void ExitNode(DtsxExternalMetadataColumn node, TContext ctx)
            {
                owner.ExitNodeExternalMetadataColumn(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxFEFEProperty nodes. The provider method names keep the same
        /// capitalisation, for example owner.VisitFEFEProperty.
        /// </summary>
        private class FEFEPropertyDelegate
            : AstDelegate<DtsxFEFEProperty, TContext>
        {
            /// <summary>
            /// Provider reference assigned once.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores owner and hands request to the base class.
            /// </summary>
            public FEFEPropertyDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitFEFEProperty.
            /// </summary>
            protected override void Visit(DtsxFEFEProperty node, TContext ctx)
            {
                owner.VisitFEFEProperty(node, ctx);
            }

            protected override void BeforeChildren(DtsxFEFEProperty node, TContext ctx)
            {
                owner.BeforeChildrenFEFEProperty(node, ctx);
            }

            protected override void AfterChildren(DtsxFEFEProperty node, TContext ctx)
            {
                owner.AfterChildrenFEFEProperty(node, ctx);
            }

            protected override void EnterNode(DtsxFEFEProperty node, TContext ctx)
            {
                owner.EnterNodeFEFEProperty(node, ctx);
            }

            protected override void ExitNode(DtsxFEFEProperty node, TContext ctx)
            {
                owner.ExitNodeFEFEProperty(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxForEachEnumerator nodes. Its object data and variable mappings have
        /// their own adapters below, each forwarding to distinct provider methods.
        /// </summary>
        private class ForEachEnumeratorDelegate
            : AstDelegate<DtsxForEachEnumerator, TContext>
        {
            /// <summary>
            /// Readonly owner receiving ForEachEnumerator hooks.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider and passes the VisitorRequest to AstDelegate.
            /// </summary>
            public ForEachEnumeratorDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Visit is forwarded to owner.VisitForEachEnumerator.
            /// </summary>
            protected override void Visit(DtsxForEachEnumerator node, TContext ctx)
            {
                owner.VisitForEachEnumerator(node, ctx);
            }

            protected override void BeforeChildren(DtsxForEachEnumerator node, TContext ctx)
            {
                owner.BeforeChildrenForEachEnumerator(node, ctx);
            }

            protected override void AfterChildren(DtsxForEachEnumerator node, TContext ctx)
            {
                owner.AfterChildrenForEachEnumerator(node, ctx);
            }

            protected override void EnterNode(DtsxForEachEnumerator node, TContext ctx)
            {
                owner.EnterNodeForEachEnumerator(node, ctx);
            }

            protected override void ExitNode(DtsxForEachEnumerator node, TContext ctx)
            {
                owner.ExitNodeForEachEnumerator(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxForEachEnumeratorObjectData nodes, routing each hook to the
        /// ForEachEnumeratorObjectData-suffixed provider method.
        /// </summary>
        private class ForEachEnumeratorObjectDataDelegate
            : AstDelegate<DtsxForEachEnumeratorObjectData, TContext>
        {
            /// <summary>
            /// Provider reference fixed for the adapter's lifetime.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores owner; request goes only to the base constructor.
            /// </summary>
            public ForEachEnumeratorObjectDataDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitForEachEnumeratorObjectData.
            /// </summary>
            protected override void Visit(DtsxForEachEnumeratorObjectData node, TContext ctx)
            {
                owner.VisitForEachEnumeratorObjectData(node, ctx);
            }

            protected override void BeforeChildren(DtsxForEachEnumeratorObjectData node, TContext ctx)
            {
                owner.BeforeChildrenForEachEnumeratorObjectData(node, ctx);
            }

            protected override void AfterChildren(DtsxForEachEnumeratorObjectData node, TContext ctx)
            {
                owner.AfterChildrenForEachEnumeratorObjectData(node, ctx);
            }

            protected override void EnterNode(DtsxForEachEnumeratorObjectData node, TContext ctx)
            {
                owner.EnterNodeForEachEnumeratorObjectData(node, ctx);
            }

            protected override void ExitNode(DtsxForEachEnumeratorObjectData node, TContext ctx)
            {
                owner.ExitNodeForEachEnumeratorObjectData(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxForEachVariableMapping nodes. For example, EnterNode here calls
        /// owner.EnterNodeForEachVariableMapping with the same node and ctx.
        /// </summary>
        private class ForEachVariableMappingDelegate
            : AstDelegate<DtsxForEachVariableMapping, TContext>
        {
            /// <summary>
            /// Readonly owner for the variable mapping hooks.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider and forwards request to AstDelegate.
            /// </summary>
            public ForEachVariableMappingDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Visit is forwarded to owner.VisitForEachVariableMapping.
            /// </summary>
            protected override void Visit(DtsxForEachVariableMapping node, TContext ctx)
            {
                owner.VisitForEachVariableMapping(node, ctx);
            }

            protected override void BeforeChildren(DtsxForEachVariableMapping node, TContext ctx)
            {
                owner.BeforeChildrenForEachVariableMapping(node, ctx);
            }

            protected override void AfterChildren(DtsxForEachVariableMapping node, TContext ctx)
            {
                owner.AfterChildrenForEachVariableMapping(node, ctx);
            }

            protected override void EnterNode(DtsxForEachVariableMapping node, TContext ctx)
            {
                owner.EnterNodeForEachVariableMapping(node, ctx);
            }

            protected override void ExitNode(DtsxForEachVariableMapping node, TContext ctx)
            {
                owner.ExitNodeForEachVariableMapping(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxInput nodes. DtsxInputProperties, DtsxInputColumns and DtsxInputColumn
        /// each have their own adapter, so each of those node types reaches different provider
        /// methods.
        /// </summary>
        private class InputDelegate
            : AstDelegate<DtsxInput, TContext>
        {
            /// <summary>
            /// Provider reference used by the Input hooks.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores owner and passes the VisitorRequest to the base class.
            /// </summary>
            public InputDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitInput.
            /// </summary>
            protected override void Visit(DtsxInput node, TContext ctx)
            {
                owner.VisitInput(node, ctx);
            }

            protected override void BeforeChildren(DtsxInput node, TContext ctx)
            {
                owner.BeforeChildrenInput(node, ctx);
            }

            protected override void AfterChildren(DtsxInput node, TContext ctx)
            {
                owner.AfterChildrenInput(node, ctx);
            }

            protected override void EnterNode(DtsxInput node, TContext ctx)
            {
                owner.EnterNodeInput(node, ctx);
            }

            protected override void ExitNode(DtsxInput node, TContext ctx)
            {
                owner.ExitNodeInput(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxInputProperties nodes, with one forwarding call per hook.
        /// </summary>
        private class InputPropertiesDelegate
            : AstDelegate<DtsxInputProperties, TContext>
        {
            /// <summary>
            /// Readonly owner, assigned once.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider; the request is handed to AstDelegate.
            /// </summary>
            public InputPropertiesDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Visit is forwarded to owner.VisitInputProperties.
            /// </summary>
            protected override void Visit(DtsxInputProperties node, TContext ctx)
            {
                owner.VisitInputProperties(node, ctx);
            }

            protected override void BeforeChildren(DtsxInputProperties node, TContext ctx)
            {
                owner.BeforeChildrenInputProperties(node, ctx);
            }

            protected override void AfterChildren(DtsxInputProperties node, TContext ctx)
            {
                owner.AfterChildrenInputProperties(node, ctx);
            }

            protected override void EnterNode(DtsxInputProperties node, TContext ctx)
            {
                owner.EnterNodeInputProperties(node, ctx);
            }

            protected override void ExitNode(DtsxInputProperties node, TContext ctx)
            {
                owner.ExitNodeInputProperties(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxInputColumns nodes; the singular DtsxInputColumn has its own adapter
        /// further below.
        /// </summary>
        private class InputColumnsDelegate
            : AstDelegate<DtsxInputColumns, TContext>
        {
            /// <summary>
            /// Provider reference for the InputColumns hooks.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores owner and passes request to the base constructor.
            /// </summary>
            public InputColumnsDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitInputColumns, the plural-named provider method.
            /// </summary>
            protected override void Visit(DtsxInputColumns node, TContext ctx)
            {
                owner.VisitInputColumns(node, ctx);
            }

            protected override void BeforeChildren(DtsxInputColumns node, TContext ctx)
            {
                owner.BeforeChildrenInputColumns(node, ctx);
            }

            protected override void AfterChildren(DtsxInputColumns node, TContext ctx)
            {
                owner.AfterChildrenInputColumns(node, ctx);
            }

            protected override void EnterNode(DtsxInputColumns node, TContext ctx)
            {
                owner.EnterNodeInputColumns(node, ctx);
            }

            protected override void ExitNode(DtsxInputColumns node, TContext ctx)
            {
                owner.ExitNodeInputColumns(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for DtsxMetadataColumns nodes, forwarding each hook to the
        /// MetadataColumns-suffixed provider method.
        /// </summary>
        private class MetadataColumnsDelegate
            : AstDelegate<DtsxMetadataColumns, TContext>
        {
            /// <summary>
            /// Readonly owner receiving the MetadataColumns hook calls.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider and forwards the request to AstDelegate.
            /// </summary>
            public MetadataColumnsDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Visit is forwarded to owner.VisitMetadataColumns.
            /// </summary>
            protected override void Visit(DtsxMetadataColumns node, TContext ctx)
            {
                owner.VisitMetadataColumns(node, ctx);
            }

            protected override void BeforeChildren(DtsxMetadataColumns node, TContext ctx)
            {
                owner.BeforeChildrenMetadataColumns(node, ctx);
            }

            protected override void AfterChildren(DtsxMetadataColumns node, TContext ctx)
            {
                owner.AfterChildrenMetadataColumns(node, ctx);
            }

            protected override void EnterNode(DtsxMetadataColumns node, TContext ctx)
            {
                owner.EnterNodeMetadataColumns(node, ctx);
            }

            protected override void ExitNode(DtsxMetadataColumns node, TContext ctx)
            {
                owner.ExitNodeMetadataColumns(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for single DtsxInputColumn nodes. For example, ExitNode calls
        /// owner.ExitNodeInputColumn, not the plural InputColumns method.
        /// </summary>
        private class InputColumnDelegate
            : AstDelegate<DtsxInputColumn, TContext>
        {
            /// <summary>
            /// Provider reference set once in the constructor.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores owner; the VisitorRequest goes to the base class.
            /// </summary>
            public InputColumnDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitInputColumn.
            /// </summary>
            protected override void Visit(DtsxInputColumn node, TContext ctx)
            {
                owner.VisitInputColumn(node, ctx);
            }

            protected override void BeforeChildren(DtsxInputColumn node, TContext ctx)
            {
                owner.BeforeChildrenInputColumn(node, ctx);
            }

            protected override void AfterChildren(DtsxInputColumn node, TContext ctx)
            {
                owner.AfterChildrenInputColumn(node, ctx);
            }

            protected override void EnterNode(DtsxInputColumn node, TContext ctx)
            {
                owner.EnterNodeInputColumn(node, ctx);
            }

            protected override void ExitNode(DtsxInputColumn node, TContext ctx)
            {
                owner.ExitNodeInputColumn(node, ctx);
            }
        }

        private partial class LiteralDelegate
            : AstDelegate<DtsxLiteral, TContext>
        {
            /// <summary>
            /// Provider reference for DtsxLiteral nodes. This declaration of LiteralDelegate
            /// overrides no hook, so the field is only read by members declared elsewhere in the
            /// partial class.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;
            /// <summary>
            /// Like the other constructors, it keeps the provider and passes the VisitorRequest
            /// unchanged to the AstDelegate base constructor.
            /// </summary>
            public LiteralDelegate(
                DtsxDelegateProvider<TContext> owner, 
                VisitorRequest request) : base(request) {
                this.owner =owner;
            }
        }
    }
}
