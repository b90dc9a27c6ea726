/*
 * Declares part of an abstract, generic delegate provider whose protected virtual hooks each
 * handle one Scala syntax node type for one visitor request kind, named by a DelegateRequest
 * attribute. Every hook passes the same node and context to a broader handler for a family of
 * nodes: Pattern1, Pattern2, Compound, Patterns, SimplePattern, ResultExprBlock or
 * ResultExprBlockCompoundType. No state is kept in these methods, and TContext is handed on
 * untouched. A derived provider can override one specific hook to treat a single node type
 * differently. It can also override a broader handler to change a whole family at once, which
 * reaches each node type whose own hook is not overridden.
 */
namespace Snowflake.SnowConvert.Scala.AST;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
/// <summary>
/// Abstract class for the delegate provider
/// </summary>
    public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
    /// <summary>
    /// SclPattern1Underscore's enter and exit hooks fall back to the Pattern1 handlers rather than
    /// to Compound, so this node gets whatever EnterNodePattern1 and ExitNodePattern1 do; both
    /// attributes carry 0 and 136 and differ only in the VisitorRequest value.
    /// </summary>
    [DelegateRequest(0, 136, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePattern1Underscore(SclPattern1Underscore node, TContext ctx) => EnterNodePattern1(node,ctx);
    /// <summary>
    /// Overriding only this exit hook leaves entry on the Pattern1 fallback, so work that must be
    /// matched on entry and exit needs both hooks overridden together.
    /// </summary>
    [DelegateRequest(0, 136, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePattern1Underscore(SclPattern1Underscore node, TContext ctx) => ExitNodePattern1(node,ctx);
    /// <summary>
    /// SclPattern2Id sends all five request kinds to the Pattern2 handlers, which it shares with
    /// SclPattern2Pattern3 below; a change to VisitPattern2 therefore reaches both node types
    /// unless one of them overrides its own hook.
    /// </summary>
    [DelegateRequest(0, 137, VisitorRequest.Visit)]
    protected virtual void VisitPattern2Id(SclPattern2Id node, TContext ctx) => VisitPattern2(node, ctx);
    /// <summary>
    /// BeforeChildren and AfterChildren are request kinds separate from EnterNode and ExitNode, and
    /// each goes to its own Pattern2 counterpart; swapping targets while editing a forward would
    /// run the wrong fallback for this node.
    /// </summary>
    [DelegateRequest(0, 137, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPattern2Id(SclPattern2Id node, TContext ctx) => BeforeChildrenPattern2(node, ctx);
    [DelegateRequest(0, 137, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPattern2Id(SclPattern2Id node, TContext ctx) => AfterChildrenPattern2(node, ctx);
    [DelegateRequest(0, 137, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePattern2Id(SclPattern2Id node, TContext ctx) => EnterNodePattern2(node,ctx);
    /// <summary>
    /// All five attributes for SclPattern2Id carry 0 and 137, so within one node type only the
    /// VisitorRequest value tells the hooks apart.
    /// </summary>
    [DelegateRequest(0, 137, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePattern2Id(SclPattern2Id node, TContext ctx) => ExitNodePattern2(node,ctx);
    /// <summary>
    /// SclPattern2Pattern3 uses 138 on all five hooks; each node type's group in this class keeps
    /// one number that differs from its neighbours', and a new group should follow the same scheme.
    /// </summary>
    [DelegateRequest(0, 138, VisitorRequest.Visit)]
    protected virtual void VisitPattern2Pattern3(SclPattern2Pattern3 node, TContext ctx) => VisitPattern2(node, ctx);
    [DelegateRequest(0, 138, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPattern2Pattern3(SclPattern2Pattern3 node, TContext ctx) => BeforeChildrenPattern2(node, ctx);
    [DelegateRequest(0, 138, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPattern2Pattern3(SclPattern2Pattern3 node, TContext ctx) => AfterChildrenPattern2(node, ctx);
    [DelegateRequest(0, 138, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePattern2Pattern3(SclPattern2Pattern3 node, TContext ctx) => EnterNodePattern2(node,ctx);
    [DelegateRequest(0, 138, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePattern2Pattern3(SclPattern2Pattern3 node, TContext ctx) => ExitNodePattern2(node,ctx);
    /// <summary>
    /// SclIdSimplePattern is the first of six node types in this class whose hooks go straight to
    /// the generic Compound handlers, so unless overridden it gets only what Compound gives such
    /// nodes.
    /// </summary>
    [DelegateRequest(0, 139, VisitorRequest.Visit)]
    protected virtual void VisitIdSimplePattern(SclIdSimplePattern node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(0, 139, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIdSimplePattern(SclIdSimplePattern node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(0, 139, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIdSimplePattern(SclIdSimplePattern node, TContext ctx) => AfterChildrenCompound(node, ctx);
    [DelegateRequest(0, 139, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIdSimplePattern(SclIdSimplePattern node, TContext ctx) => EnterNodeCompound(node,ctx);
    /// <summary>
    /// Each ExitNode forward mirrors its EnterNode forward and targets the same family, here
    /// Compound; keeping the pair aligned matters if the Compound handlers pair up state in the
    /// context on entry and exit.
    /// </summary>
    [DelegateRequest(0, 139, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIdSimplePattern(SclIdSimplePattern node, TContext ctx) => ExitNodeCompound(node,ctx);
    /// <summary>
    /// SclPattern3 uses the Compound fallbacks even though SclPattern2Pattern3 routes to Pattern2,
    /// so an override placed on VisitPattern2 is not on this hook's forwarding path.
    /// </summary>
    [DelegateRequest(0, 140, VisitorRequest.Visit)]
    protected virtual void VisitPattern3(SclPattern3 node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(0, 140, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPattern3(SclPattern3 node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(0, 140, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPattern3(SclPattern3 node, TContext ctx) => AfterChildrenCompound(node, ctx);
    [DelegateRequest(0, 140, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePattern3(SclPattern3 node, TContext ctx) => EnterNodeCompound(node,ctx);
    [DelegateRequest(0, 140, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePattern3(SclPattern3 node, TContext ctx) => ExitNodeCompound(node,ctx);
    /// <summary>
    /// SclPatternsPattern and SclPatternsWildcard both forward to the Patterns handlers and share
    /// one set of fallbacks; override the specific hook here when the two forms must be handled
    /// differently.
    /// </summary>
    [DelegateRequest(0, 141, VisitorRequest.Visit)]
    protected virtual void VisitPatternsPattern(SclPatternsPattern node, TContext ctx) => VisitPatterns(node, ctx);
    [DelegateRequest(0, 141, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPatternsPattern(SclPatternsPattern node, TContext ctx) => BeforeChildrenPatterns(node, ctx);
    [DelegateRequest(0, 141, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPatternsPattern(SclPatternsPattern node, TContext ctx) => AfterChildrenPatterns(node, ctx);
    [DelegateRequest(0, 141, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePatternsPattern(SclPatternsPattern node, TContext ctx) => EnterNodePatterns(node,ctx);
    [DelegateRequest(0, 141, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePatternsPattern(SclPatternsPattern node, TContext ctx) => ExitNodePatterns(node,ctx);
    /// <summary>
    /// Like its sibling above, the wildcard form adds no logic of its own, because all five hooks
    /// are single forwarding calls, so any handling specific to it belongs in an override of one of
    /// these methods.
    /// </summary>
    [DelegateRequest(0, 142, VisitorRequest.Visit)]
    protected virtual void VisitPatternsWildcard(SclPatternsWildcard node, TContext ctx) => VisitPatterns(node, ctx);
    [DelegateRequest(0, 142, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPatternsWildcard(SclPatternsWildcard node, TContext ctx) => BeforeChildrenPatterns(node, ctx);
    [DelegateRequest(0, 142, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPatternsWildcard(SclPatternsWildcard node, TContext ctx) => AfterChildrenPatterns(node, ctx);
    [DelegateRequest(0, 142, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePatternsWildcard(SclPatternsWildcard node, TContext ctx) => EnterNodePatterns(node,ctx);
    [DelegateRequest(0, 142, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePatternsWildcard(SclPatternsWildcard node, TContext ctx) => ExitNodePatterns(node,ctx);
    /// <summary>
    /// SclCommaPatterns and SclPatternsComma further down both route to Compound, and their names
    /// differ only in word order, so check which class a node actually is before overriding one of
    /// them.
    /// </summary>
    [DelegateRequest(0, 143, VisitorRequest.Visit)]
    protected virtual void VisitCommaPatterns(SclCommaPatterns node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(0, 143, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommaPatterns(SclCommaPatterns node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(0, 143, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommaPatterns(SclCommaPatterns node, TContext ctx) => AfterChildrenCompound(node, ctx);
    [DelegateRequest(0, 143, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommaPatterns(SclCommaPatterns node, TContext ctx) => EnterNodeCompound(node,ctx);
    [DelegateRequest(0, 143, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommaPatterns(SclCommaPatterns node, TContext ctx) => ExitNodeCompound(node,ctx);
    /// <summary>
    /// SclIdAt's hooks pass node and context on unchanged, so any state a derived provider keeps in
    /// TContext reaches the Compound handler exactly as it arrived here.
    /// </summary>
    [DelegateRequest(0, 144, VisitorRequest.Visit)]
    protected virtual void VisitIdAt(SclIdAt node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(0, 144, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIdAt(SclIdAt node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(0, 144, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIdAt(SclIdAt node, TContext ctx) => AfterChildrenCompound(node, ctx);
    [DelegateRequest(0, 144, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIdAt(SclIdAt node, TContext ctx) => EnterNodeCompound(node,ctx);
    [DelegateRequest(0, 144, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIdAt(SclIdAt node, TContext ctx) => ExitNodeCompound(node,ctx);
    /// <summary>
    /// SclPattern, despite its general name, is handled like any other Compound node and is not
    /// tied to the Pattern1, Pattern2 or Patterns fallbacks.
    /// </summary>
    [DelegateRequest(0, 145, VisitorRequest.Visit)]
    protected virtual void VisitPattern(SclPattern node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(0, 145, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPattern(SclPattern node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(0, 145, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPattern(SclPattern node, TContext ctx) => AfterChildrenCompound(node, ctx);
    [DelegateRequest(0, 145, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePattern(SclPattern node, TContext ctx) => EnterNodeCompound(node,ctx);
    [DelegateRequest(0, 145, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePattern(SclPattern node, TContext ctx) => ExitNodeCompound(node,ctx);
    /// <summary>
    /// SclPatternsComma closes the run of six Compound-routed nodes; retargeting any of these
    /// forwards would change what a derived provider that relies on its Compound overrides sees.
    /// </summary>
    [DelegateRequest(0, 146, VisitorRequest.Visit)]
    protected virtual void VisitPatternsComma(SclPatternsComma node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(0, 146, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPatternsComma(SclPatternsComma node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(0, 146, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPatternsComma(SclPatternsComma node, TContext ctx) => AfterChildrenCompound(node, ctx);
    [DelegateRequest(0, 146, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePatternsComma(SclPatternsComma node, TContext ctx) => EnterNodeCompound(node,ctx);
    [DelegateRequest(0, 146, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePatternsComma(SclPatternsComma node, TContext ctx) => ExitNodeCompound(node,ctx);
    /// <summary>
    /// The six SimplePattern variants numbered 147 to 152 all forward to the SimplePattern
    /// handlers, so one override of VisitSimplePattern covers every variant that does not override
    /// its own Visit hook.
    /// </summary>
    [DelegateRequest(0, 147, VisitorRequest.Visit)]
    protected virtual void VisitSimplePatternLiteral(SclSimplePatternLiteral node, TContext ctx) => VisitSimplePattern(node, ctx);
    [DelegateRequest(0, 147, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSimplePatternLiteral(SclSimplePatternLiteral node, TContext ctx) => BeforeChildrenSimplePattern(node, ctx);
    [DelegateRequest(0, 147, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSimplePatternLiteral(SclSimplePatternLiteral node, TContext ctx) => AfterChildrenSimplePattern(node, ctx);
    [DelegateRequest(0, 147, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSimplePatternLiteral(SclSimplePatternLiteral node, TContext ctx) => EnterNodeSimplePattern(node,ctx);
    [DelegateRequest(0, 147, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSimplePatternLiteral(SclSimplePatternLiteral node, TContext ctx) => ExitNodeSimplePattern(node,ctx);
    [DelegateRequest(0, 148, VisitorRequest.Visit)]
    protected virtual void VisitSimplePatternPatterns(SclSimplePatternPatterns node, TContext ctx) => VisitSimplePattern(node, ctx);
    [DelegateRequest(0, 148, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSimplePatternPatterns(SclSimplePatternPatterns node, TContext ctx) => BeforeChildrenSimplePattern(node, ctx);
    /// <summary>
    /// Overriding only AfterChildren here leaves the other four hooks on the SimplePattern
    /// fallbacks, so paired work, such as setup on BeforeChildren and teardown on AfterChildren,
    /// should be overridden as a pair.
    /// </summary>
    [DelegateRequest(0, 148, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSimplePatternPatterns(SclSimplePatternPatterns node, TContext ctx) => AfterChildrenSimplePattern(node, ctx);
    [DelegateRequest(0, 148, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSimplePatternPatterns(SclSimplePatternPatterns node, TContext ctx) => EnterNodeSimplePattern(node,ctx);
    [DelegateRequest(0, 148, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSimplePatternPatterns(SclSimplePatternPatterns node, TContext ctx) => ExitNodeSimplePattern(node,ctx);
    /// <summary>
    /// The three stable-id variants, numbered 149, 150 and 151, have separate hooks but identical
    /// forwarding, so they behave alike until one of them is overridden.
    /// </summary>
    [DelegateRequest(0, 149, VisitorRequest.Visit)]
    protected virtual void VisitSimplePatternStableId(SclSimplePatternStableId node, TContext ctx) => VisitSimplePattern(node, ctx);
    [DelegateRequest(0, 149, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSimplePatternStableId(SclSimplePatternStableId node, TContext ctx) => BeforeChildrenSimplePattern(node, ctx);
    [DelegateRequest(0, 149, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSimplePatternStableId(SclSimplePatternStableId node, TContext ctx) => AfterChildrenSimplePattern(node, ctx);
    [DelegateRequest(0, 149, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSimplePatternStableId(SclSimplePatternStableId node, TContext ctx) => EnterNodeSimplePattern(node,ctx);
    [DelegateRequest(0, 149, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSimplePatternStableId(SclSimplePatternStableId node, TContext ctx) => ExitNodeSimplePattern(node,ctx);
    /// <summary>
    /// Method names are the request kind followed by the node class name without its Scl prefix,
    /// which makes it easy to find every hook for one node type by searching for the class name's
    /// tail.
    /// </summary>
    [DelegateRequest(0, 150, VisitorRequest.Visit)]
    protected virtual void VisitSimplePatternStableIdPatterns(SclSimplePatternStableIdPatterns node, TContext ctx) => VisitSimplePattern(node, ctx);
    [DelegateRequest(0, 150, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSimplePatternStableIdPatterns(SclSimplePatternStableIdPatterns node, TContext ctx) => BeforeChildrenSimplePattern(node, ctx);
    [DelegateRequest(0, 150, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSimplePatternStableIdPatterns(SclSimplePatternStableIdPatterns node, TContext ctx) => AfterChildrenSimplePattern(node, ctx);
    [DelegateRequest(0, 150, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSimplePatternStableIdPatterns(SclSimplePatternStableIdPatterns node, TContext ctx) => EnterNodeSimplePattern(node,ctx);
    [DelegateRequest(0, 150, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSimplePatternStableIdPatterns(SclSimplePatternStableIdPatterns node, TContext ctx) => ExitNodeSimplePattern(node,ctx);
    /// <summary>
    /// Despite its longer name, the wildcard stable-id form forwards to VisitSimplePattern just as
    /// the shorter forms do, with nothing wildcard-specific at this level.
    /// </summary>
    [DelegateRequest(0, 151, VisitorRequest.Visit)]
    protected virtual void VisitSimplePatternStableIdPatternsWildcard(SclSimplePatternStableIdPatternsWildcard node, TContext ctx) => VisitSimplePattern(node, ctx);
    [DelegateRequest(0, 151, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSimplePatternStableIdPatternsWildcard(SclSimplePatternStableIdPatternsWildcard node, TContext ctx) => BeforeChildrenSimplePattern(node, ctx);
    [DelegateRequest(0, 151, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSimplePatternStableIdPatternsWildcard(SclSimplePatternStableIdPatternsWildcard node, TContext ctx) => AfterChildrenSimplePattern(node, ctx);
    [DelegateRequest(0, 151, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSimplePatternStableIdPatternsWildcard(SclSimplePatternStableIdPatternsWildcard node, TContext ctx) => EnterNodeSimplePattern(node,ctx);
    [DelegateRequest(0, 151, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSimplePatternStableIdPatternsWildcard(SclSimplePatternStableIdPatternsWildcard node, TContext ctx) => ExitNodeSimplePattern(node,ctx);
    /// <summary>
    /// SclSimplePatternUnderscore, like SclPattern1Underscore, has no handling of its own, but it
    /// uses the SimplePattern fallbacks rather than the Pattern1 ones, so one override does not
    /// cover both underscore forms.
    /// </summary>
    [DelegateRequest(0, 152, VisitorRequest.Visit)]
    protected virtual void VisitSimplePatternUnderscore(SclSimplePatternUnderscore node, TContext ctx) => VisitSimplePattern(node, ctx);
    [DelegateRequest(0, 152, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSimplePatternUnderscore(SclSimplePatternUnderscore node, TContext ctx) => BeforeChildrenSimplePattern(node, ctx);
    [DelegateRequest(0, 152, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSimplePatternUnderscore(SclSimplePatternUnderscore node, TContext ctx) => AfterChildrenSimplePattern(node, ctx);
    [DelegateRequest(0, 152, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSimplePatternUnderscore(SclSimplePatternUnderscore node, TContext ctx) => EnterNodeSimplePattern(node,ctx);
    [DelegateRequest(0, 152, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSimplePatternUnderscore(SclSimplePatternUnderscore node, TContext ctx) => ExitNodeSimplePattern(node,ctx);
    /// <summary>
    /// SclResultExprBlockBindings leaves the pattern families and forwards to the ResultExprBlock
    /// handlers, so overrides aimed at pattern fallbacks do not touch it.
    /// </summary>
    [DelegateRequest(0, 153, VisitorRequest.Visit)]
    protected virtual void VisitResultExprBlockBindings(SclResultExprBlockBindings node, TContext ctx) => VisitResultExprBlock(node, ctx);
    [DelegateRequest(0, 153, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenResultExprBlockBindings(SclResultExprBlockBindings node, TContext ctx) => BeforeChildrenResultExprBlock(node, ctx);
    [DelegateRequest(0, 153, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenResultExprBlockBindings(SclResultExprBlockBindings node, TContext ctx) => AfterChildrenResultExprBlock(node, ctx);
    [DelegateRequest(0, 153, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeResultExprBlockBindings(SclResultExprBlockBindings node, TContext ctx) => EnterNodeResultExprBlock(node,ctx);
    [DelegateRequest(0, 153, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeResultExprBlockBindings(SclResultExprBlockBindings node, TContext ctx) => ExitNodeResultExprBlock(node,ctx);
    /// <summary>
    /// SclResultExprBlockCompoundTypeId goes to the ResultExprBlockCompoundType handlers, not to
    /// ResultExprBlock, so VisitResultExprBlock is not on its path; to treat both result-block
    /// nodes alike, override both fallbacks or both specific hooks.
    /// </summary>
    [DelegateRequest(0, 154, VisitorRequest.Visit)]
    protected virtual void VisitResultExprBlockCompoundTypeId(SclResultExprBlockCompoundTypeId node, TContext ctx) => VisitResultExprBlockCompoundType(node, ctx);
    [DelegateRequest(0, 154, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenResultExprBlockCompoundTypeId(SclResultExprBlockCompoundTypeId node, TContext ctx) => BeforeChildrenResultExprBlockCompoundType(node, ctx);
    [DelegateRequest(0, 154, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenResultExprBlockCompoundTypeId(SclResultExprBlockCompoundTypeId node, TContext ctx) => AfterChildrenResultExprBlockCompoundType(node, ctx);
    [DelegateRequest(0, 154, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeResultExprBlockCompoundTypeId(SclResultExprBlockCompoundTypeId node, TContext ctx) => EnterNodeResultExprBlockCompoundType(node,ctx);
    [DelegateRequest(0, 154, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeResultExprBlockCompoundTypeId(SclResultExprBlockCompoundTypeId node, TContext ctx) => ExitNodeResultExprBlockCompoundType(node,ctx);
    }
