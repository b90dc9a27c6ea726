/*
 * Connects each of a set of Sf AST node types to handler methods on the SfDelegateProvider that
 * creates the delegate. Each nested class derives from AstDelegate for one node type and keeps a
 * read-only reference to its provider. It overrides the visitor hooks so that each one calls the
 * provider method whose name joins the hook name and the node kind. Node and context pass through
 * unchanged, except in the for-range, if-statement and parameter-declaration delegates, which
 * first cast the node to its Sql type. The VisitorRequest given to each constructor goes to the
 * AstDelegate base, and the owner reference is the only state a delegate keeps.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    [DelegateProviderBase.DelegateProviderRoot(1, 335)]
    public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {

        /// <summary>
        /// Routes the five traversal hooks for SfExprOuterJoin nodes to the provider's
        /// ExprOuterJoin methods. Every delegate below has the same shape and differs only in node
        /// type and target method names, so a change to the forwarding pattern has to be repeated
        /// in each of them.
        /// </summary>
        private class ExprOuterJoinDelegate : AstDelegate<SfExprOuterJoin, TContext>
        {
            /// <summary>
            /// Provider that receives every forwarded call. It is readonly and written only in the
            /// constructor, so one delegate instance always calls the same provider for its whole
            /// life.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the provider to forward to and the visitor request, which is handed straight
            /// to the AstDelegate base constructor; nothing else is prepared here.
            /// </summary>
            public ExprOuterJoinDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                // The owner is not checked for null. A null owner is accepted here and fails with
                // a NullReferenceException only when the first hook is invoked.
                this.owner = owner;
            }

            /// <summary>
            /// As a nested type, this delegate can call the provider's members whatever their
            /// accessibility, so the target handlers need not be public.
            /// </summary>
            protected override void Visit(SfExprOuterJoin node, TContext ctx)
                => this.owner.VisitExprOuterJoin(node, ctx);

            /// <summary>
            /// Forwards the before-children hook with the same node and context arguments the
            /// caller supplied, adding no logic of its own.
            /// </summary>
            protected override void BeforeChildren(SfExprOuterJoin node, TContext ctx)
                => this.owner.BeforeChildrenExprOuterJoin(node, ctx);

            /// <summary>
            /// After-children counterpart of the hook above. This delegate adds nothing between the
            /// two calls, so any work tied to a node's children lives in the provider's handlers.
            /// </summary>
            protected override void AfterChildren(SfExprOuterJoin node, TContext ctx)
                => this.owner.AfterChildrenExprOuterJoin(node, ctx);

            /// <summary>
            /// This class only decides where EnterNode and ExitNode go; when they run is decided by
            /// whatever invokes these overrides.
            /// </summary>
            protected override void EnterNode(SfExprOuterJoin node, TContext ctx)
                => this.owner.EnterNodeExprOuterJoin(node, ctx);


            /// <summary>
            /// Last of the five forwards. Like the others it returns nothing and keeps no per-call
            /// state.
            /// </summary>
            protected override void ExitNode(SfExprOuterJoin node, TContext ctx)
                => this.owner.ExitNodeExprOuterJoin(node, ctx);
        }



        /// <summary>
        /// Connects SfFile nodes to the provider's File handler family, using the same
        /// owner-forwarding shape as the outer-join delegate.
        /// </summary>
        private class FileDelegate : AstDelegate<SfFile, TContext>
        {
            /// <summary>
            /// Back-reference to the provider. All five hooks below read it, and it is the only
            /// state this delegate holds.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            public FileDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes the SfFile node through as it is. No cast is applied here, unlike in the
            /// for-range, if-statement and parameter-declaration delegates.
            /// </summary>
            protected override void Visit(SfFile node, TContext ctx)
                => this.owner.VisitFile(node, ctx);

            protected override void BeforeChildren(SfFile node, TContext ctx)
                => this.owner.BeforeChildrenFile(node, ctx);

            protected override void AfterChildren(SfFile node, TContext ctx)
                => this.owner.AfterChildrenFile(node, ctx);

            protected override void EnterNode(SfFile node, TContext ctx)
                => this.owner.EnterNodeFile(node, ctx);


            protected override void ExitNode(SfFile node, TContext ctx)
                => this.owner.ExitNodeFile(node, ctx);
        }

        /// <summary>
        /// Handles SfFileLiteral nodes, a node type separate from SfFile with its own handler set,
        /// so the provider can treat the two differently.
        /// </summary>
        private class FileLiteralDelegate : AstDelegate<SfFileLiteral, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public FileLiteralDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit goes to VisitFileLiteral and the other hooks follow the same naming, so
            /// renaming a provider handler means updating the matching line here.
            /// </summary>
            protected override void Visit(SfFileLiteral node, TContext ctx)
                => this.owner.VisitFileLiteral(node, ctx);

            protected override void BeforeChildren(SfFileLiteral node, TContext ctx)
                => this.owner.BeforeChildrenFileLiteral(node, ctx);

            protected override void AfterChildren(SfFileLiteral node, TContext ctx)
                => this.owner.AfterChildrenFileLiteral(node, ctx);

            protected override void EnterNode(SfFileLiteral node, TContext ctx)
                => this.owner.EnterNodeFileLiteral(node, ctx);


            protected override void ExitNode(SfFileLiteral node, TContext ctx)
                => this.owner.ExitNodeFileLiteral(node, ctx);
        }

        /// <summary>
        /// Forwards SfFileUri nodes to the FileUri handler family on the owner, again without any
        /// conversion of the node.
        /// </summary>
        private class FileUriDelegate : AstDelegate<SfFileUri, TContext>
        {
            /// <summary>
            /// Same single back-reference as in the other delegates; the constructor below is the
            /// only place it is written.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            public FileUriDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfFileUri node, TContext ctx)
                => this.owner.VisitFileUri(node, ctx);

            protected override void BeforeChildren(SfFileUri node, TContext ctx)
                => this.owner.BeforeChildrenFileUri(node, ctx);

            protected override void AfterChildren(SfFileUri node, TContext ctx)
                => this.owner.AfterChildrenFileUri(node, ctx);

            protected override void EnterNode(SfFileUri node, TContext ctx)
                => this.owner.EnterNodeFileUri(node, ctx);


            protected override void ExitNode(SfFileUri node, TContext ctx)
                => this.owner.ExitNodeFileUri(node, ctx);
        }

        /// <summary>
        /// Delegate for SfForCursorBody nodes. Unlike SfForRangeBody, handled next, this node type
        /// is forwarded as the Sf type itself.
        /// </summary>
        private class ForCursorBodyDelegate : AstDelegate<SfForCursorBody, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to the base unchanged; this constructor adds only the owner
            /// assignment.
            /// </summary>
            public ForCursorBodyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfForCursorBody node, TContext ctx)
                => this.owner.VisitForCursorBody(node, ctx);

            protected override void BeforeChildren(SfForCursorBody node, TContext ctx)
                => this.owner.BeforeChildrenForCursorBody(node, ctx);

            protected override void AfterChildren(SfForCursorBody node, TContext ctx)
                => this.owner.AfterChildrenForCursorBody(node, ctx);

            protected override void EnterNode(SfForCursorBody node, TContext ctx)
                => this.owner.EnterNodeForCursorBody(node, ctx);


            protected override void ExitNode(SfForCursorBody node, TContext ctx)
                => this.owner.ExitNodeForCursorBody(node, ctx);
        }

        /// <summary>
        /// Delegate for SfForRangeBody nodes whose hooks each cast the node to SqlForRangeBody
        /// before calling the owner, so the provider's ForRangeBody handlers receive the Sql type.
        /// The delegate itself stays typed on SfForRangeBody through its AstDelegate type argument,
        /// and only the forwarding call sees the Sql type.
        /// </summary>
        private class ForRangeBodyDelegate : AstDelegate<SfForRangeBody, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public ForRangeBodyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The cast is written out in every hook rather than done once, so all five handlers
            /// receive the node as SqlForRangeBody; the delegate stores nothing between calls.
            /// </summary>
            protected override void Visit(SfForRangeBody node, TContext ctx)
                => this.owner.VisitForRangeBody((SqlForRangeBody)node, ctx);

            /// <summary>
            /// If the target type of the owner's ForRangeBody handlers changes, all five casts in
            /// this class must be changed together.
            /// </summary>
            protected override void BeforeChildren(SfForRangeBody node, TContext ctx)
                => this.owner.BeforeChildrenForRangeBody((SqlForRangeBody)node, ctx);

            protected override void AfterChildren(SfForRangeBody node, TContext ctx)
                => this.owner.AfterChildrenForRangeBody((SqlForRangeBody)node, ctx);

            protected override void EnterNode(SfForRangeBody node, TContext ctx)
                => this.owner.EnterNodeForRangeBody((SqlForRangeBody)node, ctx);


            protected override void ExitNode(SfForRangeBody node, TContext ctx)
                => this.owner.ExitNodeForRangeBody((SqlForRangeBody)node, ctx);
        }

        /// <summary>
        /// Forwards SfForWithDeclarationStat nodes to the ForWithDeclarationStat handlers. This
        /// node type has its own delegate, separate from the cursor-body and range-body delegates
        /// above.
        /// </summary>
        private class ForWithDeclarationStatDelegate : AstDelegate<SfForWithDeclarationStat, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public ForWithDeclarationStatDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// No conversion is applied here; the handler receives the SfForWithDeclarationStat
            /// node as given.
            /// </summary>
            protected override void Visit(SfForWithDeclarationStat node, TContext ctx)
                => this.owner.VisitForWithDeclarationStat(node, ctx);

            protected override void BeforeChildren(SfForWithDeclarationStat node, TContext ctx)
                => this.owner.BeforeChildrenForWithDeclarationStat(node, ctx);

            protected override void AfterChildren(SfForWithDeclarationStat node, TContext ctx)
                => this.owner.AfterChildrenForWithDeclarationStat(node, ctx);

            protected override void EnterNode(SfForWithDeclarationStat node, TContext ctx)
                => this.owner.EnterNodeForWithDeclarationStat(node, ctx);


            protected override void ExitNode(SfForWithDeclarationStat node, TContext ctx)
                => this.owner.ExitNodeForWithDeclarationStat(node, ctx);
        }

        /// <summary>
        /// Connects SfGet nodes to the owner's Get handlers. The SfNameExprGetOption nodes have a
        /// separate delegate further down, so each of the two node types is routed to its own
        /// handlers.
        /// </summary>
        private class GetDelegate : AstDelegate<SfGet, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public GetDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The hook returns void, so any output of a visit is whatever the owner's VisitGet
            /// handler produces through the context or elsewhere.
            /// </summary>
            protected override void Visit(SfGet node, TContext ctx)
                => this.owner.VisitGet(node, ctx);

            protected override void BeforeChildren(SfGet node, TContext ctx)
                => this.owner.BeforeChildrenGet(node, ctx);

            protected override void AfterChildren(SfGet node, TContext ctx)
                => this.owner.AfterChildrenGet(node, ctx);

            protected override void EnterNode(SfGet node, TContext ctx)
                => this.owner.EnterNodeGet(node, ctx);


            protected override void ExitNode(SfGet node, TContext ctx)
                => this.owner.ExitNodeGet(node, ctx);
        }
        /// <summary>
        /// Delegate for SfGlobal nodes, forwarding to the Global handler family on the owner passed
        /// to the constructor.
        /// </summary>
        private class GlobalDelegate : AstDelegate<SfGlobal, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public GlobalDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is forwarded without conversion, so VisitGlobal receives the SfGlobal
            /// instance itself.
            /// </summary>
            protected override void Visit(SfGlobal node, TContext ctx)
                => this.owner.VisitGlobal(node, ctx);

            protected override void BeforeChildren(SfGlobal node, TContext ctx)
                => this.owner.BeforeChildrenGlobal(node, ctx);

            protected override void AfterChildren(SfGlobal node, TContext ctx)
                => this.owner.AfterChildrenGlobal(node, ctx);

            protected override void EnterNode(SfGlobal node, TContext ctx)
                => this.owner.EnterNodeGlobal(node, ctx);


            protected override void ExitNode(SfGlobal node, TContext ctx)
                => this.owner.ExitNodeGlobal(node, ctx);
        }

        /// <summary>
        /// Counterpart to the global delegate for SfLocal nodes, forwarding to the Local handler
        /// family. The two delegates share no state; each holds only its owner reference.
        /// </summary>
        private class LocalDelegate : AstDelegate<SfLocal, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public LocalDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit, like the other four hooks, is a single call with no branching, so every
            /// SfLocal node reaches the owner in the same way.
            /// </summary>
            protected override void Visit(SfLocal node, TContext ctx)
                => this.owner.VisitLocal(node, ctx);

            protected override void BeforeChildren(SfLocal node, TContext ctx)
                => this.owner.BeforeChildrenLocal(node, ctx);

            protected override void AfterChildren(SfLocal node, TContext ctx)
                => this.owner.AfterChildrenLocal(node, ctx);

            protected override void EnterNode(SfLocal node, TContext ctx)
                => this.owner.EnterNodeLocal(node, ctx);


            protected override void ExitNode(SfLocal node, TContext ctx)
                => this.owner.ExitNodeLocal(node, ctx);
        }


        /// <summary>
        /// Forwards SfIdentifierName nodes to the IdentifierName handlers. The node is passed
        /// without conversion, so those handlers receive the Sf type rather than a Sql type.
        /// </summary>
        private class IdentifierNameDelegate : AstDelegate<SfIdentifierName, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Constructed like every other delegate here: the request goes to the base and the
            /// provider is kept for forwarding.
            /// </summary>
            public IdentifierNameDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfIdentifierName node, TContext ctx)
                => this.owner.VisitIdentifierName(node, ctx);

            protected override void BeforeChildren(SfIdentifierName node, TContext ctx)
                => this.owner.BeforeChildrenIdentifierName(node, ctx);

            protected override void AfterChildren(SfIdentifierName node, TContext ctx)
                => this.owner.AfterChildrenIdentifierName(node, ctx);

            protected override void EnterNode(SfIdentifierName node, TContext ctx)
                => this.owner.EnterNodeIdentifierName(node, ctx);


            protected override void ExitNode(SfIdentifierName node, TContext ctx)
                => this.owner.ExitNodeIdentifierName(node, ctx);
        }

        /// <summary>
        /// Delegate for SfIfStatement nodes that, like the for-range delegate, casts each node to
        /// SqlIfStatement so the provider's IfStatement handlers take the Sql statement type.
        /// </summary>
        private class IfStatementDelegate : AstDelegate<SfIfStatement, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public IfStatementDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The conversion happens on each hook call; no converted value is kept on the delegate
            /// between calls.
            /// </summary>
            protected override void Visit(SfIfStatement node, TContext ctx)
                => this.owner.VisitIfStatement((SqlIfStatement)node, ctx);

            protected override void BeforeChildren(SfIfStatement node, TContext ctx)
                => this.owner.BeforeChildrenIfStatement((SqlIfStatement)node, ctx);

            protected override void AfterChildren(SfIfStatement node, TContext ctx)
                => this.owner.AfterChildrenIfStatement((SqlIfStatement)node, ctx);

            /// <summary>
            /// EnterNode and ExitNode use the same SqlIfStatement cast as the other three hooks, so
            /// all five IfStatement handlers on the owner see one consistent parameter type.
            /// </summary>
            protected override void EnterNode(SfIfStatement node, TContext ctx)
                => this.owner.EnterNodeIfStatement((SqlIfStatement)node, ctx);


            protected override void ExitNode(SfIfStatement node, TContext ctx)
                => this.owner.ExitNodeIfStatement((SqlIfStatement)node, ctx);
        }

        /// <summary>
        /// Forwards SfInlineDeclaration nodes to the InlineDeclaration handler family with no
        /// conversion.
        /// </summary>
        private class InlineDeclarationDelegate : AstDelegate<SfInlineDeclaration, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public InlineDeclarationDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Each of the five hooks calls the owner once, with no checks on the node or the
            /// context.
            /// </summary>
            protected override void Visit(SfInlineDeclaration node, TContext ctx)
                => this.owner.VisitInlineDeclaration(node, ctx);

            protected override void BeforeChildren(SfInlineDeclaration node, TContext ctx)
                => this.owner.BeforeChildrenInlineDeclaration(node, ctx);

            protected override void AfterChildren(SfInlineDeclaration node, TContext ctx)
                => this.owner.AfterChildrenInlineDeclaration(node, ctx);

            protected override void EnterNode(SfInlineDeclaration node, TContext ctx)
                => this.owner.EnterNodeInlineDeclaration(node, ctx);


            protected override void ExitNode(SfInlineDeclaration node, TContext ctx)
                => this.owner.ExitNodeInlineDeclaration(node, ctx);
        }

        /// <summary>
        /// Delegate for SfList nodes, forwarding to the owner's List handlers. List is the node
        /// kind used in those handler names.
        /// </summary>
        private class ListDelegate : AstDelegate<SfList, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public ListDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// A null node or context is passed through as it is; this delegate does not check
            /// either.
            /// </summary>
            protected override void Visit(SfList node, TContext ctx)
                => this.owner.VisitList(node, ctx);

            protected override void BeforeChildren(SfList node, TContext ctx)
                => this.owner.BeforeChildrenList(node, ctx);

            protected override void AfterChildren(SfList node, TContext ctx)
                => this.owner.AfterChildrenList(node, ctx);

            protected override void EnterNode(SfList node, TContext ctx)
                => this.owner.EnterNodeList(node, ctx);


            protected override void ExitNode(SfList node, TContext ctx)
                => this.owner.ExitNodeList(node, ctx);
        }

        /// <summary>
        /// Routes SfMaxDataExtensionTime nodes to the MaxDataExtensionTime handlers on the
        /// provider.
        /// </summary>
        private class MaxDataExtensionTimeDelegate : AstDelegate<SfMaxDataExtensionTime, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public MaxDataExtensionTimeDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Nothing is computed here; whatever the provider does with this node happens inside
            /// VisitMaxDataExtensionTime.
            /// </summary>
            protected override void Visit(SfMaxDataExtensionTime node, TContext ctx)
                => this.owner.VisitMaxDataExtensionTime(node, ctx);

            protected override void BeforeChildren(SfMaxDataExtensionTime node, TContext ctx)
                => this.owner.BeforeChildrenMaxDataExtensionTime(node, ctx);

            protected override void AfterChildren(SfMaxDataExtensionTime node, TContext ctx)
                => this.owner.AfterChildrenMaxDataExtensionTime(node, ctx);

            protected override void EnterNode(SfMaxDataExtensionTime node, TContext ctx)
                => this.owner.EnterNodeMaxDataExtensionTime(node, ctx);


            protected override void ExitNode(SfMaxDataExtensionTime node, TContext ctx)
                => this.owner.ExitNodeMaxDataExtensionTime(node, ctx);
        }

        /// <summary>
        /// Delegate for SfNameExprGetOption nodes, paired with the put-option delegate that
        /// follows. Each sends its node to its own handler family, so get and put options can be
        /// handled differently.
        /// </summary>
        private class NameExprGetOptionDelegate : AstDelegate<SfNameExprGetOption, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public NameExprGetOptionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfNameExprGetOption node, TContext ctx)
                => this.owner.VisitNameExprGetOption(node, ctx);

            protected override void BeforeChildren(SfNameExprGetOption node, TContext ctx)
                => this.owner.BeforeChildrenNameExprGetOption(node, ctx);

            protected override void AfterChildren(SfNameExprGetOption node, TContext ctx)
                => this.owner.AfterChildrenNameExprGetOption(node, ctx);

            protected override void EnterNode(SfNameExprGetOption node, TContext ctx)
                => this.owner.EnterNodeNameExprGetOption(node, ctx);


            protected override void ExitNode(SfNameExprGetOption node, TContext ctx)
                => this.owner.ExitNodeNameExprGetOption(node, ctx);
        }

        /// <summary>
        /// Put-side counterpart, forwarding SfNameExprPutOption nodes to the NameExprPutOption
        /// handlers.
        /// </summary>
        private class NameExprPutOptionDelegate : AstDelegate<SfNameExprPutOption, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public NameExprPutOptionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node keeps its Sf type when forwarded; only the for-range, if-statement and
            /// parameter-declaration delegates change it.
            /// </summary>
            protected override void Visit(SfNameExprPutOption node, TContext ctx)
                => this.owner.VisitNameExprPutOption(node, ctx);

            protected override void BeforeChildren(SfNameExprPutOption node, TContext ctx)
                => this.owner.BeforeChildrenNameExprPutOption(node, ctx);

            protected override void AfterChildren(SfNameExprPutOption node, TContext ctx)
                => this.owner.AfterChildrenNameExprPutOption(node, ctx);

            protected override void EnterNode(SfNameExprPutOption node, TContext ctx)
                => this.owner.EnterNodeNameExprPutOption(node, ctx);


            protected override void ExitNode(SfNameExprPutOption node, TContext ctx)
                => this.owner.ExitNodeNameExprPutOption(node, ctx);
        }

        /// <summary>
        /// Forwards SfObjectConstruct nodes. Its entries, SfObjectConstructEntry, have their own
        /// delegate below, so the construct and each entry reach separate handlers.
        /// </summary>
        private class ObjectConstructDelegate : AstDelegate<SfObjectConstruct, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public ObjectConstructDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The owner's ObjectConstruct handlers receive the whole construct node; per-entry
            /// work belongs to the ObjectConstructEntry handlers.
            /// </summary>
            protected override void Visit(SfObjectConstruct node, TContext ctx)
                => this.owner.VisitObjectConstruct(node, ctx);

            protected override void BeforeChildren(SfObjectConstruct node, TContext ctx)
                => this.owner.BeforeChildrenObjectConstruct(node, ctx);

            protected override void AfterChildren(SfObjectConstruct node, TContext ctx)
                => this.owner.AfterChildrenObjectConstruct(node, ctx);

            protected override void EnterNode(SfObjectConstruct node, TContext ctx)
                => this.owner.EnterNodeObjectConstruct(node, ctx);


            protected override void ExitNode(SfObjectConstruct node, TContext ctx)
                => this.owner.ExitNodeObjectConstruct(node, ctx);
        }
        /// <summary>
        /// Delegate for SfObjectConstructEntry nodes, forwarding each hook to the
        /// ObjectConstructEntry handlers.
        /// </summary>
        private class ObjectConstructEntryDelegate : AstDelegate<SfObjectConstructEntry, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public ObjectConstructEntryDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SfObjectConstructEntry node, TContext ctx)
                => this.owner.VisitObjectConstructEntry(node, ctx);

            protected override void BeforeChildren(SfObjectConstructEntry node, TContext ctx)
                => this.owner.BeforeChildrenObjectConstructEntry(node, ctx);

            protected override void AfterChildren(SfObjectConstructEntry node, TContext ctx)
                => this.owner.AfterChildrenObjectConstructEntry(node, ctx);

            protected override void EnterNode(SfObjectConstructEntry node, TContext ctx)
                => this.owner.EnterNodeObjectConstructEntry(node, ctx);


            protected override void ExitNode(SfObjectConstructEntry node, TContext ctx)
                => this.owner.ExitNodeObjectConstructEntry(node, ctx);
        }
        /// <summary>
        /// Third delegate that converts its node: each hook casts SfParameterDeclaration to
        /// SqlParameterDeclaration, so the provider's ParameterDeclaration handlers take the Sql
        /// type.
        /// </summary>
        private class ParameterDeclarationDelegate : AstDelegate<SfParameterDeclaration, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public ParameterDeclarationDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The cast is repeated in each of the five hooks; any change to the handlers'
            /// parameter type must be made in all of them.
            /// </summary>
            protected override void Visit(SfParameterDeclaration node, TContext ctx)
                => this.owner.VisitParameterDeclaration((SqlParameterDeclaration)node, ctx);

            protected override void BeforeChildren(SfParameterDeclaration node, TContext ctx)
                => this.owner.BeforeChildrenParameterDeclaration((SqlParameterDeclaration)node, ctx);

            protected override void AfterChildren(SfParameterDeclaration node, TContext ctx)
                => this.owner.AfterChildrenParameterDeclaration((SqlParameterDeclaration)node, ctx);

            protected override void EnterNode(SfParameterDeclaration node, TContext ctx)
                => this.owner.EnterNodeParameterDeclaration((SqlParameterDeclaration)node, ctx);


            protected override void ExitNode(SfParameterDeclaration node, TContext ctx)
                => this.owner.ExitNodeParameterDeclaration((SqlParameterDeclaration)node, ctx);
        }

        /// <summary>
        /// Forwards SfPipeStatement nodes to the PipeStatement handler family without conversion.
        /// </summary>
        private class PipeStatementDelegate : AstDelegate<SfPipeStatement, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public PipeStatementDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// As in the other delegates, the same context object is handed on, so state a handler
            /// writes to it is visible to later handlers that receive that context.
            /// </summary>
            protected override void Visit(SfPipeStatement node, TContext ctx)
                => this.owner.VisitPipeStatement(node, ctx);

            protected override void BeforeChildren(SfPipeStatement node, TContext ctx)
                => this.owner.BeforeChildrenPipeStatement(node, ctx);

            protected override void AfterChildren(SfPipeStatement node, TContext ctx)
                => this.owner.AfterChildrenPipeStatement(node, ctx);

            protected override void EnterNode(SfPipeStatement node, TContext ctx)
                => this.owner.EnterNodePipeStatement(node, ctx);


            protected override void ExitNode(SfPipeStatement node, TContext ctx)
                => this.owner.ExitNodePipeStatement(node, ctx);
        }



        /// <summary>
        /// Delegate for SfProcedureJsBody nodes, forwarding to the ProcedureJsBody handlers.
        /// </summary>
        private class ProcedureJsBodyDelegate : AstDelegate<SfProcedureJsBody, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public ProcedureJsBodyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is forwarded as given; this delegate does not inspect its contents.
            /// </summary>
            protected override void Visit(SfProcedureJsBody node, TContext ctx)
                => this.owner.VisitProcedureJsBody(node, ctx);

            protected override void BeforeChildren(SfProcedureJsBody node, TContext ctx)
                => this.owner.BeforeChildrenProcedureJsBody(node, ctx);

            protected override void AfterChildren(SfProcedureJsBody node, TContext ctx)
                => this.owner.AfterChildrenProcedureJsBody(node, ctx);

            protected override void EnterNode(SfProcedureJsBody node, TContext ctx)
                => this.owner.EnterNodeProcedureJsBody(node, ctx);


            protected override void ExitNode(SfProcedureJsBody node, TContext ctx)
                => this.owner.ExitNodeProcedureJsBody(node, ctx);
        }

        /// <summary>
        /// Connects SfPut nodes to the Put handlers. The SfNameExprPutOption nodes are routed
        /// through the put-option delegate above.
        /// </summary>
        private class PutDelegate : AstDelegate<SfPut, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public PutDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Like VisitGet for SfGet, VisitPut receives the Sf node unconverted.
            /// </summary>
            protected override void Visit(SfPut node, TContext ctx)
                => this.owner.VisitPut(node, ctx);

            protected override void BeforeChildren(SfPut node, TContext ctx)
                => this.owner.BeforeChildrenPut(node, ctx);

            protected override void AfterChildren(SfPut node, TContext ctx)
                => this.owner.AfterChildrenPut(node, ctx);

            protected override void EnterNode(SfPut node, TContext ctx)
                => this.owner.EnterNodePut(node, ctx);


            protected override void ExitNode(SfPut node, TContext ctx)
                => this.owner.ExitNodePut(node, ctx);
        }

        /// <summary>
        /// Delegate for SfQuery nodes, forwarding to the owner's Query handlers.
        /// </summary>
        private class QueryDelegate : AstDelegate<SfQuery, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public QueryDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// This Visit override only forwards to VisitQuery; what a query visit does is left to
            /// the provider.
            /// </summary>
            protected override void Visit(SfQuery node, TContext ctx)
                => this.owner.VisitQuery(node, ctx);

            protected override void BeforeChildren(SfQuery node, TContext ctx)
                => this.owner.BeforeChildrenQuery(node, ctx);

            protected override void AfterChildren(SfQuery node, TContext ctx)
                => this.owner.AfterChildrenQuery(node, ctx);

            protected override void EnterNode(SfQuery node, TContext ctx)
                => this.owner.EnterNodeQuery(node, ctx);


            protected override void ExitNode(SfQuery node, TContext ctx)
                => this.owner.ExitNodeQuery(node, ctx);
        }

        /// <summary>
        /// Forwards SfRaise nodes to the Raise handler family on the owner.
        /// </summary>
        private class RaiseDelegate : AstDelegate<SfRaise, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public RaiseDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The Raise handlers receive the SfRaise node without conversion, together with the
            /// caller's context.
            /// </summary>
            protected override void Visit(SfRaise node, TContext ctx)
                => this.owner.VisitRaise(node, ctx);

            protected override void BeforeChildren(SfRaise node, TContext ctx)
                => this.owner.BeforeChildrenRaise(node, ctx);

            protected override void AfterChildren(SfRaise node, TContext ctx)
                => this.owner.AfterChildrenRaise(node, ctx);

            protected override void EnterNode(SfRaise node, TContext ctx)
                => this.owner.EnterNodeRaise(node, ctx);


            protected override void ExitNode(SfRaise node, TContext ctx)
                => this.owner.ExitNodeRaise(node, ctx);
        }


        /// <summary>
        /// Delegate for SfResultsetDeclaration nodes, forwarding to the ResultsetDeclaration
        /// handlers.
        /// </summary>
        private class ResultsetDeclarationDelegate : AstDelegate<SfResultsetDeclaration, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public ResultsetDeclarationDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit is a single forwarding call; the owner handler gets the SfResultsetDeclaration
            /// node and context as received.
            /// </summary>
            protected override void Visit(SfResultsetDeclaration node, TContext ctx)
                => this.owner.VisitResultsetDeclaration(node, ctx);

            protected override void BeforeChildren(SfResultsetDeclaration node, TContext ctx)
                => this.owner.BeforeChildrenResultsetDeclaration(node, ctx);

            protected override void AfterChildren(SfResultsetDeclaration node, TContext ctx)
                => this.owner.AfterChildrenResultsetDeclaration(node, ctx);

            protected override void EnterNode(SfResultsetDeclaration node, TContext ctx)
                => this.owner.EnterNodeResultsetDeclaration(node, ctx);


            protected override void ExitNode(SfResultsetDeclaration node, TContext ctx)
                => this.owner.ExitNodeResultsetDeclaration(node, ctx);
        }

        /// <summary>
        /// Routes SfRowAccessPolicy nodes to the RowAccessPolicy handler family.
        /// </summary>
        private class RowAccessPolicyDelegate : AstDelegate<SfRowAccessPolicy, TContext>
        {
            private readonly SfDelegateProvider<TContext> owner;

            public RowAccessPolicyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// As everywhere in this class, the owner passed to the constructor is the only target;
            /// there is no fallback if it is null.
            /// </summary>
            protected override void Visit(SfRowAccessPolicy node, TContext ctx)
                => this.owner.VisitRowAccessPolicy(node, ctx);

            protected override void BeforeChildren(SfRowAccessPolicy node, TContext ctx)
                => this.owner.BeforeChildrenRowAccessPolicy(node, ctx);

            protected override void AfterChildren(SfRowAccessPolicy node, TContext ctx)
                => this.owner.AfterChildrenRowAccessPolicy(node, ctx);

            protected override void EnterNode(SfRowAccessPolicy node, TContext ctx)
                => this.owner.EnterNodeRowAccessPolicy(node, ctx);


            protected override void ExitNode(SfRowAccessPolicy node, TContext ctx)
                => this.owner.ExitNodeRowAccessPolicy(node, ctx);
        }
        private partial class ShowObjectKindKeywordDelegate : AstDelegate<SfShowObjectKindKeyword, TContext>
        {
            /// <summary>
            /// Provider reference for the SfShowObjectKindKeyword delegate. Unlike the other
            /// delegates, this one declares three hook overrides (Visit, BeforeChildren and
            /// AfterChildren) rather than five.
            /// </summary>
            private readonly SfDelegateProvider<TContext> owner;

            /// <summary>
            /// Same construction as the other delegates: the request goes to AstDelegate and the
            /// provider is stored for the overrides below.
            /// </summary>
            public ShowObjectKindKeywordDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the node unconverted to VisitShowObjectKindKeyword.
            /// </summary>
            protected override void Visit(SfShowObjectKindKeyword node, TContext ctx)
                => this.owner.VisitShowObjectKindKeyword(node, ctx);

            /// <summary>
            /// BeforeChildren and AfterChildren reach BeforeChildrenShowObjectKindKeyword and
            /// AfterChildrenShowObjectKindKeyword on the owner, with node and context unchanged.
            /// </summary>
            protected override void BeforeChildren(SfShowObjectKindKeyword node, TContext ctx)
                => this.owner.BeforeChildrenShowObjectKindKeyword(node, ctx);

            protected override void AfterChildren(SfShowObjectKindKeyword node, TContext ctx)
                => this.owner.AfterChildrenShowObjectKindKeyword(node, ctx);
        }

    }
}
