// Added: PgsDelegateProvider of the Pg script AST is used by the first commit (207's NzsDelegateProvider
// derives from it: the constructor taking the language services, CreateDelegate, to which the Netezza
// provider hands every node kind it does not adapt itself, and the five unit hooks its own unit hooks fall
// back to) but not held by it (nor under another name); written from that caller, with only those members.
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Pg.Script.Ast
{
    /// <summary>
    /// Root visitor provider of the Pg script language (extent 1, 16 node kinds). Of the Pg script kinds
    /// it adapts the unit; any other Pg script node gets no adapter and the walk passes on to its children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DelegateProviderBase.DelegateProviderRoot(1, 16)]
    public abstract class PgsDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        protected PgsDelegateProvider()
            : base(PgsLanguageServices.Instance)
        {
        }

        protected PgsDelegateProvider(LanguageServices language)
            : base(language)
        {
        }

        [DelegateProviderBase.DelegateRequest(1, 3, VisitorRequest.Visit)]
        protected virtual void VisitUnit(PgsUnit node, TContext ctx)
        {
        }

        [DelegateProviderBase.DelegateRequest(1, 3, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnit(PgsUnit node, TContext ctx)
        {
        }

        [DelegateProviderBase.DelegateRequest(1, 3, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnit(PgsUnit node, TContext ctx)
        {
        }

        [DelegateProviderBase.DelegateRequest(1, 3, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnit(PgsUnit node, TContext ctx)
        {
        }

        [DelegateProviderBase.DelegateRequest(1, 3, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnit(PgsUnit node, TContext ctx)
        {
        }

        /// <summary>The unit's adapter for the Pg script unit kind; no adapter for the other kinds.</summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            if (languageExtent == 1 && astType == PgsConstants.Unit)
                return new UnitDelegate(this, request);
            return null;
        }

        /// <summary>Calls the unit hooks of the owning provider.</summary>
        private class UnitDelegate : AstDelegate<PgsUnit, TContext>
        {
            private readonly PgsDelegateProvider<TContext> owner;

            public UnitDelegate(PgsDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(PgsUnit node, TContext ctx) => owner.VisitUnit(node, ctx);

            protected override void BeforeChildren(PgsUnit node, TContext ctx) => owner.BeforeChildrenUnit(node, ctx);

            protected override void AfterChildren(PgsUnit node, TContext ctx) => owner.AfterChildrenUnit(node, ctx);

            protected override void EnterNode(PgsUnit node, TContext ctx) => owner.EnterNodeUnit(node, ctx);

            protected override void ExitNode(PgsUnit node, TContext ctx) => owner.ExitNodeUnit(node, ctx);
        }
    }
}
