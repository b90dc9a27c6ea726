/*
 * Routes traversal callbacks for a set of script AST node kinds back to the enclosing provider.
 * Each private nested delegate derives from AstDelegate for one node type and keeps the provider
 * in an owner field. It overrides the five hooks Visit, BeforeChildren, AfterChildren, EnterNode
 * and ExitNode so that each one calls the provider method whose name joins the hook and the node
 * kind. The delegates do no work of their own: node and context pass through unchanged. Because
 * every hook returns void, any outcome must be recorded in the context or in the provider. The
 * VisitorRequest given to each constructor goes only to the AstDelegate base.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection.Emit;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;


namespace Miberia.Ora.Script.Ast
{
    [DelegateProviderBase.DelegateProviderRoot(2, 109)]
    public abstract partial class OrasDelegateProvider<TContext> : OraDelegateProvider<TContext>
    {
        #region AstDelegate : OnOff
        private partial class OnOffKeywordDelegate
            : AstDelegate<OrasOnOffKeyword, TContext>
        {
            /// <summary>
            /// The exit hook for OrasOnOffKeyword nodes is routed to the provider through owner,
            /// with the node and context exactly as the base class supplied them.
            /// </summary>
            protected override void ExitNode(OrasOnOffKeyword node, TContext ctx)
            {
                // Nothing runs before or after this call and nothing catches exceptions, so
                // whatever ExitNodeOnOffKeyword does or throws is the whole effect of this hook.
                owner.ExitNodeOnOffKeyword(node, ctx);
            }
        }
        #endregion

        #region AstDelegate : ParameterKind
        /// <summary>
        /// Binds OrasParameterKind nodes to the provider's ParameterKind methods. Closing the
        /// generic AstDelegate over the concrete node type means each hook already receives an
        /// OrasParameterKind, so the provider methods need no casts.
        /// </summary>
        private class ParameterKindDelegate
            : AstDelegate<OrasParameterKind, TContext>
        {
            /// <summary>
            /// The provider every hook calls into. It is readonly, so a delegate stays bound to the
            /// one provider passed at construction for its whole life.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            /// <summary>
            /// owner is stored without a null check and every hook dereferences it, so it must be
            /// non-null. request goes to the base constructor and is not kept in this class.
            /// </summary>
            public ParameterKindDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// There is no fallback here: the effect of visiting an OrasParameterKind is entirely
			/// what the provider's VisitParameterKind does.
			/// </summary>
			protected override void Visit(OrasParameterKind node, TContext ctx)
            {
                owner.VisitParameterKind(node, ctx);
            }
			protected override void BeforeChildren(OrasParameterKind node, TContext ctx)
            {
                owner.BeforeChildrenParameterKind(node, ctx);
            }
            /// <summary>
            /// Each override must call the provider method named after the same hook. Swapping,
            /// say, AfterChildren for BeforeChildren would still compile, because both take the
            /// same node and context types.
            /// </summary>
            protected override void AfterChildren(OrasParameterKind node, TContext ctx)
            {
                owner.AfterChildrenParameterKind(node, ctx);
            }
            protected override void EnterNode(OrasParameterKind node, TContext ctx)
            {
                owner.EnterNodeParameterKind(node, ctx);
            }
            protected override void ExitNode(OrasParameterKind node, TContext ctx)
            {
                owner.ExitNodeParameterKind(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : PositionKeyword
        /// <summary>
        /// Binds OrasPositionKeyword nodes to the provider, one forwarding override per hook. Being
        /// private and nested, this delegate can only be constructed by code inside the provider.
        /// </summary>
        private class PositionKeywordDelegate
            : AstDelegate<OrasPositionKeyword, TContext>
        {
            /// <summary>
            /// The target of all five forwards. As a nested type of the generic provider, this
            /// delegate shares the provider's TContext rather than declaring its own.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            /// <summary>
            /// Both arguments come from the caller. The delegate itself never reads request after
            /// handing it to AstDelegate.
            /// </summary>
            public PositionKeywordDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(OrasPositionKeyword node, TContext ctx)
            {
                owner.VisitPositionKeyword(node, ctx);
            }
			/// <summary>
			/// ctx is passed by value, so if TContext is a value type the provider works on a copy
			/// and its changes do not reach the caller. With a reference type, both sides see the
			/// same object.
			/// </summary>
			protected override void BeforeChildren(OrasPositionKeyword node, TContext ctx)
            {
                owner.BeforeChildrenPositionKeyword(node, ctx);
            }
            protected override void AfterChildren(OrasPositionKeyword node, TContext ctx)
            {
                owner.AfterChildrenPositionKeyword(node, ctx);
            }
            protected override void EnterNode(OrasPositionKeyword node, TContext ctx)
            {
                owner.EnterNodePositionKeyword(node, ctx);
            }
            protected override void ExitNode(OrasPositionKeyword node, TContext ctx)
            {
                owner.ExitNodePositionKeyword(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : PrintKeyword
        /// <summary>
        /// Binds OrasPrintKeyword nodes to the provider. The provider method name is the hook name
        /// followed by the node kind, for example BeforeChildren plus PrintKeyword gives
        /// BeforeChildrenPrintKeyword.
        /// </summary>
        private class PrintKeywordDelegate
            : AstDelegate<OrasPrintKeyword, TContext>
        {
            /// <summary>
            /// Only the constructor assigns this field. There is no setter, so moving a delegate to
            /// another provider means building a new one.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            public PrintKeywordDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Renaming VisitPrintKeyword on the provider breaks this call at compile time, which
			/// keeps the two sides in step.
			/// </summary>
			protected override void Visit(OrasPrintKeyword node, TContext ctx)
            {
                owner.VisitPrintKeyword(node, ctx);
            }
			protected override void BeforeChildren(OrasPrintKeyword node, TContext ctx)
            {
                owner.BeforeChildrenPrintKeyword(node, ctx);
            }
            /// <summary>
            /// Like the other hooks, this returns nothing. Whatever the provider computes after the
            /// children of an OrasPrintKeyword must be stored in ctx or in the provider itself.
            /// </summary>
            protected override void AfterChildren(OrasPrintKeyword node, TContext ctx)
            {
                owner.AfterChildrenPrintKeyword(node, ctx);
            }
            protected override void EnterNode(OrasPrintKeyword node, TContext ctx)
            {
                owner.EnterNodePrintKeyword(node, ctx);
            }
            protected override void ExitNode(OrasPrintKeyword node, TContext ctx)
            {
                owner.ExitNodePrintKeyword(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : PrintSpecKeyword
        /// <summary>
        /// Binds OrasPrintSpecKeyword nodes to the provider's PrintSpecKeyword methods. Apart from
        /// the node type, it follows the same shape as its sibling delegates.
        /// </summary>
        private class PrintSpecKeywordDelegate
            : AstDelegate<OrasPrintSpecKeyword, TContext>
        {
            /// <summary>
            /// Holds the provider instance whose PrintSpecKeyword methods receive each callback for
            /// this node type.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            /// <summary>
            /// The base call runs before owner is assigned. Nothing in this class uses owner until
            /// a hook fires, so that order causes no problem here.
            /// </summary>
            public PrintSpecKeywordDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(OrasPrintSpecKeyword node, TContext ctx)
            {
                owner.VisitPrintSpecKeyword(node, ctx);
            }
			protected override void BeforeChildren(OrasPrintSpecKeyword node, TContext ctx)
            {
                owner.BeforeChildrenPrintSpecKeyword(node, ctx);
            }
            protected override void AfterChildren(OrasPrintSpecKeyword node, TContext ctx)
            {
                owner.AfterChildrenPrintSpecKeyword(node, ctx);
            }
            /// <summary>
            /// An exception from EnterNodePrintSpecKeyword passes straight out of this override,
            /// since nothing here catches it.
            /// </summary>
            protected override void EnterNode(OrasPrintSpecKeyword node, TContext ctx)
            {
                owner.EnterNodePrintSpecKeyword(node, ctx);
            }
            protected override void ExitNode(OrasPrintSpecKeyword node, TContext ctx)
            {
                owner.ExitNodePrintSpecKeyword(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : Punctuator
        /// <summary>
        /// Binds OrasPunctuator nodes to the provider. The delegate holds no per-node state, so one
        /// instance can serve any number of punctuator nodes.
        /// </summary>
        private class PunctuatorDelegate
            : AstDelegate<OrasPunctuator, TContext>
        {
            /// <summary>
            /// The only state the delegate carries. Every callback for an OrasPunctuator reaches
            /// the provider through this reference.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            public PunctuatorDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// The node is passed on unchanged. The provider decides whether to read or alter the
			/// punctuator; this method does neither.
			/// </summary>
			protected override void Visit(OrasPunctuator node, TContext ctx)
            {
                owner.VisitPunctuator(node, ctx);
            }
			protected override void BeforeChildren(OrasPunctuator node, TContext ctx)
            {
                owner.BeforeChildrenPunctuator(node, ctx);
            }
            /// <summary>
            /// Forwards the after-children callback. When it runs relative to the other hooks is up
            /// to the AstDelegate base, not this override.
            /// </summary>
            protected override void AfterChildren(OrasPunctuator node, TContext ctx)
            {
                owner.AfterChildrenPunctuator(node, ctx);
            }
            protected override void EnterNode(OrasPunctuator node, TContext ctx)
            {
                owner.EnterNodePunctuator(node, ctx);
            }
            protected override void ExitNode(OrasPunctuator node, TContext ctx)
            {
                owner.ExitNodePunctuator(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : ShowOptionKeyword
        /// <summary>
        /// Binds OrasShowOptionKeyword nodes to the provider's ShowOptionKeyword methods, with a
        /// typed override for each of the five hooks.
        /// </summary>
        private class ShowOptionKeywordDelegate
            : AstDelegate<OrasShowOptionKeyword, TContext>
        {
            /// <summary>
            /// The readonly link back to the provider. It must be set before the base class fires
            /// any hook, which the constructor does.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            /// <summary>
            /// Any provider instance can be passed, including a subclass of the abstract provider.
            /// The delegate stores whichever it is given.
            /// </summary>
            public ShowOptionKeywordDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(OrasShowOptionKeyword node, TContext ctx)
            {
                owner.VisitShowOptionKeyword(node, ctx);
            }
			protected override void BeforeChildren(OrasShowOptionKeyword node, TContext ctx)
            {
                owner.BeforeChildrenShowOptionKeyword(node, ctx);
            }
            /// <summary>
            /// After the children of an OrasShowOptionKeyword, control goes to
            /// AfterChildrenShowOptionKeyword with the same context object the earlier hooks
            /// received.
            /// </summary>
            protected override void AfterChildren(OrasShowOptionKeyword node, TContext ctx)
            {
                owner.AfterChildrenShowOptionKeyword(node, ctx);
            }
            protected override void EnterNode(OrasShowOptionKeyword node, TContext ctx)
            {
                owner.EnterNodeShowOptionKeyword(node, ctx);
            }
            protected override void ExitNode(OrasShowOptionKeyword node, TContext ctx)
            {
                owner.ExitNodeShowOptionKeyword(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : SpoolKeyword
        /// <summary>
        /// Binds OrasSpoolKeyword nodes to the provider. The five forwards are independent, so
        /// changing one hook's routing leaves the others as they are.
        /// </summary>
        private class SpoolKeywordDelegate
            : AstDelegate<OrasSpoolKeyword, TContext>
        {
            /// <summary>
            /// The provider that answers every SpoolKeyword callback from this delegate.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            /// <summary>
            /// A null owner is accepted here, but the first hook that fires would then throw
            /// NullReferenceException. Callers must pass a live provider.
            /// </summary>
            public SpoolKeywordDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(OrasSpoolKeyword node, TContext ctx)
            {
                owner.VisitSpoolKeyword(node, ctx);
            }
			protected override void BeforeChildren(OrasSpoolKeyword node, TContext ctx)
            {
                owner.BeforeChildrenSpoolKeyword(node, ctx);
            }
            protected override void AfterChildren(OrasSpoolKeyword node, TContext ctx)
            {
                owner.AfterChildrenSpoolKeyword(node, ctx);
            }
            /// <summary>
            /// Forwards entry into an OrasSpoolKeyword node to the provider. Any setup for that
            /// node belongs in EnterNodeSpoolKeyword, because this override does none.
            /// </summary>
            protected override void EnterNode(OrasSpoolKeyword node, TContext ctx)
            {
                owner.EnterNodeSpoolKeyword(node, ctx);
            }
            protected override void ExitNode(OrasSpoolKeyword node, TContext ctx)
            {
                owner.ExitNodeSpoolKeyword(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : StatementTermination
        /// <summary>
        /// Binds OrasStatementTermination nodes to the provider's StatementTermination methods.
        /// Typing the base class to this node keeps nodes of other kinds from reaching these hooks
        /// through this delegate.
        /// </summary>
        private class StatementTerminationDelegate
            : AstDelegate<OrasStatementTermination, TContext>
        {
            /// <summary>
            /// Readonly reference to the provider. It is not exposed, so only this delegate's own
            /// hooks use it.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            /// <summary>
            /// Mirrors the other delegate constructors: the request goes to the base and the
            /// provider is kept.
            /// </summary>
            public StatementTerminationDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(OrasStatementTermination node, TContext ctx)
            {
                owner.VisitStatementTermination(node, ctx);
            }
			protected override void BeforeChildren(OrasStatementTermination node, TContext ctx)
            {
                owner.BeforeChildrenStatementTermination(node, ctx);
            }
            protected override void AfterChildren(OrasStatementTermination node, TContext ctx)
            {
                owner.AfterChildrenStatementTermination(node, ctx);
            }
            protected override void EnterNode(OrasStatementTermination node, TContext ctx)
            {
                owner.EnterNodeStatementTermination(node, ctx);
            }
            /// <summary>
            /// Completes the set of five hooks for this node type. Each one makes exactly one call,
            /// with no condition or extra step.
            /// </summary>
            protected override void ExitNode(OrasStatementTermination node, TContext ctx)
            {
                owner.ExitNodeStatementTermination(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : SuccessFailureWarning
        /// <summary>
        /// Binds OrasSuccessFailureWarning nodes to the provider. Whatever this node holds is never
        /// read here; inspecting it is left to the provider's methods.
        /// </summary>
        private class SuccessFailureWarningDelegate
            : AstDelegate<OrasSuccessFailureWarning, TContext>
        {
            /// <summary>
            /// Target provider for the SuccessFailureWarning callbacks.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            public SuccessFailureWarningDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Passes the node and context straight to VisitSuccessFailureWarning and returns as
			/// soon as that call returns.
			/// </summary>
			protected override void Visit(OrasSuccessFailureWarning node, TContext ctx)
            {
                owner.VisitSuccessFailureWarning(node, ctx);
            }
			protected override void BeforeChildren(OrasSuccessFailureWarning node, TContext ctx)
            {
                owner.BeforeChildrenSuccessFailureWarning(node, ctx);
            }
            /// <summary>
            /// The after-children work for this node kind lives entirely in the provider. This
            /// override adds no step before or after the call.
            /// </summary>
            protected override void AfterChildren(OrasSuccessFailureWarning node, TContext ctx)
            {
                owner.AfterChildrenSuccessFailureWarning(node, ctx);
            }
            protected override void EnterNode(OrasSuccessFailureWarning node, TContext ctx)
            {
                owner.EnterNodeSuccessFailureWarning(node, ctx);
            }
            protected override void ExitNode(OrasSuccessFailureWarning node, TContext ctx)
            {
                owner.ExitNodeSuccessFailureWarning(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : TextArgument
        /// <summary>
        /// Binds OrasTextArgument nodes to the provider's TextArgument methods. No text is read or
        /// changed in this class.
        /// </summary>
        private class TextArgumentDelegate
            : AstDelegate<OrasTextArgument, TContext>
        {
            /// <summary>
            /// Holds the provider that receives all TextArgument callbacks. It never changes after
            /// construction.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider and hands request to AstDelegate. No other setup happens, so
            /// building a delegate is cheap.
            /// </summary>
            public TextArgumentDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(OrasTextArgument node, TContext ctx)
            {
                owner.VisitTextArgument(node, ctx);
            }
			protected override void BeforeChildren(OrasTextArgument node, TContext ctx)
            {
                owner.BeforeChildrenTextArgument(node, ctx);
            }
            /// <summary>
            /// Forwards the after-children callback for a text argument. ctx is the same value or
            /// reference the traversal passed in.
            /// </summary>
            protected override void AfterChildren(OrasTextArgument node, TContext ctx)
            {
                owner.AfterChildrenTextArgument(node, ctx);
            }
            protected override void EnterNode(OrasTextArgument node, TContext ctx)
            {
                owner.EnterNodeTextArgument(node, ctx);
            }
            protected override void ExitNode(OrasTextArgument node, TContext ctx)
            {
                owner.ExitNodeTextArgument(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : WheneverErrorKind
        /// <summary>
        /// Binds OrasWheneverErrorKind nodes to the provider. Like its siblings, it has no logic of
        /// its own beyond choosing which provider method to call.
        /// </summary>
        private class WheneverErrorKindDelegate
            : AstDelegate<OrasWheneverErrorKind, TContext>
        {
            /// <summary>
            /// The provider reference every WheneverErrorKind hook uses.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            public WheneverErrorKindDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(OrasWheneverErrorKind node, TContext ctx)
            {
                owner.VisitWheneverErrorKind(node, ctx);
            }
			/// <summary>
			/// BeforeChildren and AfterChildren are routed to separate provider methods, so the
			/// provider can act on either side of this node's children independently.
			/// </summary>
			protected override void BeforeChildren(OrasWheneverErrorKind node, TContext ctx)
            {
                owner.BeforeChildrenWheneverErrorKind(node, ctx);
            }
            protected override void AfterChildren(OrasWheneverErrorKind node, TContext ctx)
            {
                owner.AfterChildrenWheneverErrorKind(node, ctx);
            }
            protected override void EnterNode(OrasWheneverErrorKind node, TContext ctx)
            {
                owner.EnterNodeWheneverErrorKind(node, ctx);
            }
            /// <summary>
            /// Exit callback for OrasWheneverErrorKind. If the provider throws here, the exception
            /// is not handled in this class.
            /// </summary>
            protected override void ExitNode(OrasWheneverErrorKind node, TContext ctx)
            {
                owner.ExitNodeWheneverErrorKind(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : WrappedLine
        /// <summary>
        /// Binds OrasWrappedLine nodes to the provider's WrappedLine methods, one typed forward for
        /// each hook.
        /// </summary>
        private class WrappedLineDelegate
            : AstDelegate<OrasWrappedLine, TContext>
        {
            /// <summary>
            /// Ties this delegate to one provider. It is readonly, so it is only ever assigned
            /// inside the constructor.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            /// <summary>
            /// The provider passed here is the one whose WrappedLine methods will run. The request
            /// is for the base class only.
            /// </summary>
            public WrappedLineDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(OrasWrappedLine node, TContext ctx)
            {
                owner.VisitWrappedLine(node, ctx);
            }
			protected override void BeforeChildren(OrasWrappedLine node, TContext ctx)
            {
                owner.BeforeChildrenWrappedLine(node, ctx);
            }
            protected override void AfterChildren(OrasWrappedLine node, TContext ctx)
            {
                owner.AfterChildrenWrappedLine(node, ctx);
            }
            /// <summary>
            /// Entry into a wrapped line goes to EnterNodeWrappedLine. This delegate keeps no
            /// record of having entered the node.
            /// </summary>
            protected override void EnterNode(OrasWrappedLine node, TContext ctx)
            {
                owner.EnterNodeWrappedLine(node, ctx);
            }
            protected override void ExitNode(OrasWrappedLine node, TContext ctx)
            {
                owner.ExitNodeWrappedLine(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : WrappedTruncatedKeyword
        /// <summary>
        /// Binds OrasWrappedTruncatedKeyword nodes to the provider. Only node type and method names
        /// differ from the other delegates here.
        /// </summary>
        private class WrappedTruncatedKeywordDelegate
            : AstDelegate<OrasWrappedTruncatedKeyword, TContext>
        {
            /// <summary>
            /// The provider that answers this delegate's callbacks.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            public WrappedTruncatedKeywordDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// With no logic between the call and the return, the visit result for this node kind
			/// is whatever VisitWrappedTruncatedKeyword leaves in ctx or in the provider.
			/// </summary>
			protected override void Visit(OrasWrappedTruncatedKeyword node, TContext ctx)
            {
                owner.VisitWrappedTruncatedKeyword(node, ctx);
            }
			protected override void BeforeChildren(OrasWrappedTruncatedKeyword node, TContext ctx)
            {
                owner.BeforeChildrenWrappedTruncatedKeyword(node, ctx);
            }
            protected override void AfterChildren(OrasWrappedTruncatedKeyword node, TContext ctx)
            {
                owner.AfterChildrenWrappedTruncatedKeyword(node, ctx);
            }
            protected override void EnterNode(OrasWrappedTruncatedKeyword node, TContext ctx)
            {
                owner.EnterNodeWrappedTruncatedKeyword(node, ctx);
            }
            protected override void ExitNode(OrasWrappedTruncatedKeyword node, TContext ctx)
            {
                owner.ExitNodeWrappedTruncatedKeyword(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : DeclarationItemStat
        /// <summary>
        /// Binds OrasDeclarationItemStat nodes to the provider's DeclarationItemStat methods, with
        /// the node kept at its concrete type throughout.
        /// </summary>
        private class DeclarationItemStatDelegate
            : AstDelegate<OrasDeclarationItemStat, TContext>
        {
            /// <summary>
            /// The readonly provider reference the DeclarationItemStat hooks share.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            /// <summary>
            /// owner must be non-null, because every hook dereferences it without checking.
            /// </summary>
            public DeclarationItemStatDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(OrasDeclarationItemStat node, TContext ctx)
            {
                owner.VisitDeclarationItemStat(node, ctx);
            }
			protected override void BeforeChildren(OrasDeclarationItemStat node, TContext ctx)
            {
                owner.BeforeChildrenDeclarationItemStat(node, ctx);
            }
            protected override void AfterChildren(OrasDeclarationItemStat node, TContext ctx)
            {
                owner.AfterChildrenDeclarationItemStat(node, ctx);
            }
            /// <summary>
            /// Forwards node entry. Whether children are then visited is decided outside this
            /// class, since the override returns nothing that could affect it.
            /// </summary>
            protected override void EnterNode(OrasDeclarationItemStat node, TContext ctx)
            {
                owner.EnterNodeDeclarationItemStat(node, ctx);
            }
            protected override void ExitNode(OrasDeclarationItemStat node, TContext ctx)
            {
                owner.ExitNodeDeclarationItemStat(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : CreateWrappedElement
        /// <summary>
        /// Binds OrasCreateWrappedElement nodes to the provider. The five forwards each call a
        /// separately named provider method, so none of them share code.
        /// </summary>
        private class CreateWrappedElementDelegate
            : AstDelegate<OrasCreateWrappedElement, TContext>
        {
            /// <summary>
            /// Provider instance for the CreateWrappedElement callbacks.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            public CreateWrappedElementDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(OrasCreateWrappedElement node, TContext ctx)
            {
                owner.VisitCreateWrappedElement(node, ctx);
            }
			/// <summary>
			/// Passes the node to BeforeChildrenCreateWrappedElement before its children are
			/// handled, leaving any per-node work to the provider.
			/// </summary>
			protected override void BeforeChildren(OrasCreateWrappedElement node, TContext ctx)
            {
                owner.BeforeChildrenCreateWrappedElement(node, ctx);
            }
            protected override void AfterChildren(OrasCreateWrappedElement node, TContext ctx)
            {
                owner.AfterChildrenCreateWrappedElement(node, ctx);
            }
            protected override void EnterNode(OrasCreateWrappedElement node, TContext ctx)
            {
                owner.EnterNodeCreateWrappedElement(node, ctx);
            }
            protected override void ExitNode(OrasCreateWrappedElement node, TContext ctx)
            {
                owner.ExitNodeCreateWrappedElement(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : EmptyStat
        /// <summary>
        /// Binds OrasEmptyStat nodes to the provider. All five hooks are still forwarded, so the
        /// provider is notified at each stage even for this node kind.
        /// </summary>
        private class EmptyStatDelegate
            : AstDelegate<OrasEmptyStat, TContext>
        {
            /// <summary>
            /// The provider all EmptyStat hooks call into.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            public EmptyStatDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards the visit unchanged. An empty statement gets no special treatment in this
			/// class.
			/// </summary>
			protected override void Visit(OrasEmptyStat node, TContext ctx)
            {
                owner.VisitEmptyStat(node, ctx);
            }
			protected override void BeforeChildren(OrasEmptyStat node, TContext ctx)
            {
                owner.BeforeChildrenEmptyStat(node, ctx);
            }
            protected override void AfterChildren(OrasEmptyStat node, TContext ctx)
            {
                owner.AfterChildrenEmptyStat(node, ctx);
            }
            protected override void EnterNode(OrasEmptyStat node, TContext ctx)
            {
                owner.EnterNodeEmptyStat(node, ctx);
            }
            protected override void ExitNode(OrasEmptyStat node, TContext ctx)
            {
                owner.ExitNodeEmptyStat(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : StatWithTermination
        /// <summary>
        /// Binds OrasStatWithTermination nodes to the provider's StatWithTermination methods.
        /// </summary>
        private class StatWithTerminationDelegate
            : AstDelegate<OrasStatWithTermination, TContext>
        {
            /// <summary>
            /// Readonly link from this delegate to its provider.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            public StatWithTerminationDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(OrasStatWithTermination node, TContext ctx)
            {
                owner.VisitStatWithTermination(node, ctx);
            }
			protected override void BeforeChildren(OrasStatWithTermination node, TContext ctx)
            {
                owner.BeforeChildrenStatWithTermination(node, ctx);
            }
            /// <summary>
            /// Runs after the children of a terminated statement. Any result gathered from those
            /// children must already be in ctx or in the provider for
            /// AfterChildrenStatWithTermination to use it.
            /// </summary>
            protected override void AfterChildren(OrasStatWithTermination node, TContext ctx)
            {
                owner.AfterChildrenStatWithTermination(node, ctx);
            }
            protected override void EnterNode(OrasStatWithTermination node, TContext ctx)
            {
                owner.EnterNodeStatWithTermination(node, ctx);
            }
            protected override void ExitNode(OrasStatWithTermination node, TContext ctx)
            {
                owner.ExitNodeStatWithTermination(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : Unit
        /// <summary>
        /// Binds OrasUnit nodes to the provider. Callbacks for this node type reach the provider
        /// only through the calls below.
        /// </summary>
        private class UnitDelegate
            : AstDelegate<OrasUnit, TContext>
        {
            /// <summary>
            /// The provider receiving every Unit callback.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            public UnitDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards the visit of a unit with the caller's context. This override creates no new
			/// context and changes none.
			/// </summary>
			protected override void Visit(OrasUnit node, TContext ctx)
            {
                owner.VisitUnit(node, ctx);
            }
			protected override void BeforeChildren(OrasUnit node, TContext ctx)
            {
                owner.BeforeChildrenUnit(node, ctx);
            }
            protected override void AfterChildren(OrasUnit node, TContext ctx)
            {
                owner.AfterChildrenUnit(node, ctx);
            }
            protected override void EnterNode(OrasUnit node, TContext ctx)
            {
                owner.EnterNodeUnit(node, ctx);
            }
            /// <summary>
            /// Forwards the exit from a unit. Any final processing for the node is done in
            /// ExitNodeUnit.
            /// </summary>
            protected override void ExitNode(OrasUnit node, TContext ctx)
            {
                owner.ExitNodeUnit(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : Whitespace
        /// <summary>
        /// Binds OrasWhitespace nodes to the provider. Whitespace nodes get the same five hooks as
        /// every other node type in this provider.
        /// </summary>
        private class WhitespaceDelegate
            : AstDelegate<OrasWhitespace, TContext>
        {
            /// <summary>
            /// Provider reference for the Whitespace hooks.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            public WhitespaceDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// The provider's VisitWhitespace alone decides what, if anything, happens for
			/// whitespace.
			/// </summary>
			protected override void Visit(OrasWhitespace node, TContext ctx)
            {
                owner.VisitWhitespace(node, ctx);
            }
			protected override void BeforeChildren(OrasWhitespace node, TContext ctx)
            {
                owner.BeforeChildrenWhitespace(node, ctx);
            }
            protected override void AfterChildren(OrasWhitespace node, TContext ctx)
            {
                owner.AfterChildrenWhitespace(node, ctx);
            }
            protected override void EnterNode(OrasWhitespace node, TContext ctx)
            {
                owner.EnterNodeWhitespace(node, ctx);
            }
            protected override void ExitNode(OrasWhitespace node, TContext ctx)
            {
                owner.ExitNodeWhitespace(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : WrappedBody
        /// <summary>
        /// Binds OrasWrappedBody nodes to the provider's WrappedBody methods.
        /// </summary>
        private class WrappedBodyDelegate
            : AstDelegate<OrasWrappedBody, TContext>
        {
            /// <summary>
            /// The provider that this delegate forwards to. It is set once in the constructor.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            public WrappedBodyDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(OrasWrappedBody node, TContext ctx)
            {
                owner.VisitWrappedBody(node, ctx);
            }
			protected override void BeforeChildren(OrasWrappedBody node, TContext ctx)
            {
                owner.BeforeChildrenWrappedBody(node, ctx);
            }
            /// <summary>
            /// Forwards the after-children callback for a wrapped body. Nothing is combined or
            /// returned here.
            /// </summary>
            protected override void AfterChildren(OrasWrappedBody node, TContext ctx)
            {
                owner.AfterChildrenWrappedBody(node, ctx);
            }
            protected override void EnterNode(OrasWrappedBody node, TContext ctx)
            {
                owner.EnterNodeWrappedBody(node, ctx);
            }
            protected override void ExitNode(OrasWrappedBody node, TContext ctx)
            {
                owner.ExitNodeWrappedBody(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : WrappedLineCompound
        /// <summary>
        /// Binds OrasWrappedLineCompound nodes to the provider. This is a separate delegate from
        /// the one for OrasWrappedLine, and its calls go to separately named provider methods.
        /// </summary>
        private class WrappedLineCompoundDelegate
            : AstDelegate<OrasWrappedLineCompound, TContext>
        {
            /// <summary>
            /// Readonly provider reference for the WrappedLineCompound hooks.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            public WrappedLineCompoundDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(OrasWrappedLineCompound node, TContext ctx)
            {
                owner.VisitWrappedLineCompound(node, ctx);
            }
			protected override void BeforeChildren(OrasWrappedLineCompound node, TContext ctx)
            {
                owner.BeforeChildrenWrappedLineCompound(node, ctx);
            }
            protected override void AfterChildren(OrasWrappedLineCompound node, TContext ctx)
            {
                owner.AfterChildrenWrappedLineCompound(node, ctx);
            }
            /// <summary>
            /// Forwards entry into the compound node. This is a distinct call from
            /// EnterNodeWrappedLine for single wrapped lines.
            /// </summary>
            protected override void EnterNode(OrasWrappedLineCompound node, TContext ctx)
            {
                owner.EnterNodeWrappedLineCompound(node, ctx);
            }
            protected override void ExitNode(OrasWrappedLineCompound node, TContext ctx)
            {
                owner.ExitNodeWrappedLineCompound(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : AcceptFormatOption
        /// <summary>
        /// Binds OrasAcceptFormatOption nodes to the provider's AcceptFormatOption methods.
        /// </summary>
        private class AcceptFormatOptionDelegate
            : AstDelegate<OrasAcceptFormatOption, TContext>
        {
            /// <summary>
            /// The provider that this delegate's hooks call.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            public AcceptFormatOptionDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Visit for this option goes straight to the provider with the node already typed as
			/// OrasAcceptFormatOption.
			/// </summary>
			protected override void Visit(OrasAcceptFormatOption node, TContext ctx)
            {
                owner.VisitAcceptFormatOption(node, ctx);
            }
			protected override void BeforeChildren(OrasAcceptFormatOption node, TContext ctx)
            {
                owner.BeforeChildrenAcceptFormatOption(node, ctx);
            }
            protected override void AfterChildren(OrasAcceptFormatOption node, TContext ctx)
            {
                owner.AfterChildrenAcceptFormatOption(node, ctx);
            }
            protected override void EnterNode(OrasAcceptFormatOption node, TContext ctx)
            {
                owner.EnterNodeAcceptFormatOption(node, ctx);
            }
            protected override void ExitNode(OrasAcceptFormatOption node, TContext ctx)
            {
                owner.ExitNodeAcceptFormatOption(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : AcceptPromptClause
        /// <summary>
        /// Binds OrasAcceptPromptClause nodes to the provider, forwarding each of the five hooks in
        /// turn.
        /// </summary>
        private class AcceptPromptClauseDelegate
            : AstDelegate<OrasAcceptPromptClause, TContext>
        {
            /// <summary>
            /// Provider reference for the AcceptPromptClause callbacks.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            public AcceptPromptClauseDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(OrasAcceptPromptClause node, TContext ctx)
            {
                owner.VisitAcceptPromptClause(node, ctx);
            }
			/// <summary>
			/// Before-children callback for the clause. Preparation for its children, if any,
			/// happens in the provider.
			/// </summary>
			protected override void BeforeChildren(OrasAcceptPromptClause node, TContext ctx)
            {
                owner.BeforeChildrenAcceptPromptClause(node, ctx);
            }
            protected override void AfterChildren(OrasAcceptPromptClause node, TContext ctx)
            {
                owner.AfterChildrenAcceptPromptClause(node, ctx);
            }
            protected override void EnterNode(OrasAcceptPromptClause node, TContext ctx)
            {
                owner.EnterNodeAcceptPromptClause(node, ctx);
            }
            protected override void ExitNode(OrasAcceptPromptClause node, TContext ctx)
            {
                owner.ExitNodeAcceptPromptClause(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : DataTypeOption
        /// <summary>
        /// Binds OrasDataTypeOption nodes to the provider's DataTypeOption methods.
        /// </summary>
        private class DataTypeOptionDelegate
            : AstDelegate<OrasDataTypeOption, TContext>
        {
            /// <summary>
            /// Readonly link to the provider.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            public DataTypeOptionDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(OrasDataTypeOption node, TContext ctx)
            {
                owner.VisitDataTypeOption(node, ctx);
            }
			protected override void BeforeChildren(OrasDataTypeOption node, TContext ctx)
            {
                owner.BeforeChildrenDataTypeOption(node, ctx);
            }
            protected override void AfterChildren(OrasDataTypeOption node, TContext ctx)
            {
                owner.AfterChildrenDataTypeOption(node, ctx);
            }
            /// <summary>
            /// Forwards entry into a data-type option node without checking or changing the node.
            /// </summary>
            protected override void EnterNode(OrasDataTypeOption node, TContext ctx)
            {
                owner.EnterNodeDataTypeOption(node, ctx);
            }
            protected override void ExitNode(OrasDataTypeOption node, TContext ctx)
            {
                owner.ExitNodeDataTypeOption(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : DefaultClause
        /// <summary>
        /// Binds OrasDefaultClause nodes to the provider. Each hook maps one-to-one to a
        /// DefaultClause method.
        /// </summary>
        private class DefaultClauseDelegate
            : AstDelegate<OrasDefaultClause, TContext>
        {
            /// <summary>
            /// The provider that handles DefaultClause callbacks.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            public DefaultClauseDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(OrasDefaultClause node, TContext ctx)
            {
                owner.VisitDefaultClause(node, ctx);
            }
			protected override void BeforeChildren(OrasDefaultClause node, TContext ctx)
            {
                owner.BeforeChildrenDefaultClause(node, ctx);
            }
            /// <summary>
            /// After-children callback for the clause. The call carries only the node and ctx, so
            /// any results from the children must already be stored in one of those or in the
            /// provider.
            /// </summary>
            protected override void AfterChildren(OrasDefaultClause node, TContext ctx)
            {
                owner.AfterChildrenDefaultClause(node, ctx);
            }
            protected override void EnterNode(OrasDefaultClause node, TContext ctx)
            {
                owner.EnterNodeDefaultClause(node, ctx);
            }
            protected override void ExitNode(OrasDefaultClause node, TContext ctx)
            {
                owner.ExitNodeDefaultClause(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : HideClause
        /// <summary>
        /// Binds OrasHideClause nodes to the provider's HideClause methods.
        /// </summary>
        private class HideClauseDelegate
            : AstDelegate<OrasHideClause, TContext>
        {
            /// <summary>
            /// Provider reference used by every HideClause hook.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            public HideClauseDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			/// <summary>
			/// Forwards the visit of a hide clause. Both the node and the context reach the
			/// provider as received.
			/// </summary>
			protected override void Visit(OrasHideClause node, TContext ctx)
            {
                owner.VisitHideClause(node, ctx);
            }
			protected override void BeforeChildren(OrasHideClause node, TContext ctx)
            {
                owner.BeforeChildrenHideClause(node, ctx);
            }
            protected override void AfterChildren(OrasHideClause node, TContext ctx)
            {
                owner.AfterChildrenHideClause(node, ctx);
            }
            protected override void EnterNode(OrasHideClause node, TContext ctx)
            {
                owner.EnterNodeHideClause(node, ctx);
            }
            protected override void ExitNode(OrasHideClause node, TContext ctx)
            {
                owner.ExitNodeHideClause(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : PromptOption
        /// <summary>
        /// Binds OrasPromptOption nodes to the provider's PromptOption methods, one typed forward
        /// per hook.
        /// </summary>
        private class PromptOptionDelegate
            : AstDelegate<OrasPromptOption, TContext>
        {
            /// <summary>
            /// Readonly reference to the provider.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            public PromptOptionDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(OrasPromptOption node, TContext ctx)
            {
                owner.VisitPromptOption(node, ctx);
            }
			protected override void BeforeChildren(OrasPromptOption node, TContext ctx)
            {
                owner.BeforeChildrenPromptOption(node, ctx);
            }
            protected override void AfterChildren(OrasPromptOption node, TContext ctx)
            {
                owner.AfterChildrenPromptOption(node, ctx);
            }
            protected override void EnterNode(OrasPromptOption node, TContext ctx)
            {
                owner.EnterNodePromptOption(node, ctx);
            }
            protected override void ExitNode(OrasPromptOption node, TContext ctx)
            {
                // Exit callback for a prompt option. The delegate keeps nothing across calls, so
                // this is its last involvement with the node.
                owner.ExitNodePromptOption(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : AttributeAliasOption
        /// <summary>
        /// Binds OrasAttributeAliasOption nodes to the provider's AttributeAliasOption methods.
        /// </summary>
        private class AttributeAliasOptionDelegate
            : AstDelegate<OrasAttributeAliasOption, TContext>
        {
            /// <summary>
            /// Provider that receives the AttributeAliasOption callbacks.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
            public AttributeAliasOptionDelegate (OrasDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
			protected override void Visit(OrasAttributeAliasOption node, TContext ctx)
            {
                owner.VisitAttributeAliasOption(node, ctx);
            }
			protected override void BeforeChildren(OrasAttributeAliasOption node, TContext ctx)
            {
                owner.BeforeChildrenAttributeAliasOption(node, ctx);
            }
            protected override void AfterChildren(OrasAttributeAliasOption node, TContext ctx)
            {
                owner.AfterChildrenAttributeAliasOption(node, ctx);
            }
            protected override void EnterNode(OrasAttributeAliasOption node, TContext ctx)
            {
                owner.EnterNodeAttributeAliasOption(node, ctx);
            }
            /// <summary>
            /// Forwards the exit from an attribute alias option to ExitNodeAttributeAliasOption.
            /// </summary>
            protected override void ExitNode(OrasAttributeAliasOption node, TContext ctx)
            {
                owner.ExitNodeAttributeAliasOption(node, ctx);
            }
		}
        #endregion

        #region AstDelegate : AttributeClearOption
        private partial class AttributeClearOptionDelegate
            : AstDelegate<OrasAttributeClearOption, TContext>
        {
            /// <summary>
            /// Readonly provider reference for the OrasAttributeClearOption delegate. It can only
            /// be assigned in a constructor of this class.
            /// </summary>
            readonly OrasDelegateProvider<TContext> owner;
        }
        #endregion
    }
}
