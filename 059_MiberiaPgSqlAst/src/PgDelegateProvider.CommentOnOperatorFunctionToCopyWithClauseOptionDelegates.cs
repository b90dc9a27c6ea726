/*
 * Hands visitor callbacks for the CommentOn and Copy syntax-tree node types to the enclosing
 * PgDelegateProvider. Each private nested delegate derives from AstDelegate for one node type and
 * holds the provider it was built with. It overrides the hooks it handles, out of Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode. Each hook passes its node and context
 * straight to the provider method whose name joins the hook name and the node name. The delegates
 * keep no state beyond that provider reference and make no decisions of their own. What each hook
 * does lies in the provider methods, and when it runs is set by the AstDelegate base.
 */
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region PgCommentOn delegates

        private partial class CommentOnOperatorDelegate : AstDelegate<PgCommentOnOperator, TContext>
        {
            /// <summary>
            /// Runs the provider's ExitNodeCommentOnOperator for a PgCommentOnOperator node. The
            /// node arrives already typed as PgCommentOnOperator, so no cast or type test is needed
            /// before the call.
            /// </summary>
            protected override void ExitNode(PgCommentOnOperator node, TContext ctx)
            {
                // Nothing here catches exceptions, so anything thrown by the provider method
                // leaves this hook unchanged and reaches whatever invoked it.
                owner.ExitNodeCommentOnOperator(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCommentOnOperatorFunction nodes to the provider methods ending in
        /// CommentOnOperatorFunction. Every hook this class overrides makes exactly one provider
        /// call and nothing else.
        /// </summary>
        private class CommentOnOperatorFunctionDelegate : AstDelegate<PgCommentOnOperatorFunction, TContext>
        {
            /// <summary>
            /// Set once by the constructor and readonly afterwards, so a delegate stays bound to
            /// one provider for its whole life. Because the class is nested, it can call provider
            /// members whatever their access level.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes unchanged to the AstDelegate base constructor, which alone decides
            /// how it is used. Owner is stored without a null check, so a null provider only shows
            /// up as a NullReferenceException when the first hook runs.
            /// </summary>
            public CommentOnOperatorFunctionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// Visit does no work before or after the provider call, so overriding
            /// VisitCommentOnOperatorFunction in the provider is how this hook's behaviour is
            /// changed.
            /// </summary>
            protected override void Visit(PgCommentOnOperatorFunction node, TContext ctx)
            {
                owner.VisitCommentOnOperatorFunction(node, ctx);
            }
            /// <summary>
            /// BeforeChildren and AfterChildren each make one provider call and keep nothing
            /// between them. State the provider needs to carry from one to the other must live in
            /// ctx or in the provider itself.
            /// </summary>
            protected override void BeforeChildren(PgCommentOnOperatorFunction node, TContext ctx)
            {
                owner.BeforeChildrenCommentOnOperatorFunction(node, ctx);
            }
            protected override void AfterChildren(PgCommentOnOperatorFunction node, TContext ctx)
            {
                owner.AfterChildrenCommentOnOperatorFunction(node, ctx);
            }
            /// <summary>
            /// EnterNode and ExitNode are overridden separately from BeforeChildren and
            /// AfterChildren. The order in which these hooks are called is fixed by AstDelegate,
            /// not by this class, so provider methods should rely only on the order the base gives.
            /// </summary>
            protected override void EnterNode(PgCommentOnOperatorFunction node, TContext ctx)
            {
                owner.EnterNodeCommentOnOperatorFunction(node, ctx);
            }
            protected override void ExitNode(PgCommentOnOperatorFunction node, TContext ctx)
            {
                owner.ExitNodeCommentOnOperatorFunction(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCommentOnOperatorUsing nodes to the provider methods ending in
        /// CommentOnOperatorUsing, one call per hook.
        /// </summary>
        private class CommentOnOperatorUsingDelegate : AstDelegate<PgCommentOnOperatorUsing, TContext>
        {
            /// <summary>
            /// Each delegate class declares its own owner field per instance. Two providers that
            /// build delegates of this type therefore each get delegates bound to themselves.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            public CommentOnOperatorUsingDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// ctx is passed by value. When TContext is a reference type, the provider sees and can
            /// change the caller's object. When it is a value type, each hook receives a copy, and
            /// changes made inside the provider method do not flow back to the traversal.
            /// </summary>
            protected override void Visit(PgCommentOnOperatorUsing node, TContext ctx)
            {
                owner.VisitCommentOnOperatorUsing(node, ctx);
            }
            protected override void BeforeChildren(PgCommentOnOperatorUsing node, TContext ctx)
            {
                owner.BeforeChildrenCommentOnOperatorUsing(node, ctx);
            }
            protected override void AfterChildren(PgCommentOnOperatorUsing node, TContext ctx)
            {
                owner.AfterChildrenCommentOnOperatorUsing(node, ctx);
            }
            protected override void EnterNode(PgCommentOnOperatorUsing node, TContext ctx)
            {
                owner.EnterNodeCommentOnOperatorUsing(node, ctx);
            }
            protected override void ExitNode(PgCommentOnOperatorUsing node, TContext ctx)
            {
                owner.ExitNodeCommentOnOperatorUsing(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCommentOnText nodes to the provider methods ending in CommentOnText.
        /// </summary>
        private class CommentOnTextDelegate : AstDelegate<PgCommentOnText, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CommentOnTextDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// ctx is forwarded exactly as received, neither checked nor replaced, so
            /// VisitCommentOnText sees the same context the traversal supplied.
            /// </summary>
            protected override void Visit(PgCommentOnText node, TContext ctx)
            {
                owner.VisitCommentOnText(node, ctx);
            }
            protected override void BeforeChildren(PgCommentOnText node, TContext ctx)
            {
                owner.BeforeChildrenCommentOnText(node, ctx);
            }
            protected override void AfterChildren(PgCommentOnText node, TContext ctx)
            {
                owner.AfterChildrenCommentOnText(node, ctx);
            }
            protected override void EnterNode(PgCommentOnText node, TContext ctx)
            {
                owner.EnterNodeCommentOnText(node, ctx);
            }
            protected override void ExitNode(PgCommentOnText node, TContext ctx)
            {
                owner.ExitNodeCommentOnText(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCommentOnTransform nodes to the provider methods ending in CommentOnTransform.
        /// It is the last of the CommentOn delegates, and the Copy delegates that follow use the
        /// same layout.
        /// </summary>
        private class CommentOnTransformDelegate : AstDelegate<PgCommentOnTransform, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CommentOnTransformDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(PgCommentOnTransform node, TContext ctx)
            {
                owner.VisitCommentOnTransform(node, ctx);
            }
            protected override void BeforeChildren(PgCommentOnTransform node, TContext ctx)
            {
                owner.BeforeChildrenCommentOnTransform(node, ctx);
            }
            protected override void AfterChildren(PgCommentOnTransform node, TContext ctx)
            {
                owner.AfterChildrenCommentOnTransform(node, ctx);
            }
            protected override void EnterNode(PgCommentOnTransform node, TContext ctx)
            {
                owner.EnterNodeCommentOnTransform(node, ctx);
            }
            protected override void ExitNode(PgCommentOnTransform node, TContext ctx)
            {
                // ExitNode makes one provider call and returns. There is no cleanup step here that
                // an exception from ExitNodeCommentOnTransform could skip.
                owner.ExitNodeCommentOnTransform(node, ctx);
            }
        }
        #endregion
        #region PgCopy delegates

        /// <summary>
        /// Binds PgCopyCsvForceNotNull nodes to the provider methods ending in CopyCsvForceNotNull.
        /// Each hook maps to its own method, so a provider override of one hook leaves the other
        /// four untouched.
        /// </summary>
        private class CopyCsvForceNotNullDelegate : AstDelegate<PgCopyCsvForceNotNull, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyCsvForceNotNullDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// Provider method names are bound at compile time. Renaming PgCopyCsvForceNotNull or
            /// any of these provider methods without renaming the other side stops this file from
            /// building, instead of failing at run time.
            /// </summary>
            protected override void Visit(PgCopyCsvForceNotNull node, TContext ctx)
            {
                owner.VisitCopyCsvForceNotNull(node, ctx);
            }
            protected override void BeforeChildren(PgCopyCsvForceNotNull node, TContext ctx)
            {
                owner.BeforeChildrenCopyCsvForceNotNull(node, ctx);
            }
            protected override void AfterChildren(PgCopyCsvForceNotNull node, TContext ctx)
            {
                owner.AfterChildrenCopyCsvForceNotNull(node, ctx);
            }
            protected override void EnterNode(PgCopyCsvForceNotNull node, TContext ctx)
            {
                owner.EnterNodeCopyCsvForceNotNull(node, ctx);
            }
            protected override void ExitNode(PgCopyCsvForceNotNull node, TContext ctx)
            {
                owner.ExitNodeCopyCsvForceNotNull(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyCsvForceQuote nodes to the provider's CopyCsvForceQuote methods.
        /// PgCopyWithForceQuote further down is a separate node type with its own delegate and
        /// provider methods, so a change meant for both must be made in both.
        /// </summary>
        private class CopyCsvForceQuoteDelegate : AstDelegate<PgCopyCsvForceQuote, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyCsvForceQuoteDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// The provider method receives the node and ctx in the same order the hook received
            /// them. Swapping the argument order in a provider signature would not compile against
            /// this call.
            /// </summary>
            protected override void Visit(PgCopyCsvForceQuote node, TContext ctx)
            {
                owner.VisitCopyCsvForceQuote(node, ctx);
            }
            protected override void BeforeChildren(PgCopyCsvForceQuote node, TContext ctx)
            {
                owner.BeforeChildrenCopyCsvForceQuote(node, ctx);
            }
            protected override void AfterChildren(PgCopyCsvForceQuote node, TContext ctx)
            {
                owner.AfterChildrenCopyCsvForceQuote(node, ctx);
            }
            protected override void EnterNode(PgCopyCsvForceQuote node, TContext ctx)
            {
                owner.EnterNodeCopyCsvForceQuote(node, ctx);
            }
            protected override void ExitNode(PgCopyCsvForceQuote node, TContext ctx)
            {
                owner.ExitNodeCopyCsvForceQuote(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyFromProgram nodes to the provider methods ending in CopyFromProgram.
        /// </summary>
        private class CopyFromProgramDelegate : AstDelegate<PgCopyFromProgram, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            /// <summary>
            /// This class is private and nested, so only PgDelegateProvider can construct it. The
            /// provider alone chooses which node types get a delegate and with which request.
            /// </summary>
            public CopyFromProgramDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(PgCopyFromProgram node, TContext ctx)
            {
                owner.VisitCopyFromProgram(node, ctx);
            }
            protected override void BeforeChildren(PgCopyFromProgram node, TContext ctx)
            {
                owner.BeforeChildrenCopyFromProgram(node, ctx);
            }
            protected override void AfterChildren(PgCopyFromProgram node, TContext ctx)
            {
                owner.AfterChildrenCopyFromProgram(node, ctx);
            }
            protected override void EnterNode(PgCopyFromProgram node, TContext ctx)
            {
                owner.EnterNodeCopyFromProgram(node, ctx);
            }
            protected override void ExitNode(PgCopyFromProgram node, TContext ctx)
            {
                owner.ExitNodeCopyFromProgram(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyFromStdin nodes to the provider methods ending in CopyFromStdin.
        /// </summary>
        private class CopyFromStdinDelegate : AstDelegate<PgCopyFromStdin, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyFromStdinDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// The delegate never inspects the node's contents. Any check on what a PgCopyFromStdin
            /// holds belongs in VisitCopyFromStdin or the other provider methods.
            /// </summary>
            protected override void Visit(PgCopyFromStdin node, TContext ctx)
            {
                owner.VisitCopyFromStdin(node, ctx);
            }
            protected override void BeforeChildren(PgCopyFromStdin node, TContext ctx)
            {
                owner.BeforeChildrenCopyFromStdin(node, ctx);
            }
            protected override void AfterChildren(PgCopyFromStdin node, TContext ctx)
            {
                owner.AfterChildrenCopyFromStdin(node, ctx);
            }
            protected override void EnterNode(PgCopyFromStdin node, TContext ctx)
            {
                owner.EnterNodeCopyFromStdin(node, ctx);
            }
            protected override void ExitNode(PgCopyFromStdin node, TContext ctx)
            {
                owner.ExitNodeCopyFromStdin(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyFromStdout nodes to the provider's CopyFromStdout methods. This pairing is
        /// independent of the CopyFromStdin one, and each class must keep calling its own set.
        /// </summary>
        private class CopyFromStdoutDelegate : AstDelegate<PgCopyFromStdout, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyFromStdoutDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// No hook of one node type ever calls a provider method of another, so handling for
            /// PgCopyFromStdout can be changed without touching the other Copy nodes.
            /// </summary>
            protected override void Visit(PgCopyFromStdout node, TContext ctx)
            {
                owner.VisitCopyFromStdout(node, ctx);
            }
            protected override void BeforeChildren(PgCopyFromStdout node, TContext ctx)
            {
                owner.BeforeChildrenCopyFromStdout(node, ctx);
            }
            protected override void AfterChildren(PgCopyFromStdout node, TContext ctx)
            {
                owner.AfterChildrenCopyFromStdout(node, ctx);
            }
            protected override void EnterNode(PgCopyFromStdout node, TContext ctx)
            {
                owner.EnterNodeCopyFromStdout(node, ctx);
            }
            protected override void ExitNode(PgCopyFromStdout node, TContext ctx)
            {
                owner.ExitNodeCopyFromStdout(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyWithDelimiter nodes to the provider's CopyWithDelimiter methods.
        /// PgCopyDelimitersOption has a delegate of its own further down, so the two node types are
        /// handled by different provider methods.
        /// </summary>
        private class CopyWithDelimiterDelegate : AstDelegate<PgCopyWithDelimiter, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyWithDelimiterDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(PgCopyWithDelimiter node, TContext ctx)
            {
                owner.VisitCopyWithDelimiter(node, ctx);
            }
            protected override void BeforeChildren(PgCopyWithDelimiter node, TContext ctx)
            {
                owner.BeforeChildrenCopyWithDelimiter(node, ctx);
            }
            protected override void AfterChildren(PgCopyWithDelimiter node, TContext ctx)
            {
                owner.AfterChildrenCopyWithDelimiter(node, ctx);
            }
            protected override void EnterNode(PgCopyWithDelimiter node, TContext ctx)
            {
                owner.EnterNodeCopyWithDelimiter(node, ctx);
            }
            protected override void ExitNode(PgCopyWithDelimiter node, TContext ctx)
            {
                owner.ExitNodeCopyWithDelimiter(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyWithEncoding nodes to the provider methods ending in CopyWithEncoding.
        /// </summary>
        private class CopyWithEncodingDelegate : AstDelegate<PgCopyWithEncoding, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyWithEncodingDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// Each hook here names its provider method directly. Supporting a further node type
            /// therefore needs a new delegate written like this one, plus the matching provider
            /// methods.
            /// </summary>
            protected override void Visit(PgCopyWithEncoding node, TContext ctx)
            {
                owner.VisitCopyWithEncoding(node, ctx);
            }
            protected override void BeforeChildren(PgCopyWithEncoding node, TContext ctx)
            {
                owner.BeforeChildrenCopyWithEncoding(node, ctx);
            }
            protected override void AfterChildren(PgCopyWithEncoding node, TContext ctx)
            {
                owner.AfterChildrenCopyWithEncoding(node, ctx);
            }
            protected override void EnterNode(PgCopyWithEncoding node, TContext ctx)
            {
                owner.EnterNodeCopyWithEncoding(node, ctx);
            }
            protected override void ExitNode(PgCopyWithEncoding node, TContext ctx)
            {
                owner.ExitNodeCopyWithEncoding(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyWithEscape nodes to the provider methods ending in CopyWithEscape.
        /// </summary>
        private class CopyWithEscapeDelegate : AstDelegate<PgCopyWithEscape, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyWithEscapeDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(PgCopyWithEscape node, TContext ctx)
            {
                owner.VisitCopyWithEscape(node, ctx);
            }
            protected override void BeforeChildren(PgCopyWithEscape node, TContext ctx)
            {
                owner.BeforeChildrenCopyWithEscape(node, ctx);
            }
            protected override void AfterChildren(PgCopyWithEscape node, TContext ctx)
            {
                owner.AfterChildrenCopyWithEscape(node, ctx);
            }
            protected override void EnterNode(PgCopyWithEscape node, TContext ctx)
            {
                owner.EnterNodeCopyWithEscape(node, ctx);
            }
            protected override void ExitNode(PgCopyWithEscape node, TContext ctx)
            {
                owner.ExitNodeCopyWithEscape(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyWithForceNotNull nodes to the provider's CopyWithForceNotNull methods. It is
        /// distinct from the PgCopyCsvForceNotNull delegate above, and a provider handling both
        /// node types alike must override both method sets.
        /// </summary>
        private class CopyWithForceNotNullDelegate : AstDelegate<PgCopyWithForceNotNull, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyWithForceNotNullDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// Visit is forwarded exactly like the other hooks and is not special-cased. If a
            /// traversal invokes only Visit, only VisitCopyWithForceNotNull runs for this node.
            /// </summary>
            protected override void Visit(PgCopyWithForceNotNull node, TContext ctx)
            {
                owner.VisitCopyWithForceNotNull(node, ctx);
            }
            protected override void BeforeChildren(PgCopyWithForceNotNull node, TContext ctx)
            {
                owner.BeforeChildrenCopyWithForceNotNull(node, ctx);
            }
            protected override void AfterChildren(PgCopyWithForceNotNull node, TContext ctx)
            {
                owner.AfterChildrenCopyWithForceNotNull(node, ctx);
            }
            protected override void EnterNode(PgCopyWithForceNotNull node, TContext ctx)
            {
                owner.EnterNodeCopyWithForceNotNull(node, ctx);
            }
            protected override void ExitNode(PgCopyWithForceNotNull node, TContext ctx)
            {
                owner.ExitNodeCopyWithForceNotNull(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyWithForceNull nodes to the provider methods ending in CopyWithForceNull.
        /// These are separate from the CopyWithForceNotNull methods, though the names differ by one
        /// word.
        /// </summary>
        private class CopyWithForceNullDelegate : AstDelegate<PgCopyWithForceNull, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyWithForceNullDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(PgCopyWithForceNull node, TContext ctx)
            {
                owner.VisitCopyWithForceNull(node, ctx);
            }
            protected override void BeforeChildren(PgCopyWithForceNull node, TContext ctx)
            {
                owner.BeforeChildrenCopyWithForceNull(node, ctx);
            }
            protected override void AfterChildren(PgCopyWithForceNull node, TContext ctx)
            {
                owner.AfterChildrenCopyWithForceNull(node, ctx);
            }
            protected override void EnterNode(PgCopyWithForceNull node, TContext ctx)
            {
                owner.EnterNodeCopyWithForceNull(node, ctx);
            }
            protected override void ExitNode(PgCopyWithForceNull node, TContext ctx)
            {
                owner.ExitNodeCopyWithForceNull(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyWithForceQuote nodes to the provider methods ending in CopyWithForceQuote,
        /// the counterpart of the CopyCsvForceQuote set.
        /// </summary>
        private class CopyWithForceQuoteDelegate : AstDelegate<PgCopyWithForceQuote, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyWithForceQuoteDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(PgCopyWithForceQuote node, TContext ctx)
            {
                owner.VisitCopyWithForceQuote(node, ctx);
            }
            protected override void BeforeChildren(PgCopyWithForceQuote node, TContext ctx)
            {
                owner.BeforeChildrenCopyWithForceQuote(node, ctx);
            }
            protected override void AfterChildren(PgCopyWithForceQuote node, TContext ctx)
            {
                owner.AfterChildrenCopyWithForceQuote(node, ctx);
            }
            protected override void EnterNode(PgCopyWithForceQuote node, TContext ctx)
            {
                owner.EnterNodeCopyWithForceQuote(node, ctx);
            }
            protected override void ExitNode(PgCopyWithForceQuote node, TContext ctx)
            {
                owner.ExitNodeCopyWithForceQuote(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyWithFormat nodes to the provider methods ending in CopyWithFormat.
        /// </summary>
        private class CopyWithFormatDelegate : AstDelegate<PgCopyWithFormat, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyWithFormatDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// Visit returns nothing, so the only results of VisitCopyWithFormat are the changes it
            /// makes to ctx, to the provider, or through the node.
            /// </summary>
            protected override void Visit(PgCopyWithFormat node, TContext ctx)
            {
                owner.VisitCopyWithFormat(node, ctx);
            }
            protected override void BeforeChildren(PgCopyWithFormat node, TContext ctx)
            {
                owner.BeforeChildrenCopyWithFormat(node, ctx);
            }
            protected override void AfterChildren(PgCopyWithFormat node, TContext ctx)
            {
                owner.AfterChildrenCopyWithFormat(node, ctx);
            }
            protected override void EnterNode(PgCopyWithFormat node, TContext ctx)
            {
                owner.EnterNodeCopyWithFormat(node, ctx);
            }
            protected override void ExitNode(PgCopyWithFormat node, TContext ctx)
            {
                owner.ExitNodeCopyWithFormat(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyWithFreeze nodes to the provider methods ending in CopyWithFreeze.
        /// </summary>
        private class CopyWithFreezeDelegate : AstDelegate<PgCopyWithFreeze, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyWithFreezeDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(PgCopyWithFreeze node, TContext ctx)
            {
                owner.VisitCopyWithFreeze(node, ctx);
            }
            protected override void BeforeChildren(PgCopyWithFreeze node, TContext ctx)
            {
                owner.BeforeChildrenCopyWithFreeze(node, ctx);
            }
            protected override void AfterChildren(PgCopyWithFreeze node, TContext ctx)
            {
                owner.AfterChildrenCopyWithFreeze(node, ctx);
            }
            protected override void EnterNode(PgCopyWithFreeze node, TContext ctx)
            {
                owner.EnterNodeCopyWithFreeze(node, ctx);
            }
            protected override void ExitNode(PgCopyWithFreeze node, TContext ctx)
            {
                owner.ExitNodeCopyWithFreeze(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyWithHeader nodes to the provider's CopyWithHeader methods.
        /// PgCopyWithHeaderExpr, handled next, is a different node type, and its hooks never reach
        /// these methods.
        /// </summary>
        private class CopyWithHeaderDelegate : AstDelegate<PgCopyWithHeader, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyWithHeaderDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(PgCopyWithHeader node, TContext ctx)
            {
                owner.VisitCopyWithHeader(node, ctx);
            }
            protected override void BeforeChildren(PgCopyWithHeader node, TContext ctx)
            {
                owner.BeforeChildrenCopyWithHeader(node, ctx);
            }
            protected override void AfterChildren(PgCopyWithHeader node, TContext ctx)
            {
                owner.AfterChildrenCopyWithHeader(node, ctx);
            }
            protected override void EnterNode(PgCopyWithHeader node, TContext ctx)
            {
                owner.EnterNodeCopyWithHeader(node, ctx);
            }
            protected override void ExitNode(PgCopyWithHeader node, TContext ctx)
            {
                owner.ExitNodeCopyWithHeader(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyWithHeaderExpr nodes to the provider methods ending in CopyWithHeaderExpr.
        /// </summary>
        private class CopyWithHeaderExprDelegate : AstDelegate<PgCopyWithHeaderExpr, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyWithHeaderExprDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// The node is typed as PgCopyWithHeaderExpr here. A provider method written for
            /// PgCopyWithHeader does not accept it unless the node types are related, which this
            /// class does not show.
            /// </summary>
            protected override void Visit(PgCopyWithHeaderExpr node, TContext ctx)
            {
                owner.VisitCopyWithHeaderExpr(node, ctx);
            }
            protected override void BeforeChildren(PgCopyWithHeaderExpr node, TContext ctx)
            {
                owner.BeforeChildrenCopyWithHeaderExpr(node, ctx);
            }
            protected override void AfterChildren(PgCopyWithHeaderExpr node, TContext ctx)
            {
                owner.AfterChildrenCopyWithHeaderExpr(node, ctx);
            }
            protected override void EnterNode(PgCopyWithHeaderExpr node, TContext ctx)
            {
                owner.EnterNodeCopyWithHeaderExpr(node, ctx);
            }
            protected override void ExitNode(PgCopyWithHeaderExpr node, TContext ctx)
            {
                owner.ExitNodeCopyWithHeaderExpr(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyWithNull nodes to the provider methods ending in CopyWithNull. These are
        /// separate from the CopyWithForceNull and CopyWithForceNotNull sets.
        /// </summary>
        private class CopyWithNullDelegate : AstDelegate<PgCopyWithNull, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyWithNullDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(PgCopyWithNull node, TContext ctx)
            {
                owner.VisitCopyWithNull(node, ctx);
            }
            protected override void BeforeChildren(PgCopyWithNull node, TContext ctx)
            {
                owner.BeforeChildrenCopyWithNull(node, ctx);
            }
            protected override void AfterChildren(PgCopyWithNull node, TContext ctx)
            {
                owner.AfterChildrenCopyWithNull(node, ctx);
            }
            protected override void EnterNode(PgCopyWithNull node, TContext ctx)
            {
                owner.EnterNodeCopyWithNull(node, ctx);
            }
            protected override void ExitNode(PgCopyWithNull node, TContext ctx)
            {
                owner.ExitNodeCopyWithNull(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyWithQuote nodes to the provider methods ending in CopyWithQuote, apart from
        /// both ForceQuote sets.
        /// </summary>
        private class CopyWithQuoteDelegate : AstDelegate<PgCopyWithQuote, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyWithQuoteDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(PgCopyWithQuote node, TContext ctx)
            {
                owner.VisitCopyWithQuote(node, ctx);
            }
            protected override void BeforeChildren(PgCopyWithQuote node, TContext ctx)
            {
                owner.BeforeChildrenCopyWithQuote(node, ctx);
            }
            protected override void AfterChildren(PgCopyWithQuote node, TContext ctx)
            {
                owner.AfterChildrenCopyWithQuote(node, ctx);
            }
            protected override void EnterNode(PgCopyWithQuote node, TContext ctx)
            {
                owner.EnterNodeCopyWithQuote(node, ctx);
            }
            protected override void ExitNode(PgCopyWithQuote node, TContext ctx)
            {
                owner.ExitNodeCopyWithQuote(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyBinaryOption nodes to the provider methods ending in CopyBinaryOption.
        /// </summary>
        private class CopyBinaryOptionDelegate : AstDelegate<PgCopyBinaryOption, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyBinaryOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// Like every hook in this class, Visit passes ctx by value. A value-type context
            /// updated in VisitCopyBinaryOption keeps that update only inside the provider call.
            /// </summary>
            protected override void Visit(PgCopyBinaryOption node, TContext ctx)
            {
                owner.VisitCopyBinaryOption(node, ctx);
            }
            protected override void BeforeChildren(PgCopyBinaryOption node, TContext ctx)
            {
                owner.BeforeChildrenCopyBinaryOption(node, ctx);
            }
            protected override void AfterChildren(PgCopyBinaryOption node, TContext ctx)
            {
                owner.AfterChildrenCopyBinaryOption(node, ctx);
            }
            protected override void EnterNode(PgCopyBinaryOption node, TContext ctx)
            {
                owner.EnterNodeCopyBinaryOption(node, ctx);
            }
            protected override void ExitNode(PgCopyBinaryOption node, TContext ctx)
            {
                owner.ExitNodeCopyBinaryOption(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyCsvClauseOption nodes to the provider methods ending in CopyCsvClauseOption.
        /// </summary>
        private class CopyCsvClauseOptionDelegate : AstDelegate<PgCopyCsvClauseOption, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyCsvClauseOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(PgCopyCsvClauseOption node, TContext ctx)
            {
                owner.VisitCopyCsvClauseOption(node, ctx);
            }
            protected override void BeforeChildren(PgCopyCsvClauseOption node, TContext ctx)
            {
                owner.BeforeChildrenCopyCsvClauseOption(node, ctx);
            }
            protected override void AfterChildren(PgCopyCsvClauseOption node, TContext ctx)
            {
                owner.AfterChildrenCopyCsvClauseOption(node, ctx);
            }
            protected override void EnterNode(PgCopyCsvClauseOption node, TContext ctx)
            {
                owner.EnterNodeCopyCsvClauseOption(node, ctx);
            }
            protected override void ExitNode(PgCopyCsvClauseOption node, TContext ctx)
            {
                owner.ExitNodeCopyCsvClauseOption(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyDelimitersOption nodes to the provider's CopyDelimitersOption methods,
        /// separate from the CopyWithDelimiter set above.
        /// </summary>
        private class CopyDelimitersOptionDelegate : AstDelegate<PgCopyDelimitersOption, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyDelimitersOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(PgCopyDelimitersOption node, TContext ctx)
            {
                owner.VisitCopyDelimitersOption(node, ctx);
            }
            protected override void BeforeChildren(PgCopyDelimitersOption node, TContext ctx)
            {
                owner.BeforeChildrenCopyDelimitersOption(node, ctx);
            }
            protected override void AfterChildren(PgCopyDelimitersOption node, TContext ctx)
            {
                owner.AfterChildrenCopyDelimitersOption(node, ctx);
            }
            protected override void EnterNode(PgCopyDelimitersOption node, TContext ctx)
            {
                owner.EnterNodeCopyDelimitersOption(node, ctx);
            }
            protected override void ExitNode(PgCopyDelimitersOption node, TContext ctx)
            {
                owner.ExitNodeCopyDelimitersOption(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyFromOrToClauseOption nodes to the provider methods ending in
        /// CopyFromOrToClauseOption.
        /// </summary>
        private class CopyFromOrToClauseOptionDelegate : AstDelegate<PgCopyFromOrToClauseOption, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyFromOrToClauseOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(PgCopyFromOrToClauseOption node, TContext ctx)
            {
                owner.VisitCopyFromOrToClauseOption(node, ctx);
            }
            protected override void BeforeChildren(PgCopyFromOrToClauseOption node, TContext ctx)
            {
                owner.BeforeChildrenCopyFromOrToClauseOption(node, ctx);
            }
            protected override void AfterChildren(PgCopyFromOrToClauseOption node, TContext ctx)
            {
                owner.AfterChildrenCopyFromOrToClauseOption(node, ctx);
            }
            protected override void EnterNode(PgCopyFromOrToClauseOption node, TContext ctx)
            {
                owner.EnterNodeCopyFromOrToClauseOption(node, ctx);
            }
            protected override void ExitNode(PgCopyFromOrToClauseOption node, TContext ctx)
            {
                owner.ExitNodeCopyFromOrToClauseOption(node, ctx);
            }
        }

        /// <summary>
        /// Binds PgCopyWhereClauseOption nodes to the provider methods ending in
        /// CopyWhereClauseOption.
        /// </summary>
        private class CopyWhereClauseOptionDelegate : AstDelegate<PgCopyWhereClauseOption, TContext>
        {
            private readonly PgDelegateProvider<TContext> owner;
            public CopyWhereClauseOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            /// <summary>
            /// The delegate passes the node on without reading it. Any handling of the clause's
            /// contents happens in VisitCopyWhereClauseOption.
            /// </summary>
            protected override void Visit(PgCopyWhereClauseOption node, TContext ctx)
            {
                owner.VisitCopyWhereClauseOption(node, ctx);
            }
            protected override void BeforeChildren(PgCopyWhereClauseOption node, TContext ctx)
            {
                owner.BeforeChildrenCopyWhereClauseOption(node, ctx);
            }
            protected override void AfterChildren(PgCopyWhereClauseOption node, TContext ctx)
            {
                owner.AfterChildrenCopyWhereClauseOption(node, ctx);
            }
            protected override void EnterNode(PgCopyWhereClauseOption node, TContext ctx)
            {
                owner.EnterNodeCopyWhereClauseOption(node, ctx);
            }
            protected override void ExitNode(PgCopyWhereClauseOption node, TContext ctx)
            {
                owner.ExitNodeCopyWhereClauseOption(node, ctx);
            }
        }

        private partial class CopyWithClauseOptionDelegate : AstDelegate<PgCopyWithClauseOption, TContext>
        {
            /// <summary>
            /// Provider for the PgCopyWithClauseOption hooks, readonly once the constructor sets
            /// it. The hooks in this class forward to the provider methods ending in
            /// CopyWithClauseOption.
            /// </summary>
            private readonly PgDelegateProvider<TContext> owner;
            /// <summary>
            /// As in the other delegates, request goes to the base unchanged and owner is kept as
            /// given, with no check that it is non-null.
            /// </summary>
            public CopyWithClauseOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request) { this.owner = owner; }
            protected override void Visit(PgCopyWithClauseOption node, TContext ctx)
            {
                owner.VisitCopyWithClauseOption(node, ctx);
            }
            protected override void BeforeChildren(PgCopyWithClauseOption node, TContext ctx)
            {
                owner.BeforeChildrenCopyWithClauseOption(node, ctx);
            }
            protected override void AfterChildren(PgCopyWithClauseOption node, TContext ctx)
            {
                owner.AfterChildrenCopyWithClauseOption(node, ctx);
            }
            /// <summary>
            /// EnterNode returns nothing. Any effect of EnterNodeCopyWithClauseOption reaches the
            /// rest of the traversal only through ctx, the provider, or the node it was given.
            /// </summary>
            protected override void EnterNode(PgCopyWithClauseOption node, TContext ctx)
            {
                owner.EnterNodeCopyWithClauseOption(node, ctx);
            }
        }
        #endregion
    }
}
