/*
 * Supplies visitor delegates for Oracle in-memory, mapping-table, physical-property, pctthreshold
 * and prefix-compression syntax nodes, with one nested class for each node type inside
 * OraDelegateProvider<TContext>. Each class derives from AstDelegate<T, TContext>. Each hook it
 * overrides passes the node and context straight to a method on the owning provider, named by the
 * hook plus the node type without its Ora prefix. All real behaviour therefore sits in the
 * provider, and these classes decide nothing themselves. When each hook fires is set by
 * AstDelegate, so the order in which EnterNode, Visit, BeforeChildren, AfterChildren and ExitNode
 * reach the provider follows that base class. Anything that must last across hooks travels in ctx
 * or lives in the provider.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast
{
    #region Delegate Provider

    /// <summary>
    /// Zenletia AST Delegate Provider. 
    /// </summary>
    /// <typeparam name="TContext">Context type</typeparam>
    public abstract partial class OraDelegateProvider<TContext>
        : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        #region Visit List Delegate Definitions

        private partial class InmemoryColumItemDelegate
            : AstDelegate<OraInmemoryColumItem, TContext>
        {
            /// <summary>
            /// Forwards the after-children hook for an OraInmemoryColumItem node to the provider;
            /// the node type keeps its own spelling, so the target is
            /// AfterChildrenInmemoryColumItem.
            /// </summary>
            protected override void AfterChildren(
                OraInmemoryColumItem node,
                TContext ctx)
            {
                // The node and ctx go on exactly as received; no state is read or changed here, so
                // whatever the provider stores in ctx is what later hooks see.
                owner.AfterChildrenInmemoryColumItem(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraInmemoryColumItem; the class adds no logic, so changing behaviour
            /// means changing the provider's EnterNodeInmemoryColumItem, not this override.
            /// </summary>
            protected override void EnterNode(
                OraInmemoryColumItem node,
                TContext ctx)
            {
                // A plain pass-through: there is no check or branch between the base class calling
                // this hook and the provider receiving it.
                owner.EnterNodeInmemoryColumItem(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraInmemoryColumItem, routed like the other two overrides in this
            /// class to the provider method with the matching suffix.
            /// </summary>
            protected override void ExitNode(
                OraInmemoryColumItem node,
                TContext ctx)
            {
                // If the provider's method throws, the exception is not caught here and propagates
                // back into the base class's traversal.
                owner.ExitNodeInmemoryColumItem(node, ctx);
            }
        }

        #endregion

        #region Section Delegate Definitions

        /// <summary>
        /// Adapter that lets the visitor infrastructure reach the provider for OraInmemoryColumns
        /// nodes. For example, a Visit call on such a node ends in owner.VisitInmemoryColumns with
        /// the same node and ctx.
        /// </summary>
        private class InmemoryColumnsDelegate
            : AstDelegate<OraInmemoryColumns, TContext>
        {
            /// <summary>
            /// The provider that every hook of this delegate calls into; being readonly, it is
            /// fixed once the constructor finishes.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the provider that will receive the hooks and a VisitorRequest that is handed
            /// unchanged to AstDelegate's constructor.
            /// </summary>
            public InmemoryColumnsDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                // The constructor does not check owner for null; a null owner would surface only
                // as a NullReferenceException on the first forwarded hook.
                this.owner = owner;
            }

            /// <summary>
            /// Main visit hook for OraInmemoryColumns, sent to the provider with no preprocessing.
            /// </summary>
            protected override void Visit(OraInmemoryColumns node, TContext ctx)
            {
                // Because this is a nested class, the call can reach provider members even if they
                // are protected or private.
                owner.VisitInmemoryColumns(node, ctx);
            }

            /// <summary>
            /// Runs the provider's BeforeChildrenInmemoryColumns; whether and when children are
            /// walked is decided by the base class, not here.
            /// </summary>
            protected override void BeforeChildren(
                OraInmemoryColumns node,
                TContext ctx)
            {
                owner.BeforeChildrenInmemoryColumns(node, ctx);
            }

            /// <summary>
            /// Runs the provider's AfterChildrenInmemoryColumns with the same ctx instance the
            /// earlier hooks received.
            /// </summary>
            protected override void AfterChildren(
                OraInmemoryColumns node,
                TContext ctx)
            {
                owner.AfterChildrenInmemoryColumns(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraInmemoryColumns, delegated unchanged.
            /// </summary>
            protected override void EnterNode(
                OraInmemoryColumns node,
                TContext ctx)
            {
                owner.EnterNodeInmemoryColumns(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraInmemoryColumns, delegated unchanged; nothing is cleaned up in this
            /// class because it holds no state besides owner.
            /// </summary>
            protected override void ExitNode(
                OraInmemoryColumns node,
                TContext ctx)
            {
                owner.ExitNodeInmemoryColumns(node, ctx);
            }
        }


        /// <summary>
        /// Routes the OraInmemoryDistribute hooks to the provider's ...InmemoryDistribute methods,
        /// one override per hook.
        /// </summary>
        private class InmemoryDistributeDelegate
            : AstDelegate<OraInmemoryDistribute, TContext>
        {
            /// <summary>
            /// Target of all five forwarded calls in this delegate.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider after passing request to the base; the request itself is not
            /// kept in this class.
            /// </summary>
            public InmemoryDistributeDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraInmemoryDistribute goes to owner.VisitInmemoryDistribute.
            /// </summary>
            protected override void Visit(OraInmemoryDistribute node, TContext ctx)
            {
                owner.VisitInmemoryDistribute(node, ctx);
            }

            /// <summary>
            /// Before-children hook, forwarded with node and ctx untouched.
            /// </summary>
            protected override void BeforeChildren(
                OraInmemoryDistribute node,
                TContext ctx)
            {
                owner.BeforeChildrenInmemoryDistribute(node, ctx);
            }

            /// <summary>
            /// After-children hook, forwarded with node and ctx untouched.
            /// </summary>
            protected override void AfterChildren(
                OraInmemoryDistribute node,
                TContext ctx)
            {
                owner.AfterChildrenInmemoryDistribute(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraInmemoryDistribute.
            /// </summary>
            protected override void EnterNode(
                OraInmemoryDistribute node,
                TContext ctx)
            {
                owner.EnterNodeInmemoryDistribute(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraInmemoryDistribute.
            /// </summary>
            protected override void ExitNode(
                OraInmemoryDistribute node,
                TContext ctx)
            {
                owner.ExitNodeInmemoryDistribute(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraInmemoryDistributeAutoOrBy nodes. To trace the naming rule, Ora is
        /// dropped and the hook name is prefixed, so Visit reaches VisitInmemoryDistributeAutoOrBy
        /// and ExitNode reaches ExitNodeInmemoryDistributeAutoOrBy.
        /// </summary>
        private class InmemoryDistributeAutoOrByDelegate
            : AstDelegate<OraInmemoryDistributeAutoOrBy, TContext>
        {
            /// <summary>
            /// Provider reference used by every override below.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The VisitorRequest goes to AstDelegate unchanged; only owner is kept here.
            /// </summary>
            public InmemoryDistributeAutoOrByDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit hook for OraInmemoryDistributeAutoOrBy.
            /// </summary>
            protected override void Visit(
                OraInmemoryDistributeAutoOrBy node,
                TContext ctx)
            {
                owner.VisitInmemoryDistributeAutoOrBy(node, ctx);
            }

            /// <summary>
            /// Forwards before the children of this node are handled, as scheduled by the base
            /// class.
            /// </summary>
            protected override void BeforeChildren(
                OraInmemoryDistributeAutoOrBy node,
                TContext ctx)
            {
                owner.BeforeChildrenInmemoryDistributeAutoOrBy(node, ctx);
            }

            /// <summary>
            /// Forwards after the children of this node are handled.
            /// </summary>
            protected override void AfterChildren(
                OraInmemoryDistributeAutoOrBy node,
                TContext ctx)
            {
                owner.AfterChildrenInmemoryDistributeAutoOrBy(node, ctx);
            }

            /// <summary>
            /// Enter hook, forwarded unchanged.
            /// </summary>
            protected override void EnterNode(
                OraInmemoryDistributeAutoOrBy node,
                TContext ctx)
            {
                owner.EnterNodeInmemoryDistributeAutoOrBy(node, ctx);
            }

            /// <summary>
            /// Exit hook, forwarded unchanged.
            /// </summary>
            protected override void ExitNode(
                OraInmemoryDistributeAutoOrBy node,
                TContext ctx)
            {
                owner.ExitNodeInmemoryDistributeAutoOrBy(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraInmemoryDistributeBy, a node type separate from
        /// OraInmemoryDistributeAutoOrBy above, so the two have distinct provider methods and can
        /// be handled differently.
        /// </summary>
        private class InmemoryDistributeByDelegate
            : AstDelegate<OraInmemoryDistributeBy, TContext>
        {
            /// <summary>
            /// Provider receiving the OraInmemoryDistributeBy hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Same construction pattern as the other delegates: request to the base, provider to
            /// the field.
            /// </summary>
            public InmemoryDistributeByDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraInmemoryDistributeBy.
            /// </summary>
            protected override void Visit(
                OraInmemoryDistributeBy node,
                TContext ctx)
            {
                owner.VisitInmemoryDistributeBy(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraInmemoryDistributeBy.
            /// </summary>
            protected override void BeforeChildren(
                OraInmemoryDistributeBy node,
                TContext ctx)
            {
                owner.BeforeChildrenInmemoryDistributeBy(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraInmemoryDistributeBy.
            /// </summary>
            protected override void AfterChildren(
                OraInmemoryDistributeBy node,
                TContext ctx)
            {
                owner.AfterChildrenInmemoryDistributeBy(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraInmemoryDistributeBy.
            /// </summary>
            protected override void EnterNode(
                OraInmemoryDistributeBy node,
                TContext ctx)
            {
                owner.EnterNodeInmemoryDistributeBy(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraInmemoryDistributeBy.
            /// </summary>
            protected override void ExitNode(
                OraInmemoryDistributeBy node,
                TContext ctx)
            {
                owner.ExitNodeInmemoryDistributeBy(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraInmemoryDistributeForService nodes, forwarding each hook to the
        /// provider's ...InmemoryDistributeForService method.
        /// </summary>
        private class InmemoryDistributeForServiceDelegate
            : AstDelegate<OraInmemoryDistributeForService, TContext>
        {
            /// <summary>
            /// Set once by the constructor and read by all five hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Builds the delegate around the given provider and visitor request.
            /// </summary>
            public InmemoryDistributeForServiceDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit hook for OraInmemoryDistributeForService.
            /// </summary>
            protected override void Visit(
                OraInmemoryDistributeForService node,
                TContext ctx)
            {
                owner.VisitInmemoryDistributeForService(node, ctx);
            }

            /// <summary>
            /// Before-children hook, no logic of its own.
            /// </summary>
            protected override void BeforeChildren(
                OraInmemoryDistributeForService node,
                TContext ctx)
            {
                owner.BeforeChildrenInmemoryDistributeForService(node, ctx);
            }

            /// <summary>
            /// After-children hook, no logic of its own.
            /// </summary>
            protected override void AfterChildren(
                OraInmemoryDistributeForService node,
                TContext ctx)
            {
                owner.AfterChildrenInmemoryDistributeForService(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraInmemoryDistributeForService.
            /// </summary>
            protected override void EnterNode(
                OraInmemoryDistributeForService node,
                TContext ctx)
            {
                owner.EnterNodeInmemoryDistributeForService(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraInmemoryDistributeForService.
            /// </summary>
            protected override void ExitNode(
                OraInmemoryDistributeForService node,
                TContext ctx)
            {
                owner.ExitNodeInmemoryDistributeForService(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraInmemoryDuplicate nodes; OraInmemoryDuplicateAll and
        /// OraInmemoryNoDuplicate have their own delegates below, so each of the three types
        /// reaches different provider methods.
        /// </summary>
        private class InmemoryDuplicateDelegate
            : AstDelegate<OraInmemoryDuplicate, TContext>
        {
            /// <summary>
            /// Provider receiving the OraInmemoryDuplicate hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Passes request to AstDelegate and keeps owner.
            /// </summary>
            public InmemoryDuplicateDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraInmemoryDuplicate goes to owner.VisitInmemoryDuplicate.
            /// </summary>
            protected override void Visit(OraInmemoryDuplicate node, TContext ctx)
            {
                owner.VisitInmemoryDuplicate(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraInmemoryDuplicate.
            /// </summary>
            protected override void BeforeChildren(
                OraInmemoryDuplicate node,
                TContext ctx)
            {
                owner.BeforeChildrenInmemoryDuplicate(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraInmemoryDuplicate.
            /// </summary>
            protected override void AfterChildren(
                OraInmemoryDuplicate node,
                TContext ctx)
            {
                owner.AfterChildrenInmemoryDuplicate(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraInmemoryDuplicate.
            /// </summary>
            protected override void EnterNode(
                OraInmemoryDuplicate node,
                TContext ctx)
            {
                owner.EnterNodeInmemoryDuplicate(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraInmemoryDuplicate.
            /// </summary>
            protected override void ExitNode(
                OraInmemoryDuplicate node,
                TContext ctx)
            {
                owner.ExitNodeInmemoryDuplicate(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraInmemoryDuplicateAll nodes, routed to the provider's
        /// ...InmemoryDuplicateAll methods.
        /// </summary>
        private class InmemoryDuplicateAllDelegate
            : AstDelegate<OraInmemoryDuplicateAll, TContext>
        {
            /// <summary>
            /// Readonly provider reference for this delegate.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Standard construction: request to the base, provider stored.
            /// </summary>
            public InmemoryDuplicateAllDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraInmemoryDuplicateAll.
            /// </summary>
            protected override void Visit(OraInmemoryDuplicateAll node, TContext ctx)
            {
                owner.VisitInmemoryDuplicateAll(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraInmemoryDuplicateAll.
            /// </summary>
            protected override void BeforeChildren(
                OraInmemoryDuplicateAll node,
                TContext ctx)
            {
                owner.BeforeChildrenInmemoryDuplicateAll(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraInmemoryDuplicateAll.
            /// </summary>
            protected override void AfterChildren(
                OraInmemoryDuplicateAll node,
                TContext ctx)
            {
                owner.AfterChildrenInmemoryDuplicateAll(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraInmemoryDuplicateAll.
            /// </summary>
            protected override void EnterNode(
                OraInmemoryDuplicateAll node,
                TContext ctx)
            {
                owner.EnterNodeInmemoryDuplicateAll(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraInmemoryDuplicateAll.
            /// </summary>
            protected override void ExitNode(
                OraInmemoryDuplicateAll node,
                TContext ctx)
            {
                owner.ExitNodeInmemoryDuplicateAll(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraInmemoryMemcompress. The Auto, For and No variants each have their own
        /// class, so a change here affects only this exact node type.
        /// </summary>
        private class InmemoryMemcompressDelegate
            : AstDelegate<OraInmemoryMemcompress, TContext>
        {
            /// <summary>
            /// Provider that receives the OraInmemoryMemcompress hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Hands request to the base and records the provider.
            /// </summary>
            public InmemoryMemcompressDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraInmemoryMemcompress.
            /// </summary>
            protected override void Visit(OraInmemoryMemcompress node, TContext ctx)
            {
                owner.VisitInmemoryMemcompress(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraInmemoryMemcompress.
            /// </summary>
            protected override void BeforeChildren(
                OraInmemoryMemcompress node,
                TContext ctx)
            {
                owner.BeforeChildrenInmemoryMemcompress(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraInmemoryMemcompress.
            /// </summary>
            protected override void AfterChildren(
                OraInmemoryMemcompress node,
                TContext ctx)
            {
                owner.AfterChildrenInmemoryMemcompress(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraInmemoryMemcompress.
            /// </summary>
            protected override void EnterNode(
                OraInmemoryMemcompress node,
                TContext ctx)
            {
                owner.EnterNodeInmemoryMemcompress(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraInmemoryMemcompress.
            /// </summary>
            protected override void ExitNode(
                OraInmemoryMemcompress node,
                TContext ctx)
            {
                owner.ExitNodeInmemoryMemcompress(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraInmemoryMemcompressAuto nodes, forwarding to the
        /// ...InmemoryMemcompressAuto provider methods.
        /// </summary>
        private class InmemoryMemcompressAutoDelegate
            : AstDelegate<OraInmemoryMemcompressAuto, TContext>
        {
            /// <summary>
            /// Provider reference, immutable after construction.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Constructs with the provider and visitor request.
            /// </summary>
            public InmemoryMemcompressAutoDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit hook for OraInmemoryMemcompressAuto.
            /// </summary>
            protected override void Visit(
                OraInmemoryMemcompressAuto node,
                TContext ctx)
            {
                owner.VisitInmemoryMemcompressAuto(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraInmemoryMemcompressAuto.
            /// </summary>
            protected override void BeforeChildren(
                OraInmemoryMemcompressAuto node,
                TContext ctx)
            {
                owner.BeforeChildrenInmemoryMemcompressAuto(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraInmemoryMemcompressAuto.
            /// </summary>
            protected override void AfterChildren(
                OraInmemoryMemcompressAuto node,
                TContext ctx)
            {
                owner.AfterChildrenInmemoryMemcompressAuto(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraInmemoryMemcompressAuto.
            /// </summary>
            protected override void EnterNode(
                OraInmemoryMemcompressAuto node,
                TContext ctx)
            {
                owner.EnterNodeInmemoryMemcompressAuto(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraInmemoryMemcompressAuto.
            /// </summary>
            protected override void ExitNode(
                OraInmemoryMemcompressAuto node,
                TContext ctx)
            {
                owner.ExitNodeInmemoryMemcompressAuto(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraInmemoryMemcompressFor nodes, forwarding to the
        /// ...InmemoryMemcompressFor provider methods.
        /// </summary>
        private class InmemoryMemcompressForDelegate
            : AstDelegate<OraInmemoryMemcompressFor, TContext>
        {
            /// <summary>
            /// Provider receiving this delegate's calls.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Request goes to the base; owner is kept for the hooks.
            /// </summary>
            public InmemoryMemcompressForDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit hook for OraInmemoryMemcompressFor.
            /// </summary>
            protected override void Visit(
                OraInmemoryMemcompressFor node,
                TContext ctx)
            {
                owner.VisitInmemoryMemcompressFor(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraInmemoryMemcompressFor.
            /// </summary>
            protected override void BeforeChildren(
                OraInmemoryMemcompressFor node,
                TContext ctx)
            {
                owner.BeforeChildrenInmemoryMemcompressFor(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraInmemoryMemcompressFor.
            /// </summary>
            protected override void AfterChildren(
                OraInmemoryMemcompressFor node,
                TContext ctx)
            {
                owner.AfterChildrenInmemoryMemcompressFor(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraInmemoryMemcompressFor.
            /// </summary>
            protected override void EnterNode(
                OraInmemoryMemcompressFor node,
                TContext ctx)
            {
                owner.EnterNodeInmemoryMemcompressFor(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraInmemoryMemcompressFor.
            /// </summary>
            protected override void ExitNode(
                OraInmemoryMemcompressFor node,
                TContext ctx)
            {
                owner.ExitNodeInmemoryMemcompressFor(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraInmemoryNoDuplicate nodes, kept apart from the Duplicate delegates so
        /// the provider can tell the cases apart by method.
        /// </summary>
        private class InmemoryNoDuplicateDelegate
            : AstDelegate<OraInmemoryNoDuplicate, TContext>
        {
            /// <summary>
            /// Provider reference for the OraInmemoryNoDuplicate hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Standard constructor: base gets request, field gets owner.
            /// </summary>
            public InmemoryNoDuplicateDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraInmemoryNoDuplicate.
            /// </summary>
            protected override void Visit(
                OraInmemoryNoDuplicate node,
                TContext ctx)
            {
                owner.VisitInmemoryNoDuplicate(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraInmemoryNoDuplicate.
            /// </summary>
            protected override void BeforeChildren(
                OraInmemoryNoDuplicate node,
                TContext ctx)
            {
                owner.BeforeChildrenInmemoryNoDuplicate(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraInmemoryNoDuplicate.
            /// </summary>
            protected override void AfterChildren(
                OraInmemoryNoDuplicate node,
                TContext ctx)
            {
                owner.AfterChildrenInmemoryNoDuplicate(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraInmemoryNoDuplicate.
            /// </summary>
            protected override void EnterNode(
                OraInmemoryNoDuplicate node,
                TContext ctx)
            {
                owner.EnterNodeInmemoryNoDuplicate(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraInmemoryNoDuplicate.
            /// </summary>
            protected override void ExitNode(
                OraInmemoryNoDuplicate node,
                TContext ctx)
            {
                owner.ExitNodeInmemoryNoDuplicate(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraInmemoryNoMemcompress nodes, routed to the ...InmemoryNoMemcompress
        /// provider methods.
        /// </summary>
        private class InmemoryNoMemcompressDelegate
            : AstDelegate<OraInmemoryNoMemcompress, TContext>
        {
            /// <summary>
            /// Provider that handles OraInmemoryNoMemcompress.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Passes request on and stores the provider.
            /// </summary>
            public InmemoryNoMemcompressDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraInmemoryNoMemcompress.
            /// </summary>
            protected override void Visit(
                OraInmemoryNoMemcompress node,
                TContext ctx)
            {
                owner.VisitInmemoryNoMemcompress(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraInmemoryNoMemcompress.
            /// </summary>
            protected override void BeforeChildren(
                OraInmemoryNoMemcompress node,
                TContext ctx)
            {
                owner.BeforeChildrenInmemoryNoMemcompress(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraInmemoryNoMemcompress.
            /// </summary>
            protected override void AfterChildren(
                OraInmemoryNoMemcompress node,
                TContext ctx)
            {
                owner.AfterChildrenInmemoryNoMemcompress(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraInmemoryNoMemcompress.
            /// </summary>
            protected override void EnterNode(
                OraInmemoryNoMemcompress node,
                TContext ctx)
            {
                owner.EnterNodeInmemoryNoMemcompress(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraInmemoryNoMemcompress.
            /// </summary>
            protected override void ExitNode(
                OraInmemoryNoMemcompress node,
                TContext ctx)
            {
                owner.ExitNodeInmemoryNoMemcompress(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraInmemoryOrNoInmemory. This is a distinct type from OraNoInmemory further
        /// down, and each has its own provider methods.
        /// </summary>
        private class InmemoryOrNoInmemoryDelegate
            : AstDelegate<OraInmemoryOrNoInmemory, TContext>
        {
            /// <summary>
            /// Provider receiving the OraInmemoryOrNoInmemory hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider after the base has taken the request.
            /// </summary>
            public InmemoryOrNoInmemoryDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraInmemoryOrNoInmemory.
            /// </summary>
            protected override void Visit(
                OraInmemoryOrNoInmemory node,
                TContext ctx)
            {
                owner.VisitInmemoryOrNoInmemory(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraInmemoryOrNoInmemory.
            /// </summary>
            protected override void BeforeChildren(
                OraInmemoryOrNoInmemory node,
                TContext ctx)
            {
                owner.BeforeChildrenInmemoryOrNoInmemory(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraInmemoryOrNoInmemory.
            /// </summary>
            protected override void AfterChildren(
                OraInmemoryOrNoInmemory node,
                TContext ctx)
            {
                owner.AfterChildrenInmemoryOrNoInmemory(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraInmemoryOrNoInmemory.
            /// </summary>
            protected override void EnterNode(
                OraInmemoryOrNoInmemory node,
                TContext ctx)
            {
                owner.EnterNodeInmemoryOrNoInmemory(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraInmemoryOrNoInmemory.
            /// </summary>
            protected override void ExitNode(
                OraInmemoryOrNoInmemory node,
                TContext ctx)
            {
                owner.ExitNodeInmemoryOrNoInmemory(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraInmemoryPriority nodes, forwarding to the ...InmemoryPriority provider
        /// methods.
        /// </summary>
        private class InmemoryPriorityDelegate
            : AstDelegate<OraInmemoryPriority, TContext>
        {
            /// <summary>
            /// Provider reference for OraInmemoryPriority.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Same two-step construction as its siblings.
            /// </summary>
            public InmemoryPriorityDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraInmemoryPriority.
            /// </summary>
            protected override void Visit(OraInmemoryPriority node, TContext ctx)
            {
                owner.VisitInmemoryPriority(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraInmemoryPriority.
            /// </summary>
            protected override void BeforeChildren(
                OraInmemoryPriority node,
                TContext ctx)
            {
                owner.BeforeChildrenInmemoryPriority(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraInmemoryPriority.
            /// </summary>
            protected override void AfterChildren(
                OraInmemoryPriority node,
                TContext ctx)
            {
                owner.AfterChildrenInmemoryPriority(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraInmemoryPriority.
            /// </summary>
            protected override void EnterNode(
                OraInmemoryPriority node,
                TContext ctx)
            {
                owner.EnterNodeInmemoryPriority(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraInmemoryPriority.
            /// </summary>
            protected override void ExitNode(
                OraInmemoryPriority node,
                TContext ctx)
            {
                owner.ExitNodeInmemoryPriority(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraInmemoryTableClause nodes, routed to the ...InmemoryTableClause provider
        /// methods.
        /// </summary>
        private class InmemoryTableClauseDelegate
            : AstDelegate<OraInmemoryTableClause, TContext>
        {
            /// <summary>
            /// Provider for the OraInmemoryTableClause hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Base takes request; this class keeps owner.
            /// </summary>
            public InmemoryTableClauseDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraInmemoryTableClause.
            /// </summary>
            protected override void Visit(OraInmemoryTableClause node, TContext ctx)
            {
                owner.VisitInmemoryTableClause(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraInmemoryTableClause.
            /// </summary>
            protected override void BeforeChildren(
                OraInmemoryTableClause node,
                TContext ctx)
            {
                owner.BeforeChildrenInmemoryTableClause(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraInmemoryTableClause.
            /// </summary>
            protected override void AfterChildren(
                OraInmemoryTableClause node,
                TContext ctx)
            {
                owner.AfterChildrenInmemoryTableClause(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraInmemoryTableClause.
            /// </summary>
            protected override void EnterNode(
                OraInmemoryTableClause node,
                TContext ctx)
            {
                owner.EnterNodeInmemoryTableClause(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraInmemoryTableClause.
            /// </summary>
            protected override void ExitNode(
                OraInmemoryTableClause node,
                TContext ctx)
            {
                owner.ExitNodeInmemoryTableClause(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraMappingPctthresholdPrefix nodes; the odd casing of the type name is
        /// carried unchanged into the provider method names.
        /// </summary>
        private class MappingPctthresholdPrefixDelegate
            : AstDelegate<OraMappingPctthresholdPrefix, TContext>
        {
            /// <summary>
            /// Provider that receives the OraMappingPctthresholdPrefix hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Builds the delegate around provider and request.
            /// </summary>
            public MappingPctthresholdPrefixDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraMappingPctthresholdPrefix.
            /// </summary>
            protected override void Visit(
                OraMappingPctthresholdPrefix node,
                TContext ctx)
            {
                owner.VisitMappingPctthresholdPrefix(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraMappingPctthresholdPrefix.
            /// </summary>
            protected override void BeforeChildren(
                OraMappingPctthresholdPrefix node,
                TContext ctx)
            {
                owner.BeforeChildrenMappingPctthresholdPrefix(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraMappingPctthresholdPrefix.
            /// </summary>
            protected override void AfterChildren(
                OraMappingPctthresholdPrefix node,
                TContext ctx)
            {
                owner.AfterChildrenMappingPctthresholdPrefix(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraMappingPctthresholdPrefix.
            /// </summary>
            protected override void EnterNode(
                OraMappingPctthresholdPrefix node,
                TContext ctx)
            {
                owner.EnterNodeMappingPctthresholdPrefix(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraMappingPctthresholdPrefix.
            /// </summary>
            protected override void ExitNode(
                OraMappingPctthresholdPrefix node,
                TContext ctx)
            {
                owner.ExitNodeMappingPctthresholdPrefix(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraMappingTable, separate from OraMappingTableClause below, so the two can
        /// be handled differently by the provider.
        /// </summary>
        private class MappingTableDelegate
            : AstDelegate<OraMappingTable, TContext>
        {
            /// <summary>
            /// Provider for the OraMappingTable hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Passes request to the base and records owner.
            /// </summary>
            public MappingTableDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraMappingTable.
            /// </summary>
            protected override void Visit(OraMappingTable node, TContext ctx)
            {
                owner.VisitMappingTable(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraMappingTable.
            /// </summary>
            protected override void BeforeChildren(
                OraMappingTable node,
                TContext ctx)
            {
                owner.BeforeChildrenMappingTable(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraMappingTable.
            /// </summary>
            protected override void AfterChildren(
                OraMappingTable node,
                TContext ctx)
            {
                owner.AfterChildrenMappingTable(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraMappingTable.
            /// </summary>
            protected override void EnterNode(
                OraMappingTable node,
                TContext ctx)
            {
                owner.EnterNodeMappingTable(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraMappingTable.
            /// </summary>
            protected override void ExitNode(
                OraMappingTable node,
                TContext ctx)
            {
                owner.ExitNodeMappingTable(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraMappingTableClause nodes, forwarding to the ...MappingTableClause
        /// provider methods.
        /// </summary>
        private class MappingTableClauseDelegate
            : AstDelegate<OraMappingTableClause, TContext>
        {
            /// <summary>
            /// Provider for the OraMappingTableClause hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Standard construction for this delegate.
            /// </summary>
            public MappingTableClauseDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraMappingTableClause.
            /// </summary>
            protected override void Visit(OraMappingTableClause node, TContext ctx)
            {
                owner.VisitMappingTableClause(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraMappingTableClause.
            /// </summary>
            protected override void BeforeChildren(
                OraMappingTableClause node,
                TContext ctx)
            {
                owner.BeforeChildrenMappingTableClause(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraMappingTableClause.
            /// </summary>
            protected override void AfterChildren(
                OraMappingTableClause node,
                TContext ctx)
            {
                owner.AfterChildrenMappingTableClause(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraMappingTableClause.
            /// </summary>
            protected override void EnterNode(
                OraMappingTableClause node,
                TContext ctx)
            {
                owner.EnterNodeMappingTableClause(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraMappingTableClause.
            /// </summary>
            protected override void ExitNode(
                OraMappingTableClause node,
                TContext ctx)
            {
                owner.ExitNodeMappingTableClause(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraNoInmemory nodes, routed to the ...NoInmemory provider methods.
        /// </summary>
        private class NoInmemoryDelegate
            : AstDelegate<OraNoInmemory, TContext>
        {
            /// <summary>
            /// Provider for the OraNoInmemory hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Request to the base, provider to the field.
            /// </summary>
            public NoInmemoryDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraNoInmemory.
            /// </summary>
            protected override void Visit(OraNoInmemory node, TContext ctx)
            {
                owner.VisitNoInmemory(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraNoInmemory.
            /// </summary>
            protected override void BeforeChildren(
                OraNoInmemory node,
                TContext ctx)
            {
                owner.BeforeChildrenNoInmemory(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraNoInmemory.
            /// </summary>
            protected override void AfterChildren(
                OraNoInmemory node,
                TContext ctx)
            {
                owner.AfterChildrenNoInmemory(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraNoInmemory.
            /// </summary>
            protected override void EnterNode(
                OraNoInmemory node,
                TContext ctx)
            {
                owner.EnterNodeNoInmemory(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraNoInmemory.
            /// </summary>
            protected override void ExitNode(
                OraNoInmemory node,
                TContext ctx)
            {
                owner.ExitNodeNoInmemory(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraOrganizationPhysicalPropertyStart nodes, forwarding to the
        /// ...OrganizationPhysicalPropertyStart provider methods.
        /// </summary>
        private class OrganizationPhysicalPropertyStartDelegate
            : AstDelegate<OraOrganizationPhysicalPropertyStart, TContext>
        {
            /// <summary>
            /// Provider for these hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Constructs with the provider and visitor request.
            /// </summary>
            public OrganizationPhysicalPropertyStartDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraOrganizationPhysicalPropertyStart.
            /// </summary>
            protected override void Visit(
                OraOrganizationPhysicalPropertyStart node,
                TContext ctx)
            {
                owner.VisitOrganizationPhysicalPropertyStart(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraOrganizationPhysicalPropertyStart.
            /// </summary>
            protected override void BeforeChildren(
                OraOrganizationPhysicalPropertyStart node,
                TContext ctx)
            {
                owner.BeforeChildrenOrganizationPhysicalPropertyStart(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraOrganizationPhysicalPropertyStart.
            /// </summary>
            protected override void AfterChildren(
                OraOrganizationPhysicalPropertyStart node,
                TContext ctx)
            {
                owner.AfterChildrenOrganizationPhysicalPropertyStart(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraOrganizationPhysicalPropertyStart.
            /// </summary>
            protected override void EnterNode(
                OraOrganizationPhysicalPropertyStart node,
                TContext ctx)
            {
                owner.EnterNodeOrganizationPhysicalPropertyStart(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraOrganizationPhysicalPropertyStart.
            /// </summary>
            protected override void ExitNode(
                OraOrganizationPhysicalPropertyStart node,
                TContext ctx)
            {
                owner.ExitNodeOrganizationPhysicalPropertyStart(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraPctthresholdInteger nodes, forwarding to the ...PctthresholdInteger
        /// provider methods.
        /// </summary>
        private class PctthresholdIntegerDelegate
            : AstDelegate<OraPctthresholdInteger, TContext>
        {
            /// <summary>
            /// Provider for the OraPctthresholdInteger hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Passes request on and keeps owner.
            /// </summary>
            public PctthresholdIntegerDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraPctthresholdInteger; the node is forwarded untouched, with no parsing
            /// or range check of its value here.
            /// </summary>
            protected override void Visit(
                OraPctthresholdInteger node,
                TContext ctx)
            {
                owner.VisitPctthresholdInteger(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraPctthresholdInteger.
            /// </summary>
            protected override void BeforeChildren(
                OraPctthresholdInteger node,
                TContext ctx)
            {
                owner.BeforeChildrenPctthresholdInteger(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraPctthresholdInteger.
            /// </summary>
            protected override void AfterChildren(
                OraPctthresholdInteger node,
                TContext ctx)
            {
                owner.AfterChildrenPctthresholdInteger(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraPctthresholdInteger.
            /// </summary>
            protected override void EnterNode(
                OraPctthresholdInteger node,
                TContext ctx)
            {
                owner.EnterNodePctthresholdInteger(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraPctthresholdInteger.
            /// </summary>
            protected override void ExitNode(
                OraPctthresholdInteger node,
                TContext ctx)
            {
                owner.ExitNodePctthresholdInteger(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraPhysicalPropertiesCluster nodes. It is one of four physical-properties
        /// delegates, each tied to one node type.
        /// </summary>
        private class PhysicalPropertiesClusterDelegate
            : AstDelegate<OraPhysicalPropertiesCluster, TContext>
        {
            /// <summary>
            /// Provider for the OraPhysicalPropertiesCluster hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Standard construction: request to the base, provider stored.
            /// </summary>
            public PhysicalPropertiesClusterDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraPhysicalPropertiesCluster.
            /// </summary>
            protected override void Visit(
                OraPhysicalPropertiesCluster node,
                TContext ctx)
            {
                owner.VisitPhysicalPropertiesCluster(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraPhysicalPropertiesCluster.
            /// </summary>
            protected override void BeforeChildren(
                OraPhysicalPropertiesCluster node,
                TContext ctx)
            {
                owner.BeforeChildrenPhysicalPropertiesCluster(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraPhysicalPropertiesCluster.
            /// </summary>
            protected override void AfterChildren(
                OraPhysicalPropertiesCluster node,
                TContext ctx)
            {
                owner.AfterChildrenPhysicalPropertiesCluster(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraPhysicalPropertiesCluster.
            /// </summary>
            protected override void EnterNode(
                OraPhysicalPropertiesCluster node,
                TContext ctx)
            {
                owner.EnterNodePhysicalPropertiesCluster(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraPhysicalPropertiesCluster.
            /// </summary>
            protected override void ExitNode(
                OraPhysicalPropertiesCluster node,
                TContext ctx)
            {
                owner.ExitNodePhysicalPropertiesCluster(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraPhysicalPropertiesOrgExternal nodes, routed to the
        /// ...PhysicalPropertiesOrgExternal provider methods.
        /// </summary>
        private class PhysicalPropertiesOrgExternalDelegate
            : AstDelegate<OraPhysicalPropertiesOrgExternal, TContext>
        {
            /// <summary>
            /// Provider for the OraPhysicalPropertiesOrgExternal hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Builds the delegate around provider and request.
            /// </summary>
            public PhysicalPropertiesOrgExternalDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraPhysicalPropertiesOrgExternal.
            /// </summary>
            protected override void Visit(
                OraPhysicalPropertiesOrgExternal node,
                TContext ctx)
            {
                owner.VisitPhysicalPropertiesOrgExternal(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraPhysicalPropertiesOrgExternal.
            /// </summary>
            protected override void BeforeChildren(
                OraPhysicalPropertiesOrgExternal node,
                TContext ctx)
            {
                owner.BeforeChildrenPhysicalPropertiesOrgExternal(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraPhysicalPropertiesOrgExternal.
            /// </summary>
            protected override void AfterChildren(
                OraPhysicalPropertiesOrgExternal node,
                TContext ctx)
            {
                owner.AfterChildrenPhysicalPropertiesOrgExternal(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraPhysicalPropertiesOrgExternal.
            /// </summary>
            protected override void EnterNode(
                OraPhysicalPropertiesOrgExternal node,
                TContext ctx)
            {
                owner.EnterNodePhysicalPropertiesOrgExternal(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraPhysicalPropertiesOrgExternal.
            /// </summary>
            protected override void ExitNode(
                OraPhysicalPropertiesOrgExternal node,
                TContext ctx)
            {
                owner.ExitNodePhysicalPropertiesOrgExternal(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraPhysicalPropertiesOrgHeap nodes, routed to the
        /// ...PhysicalPropertiesOrgHeap provider methods.
        /// </summary>
        private class PhysicalPropertiesOrgHeapDelegate
            : AstDelegate<OraPhysicalPropertiesOrgHeap, TContext>
        {
            /// <summary>
            /// Provider for the OraPhysicalPropertiesOrgHeap hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Request to the base, owner kept.
            /// </summary>
            public PhysicalPropertiesOrgHeapDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraPhysicalPropertiesOrgHeap.
            /// </summary>
            protected override void Visit(
                OraPhysicalPropertiesOrgHeap node,
                TContext ctx)
            {
                owner.VisitPhysicalPropertiesOrgHeap(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraPhysicalPropertiesOrgHeap.
            /// </summary>
            protected override void BeforeChildren(
                OraPhysicalPropertiesOrgHeap node,
                TContext ctx)
            {
                owner.BeforeChildrenPhysicalPropertiesOrgHeap(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraPhysicalPropertiesOrgHeap.
            /// </summary>
            protected override void AfterChildren(
                OraPhysicalPropertiesOrgHeap node,
                TContext ctx)
            {
                owner.AfterChildrenPhysicalPropertiesOrgHeap(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraPhysicalPropertiesOrgHeap.
            /// </summary>
            protected override void EnterNode(
                OraPhysicalPropertiesOrgHeap node,
                TContext ctx)
            {
                owner.EnterNodePhysicalPropertiesOrgHeap(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraPhysicalPropertiesOrgHeap.
            /// </summary>
            protected override void ExitNode(
                OraPhysicalPropertiesOrgHeap node,
                TContext ctx)
            {
                owner.ExitNodePhysicalPropertiesOrgHeap(node, ctx);
            }
        }


        /// <summary>
        /// Delegate for OraPhysicalPropertiesOrgIndex nodes, routed to the
        /// ...PhysicalPropertiesOrgIndex provider methods.
        /// </summary>
        private class PhysicalPropertiesOrgIndexDelegate
            : AstDelegate<OraPhysicalPropertiesOrgIndex, TContext>
        {
            /// <summary>
            /// Provider for the OraPhysicalPropertiesOrgIndex hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Standard construction for this delegate.
            /// </summary>
            public PhysicalPropertiesOrgIndexDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for OraPhysicalPropertiesOrgIndex.
            /// </summary>
            protected override void Visit(
                OraPhysicalPropertiesOrgIndex node,
                TContext ctx)
            {
                owner.VisitPhysicalPropertiesOrgIndex(node, ctx);
            }

            /// <summary>
            /// Before-children hook for OraPhysicalPropertiesOrgIndex.
            /// </summary>
            protected override void BeforeChildren(
                OraPhysicalPropertiesOrgIndex node,
                TContext ctx)
            {
                owner.BeforeChildrenPhysicalPropertiesOrgIndex(node, ctx);
            }

            /// <summary>
            /// After-children hook for OraPhysicalPropertiesOrgIndex.
            /// </summary>
            protected override void AfterChildren(
                OraPhysicalPropertiesOrgIndex node,
                TContext ctx)
            {
                owner.AfterChildrenPhysicalPropertiesOrgIndex(node, ctx);
            }

            /// <summary>
            /// Enter hook for OraPhysicalPropertiesOrgIndex.
            /// </summary>
            protected override void EnterNode(
                OraPhysicalPropertiesOrgIndex node,
                TContext ctx)
            {
                owner.EnterNodePhysicalPropertiesOrgIndex(node, ctx);
            }

            /// <summary>
            /// Exit hook for OraPhysicalPropertiesOrgIndex.
            /// </summary>
            protected override void ExitNode(
                OraPhysicalPropertiesOrgIndex node,
                TContext ctx)
            {
                owner.ExitNodePhysicalPropertiesOrgIndex(node, ctx);
            }
        }


        private partial class PrefixCompressionCompressDelegate
            : AstDelegate<OraPrefixCompressionCompress, TContext>
        {
            /// <summary>
            /// Provider that receives the OraPrefixCompressionCompress hooks overridden in this
            /// class.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the provider and request in the same way as the other delegates; the request
            /// goes straight to AstDelegate.
            /// </summary>
            public PrefixCompressionCompressDelegate(
                OraDelegateProvider<TContext> owner,
                VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Only the Visit hook of OraPrefixCompressionCompress is overridden in this part of
            /// the partial class; any other hooks keep whatever behaviour AstDelegate or the rest
            /// of the class gives them.
            /// </summary>
            protected override void Visit(
                OraPrefixCompressionCompress node,
                TContext ctx)
            {
                // Hands the node and ctx to owner.VisitPrefixCompressionCompress unchanged.
                owner.VisitPrefixCompressionCompress(node, ctx);
            }
        }

        #endregion
    }

    #endregion
}
