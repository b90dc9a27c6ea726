using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.Python.AST
{
    [DelegateProviderRoot(0, 306)]
    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Creates a new instance of the object PyDelegateProvider
        /// </summary>
        protected PyDelegateProvider() : base(PyLanguageServices.Instance) { }
        /// <summary>
        /// Creates a new instance of the object PyDelegateProvider
        /// </summary>
        /// <param name="language">An instance of PyLanguageServices</param>
        protected PyDelegateProvider(LanguageServices language) : base(language) { }

        #region PySimpleArgument

        /// <summary>
        /// The pair (0, 0) appears on all five hooks in this region, and only the VisitorRequest
        /// member changes between them. Each later region keeps 0 as the first number and raises
        /// the second by one, ending at 18.
        /// </summary>
        [DelegateRequest(0, 0, VisitorRequest.Visit)]
        protected virtual void VisitSimpleArgument(PySimpleArgument node, TContext ctx)
        {
            // Example: a subclass that overrides VisitArgument receives PySimpleArgument nodes
            // through this call. If it overrides VisitSimpleArgument instead, they are handled
            // there and reach VisitArgument again only if that override calls base.
            // PySimpleArgument is the only node type here routed to the Argument family.
            this.VisitArgument(node, ctx);
        }
        [DelegateRequest(0, 0, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSimpleArgument(PySimpleArgument node, TContext ctx)
        {
            this.BeforeChildrenArgument(node, ctx);
        }
        [DelegateRequest(0, 0, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSimpleArgument(PySimpleArgument node, TContext ctx)
        {
            this.AfterChildrenArgument(node, ctx);
        }
        /// <summary>
        /// EnterNode and ExitNode form a second pair of hooks beside BeforeChildren and
        /// AfterChildren. Each hook is wired separately, so overriding one member of a pair leaves
        /// the other forwarding as before.
        /// </summary>
        [DelegateRequest(0, 0, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSimpleArgument(PySimpleArgument node, TContext ctx)
        {
            this.EnterNodeArgument(node, ctx);
        }
        [DelegateRequest(0, 0, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSimpleArgument(PySimpleArgument node, TContext ctx)
        {
            this.ExitNodeArgument(node, ctx);
        }

        #endregion


        #region PyArgNamedExpr

        /// <summary>
        /// Pair (0, 1). Named-expression arguments share the ArgExpr family with PyArgStarExpr at
        /// (0, 4), so by default both node types end up in VisitArgExpr and the other ArgExpr
        /// hooks.
        /// </summary>
        [DelegateRequest(0, 1, VisitorRequest.Visit)]
        protected virtual void VisitArgNamedExpr(PyArgNamedExpr node, TContext ctx)
        {
            // The forward passes only node and ctx, with no tag. If VisitArgExpr must tell a named
            // expression from a starred one, it has to inspect the node object itself.
            this.VisitArgExpr(node, ctx);
        }
        [DelegateRequest(0, 1, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArgNamedExpr(PyArgNamedExpr node, TContext ctx)
        {
            this.BeforeChildrenArgExpr(node, ctx);
        }
        [DelegateRequest(0, 1, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArgNamedExpr(PyArgNamedExpr node, TContext ctx)
        {
            this.AfterChildrenArgExpr(node, ctx);
        }
        [DelegateRequest(0, 1, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArgNamedExpr(PyArgNamedExpr node, TContext ctx)
        {
            this.EnterNodeArgExpr(node, ctx);
        }
        [DelegateRequest(0, 1, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArgNamedExpr(PyArgNamedExpr node, TContext ctx)
        {
            this.ExitNodeArgExpr(node, ctx);
        }

        #endregion


        #region PyArgsExprs

        /// <summary>
        /// Pair (0, 2). PyArgsExprs and PyArgsKwargs at (0, 3) are the two members of the Args
        /// family. Each of their five hooks calls the Args hook for the same phase.
        /// </summary>
        [DelegateRequest(0, 2, VisitorRequest.Visit)]
        protected virtual void VisitArgsExprs(PyArgsExprs node, TContext ctx)
        {
            // Example: a subclass that overrides only VisitArgs is called for a PyArgsExprs node
            // through this line and for a PyArgsKwargs node through VisitArgsKwargs, both times
            // with the caller's ctx.
            this.VisitArgs(node, ctx);
        }
        [DelegateRequest(0, 2, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArgsExprs(PyArgsExprs node, TContext ctx)
        {
            this.BeforeChildrenArgs(node, ctx);
        }
        [DelegateRequest(0, 2, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArgsExprs(PyArgsExprs node, TContext ctx)
        {
            this.AfterChildrenArgs(node, ctx);
        }
        [DelegateRequest(0, 2, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArgsExprs(PyArgsExprs node, TContext ctx)
        {
            this.EnterNodeArgs(node, ctx);
        }
        [DelegateRequest(0, 2, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArgsExprs(PyArgsExprs node, TContext ctx)
        {
            this.ExitNodeArgs(node, ctx);
        }

        #endregion


        #region PyArgsKwargs

        /// <summary>
        /// Pair (0, 3). This region has the same forwarding shape as PyArgsExprs, so the Args hooks
        /// can tell the two variants apart only through the node object.
        /// </summary>
        [DelegateRequest(0, 3, VisitorRequest.Visit)]
        protected virtual void VisitArgsKwargs(PyArgsKwargs node, TContext ctx)
        {
            this.VisitArgs(node, ctx);
        }
        [DelegateRequest(0, 3, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArgsKwargs(PyArgsKwargs node, TContext ctx)
        {
            this.BeforeChildrenArgs(node, ctx);
        }
        [DelegateRequest(0, 3, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArgsKwargs(PyArgsKwargs node, TContext ctx)
        {
            this.AfterChildrenArgs(node, ctx);
        }
        [DelegateRequest(0, 3, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArgsKwargs(PyArgsKwargs node, TContext ctx)
        {
            this.EnterNodeArgs(node, ctx);
        }
        [DelegateRequest(0, 3, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArgsKwargs(PyArgsKwargs node, TContext ctx)
        {
            this.ExitNodeArgs(node, ctx);
        }

        #endregion


        #region PyArgStarExpr

        /// <summary>
        /// Pair (0, 4). The starred argument form joins PyArgNamedExpr in the ArgExpr family. Pairs
        /// are not grouped by family: (0, 2) and (0, 3) sit between these two ArgExpr members.
        /// </summary>
        [DelegateRequest(0, 4, VisitorRequest.Visit)]
        protected virtual void VisitArgStarExpr(PyArgStarExpr node, TContext ctx)
        {
            // If a subclass overrides VisitArgStarExpr without calling VisitArgExpr, starred
            // arguments no longer reach the ArgExpr hook, while named ones still do.
            this.VisitArgExpr(node, ctx);
        }
        [DelegateRequest(0, 4, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArgStarExpr(PyArgStarExpr node, TContext ctx)
        {
            this.BeforeChildrenArgExpr(node, ctx);
        }
        [DelegateRequest(0, 4, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArgStarExpr(PyArgStarExpr node, TContext ctx)
        {
            this.AfterChildrenArgExpr(node, ctx);
        }
        [DelegateRequest(0, 4, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArgStarExpr(PyArgStarExpr node, TContext ctx)
        {
            this.EnterNodeArgExpr(node, ctx);
        }
        [DelegateRequest(0, 4, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArgStarExpr(PyArgStarExpr node, TContext ctx)
        {
            this.ExitNodeArgExpr(node, ctx);
        }

        #endregion


        #region PyArguments

        /// <summary>
        /// Pair (0, 5). This region starts the node types that forward straight to the Compound
        /// hooks rather than to an argument-specific family. PyCommaKwargs, PyDoubleStarExpr,
        /// PyKwarg, PyKwargsDoubleStarSeq, PyKwargsStarSeq and PyStarredExpr forward the same way.
        /// </summary>
        [DelegateRequest(0, 5, VisitorRequest.Visit)]
        protected virtual void VisitArguments(PyArguments node, TContext ctx)
        {
            // A handler placed on VisitCompound therefore runs for PyArguments and for the other
            // Compound-routed node types listed here. It must not assume which of them it
            // received.
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 5, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArguments(PyArguments node, TContext ctx)
        {
            // Each phase maps only to the same phase on Compound. BeforeChildren here never
            // reaches AfterChildrenCompound or any other phase.
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 5, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArguments(PyArguments node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 5, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArguments(PyArguments node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 5, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArguments(PyArguments node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        #endregion


        #region PyCommaKwargs

        /// <summary>
        /// Pair (0, 6). This type forwards to Compound like PyArguments. Nothing in these hooks
        /// records that the node was the comma-kwargs form, so any such distinction is left to the
        /// Compound hook or to an override here.
        /// </summary>
        [DelegateRequest(0, 6, VisitorRequest.Visit)]
        protected virtual void VisitCommaKwargs(PyCommaKwargs node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 6, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommaKwargs(PyCommaKwargs node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 6, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommaKwargs(PyCommaKwargs node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 6, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommaKwargs(PyCommaKwargs node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 6, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommaKwargs(PyCommaKwargs node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        #endregion


        #region PyDoubleStarExpr

        /// <summary>
        /// Pair (0, 7). The double-star expression is routed to Compound, not to the
        /// KwargOrDoubleStar or Kwargs families further down. Overrides of those family hooks
        /// therefore do not see it through these forwards.
        /// </summary>
        [DelegateRequest(0, 7, VisitorRequest.Visit)]
        protected virtual void VisitDoubleStarExpr(PyDoubleStarExpr node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 7, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDoubleStarExpr(PyDoubleStarExpr node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 7, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDoubleStarExpr(PyDoubleStarExpr node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 7, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDoubleStarExpr(PyDoubleStarExpr node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 7, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDoubleStarExpr(PyDoubleStarExpr node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        #endregion


        #region PyKwarg

        /// <summary>
        /// Pair (0, 8). PyKwarg also goes to Compound rather than to KwargOrStar or
        /// KwargOrDoubleStar, even though the node types at (0, 10) and (0, 11) use those families.
        /// </summary>
        [DelegateRequest(0, 8, VisitorRequest.Visit)]
        protected virtual void VisitKwarg(PyKwarg node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 8, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwarg(PyKwarg node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 8, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwarg(PyKwarg node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 8, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwarg(PyKwarg node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 8, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwarg(PyKwarg node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        #endregion


        #region PyKwargOrDoubleStarDoubleStar

        /// <summary>
        /// Pair (0, 9). PyKwargOrDoubleStarDoubleStar and PyKwargOrDoubleStarKwarg at (0, 10) form
        /// the KwargOrDoubleStar family, and every hook of both ends in the KwargOrDoubleStar hook
        /// for the same phase.
        /// </summary>
        [DelegateRequest(0, 9, VisitorRequest.Visit)]
        protected virtual void VisitKwargOrDoubleStarDoubleStar(PyKwargOrDoubleStarDoubleStar node, TContext ctx)
        {
            // VisitKwargOrDoubleStar is reached from here and from VisitKwargOrDoubleStarKwarg, so
            // a single override of it covers both variants.
            this.VisitKwargOrDoubleStar(node, ctx);
        }
        [DelegateRequest(0, 9, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwargOrDoubleStarDoubleStar(PyKwargOrDoubleStarDoubleStar node, TContext ctx)
        {
            this.BeforeChildrenKwargOrDoubleStar(node, ctx);
        }
        [DelegateRequest(0, 9, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwargOrDoubleStarDoubleStar(PyKwargOrDoubleStarDoubleStar node, TContext ctx)
        {
            this.AfterChildrenKwargOrDoubleStar(node, ctx);
        }
        [DelegateRequest(0, 9, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwargOrDoubleStarDoubleStar(PyKwargOrDoubleStarDoubleStar node, TContext ctx)
        {
            this.EnterNodeKwargOrDoubleStar(node, ctx);
        }
        [DelegateRequest(0, 9, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwargOrDoubleStarDoubleStar(PyKwargOrDoubleStarDoubleStar node, TContext ctx)
        {
            this.ExitNodeKwargOrDoubleStar(node, ctx);
        }

        #endregion


        #region PyKwargOrDoubleStarKwarg

        /// <summary>
        /// Pair (0, 10). This region mirrors the (0, 9) region hook for hook, so both variants stay
        /// interchangeable unless one region's hooks are overridden.
        /// </summary>
        [DelegateRequest(0, 10, VisitorRequest.Visit)]
        protected virtual void VisitKwargOrDoubleStarKwarg(PyKwargOrDoubleStarKwarg node, TContext ctx)
        {
            this.VisitKwargOrDoubleStar(node, ctx);
        }
        [DelegateRequest(0, 10, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwargOrDoubleStarKwarg(PyKwargOrDoubleStarKwarg node, TContext ctx)
        {
            this.BeforeChildrenKwargOrDoubleStar(node, ctx);
        }
        [DelegateRequest(0, 10, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwargOrDoubleStarKwarg(PyKwargOrDoubleStarKwarg node, TContext ctx)
        {
            this.AfterChildrenKwargOrDoubleStar(node, ctx);
        }
        [DelegateRequest(0, 10, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwargOrDoubleStarKwarg(PyKwargOrDoubleStarKwarg node, TContext ctx)
        {
            this.EnterNodeKwargOrDoubleStar(node, ctx);
        }
        [DelegateRequest(0, 10, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwargOrDoubleStarKwarg(PyKwargOrDoubleStarKwarg node, TContext ctx)
        {
            this.ExitNodeKwargOrDoubleStar(node, ctx);
        }

        #endregion


        #region PyKwargOrStarKwarg

        /// <summary>
        /// Pair (0, 11). PyKwargOrStarKwarg and PyKwargOrStarStar at (0, 12) make up the
        /// KwargOrStar family, which is separate from the KwargOrDoubleStar family. A subclass that
        /// wants to handle all four variants in one place must override both family hooks.
        /// </summary>
        [DelegateRequest(0, 11, VisitorRequest.Visit)]
        protected virtual void VisitKwargOrStarKwarg(PyKwargOrStarKwarg node, TContext ctx)
        {
            this.VisitKwargOrStar(node, ctx);
        }
        [DelegateRequest(0, 11, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwargOrStarKwarg(PyKwargOrStarKwarg node, TContext ctx)
        {
            this.BeforeChildrenKwargOrStar(node, ctx);
        }
        [DelegateRequest(0, 11, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwargOrStarKwarg(PyKwargOrStarKwarg node, TContext ctx)
        {
            this.AfterChildrenKwargOrStar(node, ctx);
        }
        [DelegateRequest(0, 11, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwargOrStarKwarg(PyKwargOrStarKwarg node, TContext ctx)
        {
            this.EnterNodeKwargOrStar(node, ctx);
        }
        [DelegateRequest(0, 11, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwargOrStarKwarg(PyKwargOrStarKwarg node, TContext ctx)
        {
            this.ExitNodeKwargOrStar(node, ctx);
        }

        #endregion


        #region PyKwargOrStarStar

        /// <summary>
        /// Pair (0, 12). This region forwards the same way as (0, 11). Overriding only one of the
        /// two regions makes the two KwargOrStar variants behave differently.
        /// </summary>
        [DelegateRequest(0, 12, VisitorRequest.Visit)]
        protected virtual void VisitKwargOrStarStar(PyKwargOrStarStar node, TContext ctx)
        {
            this.VisitKwargOrStar(node, ctx);
        }
        [DelegateRequest(0, 12, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwargOrStarStar(PyKwargOrStarStar node, TContext ctx)
        {
            this.BeforeChildrenKwargOrStar(node, ctx);
        }
        [DelegateRequest(0, 12, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwargOrStarStar(PyKwargOrStarStar node, TContext ctx)
        {
            this.AfterChildrenKwargOrStar(node, ctx);
        }
        [DelegateRequest(0, 12, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwargOrStarStar(PyKwargOrStarStar node, TContext ctx)
        {
            this.EnterNodeKwargOrStar(node, ctx);
        }
        [DelegateRequest(0, 12, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwargOrStarStar(PyKwargOrStarStar node, TContext ctx)
        {
            this.ExitNodeKwargOrStar(node, ctx);
        }

        #endregion


        #region PyKwargsDoubleStar

        /// <summary>
        /// Pair (0, 13). This is the first of three Kwargs variants, with (0, 15) and (0, 16). All
        /// three hand every phase to the Kwargs hook for that phase.
        /// </summary>
        [DelegateRequest(0, 13, VisitorRequest.Visit)]
        protected virtual void VisitKwargsDoubleStar(PyKwargsDoubleStar node, TContext ctx)
        {
            // Example: a subclass that overrides only VisitKwargs receives PyKwargsDoubleStar,
            // PyKwargsStar and PyKwargsStarDoubleStar nodes. It does not receive
            // PyKwargsDoubleStarSeq or PyKwargsStarSeq nodes, which go to Compound instead.
            this.VisitKwargs(node, ctx);
        }
        [DelegateRequest(0, 13, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwargsDoubleStar(PyKwargsDoubleStar node, TContext ctx)
        {
            this.BeforeChildrenKwargs(node, ctx);
        }
        [DelegateRequest(0, 13, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwargsDoubleStar(PyKwargsDoubleStar node, TContext ctx)
        {
            this.AfterChildrenKwargs(node, ctx);
        }
        [DelegateRequest(0, 13, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwargsDoubleStar(PyKwargsDoubleStar node, TContext ctx)
        {
            this.EnterNodeKwargs(node, ctx);
        }
        [DelegateRequest(0, 13, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwargsDoubleStar(PyKwargsDoubleStar node, TContext ctx)
        {
            this.ExitNodeKwargs(node, ctx);
        }

        #endregion


        #region PyKwargsDoubleStarSeq

        /// <summary>
        /// Pair (0, 14). Despite the similar name, this sequence form skips the Kwargs family and
        /// goes to the Compound hooks.
        /// </summary>
        [DelegateRequest(0, 14, VisitorRequest.Visit)]
        protected virtual void VisitKwargsDoubleStarSeq(PyKwargsDoubleStarSeq node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 14, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwargsDoubleStarSeq(PyKwargsDoubleStarSeq node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 14, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwargsDoubleStarSeq(PyKwargsDoubleStarSeq node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 14, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwargsDoubleStarSeq(PyKwargsDoubleStarSeq node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 14, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwargsDoubleStarSeq(PyKwargsDoubleStarSeq node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        #endregion


        #region PyKwargsStar

        /// <summary>
        /// Pair (0, 15). This is the second Kwargs variant, with the same five-way forwarding as
        /// (0, 13).
        /// </summary>
        [DelegateRequest(0, 15, VisitorRequest.Visit)]
        protected virtual void VisitKwargsStar(PyKwargsStar node, TContext ctx)
        {
            this.VisitKwargs(node, ctx);
        }
        [DelegateRequest(0, 15, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwargsStar(PyKwargsStar node, TContext ctx)
        {
            this.BeforeChildrenKwargs(node, ctx);
        }
        [DelegateRequest(0, 15, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwargsStar(PyKwargsStar node, TContext ctx)
        {
            this.AfterChildrenKwargs(node, ctx);
        }
        [DelegateRequest(0, 15, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwargsStar(PyKwargsStar node, TContext ctx)
        {
            this.EnterNodeKwargs(node, ctx);
        }
        [DelegateRequest(0, 15, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwargsStar(PyKwargsStar node, TContext ctx)
        {
            this.ExitNodeKwargs(node, ctx);
        }

        #endregion


        #region PyKwargsStarDoubleStar

        /// <summary>
        /// Pair (0, 16). This is the third Kwargs variant; together with (0, 13) and (0, 15) it
        /// makes up every node type here routed to Kwargs.
        /// </summary>
        [DelegateRequest(0, 16, VisitorRequest.Visit)]
        protected virtual void VisitKwargsStarDoubleStar(PyKwargsStarDoubleStar node, TContext ctx)
        {
            this.VisitKwargs(node, ctx);
        }
        [DelegateRequest(0, 16, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwargsStarDoubleStar(PyKwargsStarDoubleStar node, TContext ctx)
        {
            this.BeforeChildrenKwargs(node, ctx);
        }
        [DelegateRequest(0, 16, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwargsStarDoubleStar(PyKwargsStarDoubleStar node, TContext ctx)
        {
            this.AfterChildrenKwargs(node, ctx);
        }
        [DelegateRequest(0, 16, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwargsStarDoubleStar(PyKwargsStarDoubleStar node, TContext ctx)
        {
            this.EnterNodeKwargs(node, ctx);
        }
        [DelegateRequest(0, 16, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwargsStarDoubleStar(PyKwargsStarDoubleStar node, TContext ctx)
        {
            this.ExitNodeKwargs(node, ctx);
        }

        #endregion


        #region PyKwargsStarSeq

        /// <summary>
        /// Pair (0, 17). Like (0, 14), this sequence form is routed to Compound rather than to
        /// Kwargs, so Compound-level handling applies to it.
        /// </summary>
        [DelegateRequest(0, 17, VisitorRequest.Visit)]
        protected virtual void VisitKwargsStarSeq(PyKwargsStarSeq node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 17, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenKwargsStarSeq(PyKwargsStarSeq node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 17, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenKwargsStarSeq(PyKwargsStarSeq node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        [DelegateRequest(0, 17, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeKwargsStarSeq(PyKwargsStarSeq node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        [DelegateRequest(0, 17, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeKwargsStarSeq(PyKwargsStarSeq node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        #endregion


        #region PyStarredExpr

        /// <summary>
        /// Pair (0, 18) is the highest second number here. This region declares only the Visit and
        /// BeforeChildren hooks, and both forward to Compound.
        /// </summary>
        [DelegateRequest(0, 18, VisitorRequest.Visit)]
        protected virtual void VisitStarredExpr(PyStarredExpr node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        [DelegateRequest(0, 18, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarredExpr(PyStarredExpr node, TContext ctx)
        {
            // BeforeChildren for a starred expression calls BeforeChildrenCompound with the same
            // ctx, the same way as the other Compound-routed node types.
            this.BeforeChildrenCompound(node, ctx);
        }

        #endregion

    }
}
