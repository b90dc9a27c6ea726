/*
 * Supplies the default visitor hooks for Python parameter-list, slash and star-annotation nodes
 * numbered 197 to 215, as part of the generic PyDelegateProvider. Each node type has up to five
 * virtual methods, one per VisitorRequest phase: Visit, BeforeChildren, AfterChildren, EnterNode
 * and ExitNode. DelegateRequest tags each method with its node number and phase. No hook does work
 * of its own. It passes the same node and the unchanged context to the same phase of a more
 * general handler, such as the Compound, Params, StarEtc or SlashCommaOrSlash hooks, sometimes by
 * way of another node's hook, so a subclass can override either the specific hook or the shared
 * target.
 */
#region

using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

#endregion

namespace Snowflake.SnowConvert.Python.AST
{
    public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// The enter hook for node 197 hands a PyParamMaybeDefaultComma to
        /// EnterNodeParamMaybeDefault. An override of that handler therefore also applies to the
        /// comma form, unless this method is overridden as well. The call compiles only because
        /// PyParamMaybeDefaultComma converts to the node type that handler accepts.
        /// </summary>
        [DelegateRequest(197, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamMaybeDefaultComma(PyParamMaybeDefaultComma node, TContext ctx) => EnterNodeParamMaybeDefault(node, ctx);

        /// <summary>
        /// This exit hook defers to ExitNodeParamMaybeDefault, the same handler family as the enter
        /// hook above. An override that splits the comma form off at entry should usually do the
        /// same here, so that enter and exit stay paired.
        /// </summary>
        [DelegateRequest(197, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamMaybeDefaultComma(PyParamMaybeDefaultComma node, TContext ctx) => ExitNodeParamMaybeDefault(node, ctx);

        /// <summary>
        /// Node 198 (PyParamNoDefault) goes straight to the Compound handlers in all five phases,
        /// so it gets whatever generic compound-node handling the provider defines. These methods
        /// are also the targets of the node 199 hooks below, so overriding any of them changes both
        /// node kinds.
        /// </summary>
        [DelegateRequest(198, VisitorRequest.Visit)]
        protected virtual void VisitParamNoDefault(PyParamNoDefault node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequest(198, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamNoDefault(PyParamNoDefault node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(198, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamNoDefault(PyParamNoDefault node, TContext ctx) => AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Each phase forwards only to the same phase of its target and never across phases. An
        /// override of EnterNodeCompound is reached through this method, but not through
        /// VisitParamNoDefault.
        /// </summary>
        [DelegateRequest(198, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamNoDefault(PyParamNoDefault node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(198, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamNoDefault(PyParamNoDefault node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Node 199 forwards to the ParamNoDefault hooks rather than to Compound directly, which
        /// makes a two-step chain: VisitParamNoDefaultComma calls VisitParamNoDefault, which calls
        /// VisitCompound. An override at either step intercepts the comma node. One placed on
        /// VisitParamNoDefault applies to PyParamNoDefault and PyParamNoDefaultComma alike.
        /// </summary>
        [DelegateRequest(199, VisitorRequest.Visit)]
        protected virtual void VisitParamNoDefaultComma(PyParamNoDefaultComma node, TContext ctx) => VisitParamNoDefault(node, ctx);

        [DelegateRequest(199, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamNoDefaultComma(PyParamNoDefaultComma node, TContext ctx) => BeforeChildrenParamNoDefault(node, ctx);

        [DelegateRequest(199, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamNoDefaultComma(PyParamNoDefaultComma node, TContext ctx) => AfterChildrenParamNoDefault(node, ctx);

        [DelegateRequest(199, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamNoDefaultComma(PyParamNoDefaultComma node, TContext ctx) => EnterNodeParamNoDefault(node, ctx);

        /// <summary>
        /// This exit hook finishes the node 199 chain: ExitNodeParamNoDefaultComma calls
        /// ExitNodeParamNoDefault, which calls ExitNodeCompound. Because the calls are virtual, an
        /// override at any of the three levels takes effect for the comma node.
        /// </summary>
        [DelegateRequest(199, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamNoDefaultComma(PyParamNoDefaultComma node, TContext ctx) => ExitNodeParamNoDefault(node, ctx);
        /// <summary>
        /// Node 200 forwards every phase to the ParamNoDefaultStarAnnotation handlers. The hook
        /// names here are spelled NoDef while the target names are spelled NoDefault, so overrides
        /// must match whichever spelling they mean to replace.
        /// </summary>
        [DelegateRequest(200, VisitorRequest.Visit)]
        protected virtual void VisitParamNoDefStarAnnotation(PyParamNoDefStarAnnotation node, TContext ctx) => VisitParamNoDefaultStarAnnotation(node, ctx);

        [DelegateRequest(200, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamNoDefStarAnnotation(PyParamNoDefStarAnnotation node, TContext ctx) => BeforeChildrenParamNoDefaultStarAnnotation(node, ctx);

        [DelegateRequest(200, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamNoDefStarAnnotation(PyParamNoDefStarAnnotation node, TContext ctx) => AfterChildrenParamNoDefaultStarAnnotation(node, ctx);

        [DelegateRequest(200, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamNoDefStarAnnotation(PyParamNoDefStarAnnotation node, TContext ctx) => EnterNodeParamNoDefaultStarAnnotation(node, ctx);

        [DelegateRequest(200, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamNoDefStarAnnotation(PyParamNoDefStarAnnotation node, TContext ctx) => ExitNodeParamNoDefaultStarAnnotation(node, ctx);

        /// <summary>
        /// Node 201, the comma form, does not chain through the node 200 hooks above. It calls the
        /// ParamNoDefaultStarAnnotation handlers directly. Overriding VisitParamNoDefStarAnnotation
        /// therefore leaves PyParamNoDefStarAnnotationComma nodes untouched. This differs from the
        /// ParamNoDefaultComma and ParamWithDefaultComma pairs, which route through their non-comma
        /// hooks.
        /// </summary>
        [DelegateRequest(201, VisitorRequest.Visit)]
        protected virtual void VisitParamNoDefStarAnnotationComma(PyParamNoDefStarAnnotationComma node, TContext ctx) => VisitParamNoDefaultStarAnnotation(node, ctx);

        [DelegateRequest(201, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamNoDefStarAnnotationComma(PyParamNoDefStarAnnotationComma node, TContext ctx) => BeforeChildrenParamNoDefaultStarAnnotation(node, ctx);

        [DelegateRequest(201, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamNoDefStarAnnotationComma(PyParamNoDefStarAnnotationComma node, TContext ctx) => AfterChildrenParamNoDefaultStarAnnotation(node, ctx);

        [DelegateRequest(201, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamNoDefStarAnnotationComma(PyParamNoDefStarAnnotationComma node, TContext ctx) => EnterNodeParamNoDefaultStarAnnotation(node, ctx);

        [DelegateRequest(201, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamNoDefStarAnnotationComma(PyParamNoDefStarAnnotationComma node, TContext ctx) => ExitNodeParamNoDefaultStarAnnotation(node, ctx);

        /// <summary>
        /// Node 202 begins the parameter-list group. All five phases go to the Params handlers,
        /// which are also the shared target of nodes 203, 204, 205 and 207 in this file.
        /// </summary>
        [DelegateRequest(202, VisitorRequest.Visit)]
        protected virtual void VisitParamsNoDefault(PyParamsNoDefault node, TContext ctx) => VisitParams(node, ctx);

        [DelegateRequest(202, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamsNoDefault(PyParamsNoDefault node, TContext ctx) => BeforeChildrenParams(node, ctx);

        [DelegateRequest(202, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamsNoDefault(PyParamsNoDefault node, TContext ctx) => AfterChildrenParams(node, ctx);

        [DelegateRequest(202, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamsNoDefault(PyParamsNoDefault node, TContext ctx) => EnterNodeParams(node, ctx);

        [DelegateRequest(202, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamsNoDefault(PyParamsNoDefault node, TContext ctx) => ExitNodeParams(node, ctx);

        /// <summary>
        /// Node 203 uses the same Params routing as node 202. Any logic that must treat this slash
        /// form differently has to go in an override here, or in a type check inside the Params
        /// handlers.
        /// </summary>
        [DelegateRequest(203, VisitorRequest.Visit)]
        protected virtual void VisitParamsSlashNoDefault(PyParamsSlashNoDefault node, TContext ctx) => VisitParams(node, ctx);

        [DelegateRequest(203, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamsSlashNoDefault(PyParamsSlashNoDefault node, TContext ctx) => BeforeChildrenParams(node, ctx);

        [DelegateRequest(203, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamsSlashNoDefault(PyParamsSlashNoDefault node, TContext ctx) => AfterChildrenParams(node, ctx);

        [DelegateRequest(203, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamsSlashNoDefault(PyParamsSlashNoDefault node, TContext ctx) => EnterNodeParams(node, ctx);

        [DelegateRequest(203, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamsSlashNoDefault(PyParamsSlashNoDefault node, TContext ctx) => ExitNodeParams(node, ctx);

        /// <summary>
        /// Node 204 also forwards to Params. Together with nodes 202, 203, 205 and 207, this means
        /// a single override of VisitParams reaches five parameter-list node types from this file
        /// alone.
        /// </summary>
        [DelegateRequest(204, VisitorRequest.Visit)]
        protected virtual void VisitParamsSlashWithDefault(PyParamsSlashWithDefault node, TContext ctx) => VisitParams(node, ctx);

        [DelegateRequest(204, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamsSlashWithDefault(PyParamsSlashWithDefault node, TContext ctx) => BeforeChildrenParams(node, ctx);

        [DelegateRequest(204, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamsSlashWithDefault(PyParamsSlashWithDefault node, TContext ctx) => AfterChildrenParams(node, ctx);

        [DelegateRequest(204, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamsSlashWithDefault(PyParamsSlashWithDefault node, TContext ctx) => EnterNodeParams(node, ctx);

        [DelegateRequest(204, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamsSlashWithDefault(PyParamsSlashWithDefault node, TContext ctx) => ExitNodeParams(node, ctx);


        /// <summary>
        /// Node 205 (PyParamsStarEtc) is routed to the Params handlers, not to the StarEtc handlers
        /// that node 215 uses. A StarEtc override therefore does not reach this node.
        /// </summary>
        [DelegateRequest(205, VisitorRequest.Visit)]
        protected virtual void VisitParamsStarEtc(PyParamsStarEtc node, TContext ctx) => VisitParams(node, ctx);

        [DelegateRequest(205, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamsStarEtc(PyParamsStarEtc node, TContext ctx) => BeforeChildrenParams(node, ctx);

        [DelegateRequest(205, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamsStarEtc(PyParamsStarEtc node, TContext ctx) => AfterChildrenParams(node, ctx);

        [DelegateRequest(205, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamsStarEtc(PyParamsStarEtc node, TContext ctx) => EnterNodeParams(node, ctx);

        [DelegateRequest(205, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamsStarEtc(PyParamsStarEtc node, TContext ctx) => ExitNodeParams(node, ctx);

        /// <summary>
        /// Node 206 (PyParamStarAnnotation) goes straight to the Compound handlers. That is the
        /// same generic target as nodes 198, 208, 212, 213 and 214, but with no intermediate hook,
        /// so only these methods or the Compound ones can intercept it.
        /// </summary>
        [DelegateRequest(206, VisitorRequest.Visit)]
        protected virtual void VisitParamStarAnnotation(PyParamStarAnnotation node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequest(206, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamStarAnnotation(PyParamStarAnnotation node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(206, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamStarAnnotation(PyParamStarAnnotation node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequest(206, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamStarAnnotation(PyParamStarAnnotation node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(206, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamStarAnnotation(PyParamStarAnnotation node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Node 207 is the last Params-routed node here. Like the other four, it keeps all five
        /// phases aligned with the matching Params phase.
        /// </summary>
        [DelegateRequest(207, VisitorRequest.Visit)]
        protected virtual void VisitParamsWithDefault(PyParamsWithDefault node, TContext ctx) => VisitParams(node, ctx);

        [DelegateRequest(207, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamsWithDefault(PyParamsWithDefault node, TContext ctx) => BeforeChildrenParams(node, ctx);

        [DelegateRequest(207, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamsWithDefault(PyParamsWithDefault node, TContext ctx) => AfterChildrenParams(node, ctx);

        [DelegateRequest(207, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamsWithDefault(PyParamsWithDefault node, TContext ctx) => EnterNodeParams(node, ctx);

        [DelegateRequest(207, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamsWithDefault(PyParamsWithDefault node, TContext ctx) => ExitNodeParams(node, ctx);

        /// <summary>
        /// Node 208 sends every phase to Compound and is itself the target of the node 209 hooks.
        /// An override here therefore covers both PyParamWithDefault and PyParamWithDefaultComma.
        /// </summary>
        [DelegateRequest(208, VisitorRequest.Visit)]
        protected virtual void VisitParamWithDefault(PyParamWithDefault node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequest(208, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamWithDefault(PyParamWithDefault node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(208, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamWithDefault(PyParamWithDefault node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequest(208, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamWithDefault(PyParamWithDefault node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(208, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamWithDefault(PyParamWithDefault node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Node 209 mirrors node 199. Each phase calls the matching ParamWithDefault hook, which
        /// then calls the Compound hook. For example, BeforeChildrenParamWithDefaultComma calls
        /// BeforeChildrenParamWithDefault, which calls BeforeChildrenCompound.
        /// </summary>
        [DelegateRequest(209, VisitorRequest.Visit)]
        protected virtual void VisitParamWithDefaultComma(PyParamWithDefaultComma node, TContext ctx) => VisitParamWithDefault(node, ctx);

        [DelegateRequest(209, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParamWithDefaultComma(PyParamWithDefaultComma node, TContext ctx) => BeforeChildrenParamWithDefault(node, ctx);

        [DelegateRequest(209, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParamWithDefaultComma(PyParamWithDefaultComma node, TContext ctx) => AfterChildrenParamWithDefault(node, ctx);

        [DelegateRequest(209, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParamWithDefaultComma(PyParamWithDefaultComma node, TContext ctx) => EnterNodeParamWithDefault(node, ctx);

        [DelegateRequest(209, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParamWithDefaultComma(PyParamWithDefaultComma node, TContext ctx) => ExitNodeParamWithDefault(node, ctx);

        /// <summary>
        /// Node 210 and node 211 below both feed the SlashCommaOrSlash handlers. Those handlers
        /// therefore receive either a PySlashComma or a PySlashLARPar in every phase, and they must
        /// accept both.
        /// </summary>
        [DelegateRequest(210, VisitorRequest.Visit)]
        protected virtual void VisitSlashComma(PySlashComma node, TContext ctx) => VisitSlashCommaOrSlash(node, ctx);

        [DelegateRequest(210, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSlashComma(PySlashComma node, TContext ctx) => BeforeChildrenSlashCommaOrSlash(node, ctx);

        [DelegateRequest(210, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSlashComma(PySlashComma node, TContext ctx) => AfterChildrenSlashCommaOrSlash(node, ctx);

        [DelegateRequest(210, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSlashComma(PySlashComma node, TContext ctx) => EnterNodeSlashCommaOrSlash(node, ctx);

        [DelegateRequest(210, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSlashComma(PySlashComma node, TContext ctx) => ExitNodeSlashCommaOrSlash(node, ctx);

        /// <summary>
        /// Node 211 shares the SlashCommaOrSlash target with node 210. Overriding only these hooks
        /// separates PySlashLARPar handling from PySlashComma without touching the shared handler.
        /// </summary>
        [DelegateRequest(211, VisitorRequest.Visit)]
        protected virtual void VisitSlashLARPar(PySlashLARPar node, TContext ctx) => VisitSlashCommaOrSlash(node, ctx);

        [DelegateRequest(211, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSlashLARPar(PySlashLARPar node, TContext ctx) => BeforeChildrenSlashCommaOrSlash(node, ctx);

        [DelegateRequest(211, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSlashLARPar(PySlashLARPar node, TContext ctx) => AfterChildrenSlashCommaOrSlash(node, ctx);

        [DelegateRequest(211, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSlashLARPar(PySlashLARPar node, TContext ctx) => EnterNodeSlashCommaOrSlash(node, ctx);

        [DelegateRequest(211, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSlashLARPar(PySlashLARPar node, TContext ctx) => ExitNodeSlashCommaOrSlash(node, ctx);

        /// <summary>
        /// Node 212 routes to Compound in every phase rather than to the SlashCommaOrSlash
        /// handlers. An override of those slash handlers does not reach PySlashNoDefault.
        /// </summary>
        [DelegateRequest(212, VisitorRequest.Visit)]
        protected virtual void VisitSlashNoDefault(PySlashNoDefault node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequest(212, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSlashNoDefault(PySlashNoDefault node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(212, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSlashNoDefault(PySlashNoDefault node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequest(212, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSlashNoDefault(PySlashNoDefault node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(212, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSlashNoDefault(PySlashNoDefault node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Node 213 (PySlashWithDefault) likewise goes directly to Compound. It shares no hook with
        /// node 212, so each can be overridden independently.
        /// </summary>
        [DelegateRequest(213, VisitorRequest.Visit)]
        protected virtual void VisitSlashWithDefault(PySlashWithDefault node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequest(213, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSlashWithDefault(PySlashWithDefault node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(213, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSlashWithDefault(PySlashWithDefault node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequest(213, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSlashWithDefault(PySlashWithDefault node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(213, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSlashWithDefault(PySlashWithDefault node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Node 214 (PyStarAnnotation) also forwards to Compound. It is separate from node 206, so
        /// overriding one does not affect the other.
        /// </summary>
        [DelegateRequest(214, VisitorRequest.Visit)]
        protected virtual void VisitStarAnnotation(PyStarAnnotation node, TContext ctx) => VisitCompound(node, ctx);

        [DelegateRequest(214, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarAnnotation(PyStarAnnotation node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        [DelegateRequest(214, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarAnnotation(PyStarAnnotation node, TContext ctx) => AfterChildrenCompound(node, ctx);

        [DelegateRequest(214, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarAnnotation(PyStarAnnotation node, TContext ctx) => EnterNodeCompound(node, ctx);

        [DelegateRequest(214, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarAnnotation(PyStarAnnotation node, TContext ctx) => ExitNodeCompound(node, ctx);

        /// <summary>
        /// Node 215 passes PyStarEtcKwds to the StarEtc handlers in each phase. A subclass that
        /// customizes StarEtc handling therefore also sees this node, unless it overrides these
        /// hooks.
        /// </summary>
        [DelegateRequest(215, VisitorRequest.Visit)]
        protected virtual void VisitStarEtcKwds(PyStarEtcKwds node, TContext ctx) => VisitStarEtc(node, ctx);

        [DelegateRequest(215, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStarEtcKwds(PyStarEtcKwds node, TContext ctx) => BeforeChildrenStarEtc(node, ctx);

        [DelegateRequest(215, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStarEtcKwds(PyStarEtcKwds node, TContext ctx) => AfterChildrenStarEtc(node, ctx);

        [DelegateRequest(215, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStarEtcKwds(PyStarEtcKwds node, TContext ctx) => EnterNodeStarEtc(node, ctx);

        /// <summary>
        /// The exit phase for node 215 forwards to ExitNodeStarEtc, which keeps it paired with
        /// EnterNodeStarEtcKwds above through the same StarEtc family.
        /// </summary>
        [DelegateRequest(215, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStarEtcKwds(PyStarEtcKwds node, TContext ctx) => ExitNodeStarEtc(node, ctx);

    }
}
