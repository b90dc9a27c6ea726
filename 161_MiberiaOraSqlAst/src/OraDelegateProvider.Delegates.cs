/*
 * Gives a set of AST node types their own small delegate classes inside OraDelegateProvider, so a
 * visitor built on AstDelegate can reach the provider's per-node handler methods. Each delegate
 * derives from AstDelegate closed over one node type and TContext. It overrides the five traversal
 * hooks (Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode) so that each hook calls the
 * provider method named after that hook and node type, passing the same node and context. The
 * delegates keep no state of their own beyond the owner reference, and they hand their
 * VisitorRequest to the base class. All real behavior, and any state shared during a traversal,
 * therefore lives in the provider and in the TContext value that passes through unchanged.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class PlCDeclarationPropertyDelegate : AstDelegate<OraPlCDeclarationProperty, TContext> {
            /// <summary>
            /// Visit hook for OraPlCDeclarationProperty, forwarded to
            /// owner.VisitPlCDeclarationProperty with the same node and context. The delegate adds
            /// no logic, so handling for this node type is changed in the owner's method, not here.
            /// Because this is a nested class, it may call the provider's members whatever their
            /// accessibility.
            /// </summary>
            protected override void Visit(OraPlCDeclarationProperty node, TContext ctx) => owner.VisitPlCDeclarationProperty(node, ctx);
            /// <summary>
            /// BeforeChildren and AfterChildren are a separate pair from EnterNode and ExitNode.
            /// Each hook maps one-to-one onto an owner method with the same prefix, so swapping two
            /// bodies would silently run the wrong handler at that point of the traversal.
            /// </summary>
            protected override void BeforeChildren(OraPlCDeclarationProperty node, TContext ctx) => owner.BeforeChildrenPlCDeclarationProperty(node, ctx);
            protected override void AfterChildren(OraPlCDeclarationProperty node, TContext ctx) => owner.AfterChildrenPlCDeclarationProperty(node, ctx);
            protected override void EnterNode(OraPlCDeclarationProperty node, TContext ctx) => owner.EnterNodePlCDeclarationProperty(node, ctx);
            /// <summary>
            /// The owner method's name is the hook name followed by the node type name without its
            /// Ora prefix. Renaming a node type therefore means renaming the five matching owner
            /// methods and updating these calls together.
            /// </summary>
            protected override void ExitNode(OraPlCDeclarationProperty node, TContext ctx) => owner.ExitNodePlCDeclarationProperty(node, ctx);
        }

        /// <summary>
        /// Routes the five traversal hooks for OraPlCDeclarationSelfClause to the provider. The
        /// generic argument fixes the node type, so the owner receives a strongly typed node and
        /// nothing here needs a cast.
        /// </summary>
        private class PlCDeclarationSelfClauseDelegate : AstDelegate<OraPlCDeclarationSelfClause, TContext> {
            /// <summary>
            /// Provider that every hook forwards to. Being readonly, it is set once in the
            /// constructor and cannot be rebound, which ties each delegate instance to exactly one
            /// provider for its lifetime.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The request is passed to the AstDelegate constructor, which runs before owner is
            /// assigned; this class does not keep the request itself. There is no null check, so a
            /// null owner is accepted here but any later hook call on it throws a
            /// NullReferenceException.
            /// </summary>
            public PlCDeclarationSelfClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Expression-bodied and void, so nothing is returned to the base class. Any exception
            /// thrown by the owner's method propagates straight out, because this delegate has no
            /// try or catch.
            /// </summary>
            protected override void Visit(OraPlCDeclarationSelfClause node, TContext ctx) => owner.VisitPlCDeclarationSelfClause(node, ctx);
            protected override void BeforeChildren(OraPlCDeclarationSelfClause node, TContext ctx) => owner.BeforeChildrenPlCDeclarationSelfClause(node, ctx);
            protected override void AfterChildren(OraPlCDeclarationSelfClause node, TContext ctx) => owner.AfterChildrenPlCDeclarationSelfClause(node, ctx);
            protected override void EnterNode(OraPlCDeclarationSelfClause node, TContext ctx) => owner.EnterNodePlCDeclarationSelfClause(node, ctx);
            protected override void ExitNode(OraPlCDeclarationSelfClause node, TContext ctx) => owner.ExitNodePlCDeclarationSelfClause(node, ctx);
        }

        /// <summary>
        /// Forwards the hooks for OraPlCDeclarationSelfClauseArgument in the same way as its
        /// sibling delegates, with the same owner and context handling.
        /// </summary>
        private class PlCDeclarationSelfClauseArgumentDelegate : AstDelegate<OraPlCDeclarationSelfClauseArgument, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// Constructed with the provider that will handle this node type; the same provider
            /// instance can back many delegate instances, since nothing here copies or owns it.
            /// </summary>
            public PlCDeclarationSelfClauseArgumentDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// ctx is taken and passed by value. If TContext is a value type, the owner method gets
            /// a copy, and changes made to that copy do not reach the caller of this hook; a
            /// reference type shares the same object.
            /// </summary>
            protected override void Visit(OraPlCDeclarationSelfClauseArgument node, TContext ctx) => owner.VisitPlCDeclarationSelfClauseArgument(node, ctx);
            protected override void BeforeChildren(OraPlCDeclarationSelfClauseArgument node, TContext ctx) => owner.BeforeChildrenPlCDeclarationSelfClauseArgument(node, ctx);
            protected override void AfterChildren(OraPlCDeclarationSelfClauseArgument node, TContext ctx) => owner.AfterChildrenPlCDeclarationSelfClauseArgument(node, ctx);
            protected override void EnterNode(OraPlCDeclarationSelfClauseArgument node, TContext ctx) => owner.EnterNodePlCDeclarationSelfClauseArgument(node, ctx);
            protected override void ExitNode(OraPlCDeclarationSelfClauseArgument node, TContext ctx) => owner.ExitNodePlCDeclarationSelfClauseArgument(node, ctx);
        }

        /// <summary>
        /// Forwards the hooks for OraPlExternalParameterPropertyByReferenceClause to the provider
        /// methods carrying the same suffix.
        /// </summary>
        private class PlExternalParameterPropertyByReferenceClauseDelegate : AstDelegate<OraPlExternalParameterPropertyByReferenceClause, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores only the owner; the VisitorRequest goes to the base class, which decides when
            /// these hooks are invoked.
            /// </summary>
            public PlExternalParameterPropertyByReferenceClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(OraPlExternalParameterPropertyByReferenceClause node, TContext ctx) => owner.VisitPlExternalParameterPropertyByReferenceClause(node, ctx);
            protected override void BeforeChildren(OraPlExternalParameterPropertyByReferenceClause node, TContext ctx) => owner.BeforeChildrenPlExternalParameterPropertyByReferenceClause(node, ctx);
            protected override void AfterChildren(OraPlExternalParameterPropertyByReferenceClause node, TContext ctx) => owner.AfterChildrenPlExternalParameterPropertyByReferenceClause(node, ctx);
            /// <summary>
            /// EnterNode and ExitNode go to their own owner methods, independent of the
            /// BeforeChildren and AfterChildren pair above.
            /// </summary>
            protected override void EnterNode(OraPlExternalParameterPropertyByReferenceClause node, TContext ctx) => owner.EnterNodePlExternalParameterPropertyByReferenceClause(node, ctx);
            protected override void ExitNode(OraPlExternalParameterPropertyByReferenceClause node, TContext ctx) => owner.ExitNodePlExternalParameterPropertyByReferenceClause(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for OraPlJavaDeclaration; the delegate itself does not inspect the
        /// node, so any null or malformed node reaches the owner's method unchanged.
        /// </summary>
        private class PlJavaDeclarationDelegate : AstDelegate<OraPlJavaDeclaration, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlJavaDeclarationDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// The node is handed over exactly as received, with no checks on its contents, so any
            /// validation must happen in owner.VisitPlJavaDeclaration.
            /// </summary>
            protected override void Visit(OraPlJavaDeclaration node, TContext ctx) => owner.VisitPlJavaDeclaration(node, ctx);
            protected override void BeforeChildren(OraPlJavaDeclaration node, TContext ctx) => owner.BeforeChildrenPlJavaDeclaration(node, ctx);
            protected override void AfterChildren(OraPlJavaDeclaration node, TContext ctx) => owner.AfterChildrenPlJavaDeclaration(node, ctx);
            protected override void EnterNode(OraPlJavaDeclaration node, TContext ctx) => owner.EnterNodePlJavaDeclaration(node, ctx);
            protected override void ExitNode(OraPlJavaDeclaration node, TContext ctx) => owner.ExitNodePlJavaDeclaration(node, ctx);
        }

        /// <summary>
        /// Forwards the hooks for OraPlCloseStatementHost to the provider; as with every delegate
        /// here, the five calls differ only in which owner method they name.
        /// </summary>
        private class PlCloseStatementHostDelegate : AstDelegate<OraPlCloseStatementHost, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlCloseStatementHostDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// A single call with no branching, so the owner method alone decides what visiting
            /// this node does.
            /// </summary>
            protected override void Visit(OraPlCloseStatementHost node, TContext ctx) => owner.VisitPlCloseStatementHost(node, ctx);
            protected override void BeforeChildren(OraPlCloseStatementHost node, TContext ctx) => owner.BeforeChildrenPlCloseStatementHost(node, ctx);
            protected override void AfterChildren(OraPlCloseStatementHost node, TContext ctx) => owner.AfterChildrenPlCloseStatementHost(node, ctx);
            protected override void EnterNode(OraPlCloseStatementHost node, TContext ctx) => owner.EnterNodePlCloseStatementHost(node, ctx);
            protected override void ExitNode(OraPlCloseStatementHost node, TContext ctx) => owner.ExitNodePlCloseStatementHost(node, ctx);
        }

        /// <summary>
        /// Routes the traversal hooks for OraPlCollectionMethodIndex to the provider.
        /// </summary>
        private class PlCollectionMethodIndexDelegate : AstDelegate<OraPlCollectionMethodIndex, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlCollectionMethodIndexDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Forwarding keeps all per-node logic in the provider, so one provider object can
            /// serve every delegate in this set and share state through its own fields or through
            /// ctx.
            /// </summary>
            protected override void Visit(OraPlCollectionMethodIndex node, TContext ctx) => owner.VisitPlCollectionMethodIndex(node, ctx);
            protected override void BeforeChildren(OraPlCollectionMethodIndex node, TContext ctx) => owner.BeforeChildrenPlCollectionMethodIndex(node, ctx);
            protected override void AfterChildren(OraPlCollectionMethodIndex node, TContext ctx) => owner.AfterChildrenPlCollectionMethodIndex(node, ctx);
            protected override void EnterNode(OraPlCollectionMethodIndex node, TContext ctx) => owner.EnterNodePlCollectionMethodIndex(node, ctx);
            protected override void ExitNode(OraPlCollectionMethodIndex node, TContext ctx) => owner.ExitNodePlCollectionMethodIndex(node, ctx);
        }

        /// <summary>
        /// Forwards the hooks for OraPlCollectionMethodNoParam; its structure matches the other
        /// collection-method delegates, and each calls owner methods with a different node-type
        /// suffix.
        /// </summary>
        private class PlCollectionMethodNoParamDelegate : AstDelegate<OraPlCollectionMethodNoParam, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlCollectionMethodNoParamDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Same node and context in, nothing out; the owner method's result, if any, can only
            /// travel through ctx or the owner's own state.
            /// </summary>
            protected override void Visit(OraPlCollectionMethodNoParam node, TContext ctx) => owner.VisitPlCollectionMethodNoParam(node, ctx);
            protected override void BeforeChildren(OraPlCollectionMethodNoParam node, TContext ctx) => owner.BeforeChildrenPlCollectionMethodNoParam(node, ctx);
            protected override void AfterChildren(OraPlCollectionMethodNoParam node, TContext ctx) => owner.AfterChildrenPlCollectionMethodNoParam(node, ctx);
            protected override void EnterNode(OraPlCollectionMethodNoParam node, TContext ctx) => owner.EnterNodePlCollectionMethodNoParam(node, ctx);
            protected override void ExitNode(OraPlCollectionMethodNoParam node, TContext ctx) => owner.ExitNodePlCollectionMethodNoParam(node, ctx);
        }

        /// <summary>
        /// Forwards the hooks for OraPlCollectionMethodOptionalParam to the provider.
        /// </summary>
        private class PlCollectionMethodOptionalParamDelegate : AstDelegate<OraPlCollectionMethodOptionalParam, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlCollectionMethodOptionalParamDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Calls the owner method whose suffix matches this node type exactly, which is how the
            /// optional-parameter variant is kept apart from the other collection-method nodes.
            /// </summary>
            protected override void Visit(OraPlCollectionMethodOptionalParam node, TContext ctx) => owner.VisitPlCollectionMethodOptionalParam(node, ctx);
            protected override void BeforeChildren(OraPlCollectionMethodOptionalParam node, TContext ctx) => owner.BeforeChildrenPlCollectionMethodOptionalParam(node, ctx);
            protected override void AfterChildren(OraPlCollectionMethodOptionalParam node, TContext ctx) => owner.AfterChildrenPlCollectionMethodOptionalParam(node, ctx);
            protected override void EnterNode(OraPlCollectionMethodOptionalParam node, TContext ctx) => owner.EnterNodePlCollectionMethodOptionalParam(node, ctx);
            protected override void ExitNode(OraPlCollectionMethodOptionalParam node, TContext ctx) => owner.ExitNodePlCollectionMethodOptionalParam(node, ctx);
        }

        /// <summary>
        /// Forwards the hooks for OraPlCollectionMethodParam to the matching provider methods.
        /// </summary>
        private class PlCollectionMethodParamDelegate : AstDelegate<OraPlCollectionMethodParam, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlCollectionMethodParamDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(OraPlCollectionMethodParam node, TContext ctx) => owner.VisitPlCollectionMethodParam(node, ctx);
            /// <summary>
            /// BeforeChildren passes the node through without touching it, so anything that must
            /// happen before child handling belongs in owner.BeforeChildrenPlCollectionMethodParam.
            /// </summary>
            protected override void BeforeChildren(OraPlCollectionMethodParam node, TContext ctx) => owner.BeforeChildrenPlCollectionMethodParam(node, ctx);
            protected override void AfterChildren(OraPlCollectionMethodParam node, TContext ctx) => owner.AfterChildrenPlCollectionMethodParam(node, ctx);
            protected override void EnterNode(OraPlCollectionMethodParam node, TContext ctx) => owner.EnterNodePlCollectionMethodParam(node, ctx);
            protected override void ExitNode(OraPlCollectionMethodParam node, TContext ctx) => owner.ExitNodePlCollectionMethodParam(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for OraPlConstantDeclaration; like its siblings, it holds only the
        /// readonly owner reference.
        /// </summary>
        private class PlConstantDeclarationDelegate : AstDelegate<OraPlConstantDeclaration, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlConstantDeclarationDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Visit forwards the whole node, so the owner method has access to everything the node
            /// exposes; nothing is filtered here.
            /// </summary>
            protected override void Visit(OraPlConstantDeclaration node, TContext ctx) => owner.VisitPlConstantDeclaration(node, ctx);
            protected override void BeforeChildren(OraPlConstantDeclaration node, TContext ctx) => owner.BeforeChildrenPlConstantDeclaration(node, ctx);
            protected override void AfterChildren(OraPlConstantDeclaration node, TContext ctx) => owner.AfterChildrenPlConstantDeclaration(node, ctx);
            protected override void EnterNode(OraPlConstantDeclaration node, TContext ctx) => owner.EnterNodePlConstantDeclaration(node, ctx);
            protected override void ExitNode(OraPlConstantDeclaration node, TContext ctx) => owner.ExitNodePlConstantDeclaration(node, ctx);
        }

        /// <summary>
        /// Forwards the hooks for OraPlConstraint to the provider.
        /// </summary>
        private class PlConstraintDelegate : AstDelegate<OraPlConstraint, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlConstraintDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(OraPlConstraint node, TContext ctx) => owner.VisitPlConstraint(node, ctx);
            protected override void BeforeChildren(OraPlConstraint node, TContext ctx) => owner.BeforeChildrenPlConstraint(node, ctx);
            /// <summary>
            /// AfterChildren is forwarded with the same ctx passed to BeforeChildren by the
            /// traversal. Any state that must carry across that span has to live in ctx or in the
            /// owner, because this delegate keeps none.
            /// </summary>
            protected override void AfterChildren(OraPlConstraint node, TContext ctx) => owner.AfterChildrenPlConstraint(node, ctx);
            protected override void EnterNode(OraPlConstraint node, TContext ctx) => owner.EnterNodePlConstraint(node, ctx);
            protected override void ExitNode(OraPlConstraint node, TContext ctx) => owner.ExitNodePlConstraint(node, ctx);
        }

        /// <summary>
        /// Forwards the hooks for OraPlConstraintOrCharacterSet; it has its own delegate, separate
        /// from the one for OraPlConstraint, and calls its own set of owner methods.
        /// </summary>
        private class PlConstraintOrCharacterSetDelegate : AstDelegate<OraPlConstraintOrCharacterSet, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlConstraintOrCharacterSetDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Only the node type named in the generic argument reaches this call, so the owner's
            /// handler never sees an OraPlConstraint node through this delegate.
            /// </summary>
            protected override void Visit(OraPlConstraintOrCharacterSet node, TContext ctx) => owner.VisitPlConstraintOrCharacterSet(node, ctx);
            protected override void BeforeChildren(OraPlConstraintOrCharacterSet node, TContext ctx) => owner.BeforeChildrenPlConstraintOrCharacterSet(node, ctx);
            protected override void AfterChildren(OraPlConstraintOrCharacterSet node, TContext ctx) => owner.AfterChildrenPlConstraintOrCharacterSet(node, ctx);
            protected override void EnterNode(OraPlConstraintOrCharacterSet node, TContext ctx) => owner.EnterNodePlConstraintOrCharacterSet(node, ctx);
            protected override void ExitNode(OraPlConstraintOrCharacterSet node, TContext ctx) => owner.ExitNodePlConstraintOrCharacterSet(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for OraPlCursorDeclaration to the provider.
        /// </summary>
        private class PlCursorDeclarationDelegate : AstDelegate<OraPlCursorDeclaration, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlCursorDeclarationDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Forwarded unchanged to owner.VisitPlCursorDeclaration; the cursor-related delegates
            /// that follow each call their own owner methods and share no code.
            /// </summary>
            protected override void Visit(OraPlCursorDeclaration node, TContext ctx) => owner.VisitPlCursorDeclaration(node, ctx);
            protected override void BeforeChildren(OraPlCursorDeclaration node, TContext ctx) => owner.BeforeChildrenPlCursorDeclaration(node, ctx);
            protected override void AfterChildren(OraPlCursorDeclaration node, TContext ctx) => owner.AfterChildrenPlCursorDeclaration(node, ctx);
            protected override void EnterNode(OraPlCursorDeclaration node, TContext ctx) => owner.EnterNodePlCursorDeclaration(node, ctx);
            protected override void ExitNode(OraPlCursorDeclaration node, TContext ctx) => owner.ExitNodePlCursorDeclaration(node, ctx);
        }

        /// <summary>
        /// Forwards the hooks for OraPlCursorDefinition to the provider methods with that suffix.
        /// </summary>
        private class PlCursorDefinitionDelegate : AstDelegate<OraPlCursorDefinition, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlCursorDefinitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(OraPlCursorDefinition node, TContext ctx) => owner.VisitPlCursorDefinition(node, ctx);
            protected override void BeforeChildren(OraPlCursorDefinition node, TContext ctx) => owner.BeforeChildrenPlCursorDefinition(node, ctx);
            protected override void AfterChildren(OraPlCursorDefinition node, TContext ctx) => owner.AfterChildrenPlCursorDefinition(node, ctx);
            /// <summary>
            /// EnterNode is forwarded independently of Visit, so the owner can act on entry, on
            /// visit, or both, for the same node.
            /// </summary>
            protected override void EnterNode(OraPlCursorDefinition node, TContext ctx) => owner.EnterNodePlCursorDefinition(node, ctx);
            protected override void ExitNode(OraPlCursorDefinition node, TContext ctx) => owner.ExitNodePlCursorDefinition(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for OraPlCursorForLoop to the provider.
        /// </summary>
        private class PlCursorForLoopDelegate : AstDelegate<OraPlCursorForLoop, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlCursorForLoopDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(OraPlCursorForLoop node, TContext ctx) => owner.VisitPlCursorForLoop(node, ctx);
            protected override void BeforeChildren(OraPlCursorForLoop node, TContext ctx) => owner.BeforeChildrenPlCursorForLoop(node, ctx);
            protected override void AfterChildren(OraPlCursorForLoop node, TContext ctx) => owner.AfterChildrenPlCursorForLoop(node, ctx);
            protected override void EnterNode(OraPlCursorForLoop node, TContext ctx) => owner.EnterNodePlCursorForLoop(node, ctx);
            /// <summary>
            /// ExitNode pairs with EnterNode above; any setup the owner does on entry, such as
            /// pushing onto a stack in ctx, has its matching exit handler here.
            /// </summary>
            protected override void ExitNode(OraPlCursorForLoop node, TContext ctx) => owner.ExitNodePlCursorForLoop(node, ctx);
        }

        /// <summary>
        /// Forwards the hooks for OraPlCursorNameParameters to the provider.
        /// </summary>
        private class PlCursorNameParametersDelegate : AstDelegate<OraPlCursorNameParameters, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlCursorNameParametersDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Pure forwarding with no caching, so the owner method runs each time the base class
            /// invokes this hook for a node.
            /// </summary>
            protected override void Visit(OraPlCursorNameParameters node, TContext ctx) => owner.VisitPlCursorNameParameters(node, ctx);
            protected override void BeforeChildren(OraPlCursorNameParameters node, TContext ctx) => owner.BeforeChildrenPlCursorNameParameters(node, ctx);
            protected override void AfterChildren(OraPlCursorNameParameters node, TContext ctx) => owner.AfterChildrenPlCursorNameParameters(node, ctx);
            protected override void EnterNode(OraPlCursorNameParameters node, TContext ctx) => owner.EnterNodePlCursorNameParameters(node, ctx);
            protected override void ExitNode(OraPlCursorNameParameters node, TContext ctx) => owner.ExitNodePlCursorNameParameters(node, ctx);
        }

        /// <summary>
        /// Forwards the hooks for OraPlCursorParameterSeq; it handles that node type only, not the
        /// individual entries it may contain.
        /// </summary>
        private class PlCursorParameterSeqDelegate : AstDelegate<OraPlCursorParameterSeq, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlCursorParameterSeqDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// The owner method receives the node as its exact generic type, with no conversion
            /// done here.
            /// </summary>
            protected override void Visit(OraPlCursorParameterSeq node, TContext ctx) => owner.VisitPlCursorParameterSeq(node, ctx);
            protected override void BeforeChildren(OraPlCursorParameterSeq node, TContext ctx) => owner.BeforeChildrenPlCursorParameterSeq(node, ctx);
            protected override void AfterChildren(OraPlCursorParameterSeq node, TContext ctx) => owner.AfterChildrenPlCursorParameterSeq(node, ctx);
            protected override void EnterNode(OraPlCursorParameterSeq node, TContext ctx) => owner.EnterNodePlCursorParameterSeq(node, ctx);
            protected override void ExitNode(OraPlCursorParameterSeq node, TContext ctx) => owner.ExitNodePlCursorParameterSeq(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for OraPlCursorReturn to the provider.
        /// </summary>
        private class PlCursorReturnDelegate : AstDelegate<OraPlCursorReturn, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlCursorReturnDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(OraPlCursorReturn node, TContext ctx) => owner.VisitPlCursorReturn(node, ctx);
            protected override void BeforeChildren(OraPlCursorReturn node, TContext ctx) => owner.BeforeChildrenPlCursorReturn(node, ctx);
            /// <summary>
            /// AfterChildren is forwarded as is; if the owner's method throws, the exception leaves
            /// this delegate without any cleanup here.
            /// </summary>
            protected override void AfterChildren(OraPlCursorReturn node, TContext ctx) => owner.AfterChildrenPlCursorReturn(node, ctx);
            protected override void EnterNode(OraPlCursorReturn node, TContext ctx) => owner.EnterNodePlCursorReturn(node, ctx);
            protected override void ExitNode(OraPlCursorReturn node, TContext ctx) => owner.ExitNodePlCursorReturn(node, ctx);
        }

        /// <summary>
        /// Forwards the hooks for OraPlDbmsSqlParseCall to the provider methods carrying the same
        /// suffix.
        /// </summary>
        private class PlDbmsSqlParseCallDelegate : AstDelegate<OraPlDbmsSqlParseCall, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlDbmsSqlParseCallDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// The delegate does not examine the call's arguments or text; all interpretation
            /// happens in owner.VisitPlDbmsSqlParseCall.
            /// </summary>
            protected override void Visit(OraPlDbmsSqlParseCall node, TContext ctx) => owner.VisitPlDbmsSqlParseCall(node, ctx);
            protected override void BeforeChildren(OraPlDbmsSqlParseCall node, TContext ctx) => owner.BeforeChildrenPlDbmsSqlParseCall(node, ctx);
            protected override void AfterChildren(OraPlDbmsSqlParseCall node, TContext ctx) => owner.AfterChildrenPlDbmsSqlParseCall(node, ctx);
            protected override void EnterNode(OraPlDbmsSqlParseCall node, TContext ctx) => owner.EnterNodePlDbmsSqlParseCall(node, ctx);
            protected override void ExitNode(OraPlDbmsSqlParseCall node, TContext ctx) => owner.ExitNodePlDbmsSqlParseCall(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for OraPlDefaultExprAssign to the provider.
        /// </summary>
        private class PlDefaultExprAssignDelegate : AstDelegate<OraPlDefaultExprAssign, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlDefaultExprAssignDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Node and context pass straight through, so the owner's handler sees the same object
            /// the traversal is currently on.
            /// </summary>
            protected override void Visit(OraPlDefaultExprAssign node, TContext ctx) => owner.VisitPlDefaultExprAssign(node, ctx);
            protected override void BeforeChildren(OraPlDefaultExprAssign node, TContext ctx) => owner.BeforeChildrenPlDefaultExprAssign(node, ctx);
            protected override void AfterChildren(OraPlDefaultExprAssign node, TContext ctx) => owner.AfterChildrenPlDefaultExprAssign(node, ctx);
            protected override void EnterNode(OraPlDefaultExprAssign node, TContext ctx) => owner.EnterNodePlDefaultExprAssign(node, ctx);
            protected override void ExitNode(OraPlDefaultExprAssign node, TContext ctx) => owner.ExitNodePlDefaultExprAssign(node, ctx);
        }

        /// <summary>
        /// Forwards the hooks for OraPlExceptionDeclaration; despite the node's name, exceptions
        /// thrown by the handlers are not caught or converted here.
        /// </summary>
        private class PlExceptionDeclarationDelegate : AstDelegate<OraPlExceptionDeclaration, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlExceptionDeclarationDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Visit forwards directly; the owner decides what, if anything, to record for the
            /// declaration.
            /// </summary>
            protected override void Visit(OraPlExceptionDeclaration node, TContext ctx) => owner.VisitPlExceptionDeclaration(node, ctx);
            protected override void BeforeChildren(OraPlExceptionDeclaration node, TContext ctx) => owner.BeforeChildrenPlExceptionDeclaration(node, ctx);
            protected override void AfterChildren(OraPlExceptionDeclaration node, TContext ctx) => owner.AfterChildrenPlExceptionDeclaration(node, ctx);
            protected override void EnterNode(OraPlExceptionDeclaration node, TContext ctx) => owner.EnterNodePlExceptionDeclaration(node, ctx);
            protected override void ExitNode(OraPlExceptionDeclaration node, TContext ctx) => owner.ExitNodePlExceptionDeclaration(node, ctx);
        }

        /// <summary>
        /// Forwards the hooks for OraGeneralizedInvocationTarget. Its type and owner method names
        /// have no Pl prefix, yet it follows the same naming rule of hook name plus the node type
        /// name without Ora.
        /// </summary>
        private class GeneralizedInvocationTargetDelegate : AstDelegate<OraGeneralizedInvocationTarget, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public GeneralizedInvocationTargetDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Calls owner.VisitGeneralizedInvocationTarget. A mismatch between this name and the
            /// owner's method name would fail at compile time, not at run time.
            /// </summary>
            protected override void Visit(OraGeneralizedInvocationTarget node, TContext ctx) => owner.VisitGeneralizedInvocationTarget(node, ctx);
            protected override void BeforeChildren(OraGeneralizedInvocationTarget node, TContext ctx) => owner.BeforeChildrenGeneralizedInvocationTarget(node, ctx);
            protected override void AfterChildren(OraGeneralizedInvocationTarget node, TContext ctx) => owner.AfterChildrenGeneralizedInvocationTarget(node, ctx);
            protected override void EnterNode(OraGeneralizedInvocationTarget node, TContext ctx) => owner.EnterNodeGeneralizedInvocationTarget(node, ctx);
            protected override void ExitNode(OraGeneralizedInvocationTarget node, TContext ctx) => owner.ExitNodeGeneralizedInvocationTarget(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for OraPlCollectionExists to the provider.
        /// </summary>
        private class PlCollectionExistsDelegate : AstDelegate<OraPlCollectionExists, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlCollectionExistsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// Forwarded without inspection; the owner method alone determines the outcome of
            /// visiting this node.
            /// </summary>
            protected override void Visit(OraPlCollectionExists node, TContext ctx) => owner.VisitPlCollectionExists(node, ctx);
            protected override void BeforeChildren(OraPlCollectionExists node, TContext ctx) => owner.BeforeChildrenPlCollectionExists(node, ctx);
            protected override void AfterChildren(OraPlCollectionExists node, TContext ctx) => owner.AfterChildrenPlCollectionExists(node, ctx);
            protected override void EnterNode(OraPlCollectionExists node, TContext ctx) => owner.EnterNodePlCollectionExists(node, ctx);
            protected override void ExitNode(OraPlCollectionExists node, TContext ctx) => owner.ExitNodePlCollectionExists(node, ctx);
        }

        /// <summary>
        /// Forwards the hooks for OraPlCollectionNumericSubExpr to the provider methods with that
        /// suffix.
        /// </summary>
        private class PlCollectionNumericSubExprDelegate : AstDelegate<OraPlCollectionNumericSubExpr, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlCollectionNumericSubExprDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            protected override void Visit(OraPlCollectionNumericSubExpr node, TContext ctx) => owner.VisitPlCollectionNumericSubExpr(node, ctx);
            /// <summary>
            /// BeforeChildren hands over the same ctx instance or value it received; this delegate
            /// never replaces or wraps the context.
            /// </summary>
            protected override void BeforeChildren(OraPlCollectionNumericSubExpr node, TContext ctx) => owner.BeforeChildrenPlCollectionNumericSubExpr(node, ctx);
            protected override void AfterChildren(OraPlCollectionNumericSubExpr node, TContext ctx) => owner.AfterChildrenPlCollectionNumericSubExpr(node, ctx);
            protected override void EnterNode(OraPlCollectionNumericSubExpr node, TContext ctx) => owner.EnterNodePlCollectionNumericSubExpr(node, ctx);
            protected override void ExitNode(OraPlCollectionNumericSubExpr node, TContext ctx) => owner.ExitNodePlCollectionNumericSubExpr(node, ctx);
        }

        /// <summary>
        /// Routes the hooks for OraPlConditionalPredicate to the provider.
        /// </summary>
        private class PlConditionalPredicateDelegate : AstDelegate<OraPlConditionalPredicate, TContext> {
            private readonly OraDelegateProvider<TContext> owner;
            public PlConditionalPredicateDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }
            /// <summary>
            /// The predicate node is not evaluated here; Visit only hands it to
            /// owner.VisitPlConditionalPredicate along with ctx.
            /// </summary>
            protected override void Visit(OraPlConditionalPredicate node, TContext ctx) => owner.VisitPlConditionalPredicate(node, ctx);
            protected override void BeforeChildren(OraPlConditionalPredicate node, TContext ctx) => owner.BeforeChildrenPlConditionalPredicate(node, ctx);
            protected override void AfterChildren(OraPlConditionalPredicate node, TContext ctx) => owner.AfterChildrenPlConditionalPredicate(node, ctx);
            protected override void EnterNode(OraPlConditionalPredicate node, TContext ctx) => owner.EnterNodePlConditionalPredicate(node, ctx);
            protected override void ExitNode(OraPlConditionalPredicate node, TContext ctx) => owner.ExitNodePlConditionalPredicate(node, ctx);
        }

        private partial class PlExponentExprDelegate : AstDelegate<OraPlExponentExpr, TContext> {
            /// <summary>
            /// Provider that this delegate for OraPlExponentExpr forwards to, as with its siblings.
            /// Being readonly, it can only be assigned in a constructor or field initializer of
            /// this class, and it cannot be changed afterwards.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
        }
    }
}
