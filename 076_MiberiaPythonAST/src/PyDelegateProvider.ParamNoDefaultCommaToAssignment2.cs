/*
 * Supplies overridable visitor hooks for a generic context type, one per node type and per
 * VisitorRequest kind, each tagged with a DelegateRequest attribute that carries a number and that
 * kind. None of these hooks does work of its own: each passes its node and context unchanged to
 * the hook of the same kind for a broader category, such as Params, Compound, SlashCommaOrSlash,
 * StarEtc, TypeCommentSuffix or Stat. A subclass can handle a whole family of nodes by overriding
 * one broad hook, or single out one node type by overriding its narrow hook. Because every forward
 * is a virtual call, a node can pass through several levels before reaching the broadest hook.
 */
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Python.AST;

public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    /// <summary>
    /// Hooks numbered 205 take PyParamNoDefaultComma and hand it to the ParamNoDefault hook of the
    /// same kind. A subclass that already handles parameters without defaults therefore covers this
    /// node type too. The call compiles only because PyParamNoDefaultComma converts to the node
    /// type those hooks accept.
    /// </summary>
    [DelegateRequest(205, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParamNoDefaultComma(PyParamNoDefaultComma node, TContext ctx) { AfterChildrenParamNoDefault(node, ctx); }
    /// <summary>
    /// Overriding this hook without calling base cuts PyParamNoDefaultComma off from
    /// EnterNodeParamNoDefault and from anything that hook forwards to. Shared enter logic placed
    /// there would then no longer run for this node type.
    /// </summary>
    [DelegateRequest(205, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParamNoDefaultComma(PyParamNoDefaultComma node, TContext ctx) { EnterNodeParamNoDefault(node, ctx); }
    /// <summary>
    /// Within this file the 205 group has only these three kinds: AfterChildren, EnterNode and
    /// ExitNode. Each of them follows the same forwarding pattern as the fuller groups below.
    /// </summary>
    [DelegateRequest(205, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParamNoDefaultComma(PyParamNoDefaultComma node, TContext ctx) { ExitNodeParamNoDefault(node, ctx); }
    /// <summary>
    /// Numbers 206 through 210 route five node types into the Params hooks: PyParamsNoDefault,
    /// PyParamsSlashNoDefault, PyParamsSlashWithDefault, PyParamsStarEtc and PyParamsWithDefault.
    /// Overriding VisitParams therefore changes the Visit behaviour of all five at once. The
    /// exception is a node type whose own override does not call base.
    /// </summary>
    [DelegateRequest(206, VisitorRequest.Visit)]
    protected virtual void VisitParamsNoDefault(PyParamsNoDefault node, TContext ctx) { VisitParams(node, ctx); }
    [DelegateRequest(206, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParamsNoDefault(PyParamsNoDefault node, TContext ctx) { BeforeChildrenParams(node, ctx); }
    [DelegateRequest(206, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParamsNoDefault(PyParamsNoDefault node, TContext ctx) { AfterChildrenParams(node, ctx); }
    [DelegateRequest(206, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParamsNoDefault(PyParamsNoDefault node, TContext ctx) { EnterNodeParams(node, ctx); }
    [DelegateRequest(206, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParamsNoDefault(PyParamsNoDefault node, TContext ctx) { ExitNodeParams(node, ctx); }
    /// <summary>
    /// Number 207 labels every hook for PyParamsSlashNoDefault. Within this file each number pairs
    /// with exactly one node type, and the hooks under one number differ only in the VisitorRequest
    /// value and the matching Params hook they call.
    /// </summary>
    [DelegateRequest(207, VisitorRequest.Visit)]
    protected virtual void VisitParamsSlashNoDefault(PyParamsSlashNoDefault node, TContext ctx) { VisitParams(node, ctx); }
    [DelegateRequest(207, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParamsSlashNoDefault(PyParamsSlashNoDefault node, TContext ctx) { BeforeChildrenParams(node, ctx); }
    [DelegateRequest(207, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParamsSlashNoDefault(PyParamsSlashNoDefault node, TContext ctx) { AfterChildrenParams(node, ctx); }
    [DelegateRequest(207, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParamsSlashNoDefault(PyParamsSlashNoDefault node, TContext ctx) { EnterNodeParams(node, ctx); }
    [DelegateRequest(207, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParamsSlashNoDefault(PyParamsSlashNoDefault node, TContext ctx) { ExitNodeParams(node, ctx); }
    /// <summary>
    /// PyParamsSlashWithDefault under 208 forwards exactly like the no-default variant under 207. A
    /// subclass can still tell the two apart by overriding these narrow hooks rather than the
    /// shared Params ones.
    /// </summary>
    [DelegateRequest(208, VisitorRequest.Visit)]
    protected virtual void VisitParamsSlashWithDefault(PyParamsSlashWithDefault node, TContext ctx) { VisitParams(node, ctx); }
    [DelegateRequest(208, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParamsSlashWithDefault(PyParamsSlashWithDefault node, TContext ctx) { BeforeChildrenParams(node, ctx); }
    [DelegateRequest(208, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParamsSlashWithDefault(PyParamsSlashWithDefault node, TContext ctx) { AfterChildrenParams(node, ctx); }
    [DelegateRequest(208, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParamsSlashWithDefault(PyParamsSlashWithDefault node, TContext ctx) { EnterNodeParams(node, ctx); }
    [DelegateRequest(208, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParamsSlashWithDefault(PyParamsSlashWithDefault node, TContext ctx) { ExitNodeParams(node, ctx); }
    /// <summary>
    /// PyParamsStarEtc under 209 is a parameter-list node and goes to the Params hooks. This is
    /// separate from the StarEtc hooks that the 217 to 219 node types use.
    /// </summary>
    [DelegateRequest(209, VisitorRequest.Visit)]
    protected virtual void VisitParamsStarEtc(PyParamsStarEtc node, TContext ctx) { VisitParams(node, ctx); }
    [DelegateRequest(209, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParamsStarEtc(PyParamsStarEtc node, TContext ctx) { BeforeChildrenParams(node, ctx); }
    [DelegateRequest(209, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParamsStarEtc(PyParamsStarEtc node, TContext ctx) { AfterChildrenParams(node, ctx); }
    [DelegateRequest(209, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParamsStarEtc(PyParamsStarEtc node, TContext ctx) { EnterNodeParams(node, ctx); }
    [DelegateRequest(209, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParamsStarEtc(PyParamsStarEtc node, TContext ctx) { ExitNodeParams(node, ctx); }
    /// <summary>
    /// PyParamsWithDefault under 210 closes the Params family. Any new parameter-list node type
    /// that should share Params handling needs its own five forwarding hooks in the same shape.
    /// </summary>
    [DelegateRequest(210, VisitorRequest.Visit)]
    protected virtual void VisitParamsWithDefault(PyParamsWithDefault node, TContext ctx) { VisitParams(node, ctx); }
    [DelegateRequest(210, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParamsWithDefault(PyParamsWithDefault node, TContext ctx) { BeforeChildrenParams(node, ctx); }
    [DelegateRequest(210, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParamsWithDefault(PyParamsWithDefault node, TContext ctx) { AfterChildrenParams(node, ctx); }
    [DelegateRequest(210, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParamsWithDefault(PyParamsWithDefault node, TContext ctx) { EnterNodeParams(node, ctx); }
    [DelegateRequest(210, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParamsWithDefault(PyParamsWithDefault node, TContext ctx) { ExitNodeParams(node, ctx); }
    /// <summary>
    /// PyParamWithDefault falls back to the Compound hooks, not to Params. An override of
    /// VisitParams does not see these nodes, while an override of VisitCompound does.
    /// </summary>
    [DelegateRequest(211, VisitorRequest.Visit)]
    protected virtual void VisitParamWithDefault(PyParamWithDefault node, TContext ctx) { VisitCompound(node, ctx); }
    [DelegateRequest(211, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParamWithDefault(PyParamWithDefault node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(211, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParamWithDefault(PyParamWithDefault node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(211, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParamWithDefault(PyParamWithDefault node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(211, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParamWithDefault(PyParamWithDefault node, TContext ctx) { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// PyParamWithDefaultComma forwards to the ParamWithDefault hooks, not straight to Compound,
    /// which gives a two-level chain. For example, with no overrides a Visit on this node runs
    /// VisitParamWithDefaultComma, then VisitParamWithDefault, then VisitCompound. If a subclass
    /// overrides VisitParamWithDefault, this node reaches that override as well.
    /// </summary>
    [DelegateRequest(212, VisitorRequest.Visit)]
    protected virtual void VisitParamWithDefaultComma(PyParamWithDefaultComma node, TContext ctx) { VisitParamWithDefault(node, ctx); }
    [DelegateRequest(212, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParamWithDefaultComma(PyParamWithDefaultComma node, TContext ctx) { BeforeChildrenParamWithDefault(node, ctx); }
    [DelegateRequest(212, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParamWithDefaultComma(PyParamWithDefaultComma node, TContext ctx) { AfterChildrenParamWithDefault(node, ctx); }
    [DelegateRequest(212, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParamWithDefaultComma(PyParamWithDefaultComma node, TContext ctx) { EnterNodeParamWithDefault(node, ctx); }
    /// <summary>
    /// The same two-level route holds for ExitNode, which ends at ExitNodeCompound after
    /// ExitNodeParamWithDefault.
    /// </summary>
    [DelegateRequest(212, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParamWithDefaultComma(PyParamWithDefaultComma node, TContext ctx) { ExitNodeParamWithDefault(node, ctx); }
    /// <summary>
    /// Numbers 213 and 214 send PySlashComma and PySlashLARPar to the same SlashCommaOrSlash hooks.
    /// Code that needs to distinguish the two must override these narrow hooks.
    /// </summary>
    [DelegateRequest(213, VisitorRequest.Visit)]
    protected virtual void VisitSlashComma(PySlashComma node, TContext ctx) { VisitSlashCommaOrSlash(node, ctx); }
    [DelegateRequest(213, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSlashComma(PySlashComma node, TContext ctx) { BeforeChildrenSlashCommaOrSlash(node, ctx); }
    [DelegateRequest(213, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSlashComma(PySlashComma node, TContext ctx) { AfterChildrenSlashCommaOrSlash(node, ctx); }
    [DelegateRequest(213, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSlashComma(PySlashComma node, TContext ctx) { EnterNodeSlashCommaOrSlash(node, ctx); }
    [DelegateRequest(213, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSlashComma(PySlashComma node, TContext ctx) { ExitNodeSlashCommaOrSlash(node, ctx); }
    /// <summary>
    /// PySlashLARPar mirrors PySlashComma hook for hook. Any change to the forwarding target for
    /// one of them leaves the other on the old target unless both groups are edited.
    /// </summary>
    [DelegateRequest(214, VisitorRequest.Visit)]
    protected virtual void VisitSlashLARPar(PySlashLARPar node, TContext ctx) { VisitSlashCommaOrSlash(node, ctx); }
    [DelegateRequest(214, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSlashLARPar(PySlashLARPar node, TContext ctx) { BeforeChildrenSlashCommaOrSlash(node, ctx); }
    [DelegateRequest(214, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSlashLARPar(PySlashLARPar node, TContext ctx) { AfterChildrenSlashCommaOrSlash(node, ctx); }
    [DelegateRequest(214, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSlashLARPar(PySlashLARPar node, TContext ctx) { EnterNodeSlashCommaOrSlash(node, ctx); }
    [DelegateRequest(214, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSlashLARPar(PySlashLARPar node, TContext ctx) { ExitNodeSlashCommaOrSlash(node, ctx); }
    /// <summary>
    /// PySlashNoDefault under 215 goes directly to the Compound hooks, as PySlashWithDefault does
    /// under 216. It bypasses SlashCommaOrSlash even though the names are similar.
    /// </summary>
    [DelegateRequest(215, VisitorRequest.Visit)]
    protected virtual void VisitSlashNoDefault(PySlashNoDefault node, TContext ctx) { VisitCompound(node, ctx); }
    [DelegateRequest(215, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSlashNoDefault(PySlashNoDefault node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(215, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSlashNoDefault(PySlashNoDefault node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(215, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSlashNoDefault(PySlashNoDefault node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(215, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSlashNoDefault(PySlashNoDefault node, TContext ctx) { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// PySlashWithDefault reaches Compound in one step. The PyParamWithDefaultComma path, by
    /// contrast, reaches Compound in two steps, so an override of a ParamWithDefault hook never
    /// affects this node.
    /// </summary>
    [DelegateRequest(216, VisitorRequest.Visit)]
    protected virtual void VisitSlashWithDefault(PySlashWithDefault node, TContext ctx) { VisitCompound(node, ctx); }
    [DelegateRequest(216, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSlashWithDefault(PySlashWithDefault node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
    [DelegateRequest(216, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSlashWithDefault(PySlashWithDefault node, TContext ctx) { AfterChildrenCompound(node, ctx); }
    [DelegateRequest(216, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSlashWithDefault(PySlashWithDefault node, TContext ctx) { EnterNodeCompound(node, ctx); }
    [DelegateRequest(216, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSlashWithDefault(PySlashWithDefault node, TContext ctx) { ExitNodeCompound(node, ctx); }
    /// <summary>
    /// Numbers 217 through 219 route PyStarEtcKwds, PyStarEtcMaybeDefault and PyStarEtcNoDefault
    /// into the StarEtc hooks. One override there therefore covers all three node types.
    /// </summary>
    [DelegateRequest(217, VisitorRequest.Visit)]
    protected virtual void VisitStarEtcKwds(PyStarEtcKwds node, TContext ctx) { VisitStarEtc(node, ctx); }
    [DelegateRequest(217, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarEtcKwds(PyStarEtcKwds node, TContext ctx) { BeforeChildrenStarEtc(node, ctx); }
    [DelegateRequest(217, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarEtcKwds(PyStarEtcKwds node, TContext ctx) { AfterChildrenStarEtc(node, ctx); }
    [DelegateRequest(217, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarEtcKwds(PyStarEtcKwds node, TContext ctx) { EnterNodeStarEtc(node, ctx); }
    [DelegateRequest(217, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarEtcKwds(PyStarEtcKwds node, TContext ctx) { ExitNodeStarEtc(node, ctx); }
    /// <summary>
    /// PyStarEtcMaybeDefault shares every StarEtc hook with the other two variants. Each hook keeps
    /// its VisitorRequest kind, so BeforeChildren goes to BeforeChildrenStarEtc and so on, never to
    /// a different kind.
    /// </summary>
    [DelegateRequest(218, VisitorRequest.Visit)]
    protected virtual void VisitStarEtcMaybeDefault(PyStarEtcMaybeDefault node, TContext ctx) { VisitStarEtc(node, ctx); }
    [DelegateRequest(218, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarEtcMaybeDefault(PyStarEtcMaybeDefault node, TContext ctx) { BeforeChildrenStarEtc(node, ctx); }
    [DelegateRequest(218, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarEtcMaybeDefault(PyStarEtcMaybeDefault node, TContext ctx) { AfterChildrenStarEtc(node, ctx); }
    [DelegateRequest(218, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarEtcMaybeDefault(PyStarEtcMaybeDefault node, TContext ctx) { EnterNodeStarEtc(node, ctx); }
    [DelegateRequest(218, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarEtcMaybeDefault(PyStarEtcMaybeDefault node, TContext ctx) { ExitNodeStarEtc(node, ctx); }
    /// <summary>
    /// PyStarEtcNoDefault completes the StarEtc group. All five of its kinds forward one to one
    /// with the same node and context.
    /// </summary>
    [DelegateRequest(219, VisitorRequest.Visit)]
    protected virtual void VisitStarEtcNoDefault(PyStarEtcNoDefault node, TContext ctx) { VisitStarEtc(node, ctx); }
    [DelegateRequest(219, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStarEtcNoDefault(PyStarEtcNoDefault node, TContext ctx) { BeforeChildrenStarEtc(node, ctx); }
    [DelegateRequest(219, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStarEtcNoDefault(PyStarEtcNoDefault node, TContext ctx) { AfterChildrenStarEtc(node, ctx); }
    [DelegateRequest(219, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStarEtcNoDefault(PyStarEtcNoDefault node, TContext ctx) { EnterNodeStarEtc(node, ctx); }
    [DelegateRequest(219, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStarEtcNoDefault(PyStarEtcNoDefault node, TContext ctx) { ExitNodeStarEtc(node, ctx); }
    /// <summary>
    /// Numbers 220 and 221 send PyTypeCommentSuffixComma and PyTypeCommentSuffixSingle to the
    /// TypeCommentSuffix hooks. Both variants are then handled by one override unless either is
    /// overridden separately.
    /// </summary>
    [DelegateRequest(220, VisitorRequest.Visit)]
    protected virtual void VisitTypeCommentSuffixComma(PyTypeCommentSuffixComma node, TContext ctx) { VisitTypeCommentSuffix(node, ctx); }
    [DelegateRequest(220, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTypeCommentSuffixComma(PyTypeCommentSuffixComma node, TContext ctx) { BeforeChildrenTypeCommentSuffix(node, ctx); }
    [DelegateRequest(220, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTypeCommentSuffixComma(PyTypeCommentSuffixComma node, TContext ctx) { AfterChildrenTypeCommentSuffix(node, ctx); }
    [DelegateRequest(220, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTypeCommentSuffixComma(PyTypeCommentSuffixComma node, TContext ctx) { EnterNodeTypeCommentSuffix(node, ctx); }
    [DelegateRequest(220, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTypeCommentSuffixComma(PyTypeCommentSuffixComma node, TContext ctx) { ExitNodeTypeCommentSuffix(node, ctx); }
    /// <summary>
    /// PyTypeCommentSuffixSingle mirrors the comma variant above. Only the node type and the number
    /// in the attribute differ.
    /// </summary>
    [DelegateRequest(221, VisitorRequest.Visit)]
    protected virtual void VisitTypeCommentSuffixSingle(PyTypeCommentSuffixSingle node, TContext ctx) { VisitTypeCommentSuffix(node, ctx); }
    [DelegateRequest(221, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTypeCommentSuffixSingle(PyTypeCommentSuffixSingle node, TContext ctx) { BeforeChildrenTypeCommentSuffix(node, ctx); }
    [DelegateRequest(221, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTypeCommentSuffixSingle(PyTypeCommentSuffixSingle node, TContext ctx) { AfterChildrenTypeCommentSuffix(node, ctx); }
    [DelegateRequest(221, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTypeCommentSuffixSingle(PyTypeCommentSuffixSingle node, TContext ctx) { EnterNodeTypeCommentSuffix(node, ctx); }
    [DelegateRequest(221, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTypeCommentSuffixSingle(PyTypeCommentSuffixSingle node, TContext ctx) { ExitNodeTypeCommentSuffix(node, ctx); }
    /// <summary>
    /// PyIf2 under 222 forwards to the Stat hooks, so any statement-level override such as
    /// VisitStat also runs for these nodes.
    /// </summary>
    [DelegateRequest(222, VisitorRequest.Visit)]
    protected virtual void VisitIf2(PyIf2 node, TContext ctx) { VisitStat(node, ctx); }
    [DelegateRequest(222, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIf2(PyIf2 node, TContext ctx) { BeforeChildrenStat(node, ctx); }
    [DelegateRequest(222, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIf2(PyIf2 node, TContext ctx) { AfterChildrenStat(node, ctx); }
    [DelegateRequest(222, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIf2(PyIf2 node, TContext ctx) { EnterNodeStat(node, ctx); }
    [DelegateRequest(222, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIf2(PyIf2 node, TContext ctx) { ExitNodeStat(node, ctx); }
    /// <summary>
    /// PyAssignment2 under 223 joins PyIf2 in the Stat group. Overriding VisitAssignment2 without
    /// calling base keeps these nodes out of VisitStat.
    /// </summary>
    [DelegateRequest(223, VisitorRequest.Visit)]
    protected virtual void VisitAssignment2(PyAssignment2 node, TContext ctx) { VisitStat(node, ctx); }
    [DelegateRequest(223, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAssignment2(PyAssignment2 node, TContext ctx) { BeforeChildrenStat(node, ctx); }
    [DelegateRequest(223, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAssignment2(PyAssignment2 node, TContext ctx) { AfterChildrenStat(node, ctx); }
    [DelegateRequest(223, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAssignment2(PyAssignment2 node, TContext ctx) { EnterNodeStat(node, ctx); }
    /// <summary>
    /// ExitNodeAssignment2 ends the group for 223 and passes the node to ExitNodeStat, matching the
    /// exit handling of PyIf2.
    /// </summary>
    [DelegateRequest(223, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAssignment2(PyAssignment2 node, TContext ctx) { ExitNodeStat(node, ctx); }
}
