/*
 * Forwards tree-walk callbacks for PostgreSQL-specific AST node types to methods on the enclosing
 * PgDelegateProvider. Each nested private class derives from AstDelegate with one node type fixed
 * as its generic argument and overrides the hooks Visit, BeforeChildren, AfterChildren, EnterNode
 * and ExitNode. Each override passes the same node and context to an owner method named by the
 * hook followed by the node type name without its Pg prefix. The delegates keep no state beyond
 * the owner reference and the VisitorRequest given to the base constructor, so all behavior and
 * any shared state sit in the provider's methods and the TContext object.
 * CommentOnObjectKeywordDelegate forwards only EnterNode and ExitNode, and
 * PredicateKeywordDelegate declares no ExitNode override.
 */
#nullable enable
using Miberia.Pg.Sql.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
namespace Miberia.Pg.Sql.Ast
{
    public abstract partial class PgDelegateProvider<TContext> :
        SqlDelegateProvider<TContext>
    {
        // Node: PgCommentOnObjectKeyword (PgCommentOnObjectKeyword)
        private partial class CommentOnObjectKeywordDelegate : AstDelegate<PgCommentOnObjectKeyword, TContext>
        {
            /// <summary>
            /// Of the five hooks the other delegates in this provider forward, this class body
            /// overrides only EnterNode and ExitNode. Entry calls EnterNodeCommentOnObjectKeyword
            /// with the node already typed as PgCommentOnObjectKeyword, so no cast is needed.
            /// </summary>
            protected override void EnterNode(PgCommentOnObjectKeyword node, TContext ctx)
            {
                owner.EnterNodeCommentOnObjectKeyword(node, ctx);
            }
            /// <summary>
            /// Exit forwards to ExitNodeCommentOnObjectKeyword, giving the provider a matching pair
            /// of entry and exit calls for this node type.
            /// </summary>
            protected override void ExitNode(PgCommentOnObjectKeyword node, TContext ctx)
            {
                owner.ExitNodeCommentOnObjectKeyword(node, ctx);
            }
        }
        
        // Node: PgCommentOnObjectOnKeyword (PgCommentOnObjectOnKeyword)
        private class CommentOnObjectOnKeywordDelegate : AstDelegate<PgCommentOnObjectOnKeyword, TContext>
        {
            /// <summary>
            /// Holds the provider passed to the constructor. Being readonly, it is set once, so
            /// every forwarded call for PgCommentOnObjectOnKeyword nodes reaches that same provider
            /// instance for the delegate's lifetime.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            /// <summary>
            /// The VisitorRequest goes straight to the AstDelegate base constructor and is not
            /// stored in this class. Only the owner reference is kept.
            /// </summary>
            public CommentOnObjectOnKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                // If this assignment were dropped, owner would stay null and the first hook call
                // below would throw NullReferenceException.
                this.owner = owner;
            }
            /// <summary>
            /// The node arrives already typed as PgCommentOnObjectOnKeyword through the generic
            /// argument, so it is handed to VisitCommentOnObjectOnKeyword without any cast or type
            /// test.
            /// </summary>
            protected override void Visit(PgCommentOnObjectOnKeyword node, TContext ctx)
            {
                owner.VisitCommentOnObjectOnKeyword(node, ctx);
            }
            /// <summary>
            /// BeforeChildren and AfterChildren only forward to their like-named owner methods.
            /// This class never calls them itself, so their order relative to each other is set
            /// entirely by the AstDelegate caller.
            /// </summary>
            protected override void BeforeChildren(PgCommentOnObjectOnKeyword node, TContext ctx)
            {
                owner.BeforeChildrenCommentOnObjectOnKeyword(node, ctx);
            }
            protected override void AfterChildren(PgCommentOnObjectOnKeyword node, TContext ctx)
            {
                owner.AfterChildrenCommentOnObjectOnKeyword(node, ctx);
            }
            /// <summary>
            /// The owner method name is the hook name plus the node type name with its Pg prefix
            /// removed. For example, EnterNode on PgCommentOnObjectOnKeyword gives
            /// EnterNodeCommentOnObjectOnKeyword.
            /// </summary>
            protected override void EnterNode(PgCommentOnObjectOnKeyword node, TContext ctx)
            {
                owner.EnterNodeCommentOnObjectOnKeyword(node, ctx);
            }
            protected override void ExitNode(PgCommentOnObjectOnKeyword node, TContext ctx)
            {
                owner.ExitNodeCommentOnObjectOnKeyword(node, ctx);
            }
        }
        
        // Node: PgCommentOnTextKeyword (PgCommentOnTextKeyword)
        private class CommentOnTextKeywordDelegate : AstDelegate<PgCommentOnTextKeyword, TContext>
        {
            /// <summary>
            /// Readonly provider reference for PgCommentOnTextKeyword nodes. The pattern matches
            /// the other delegates: one owner, assigned in the constructor, never reassigned.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            /// <summary>
            /// This class is nested and private, so only code inside PgDelegateProvider can
            /// construct it and supply the owner and request.
            /// </summary>
            public CommentOnTextKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Following the naming rule, PgCommentOnTextKeyword drops its Pg prefix, so Visit goes
            /// to VisitCommentOnTextKeyword.
            /// </summary>
            protected override void Visit(PgCommentOnTextKeyword node, TContext ctx)
            {
                owner.VisitCommentOnTextKeyword(node, ctx);
            }
            /// <summary>
            /// The context is passed on exactly as received. Any state collected during the walk
            /// lives in that object or in the owner, not in this delegate.
            /// </summary>
            protected override void BeforeChildren(PgCommentOnTextKeyword node, TContext ctx)
            {
                owner.BeforeChildrenCommentOnTextKeyword(node, ctx);
            }
            protected override void AfterChildren(PgCommentOnTextKeyword node, TContext ctx)
            {
                owner.AfterChildrenCommentOnTextKeyword(node, ctx);
            }
            /// <summary>
            /// There is no try/catch around the forwarded call, so an exception thrown by
            /// EnterNodeCommentOnTextKeyword propagates out of this override unchanged.
            /// </summary>
            protected override void EnterNode(PgCommentOnTextKeyword node, TContext ctx)
            {
                owner.EnterNodeCommentOnTextKeyword(node, ctx);
            }
            protected override void ExitNode(PgCommentOnTextKeyword node, TContext ctx)
            {
                owner.ExitNodeCommentOnTextKeyword(node, ctx);
            }
        }
        
        // Node: PgConcurrentlyFinalizeKeyword (PgConcurrentlyFinalizeKeyword)
        private class ConcurrentlyFinalizeKeywordDelegate : AstDelegate<PgConcurrentlyFinalizeKeyword, TContext>
        {
            /// <summary>
            /// TContext is the provider's own type parameter, so this delegate accepts exactly the
            /// context type the provider was instantiated with.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            /// <summary>
            /// Construction needs both arguments. The request configures the AstDelegate base, and
            /// the owner is the target of every hook below.
            /// </summary>
            public ConcurrentlyFinalizeKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit for PgConcurrentlyFinalizeKeyword goes to VisitConcurrentlyFinalizeKeyword and
            /// adds no work before or after the call.
            /// </summary>
            protected override void Visit(PgConcurrentlyFinalizeKeyword node, TContext ctx)
            {
                owner.VisitConcurrentlyFinalizeKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgConcurrentlyFinalizeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenConcurrentlyFinalizeKeyword(node, ctx);
            }
            /// <summary>
            /// AfterChildren goes to AfterChildrenConcurrentlyFinalizeKeyword with the same node
            /// instance that BeforeChildren received, since the delegate keeps nothing between the
            /// two calls.
            /// </summary>
            protected override void AfterChildren(PgConcurrentlyFinalizeKeyword node, TContext ctx)
            {
                owner.AfterChildrenConcurrentlyFinalizeKeyword(node, ctx);
            }
            protected override void EnterNode(PgConcurrentlyFinalizeKeyword node, TContext ctx)
            {
                owner.EnterNodeConcurrentlyFinalizeKeyword(node, ctx);
            }
            /// <summary>
            /// ExitNode goes to ExitNodeConcurrentlyFinalizeKeyword. The override returns void, so
            /// nothing flows back to the AstDelegate caller from here.
            /// </summary>
            protected override void ExitNode(PgConcurrentlyFinalizeKeyword node, TContext ctx)
            {
                owner.ExitNodeConcurrentlyFinalizeKeyword(node, ctx);
            }
        }
        
        // Node: PgCreateUserKeyword (PgCreateUserKeyword)
        private class CreateUserKeywordDelegate : AstDelegate<PgCreateUserKeyword, TContext>
        {
            /// <summary>
            /// The owner field makes the delegate a thin adapter. The strongly typed override calls
            /// the provider method that matches PgCreateUserKeyword.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public CreateUserKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The base class supplies the PgCreateUserKeyword node through the generic parameter,
            /// so VisitCreateUserKeyword receives it with its concrete type.
            /// </summary>
            protected override void Visit(PgCreateUserKeyword node, TContext ctx)
            {
                owner.VisitCreateUserKeyword(node, ctx);
            }
            /// <summary>
            /// BeforeChildrenCreateUserKeyword is called with the unchanged node and context. The
            /// delegate does not inspect or change either one.
            /// </summary>
            protected override void BeforeChildren(PgCreateUserKeyword node, TContext ctx)
            {
                owner.BeforeChildrenCreateUserKeyword(node, ctx);
            }
            protected override void AfterChildren(PgCreateUserKeyword node, TContext ctx)
            {
                owner.AfterChildrenCreateUserKeyword(node, ctx);
            }
            /// <summary>
            /// EnterNodeCreateUserKeyword follows the naming rule: the hook name EnterNode plus
            /// CreateUserKeyword, which is PgCreateUserKeyword without Pg.
            /// </summary>
            protected override void EnterNode(PgCreateUserKeyword node, TContext ctx)
            {
                owner.EnterNodeCreateUserKeyword(node, ctx);
            }
            protected override void ExitNode(PgCreateUserKeyword node, TContext ctx)
            {
                owner.ExitNodeCreateUserKeyword(node, ctx);
            }
        }
        
        // Node: PgDataTableKeyword (PgDataTableKeyword)
        private class DataTableKeywordDelegate : AstDelegate<PgDataTableKeyword, TContext>
        {
            /// <summary>
            /// Readonly reference for PgDataTableKeyword. Because it is never reassigned, a
            /// delegate cannot be moved to a different provider after construction.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public DataTableKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                // The constructor does no validation. Whatever owner reference is passed in is
                // stored as given.
                this.owner = owner;
            }
            /// <summary>
            /// Visit on a PgDataTableKeyword node calls VisitDataTableKeyword with the node and
            /// context unchanged.
            /// </summary>
            protected override void Visit(PgDataTableKeyword node, TContext ctx)
            {
                owner.VisitDataTableKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgDataTableKeyword node, TContext ctx)
            {
                owner.BeforeChildrenDataTableKeyword(node, ctx);
            }
            /// <summary>
            /// AfterChildrenDataTableKeyword receives the same ctx object the earlier hooks
            /// received, which lets state built up before the children are walked be read
            /// afterwards.
            /// </summary>
            protected override void AfterChildren(PgDataTableKeyword node, TContext ctx)
            {
                owner.AfterChildrenDataTableKeyword(node, ctx);
            }
            protected override void EnterNode(PgDataTableKeyword node, TContext ctx)
            {
                owner.EnterNodeDataTableKeyword(node, ctx);
            }
            /// <summary>
            /// ExitNodeDataTableKeyword is the last of the five hooks this class forwards for the
            /// node type.
            /// </summary>
            protected override void ExitNode(PgDataTableKeyword node, TContext ctx)
            {
                owner.ExitNodeDataTableKeyword(node, ctx);
            }
        }
        
        // Node: PgDefaultFullNothingKeyword (PgDefaultFullNothingKeyword)
        private class DefaultFullNothingKeywordDelegate : AstDelegate<PgDefaultFullNothingKeyword, TContext>
        {
            /// <summary>
            /// The owner field for PgDefaultFullNothingKeyword. Each delegate class keeps its own
            /// copy of this field rather than inheriting one.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public DefaultFullNothingKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Under the naming rule, PgDefaultFullNothingKeyword becomes
            /// DefaultFullNothingKeyword, so this calls VisitDefaultFullNothingKeyword.
            /// </summary>
            protected override void Visit(PgDefaultFullNothingKeyword node, TContext ctx)
            {
                owner.VisitDefaultFullNothingKeyword(node, ctx);
            }
            /// <summary>
            /// This is a pure forward to BeforeChildrenDefaultFullNothingKeyword. Any per-node
            /// logic has to be written in the provider's method, not here.
            /// </summary>
            protected override void BeforeChildren(PgDefaultFullNothingKeyword node, TContext ctx)
            {
                owner.BeforeChildrenDefaultFullNothingKeyword(node, ctx);
            }
            protected override void AfterChildren(PgDefaultFullNothingKeyword node, TContext ctx)
            {
                owner.AfterChildrenDefaultFullNothingKeyword(node, ctx);
            }
            /// <summary>
            /// EnterNode forwards without a null check on node or ctx, so both reach
            /// EnterNodeDefaultFullNothingKeyword exactly as the caller supplied them.
            /// </summary>
            protected override void EnterNode(PgDefaultFullNothingKeyword node, TContext ctx)
            {
                owner.EnterNodeDefaultFullNothingKeyword(node, ctx);
            }
            protected override void ExitNode(PgDefaultFullNothingKeyword node, TContext ctx)
            {
                owner.ExitNodeDefaultFullNothingKeyword(node, ctx);
            }
        }
        
        // Node: PgDeferredOrImmediateKeyword (PgDeferredOrImmediateKeyword)
        private class DeferredOrImmediateKeywordDelegate : AstDelegate<PgDeferredOrImmediateKeyword, TContext>
        {
            /// <summary>
            /// Provider reference for PgDeferredOrImmediateKeyword, used by all five overrides
            /// below.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            /// <summary>
            /// The request is consumed by the base constructor before owner is assigned. Nothing in
            /// this constructor reads owner, so that order causes no problem.
            /// </summary>
            public DeferredOrImmediateKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit forwards to VisitDeferredOrImmediateKeyword. The delegate does not decide
            /// anything itself, such as which of the two alternatives in the name applies.
            /// </summary>
            protected override void Visit(PgDeferredOrImmediateKeyword node, TContext ctx)
            {
                owner.VisitDeferredOrImmediateKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgDeferredOrImmediateKeyword node, TContext ctx)
            {
                owner.BeforeChildrenDeferredOrImmediateKeyword(node, ctx);
            }
            /// <summary>
            /// AfterChildrenDeferredOrImmediateKeyword is reached only through this override for
            /// PgDeferredOrImmediateKeyword nodes.
            /// </summary>
            protected override void AfterChildren(PgDeferredOrImmediateKeyword node, TContext ctx)
            {
                owner.AfterChildrenDeferredOrImmediateKeyword(node, ctx);
            }
            protected override void EnterNode(PgDeferredOrImmediateKeyword node, TContext ctx)
            {
                owner.EnterNodeDeferredOrImmediateKeyword(node, ctx);
            }
            /// <summary>
            /// ExitNodeDeferredOrImmediateKeyword receives the node last among this delegate's
            /// hooks.
            /// </summary>
            protected override void ExitNode(PgDeferredOrImmediateKeyword node, TContext ctx)
            {
                owner.ExitNodeDeferredOrImmediateKeyword(node, ctx);
            }
        }
        
        // Node: PgDeleteOrPreserveKeyword (PgDeleteOrPreserveKeyword)
        private class DeleteOrPreserveKeywordDelegate : AstDelegate<PgDeleteOrPreserveKeyword, TContext>
        {
            /// <summary>
            /// The owner reference for PgDeleteOrPreserveKeyword nodes. It is private, so the
            /// provider's methods are reached only through the overrides below.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public DeleteOrPreserveKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit passes the node to VisitDeleteOrPreserveKeyword. The type is fixed by the
            /// generic argument AstDelegate&lt;PgDeleteOrPreserveKeyword, TContext&gt;.
            /// </summary>
            protected override void Visit(PgDeleteOrPreserveKeyword node, TContext ctx)
            {
                owner.VisitDeleteOrPreserveKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgDeleteOrPreserveKeyword node, TContext ctx)
            {
                owner.BeforeChildrenDeleteOrPreserveKeyword(node, ctx);
            }
            /// <summary>
            /// AfterChildren forwards to AfterChildrenDeleteOrPreserveKeyword, so whatever the
            /// provider does after the node's children runs through this single call.
            /// </summary>
            protected override void AfterChildren(PgDeleteOrPreserveKeyword node, TContext ctx)
            {
                owner.AfterChildrenDeleteOrPreserveKeyword(node, ctx);
            }
            protected override void EnterNode(PgDeleteOrPreserveKeyword node, TContext ctx)
            {
                owner.EnterNodeDeleteOrPreserveKeyword(node, ctx);
            }
            /// <summary>
            /// ExitNodeDeleteOrPreserveKeyword gets the unchanged context, so any cleanup the
            /// provider does there works on the same object as EnterNode did.
            /// </summary>
            protected override void ExitNode(PgDeleteOrPreserveKeyword node, TContext ctx)
            {
                owner.ExitNodeDeleteOrPreserveKeyword(node, ctx);
            }
        }
        
        // Node: PgExcludeOperatorProcessor (PgExcludeOperatorProcessor)
        private class ExcludeOperatorProcessorDelegate : AstDelegate<PgExcludeOperatorProcessor, TContext>
        {
            /// <summary>
            /// Not every delegate here wraps a keyword. This one is typed to
            /// PgExcludeOperatorProcessor, and the same owner-forwarding shape applies.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public ExcludeOperatorProcessorDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The naming rule covers non-keyword nodes too. PgExcludeOperatorProcessor gives
            /// VisitExcludeOperatorProcessor.
            /// </summary>
            protected override void Visit(PgExcludeOperatorProcessor node, TContext ctx)
            {
                owner.VisitExcludeOperatorProcessor(node, ctx);
            }
            /// <summary>
            /// BeforeChildrenExcludeOperatorProcessor is called with no wrapping logic, so any
            /// condition on when it applies must be checked in the provider.
            /// </summary>
            protected override void BeforeChildren(PgExcludeOperatorProcessor node, TContext ctx)
            {
                owner.BeforeChildrenExcludeOperatorProcessor(node, ctx);
            }
            protected override void AfterChildren(PgExcludeOperatorProcessor node, TContext ctx)
            {
                owner.AfterChildrenExcludeOperatorProcessor(node, ctx);
            }
            protected override void EnterNode(PgExcludeOperatorProcessor node, TContext ctx)
            {
                owner.EnterNodeExcludeOperatorProcessor(node, ctx);
            }
            /// <summary>
            /// ExitNodeExcludeOperatorProcessor closes the five forwarded hooks for this node type.
            /// </summary>
            protected override void ExitNode(PgExcludeOperatorProcessor node, TContext ctx)
            {
                owner.ExitNodeExcludeOperatorProcessor(node, ctx);
            }
        }
        
        // Node: PgFinalFuncModifyKeyword (PgFinalFuncModifyKeyword)
        private class FinalFuncModifyKeywordDelegate : AstDelegate<PgFinalFuncModifyKeyword, TContext>
        {
            /// <summary>
            /// Readonly owner for PgFinalFuncModifyKeyword. It is assigned in the constructor and
            /// used by every override.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public FinalFuncModifyKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit forwards to VisitFinalFuncModifyKeyword with the strongly typed node.
            /// </summary>
            protected override void Visit(PgFinalFuncModifyKeyword node, TContext ctx)
            {
                owner.VisitFinalFuncModifyKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgFinalFuncModifyKeyword node, TContext ctx)
            {
                owner.BeforeChildrenFinalFuncModifyKeyword(node, ctx);
            }
            protected override void AfterChildren(PgFinalFuncModifyKeyword node, TContext ctx)
            {
                owner.AfterChildrenFinalFuncModifyKeyword(node, ctx);
            }
            /// <summary>
            /// EnterNodeFinalFuncModifyKeyword is named as the hook name EnterNode followed by
            /// FinalFuncModifyKeyword.
            /// </summary>
            protected override void EnterNode(PgFinalFuncModifyKeyword node, TContext ctx)
            {
                owner.EnterNodeFinalFuncModifyKeyword(node, ctx);
            }
            protected override void ExitNode(PgFinalFuncModifyKeyword node, TContext ctx)
            {
                owner.ExitNodeFinalFuncModifyKeyword(node, ctx);
            }
        }
        
        // Node: PgFirstOrLastKeyword (PgFirstOrLastKeyword)
        private class FirstOrLastKeywordDelegate : AstDelegate<PgFirstOrLastKeyword, TContext>
        {
            /// <summary>
            /// The owner field for PgFirstOrLastKeyword. Without it, these overrides would have no
            /// provider to call.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public FirstOrLastKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitFirstOrLastKeyword receives the node as is. This delegate does not examine the
            /// node's contents.
            /// </summary>
            protected override void Visit(PgFirstOrLastKeyword node, TContext ctx)
            {
                owner.VisitFirstOrLastKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgFirstOrLastKeyword node, TContext ctx)
            {
                owner.BeforeChildrenFirstOrLastKeyword(node, ctx);
            }
            /// <summary>
            /// AfterChildrenFirstOrLastKeyword runs with the same ctx object that the walk passed
            /// to BeforeChildren.
            /// </summary>
            protected override void AfterChildren(PgFirstOrLastKeyword node, TContext ctx)
            {
                owner.AfterChildrenFirstOrLastKeyword(node, ctx);
            }
            protected override void EnterNode(PgFirstOrLastKeyword node, TContext ctx)
            {
                owner.EnterNodeFirstOrLastKeyword(node, ctx);
            }
            protected override void ExitNode(PgFirstOrLastKeyword node, TContext ctx)
            {
                owner.ExitNodeFirstOrLastKeyword(node, ctx);
            }
        }
        
        // Node: PgGeometryTypeKeyword (PgGeometryTypeKeyword)
        private class GeometryTypeKeywordDelegate : AstDelegate<PgGeometryTypeKeyword, TContext>
        {
            /// <summary>
            /// Owner reference for PgGeometryTypeKeyword. Its shape matches the fields in every
            /// other delegate in this provider that declares one.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public GeometryTypeKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The Pg prefix is dropped from PgGeometryTypeKeyword, giving
            /// VisitGeometryTypeKeyword.
            /// </summary>
            protected override void Visit(PgGeometryTypeKeyword node, TContext ctx)
            {
                owner.VisitGeometryTypeKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgGeometryTypeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenGeometryTypeKeyword(node, ctx);
            }
            protected override void AfterChildren(PgGeometryTypeKeyword node, TContext ctx)
            {
                owner.AfterChildrenGeometryTypeKeyword(node, ctx);
            }
            /// <summary>
            /// EnterNode is a direct call to EnterNodeGeometryTypeKeyword. Exceptions from it are
            /// not caught here.
            /// </summary>
            protected override void EnterNode(PgGeometryTypeKeyword node, TContext ctx)
            {
                owner.EnterNodeGeometryTypeKeyword(node, ctx);
            }
            protected override void ExitNode(PgGeometryTypeKeyword node, TContext ctx)
            {
                owner.ExitNodeGeometryTypeKeyword(node, ctx);
            }
        }
        
        // Node: PgGlobalOrLocalKeyword (PgGlobalOrLocalKeyword)
        private class GlobalOrLocalKeywordDelegate : AstDelegate<PgGlobalOrLocalKeyword, TContext>
        {
            /// <summary>
            /// Readonly provider reference used for PgGlobalOrLocalKeyword nodes.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public GlobalOrLocalKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitGlobalOrLocalKeyword receives the node, which is typed through AstDelegate's
            /// first generic argument.
            /// </summary>
            protected override void Visit(PgGlobalOrLocalKeyword node, TContext ctx)
            {
                owner.VisitGlobalOrLocalKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgGlobalOrLocalKeyword node, TContext ctx)
            {
                owner.BeforeChildrenGlobalOrLocalKeyword(node, ctx);
            }
            /// <summary>
            /// AfterChildrenGlobalOrLocalKeyword is forwarded without any check on whether the node
            /// had children.
            /// </summary>
            protected override void AfterChildren(PgGlobalOrLocalKeyword node, TContext ctx)
            {
                owner.AfterChildrenGlobalOrLocalKeyword(node, ctx);
            }
            protected override void EnterNode(PgGlobalOrLocalKeyword node, TContext ctx)
            {
                owner.EnterNodeGlobalOrLocalKeyword(node, ctx);
            }
            protected override void ExitNode(PgGlobalOrLocalKeyword node, TContext ctx)
            {
                owner.ExitNodeGlobalOrLocalKeyword(node, ctx);
            }
        }
        
        // Node: PgInOrVariadicKeyword (PgInOrVariadicKeyword)
        private class InOrVariadicKeywordDelegate : AstDelegate<PgInOrVariadicKeyword, TContext>
        {
            /// <summary>
            /// Owner for PgInOrVariadicKeyword. Each instance serves one provider.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public InOrVariadicKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit forwards to VisitInOrVariadicKeyword, following the rule of hook name plus the
            /// node name without Pg.
            /// </summary>
            protected override void Visit(PgInOrVariadicKeyword node, TContext ctx)
            {
                owner.VisitInOrVariadicKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgInOrVariadicKeyword node, TContext ctx)
            {
                owner.BeforeChildrenInOrVariadicKeyword(node, ctx);
            }
            protected override void AfterChildren(PgInOrVariadicKeyword node, TContext ctx)
            {
                owner.AfterChildrenInOrVariadicKeyword(node, ctx);
            }
            /// <summary>
            /// EnterNodeInOrVariadicKeyword receives the context object itself, so changes the
            /// provider makes to it are visible to later hooks and nodes in the same walk.
            /// </summary>
            protected override void EnterNode(PgInOrVariadicKeyword node, TContext ctx)
            {
                owner.EnterNodeInOrVariadicKeyword(node, ctx);
            }
            protected override void ExitNode(PgInOrVariadicKeyword node, TContext ctx)
            {
                owner.ExitNodeInOrVariadicKeyword(node, ctx);
            }
        }
        
        // Node: PgIsOrNotKeyword (PgIsOrNotKeyword)
        private class IsOrNotKeywordDelegate : AstDelegate<PgIsOrNotKeyword, TContext>
        {
            /// <summary>
            /// Owner for PgIsOrNotKeyword, set in the constructor.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public IsOrNotKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitIsOrNotKeyword is called with the node unchanged. This delegate does not tell
            /// IS apart from NOT; only the provider method can.
            /// </summary>
            protected override void Visit(PgIsOrNotKeyword node, TContext ctx)
            {
                owner.VisitIsOrNotKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgIsOrNotKeyword node, TContext ctx)
            {
                owner.BeforeChildrenIsOrNotKeyword(node, ctx);
            }
            protected override void AfterChildren(PgIsOrNotKeyword node, TContext ctx)
            {
                owner.AfterChildrenIsOrNotKeyword(node, ctx);
            }
            protected override void EnterNode(PgIsOrNotKeyword node, TContext ctx)
            {
                owner.EnterNodeIsOrNotKeyword(node, ctx);
            }
            /// <summary>
            /// ExitNodeIsOrNotKeyword is the final forwarded hook for this node type.
            /// </summary>
            protected override void ExitNode(PgIsOrNotKeyword node, TContext ctx)
            {
                owner.ExitNodeIsOrNotKeyword(node, ctx);
            }
        }
        
        // Node: PgKeyword (PgKeyword)
        private class KeywordDelegate : AstDelegate<PgKeyword, TContext>
        {
            /// <summary>
            /// This delegate handles the general PgKeyword type. Under the naming rule its owner
            /// methods get the shortest names, such as VisitKeyword and ExitNodeKeyword.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public KeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Because the generic argument is PgKeyword itself, VisitKeyword receives nodes typed
            /// as PgKeyword.
            /// </summary>
            protected override void Visit(PgKeyword node, TContext ctx)
            {
                owner.VisitKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgKeyword node, TContext ctx)
            {
                owner.BeforeChildrenKeyword(node, ctx);
            }
            protected override void AfterChildren(PgKeyword node, TContext ctx)
            {
                owner.AfterChildrenKeyword(node, ctx);
            }
            /// <summary>
            /// EnterNodeKeyword receives each PgKeyword node with the walk's context.
            /// </summary>
            protected override void EnterNode(PgKeyword node, TContext ctx)
            {
                owner.EnterNodeKeyword(node, ctx);
            }
            protected override void ExitNode(PgKeyword node, TContext ctx)
            {
                owner.ExitNodeKeyword(node, ctx);
            }
        }
        
        // Node: PgLanguageNameKeyword (PgLanguageNameKeyword)
        private class LanguageNameKeywordDelegate : AstDelegate<PgLanguageNameKeyword, TContext>
        {
            /// <summary>
            /// Owner reference for PgLanguageNameKeyword.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public LanguageNameKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitLanguageNameKeyword is reached through this override only.
            /// </summary>
            protected override void Visit(PgLanguageNameKeyword node, TContext ctx)
            {
                owner.VisitLanguageNameKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgLanguageNameKeyword node, TContext ctx)
            {
                owner.BeforeChildrenLanguageNameKeyword(node, ctx);
            }
            protected override void AfterChildren(PgLanguageNameKeyword node, TContext ctx)
            {
                owner.AfterChildrenLanguageNameKeyword(node, ctx);
            }
            /// <summary>
            /// EnterNodeLanguageNameKeyword receives node and context without any change.
            /// </summary>
            protected override void EnterNode(PgLanguageNameKeyword node, TContext ctx)
            {
                owner.EnterNodeLanguageNameKeyword(node, ctx);
            }
            protected override void ExitNode(PgLanguageNameKeyword node, TContext ctx)
            {
                owner.ExitNodeLanguageNameKeyword(node, ctx);
            }
        }
        
        // Node: PgLikeOperator (PgLikeOperator)
        private class LikeOperatorDelegate : AstDelegate<PgLikeOperator, TContext>
        {
            /// <summary>
            /// Typed to PgLikeOperator. The method names end in LikeOperator, for example
            /// VisitLikeOperator.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public LikeOperatorDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit forwards the PgLikeOperator node to VisitLikeOperator.
            /// </summary>
            protected override void Visit(PgLikeOperator node, TContext ctx)
            {
                owner.VisitLikeOperator(node, ctx);
            }
            protected override void BeforeChildren(PgLikeOperator node, TContext ctx)
            {
                owner.BeforeChildrenLikeOperator(node, ctx);
            }
            protected override void AfterChildren(PgLikeOperator node, TContext ctx)
            {
                owner.AfterChildrenLikeOperator(node, ctx);
            }
            protected override void EnterNode(PgLikeOperator node, TContext ctx)
            {
                owner.EnterNodeLikeOperator(node, ctx);
            }
            protected override void ExitNode(PgLikeOperator node, TContext ctx)
            {
                owner.ExitNodeLikeOperator(node, ctx);
            }
        }
        
        // Node: PgLikeOptionKeyword (PgLikeOptionKeyword)
        private class LikeOptionKeywordDelegate : AstDelegate<PgLikeOptionKeyword, TContext>
        {
            /// <summary>
            /// Owner for PgLikeOptionKeyword. This class is separate from LikeOperatorDelegate, so
            /// each node type reaches its own set of provider methods.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public LikeOptionKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitLikeOptionKeyword is named with the prefix-dropping rule applied to
            /// PgLikeOptionKeyword.
            /// </summary>
            protected override void Visit(PgLikeOptionKeyword node, TContext ctx)
            {
                owner.VisitLikeOptionKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgLikeOptionKeyword node, TContext ctx)
            {
                owner.BeforeChildrenLikeOptionKeyword(node, ctx);
            }
            protected override void AfterChildren(PgLikeOptionKeyword node, TContext ctx)
            {
                owner.AfterChildrenLikeOptionKeyword(node, ctx);
            }
            protected override void EnterNode(PgLikeOptionKeyword node, TContext ctx)
            {
                owner.EnterNodeLikeOptionKeyword(node, ctx);
            }
            protected override void ExitNode(PgLikeOptionKeyword node, TContext ctx)
            {
                owner.ExitNodeLikeOptionKeyword(node, ctx);
            }
        }
        
        // Node: PgLoggedUnloggedKeyword (PgLoggedUnloggedKeyword)
        private class LoggedUnloggedKeywordDelegate : AstDelegate<PgLoggedUnloggedKeyword, TContext>
        {
            /// <summary>
            /// Owner reference for PgLoggedUnloggedKeyword, assigned once.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public LoggedUnloggedKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitLoggedUnloggedKeyword receives the node. Any choice between the alternatives in
            /// the name happens in the provider.
            /// </summary>
            protected override void Visit(PgLoggedUnloggedKeyword node, TContext ctx)
            {
                owner.VisitLoggedUnloggedKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgLoggedUnloggedKeyword node, TContext ctx)
            {
                owner.BeforeChildrenLoggedUnloggedKeyword(node, ctx);
            }
            protected override void AfterChildren(PgLoggedUnloggedKeyword node, TContext ctx)
            {
                owner.AfterChildrenLoggedUnloggedKeyword(node, ctx);
            }
            protected override void EnterNode(PgLoggedUnloggedKeyword node, TContext ctx)
            {
                owner.EnterNodeLoggedUnloggedKeyword(node, ctx);
            }
            protected override void ExitNode(PgLoggedUnloggedKeyword node, TContext ctx)
            {
                owner.ExitNodeLoggedUnloggedKeyword(node, ctx);
            }
        }
        
        // Node: PgMaxvalueOrMinvalueKeyword (PgMaxvalueOrMinvalueKeyword)
        private class MaxvalueOrMinvalueKeywordDelegate : AstDelegate<PgMaxvalueOrMinvalueKeyword, TContext>
        {
            /// <summary>
            /// Owner for PgMaxvalueOrMinvalueKeyword. The method names keep the node name's casing,
            /// as in VisitMaxvalueOrMinvalueKeyword.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public MaxvalueOrMinvalueKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit forwards to VisitMaxvalueOrMinvalueKeyword with no extra work.
            /// </summary>
            protected override void Visit(PgMaxvalueOrMinvalueKeyword node, TContext ctx)
            {
                owner.VisitMaxvalueOrMinvalueKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgMaxvalueOrMinvalueKeyword node, TContext ctx)
            {
                owner.BeforeChildrenMaxvalueOrMinvalueKeyword(node, ctx);
            }
            protected override void AfterChildren(PgMaxvalueOrMinvalueKeyword node, TContext ctx)
            {
                owner.AfterChildrenMaxvalueOrMinvalueKeyword(node, ctx);
            }
            protected override void EnterNode(PgMaxvalueOrMinvalueKeyword node, TContext ctx)
            {
                owner.EnterNodeMaxvalueOrMinvalueKeyword(node, ctx);
            }
            protected override void ExitNode(PgMaxvalueOrMinvalueKeyword node, TContext ctx)
            {
                owner.ExitNodeMaxvalueOrMinvalueKeyword(node, ctx);
            }
        }
        
        // Node: PgObjectIdentifierTypeKeyword (PgObjectIdentifierTypeKeyword)
        private class ObjectIdentifierTypeKeywordDelegate : AstDelegate<PgObjectIdentifierTypeKeyword, TContext>
        {
            /// <summary>
            /// Owner reference for PgObjectIdentifierTypeKeyword.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public ObjectIdentifierTypeKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitObjectIdentifierTypeKeyword is reached for nodes of this exact generic type
            /// argument.
            /// </summary>
            protected override void Visit(PgObjectIdentifierTypeKeyword node, TContext ctx)
            {
                owner.VisitObjectIdentifierTypeKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgObjectIdentifierTypeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenObjectIdentifierTypeKeyword(node, ctx);
            }
            protected override void AfterChildren(PgObjectIdentifierTypeKeyword node, TContext ctx)
            {
                owner.AfterChildrenObjectIdentifierTypeKeyword(node, ctx);
            }
            protected override void EnterNode(PgObjectIdentifierTypeKeyword node, TContext ctx)
            {
                owner.EnterNodeObjectIdentifierTypeKeyword(node, ctx);
            }
            protected override void ExitNode(PgObjectIdentifierTypeKeyword node, TContext ctx)
            {
                owner.ExitNodeObjectIdentifierTypeKeyword(node, ctx);
            }
        }
        
        // Node: PgOperator (PgOperator)
        private class OperatorDelegate : AstDelegate<PgOperator, TContext>
        {
            /// <summary>
            /// Typed to the general PgOperator. Its owner methods are VisitOperator,
            /// BeforeChildrenOperator and so on, separate from the LikeOperator methods.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public OperatorDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit forwards to VisitOperator. No operator-specific logic runs in this delegate.
            /// </summary>
            protected override void Visit(PgOperator node, TContext ctx)
            {
                owner.VisitOperator(node, ctx);
            }
            protected override void BeforeChildren(PgOperator node, TContext ctx)
            {
                owner.BeforeChildrenOperator(node, ctx);
            }
            protected override void AfterChildren(PgOperator node, TContext ctx)
            {
                owner.AfterChildrenOperator(node, ctx);
            }
            protected override void EnterNode(PgOperator node, TContext ctx)
            {
                owner.EnterNodeOperator(node, ctx);
            }
            protected override void ExitNode(PgOperator node, TContext ctx)
            {
                owner.ExitNodeOperator(node, ctx);
            }
        }
        
        // Node: PgOwnerToKeyword (PgOwnerToKeyword)
        private class OwnerToKeywordDelegate : AstDelegate<PgOwnerToKeyword, TContext>
        {
            /// <summary>
            /// Owner for PgOwnerToKeyword. The field name owner is unrelated to the node name; it
            /// is the same provider field found in the other delegates.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public OwnerToKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitOwnerToKeyword receives the PgOwnerToKeyword node and the context.
            /// </summary>
            protected override void Visit(PgOwnerToKeyword node, TContext ctx)
            {
                owner.VisitOwnerToKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgOwnerToKeyword node, TContext ctx)
            {
                owner.BeforeChildrenOwnerToKeyword(node, ctx);
            }
            protected override void AfterChildren(PgOwnerToKeyword node, TContext ctx)
            {
                owner.AfterChildrenOwnerToKeyword(node, ctx);
            }
            protected override void EnterNode(PgOwnerToKeyword node, TContext ctx)
            {
                owner.EnterNodeOwnerToKeyword(node, ctx);
            }
            protected override void ExitNode(PgOwnerToKeyword node, TContext ctx)
            {
                owner.ExitNodeOwnerToKeyword(node, ctx);
            }
        }
        
        // Node: PgParallelKeyword (PgParallelKeyword)
        private class ParallelKeywordDelegate : AstDelegate<PgParallelKeyword, TContext>
        {
            /// <summary>
            /// Owner reference for PgParallelKeyword nodes.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public ParallelKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitParallelKeyword is called directly. The delegate keeps no memory of earlier
            /// nodes.
            /// </summary>
            protected override void Visit(PgParallelKeyword node, TContext ctx)
            {
                owner.VisitParallelKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgParallelKeyword node, TContext ctx)
            {
                owner.BeforeChildrenParallelKeyword(node, ctx);
            }
            protected override void AfterChildren(PgParallelKeyword node, TContext ctx)
            {
                owner.AfterChildrenParallelKeyword(node, ctx);
            }
            protected override void EnterNode(PgParallelKeyword node, TContext ctx)
            {
                owner.EnterNodeParallelKeyword(node, ctx);
            }
            protected override void ExitNode(PgParallelKeyword node, TContext ctx)
            {
                owner.ExitNodeParallelKeyword(node, ctx);
            }
        }
        
        // Node: PgPredicateKeyword (PgPredicateKeyword)
        private partial class PredicateKeywordDelegate : AstDelegate<PgPredicateKeyword, TContext>
        {
            /// <summary>
            /// Owner for PgPredicateKeyword. This class is declared partial and, in this body,
            /// forwards four of the five hooks.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public PredicateKeywordDelegate(PgDelegateProvider<TContext> owner,
                VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitPredicateKeyword receives the node, following the prefix-dropping naming rule.
            /// </summary>
            protected override void Visit(PgPredicateKeyword node, TContext ctx)
            {
                owner.VisitPredicateKeyword(node, ctx);
            }
            protected override void BeforeChildren(PgPredicateKeyword node, TContext ctx)
            {
                owner.BeforeChildrenPredicateKeyword(node, ctx);
            }
            protected override void AfterChildren(PgPredicateKeyword node, TContext ctx)
            {
                owner.AfterChildrenPredicateKeyword(node, ctx);
            }
            /// <summary>
            /// EnterNodePredicateKeyword is the last hook forwarded in this class body. No ExitNode
            /// override appears alongside it.
            /// </summary>
            protected override void EnterNode(PgPredicateKeyword node, TContext ctx)
            {
                owner.EnterNodePredicateKeyword(node, ctx);
            }
        }
    }
}
