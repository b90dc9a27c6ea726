/*
 * Supplies overridable hooks for a set of DB2 keyword node types and one string-constant node
 * type; each hook carries a DelegateRequest attribute naming a VisitorRequest phase. Each keyword
 * type gets five hooks (Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode), and each
 * hook passes the node and the caller's context on unchanged to the shared hook for the same
 * phase. Sixteen types forward to the Keyword-level hooks. Db2TypeAliasKeyword forwards each phase
 * to its own TypeAliasKeywordBase methods instead. Db2TypeStringConstant declares only a Visit
 * hook, which forwards to VisitAtom. These methods read and write no fields; only node and ctx are
 * passed along, and since every hook returns void, any result must end up in ctx or on the node.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast;

[DelegateProviderRoot(1, 515)]
public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// All five hooks of Db2RowTableBlockinsertKeyword carry the same two attribute numbers and
    /// differ only in the VisitorRequest value. The next node type's hooks use the second number
    /// plus one, so a node type added to this run would take the next free value.
    /// </summary>
    [DelegateRequest(1, 493, VisitorRequest.Visit)]
    protected virtual void VisitRowTableBlockinsertKeyword(Db2RowTableBlockinsertKeyword node, TContext ctx)
    {
        // this.VisitKeyword is a virtual call. If a subclass overrides VisitKeyword, that override
        // runs here for this node type, unless this hook is overridden too.
        this.VisitKeyword(node, ctx);
    }
    /// <summary>
    /// Like its siblings, this hook does no work of its own, so the BeforeChildren behaviour for
    /// this node type is whatever BeforeChildrenKeyword does.
    /// </summary>
    [DelegateRequest(1, 493, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRowTableBlockinsertKeyword(Db2RowTableBlockinsertKeyword node, TContext ctx)
    {
        // ctx is handed on exactly as received, neither replaced nor wrapped. If TContext is a
        // reference type, changes the shared hook makes to it are visible to the caller.
        this.BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 493, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRowTableBlockinsertKeyword(Db2RowTableBlockinsertKeyword node, TContext ctx)
    {
        // An override that leaves out this call also skips the shared AfterChildrenKeyword step,
        // but only for this node type; every other keyword type here still reaches it through its
        // own hook.
        this.AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 493, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRowTableBlockinsertKeyword(Db2RowTableBlockinsertKeyword node, TContext ctx)
    {
        // No null check is made on node or ctx. A null reaches EnterNodeKeyword as it was given,
        // and whatever that method does with it is the outcome.
        this.EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 493, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRowTableBlockinsertKeyword(Db2RowTableBlockinsertKeyword node, TContext ctx)
    {
        // ExitNodeKeyword is reached only through this call for this node type. Keeping the
        // EnterNode and ExitNode overrides consistent lets them act as a matched pair around the
        // node.
        this.ExitNodeKeyword(node, ctx);
    }
    /// <summary>
    /// Reach of a shared override: overriding only VisitKeyword changes the Visit step for this
    /// type and the fifteen other keyword types here that forward to it. It does not change
    /// Db2TypeAliasKeyword, whose Visit hook calls VisitTypeAliasKeywordBase, or
    /// Db2TypeStringConstant, whose hook calls VisitAtom.
    /// </summary>
    [DelegateRequest(1, 494, VisitorRequest.Visit)]
    protected virtual void VisitSampledUnsampledKeyword(Db2SampledUnsampledKeyword node, TContext ctx)
    {
        // To add behaviour for this type alone and still keep the shared step, an override can do
        // its own work and then call base.VisitSampledUnsampledKeyword, which still ends in
        // VisitKeyword.
        this.VisitKeyword(node, ctx);
    }
    [DelegateRequest(1, 494, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSampledUnsampledKeyword(Db2SampledUnsampledKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 494, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSampledUnsampledKeyword(Db2SampledUnsampledKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 494, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSampledUnsampledKeyword(Db2SampledUnsampledKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 494, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSampledUnsampledKeyword(Db2SampledUnsampledKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }
    /// <summary>
    /// Trace with the default hooks: when VisitSingleYesDoubleNoKeyword runs, it makes exactly one
    /// call, VisitKeyword(node, ctx), and returns. Nothing else happens for the node at this level.
    /// </summary>
    [DelegateRequest(1, 495, VisitorRequest.Visit)]
    protected virtual void VisitSingleYesDoubleNoKeyword(Db2SingleYesDoubleNoKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }
    [DelegateRequest(1, 495, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSingleYesDoubleNoKeyword(Db2SingleYesDoubleNoKeyword node, TContext ctx)
    {
        // The node is passed where BeforeChildrenKeyword expects its own parameter type. An
        // override there sees this node only in that form and must inspect the runtime type to
        // tell it from other keywords.
        this.BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 495, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSingleYesDoubleNoKeyword(Db2SingleYesDoubleNoKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 495, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSingleYesDoubleNoKeyword(Db2SingleYesDoubleNoKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 495, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSingleYesDoubleNoKeyword(Db2SingleYesDoubleNoKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }
    /// <summary>
    /// Db2SizeKindKeyword follows the same pattern: one forwarding call per phase, with the node
    /// and ctx unchanged.
    /// </summary>
    [DelegateRequest(1, 496, VisitorRequest.Visit)]
    protected virtual void VisitSizeKindKeyword(Db2SizeKindKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }
    [DelegateRequest(1, 496, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSizeKindKeyword(Db2SizeKindKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 496, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSizeKindKeyword(Db2SizeKindKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 496, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSizeKindKeyword(Db2SizeKindKeyword node, TContext ctx)
    {
        // Adding code before this call runs it ahead of the shared EnterNodeKeyword step. Adding
        // it after runs it once that step has returned.
        this.EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 496, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSizeKindKeyword(Db2SizeKindKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }
    /// <summary>
    /// An override of this hook takes precedence only for Db2SkipRowsKeyword. Sibling types such as
    /// Db2SqlstateSqlcodeKeyword still reach VisitKeyword through their own unchanged hooks.
    /// </summary>
    [DelegateRequest(1, 497, VisitorRequest.Visit)]
    protected virtual void VisitSkipRowsKeyword(Db2SkipRowsKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }
    [DelegateRequest(1, 497, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSkipRowsKeyword(Db2SkipRowsKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 497, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSkipRowsKeyword(Db2SkipRowsKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 497, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSkipRowsKeyword(Db2SkipRowsKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 497, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSkipRowsKeyword(Db2SkipRowsKeyword node, TContext ctx)
    {
        // Example: with the default hooks, an ExitNode hook call for a Db2SkipRowsKeyword node
        // runs this method, then ExitNodeKeyword with the same node and ctx, and nothing further.
        this.ExitNodeKeyword(node, ctx);
    }
    /// <summary>
    /// Each phase forwards to the Keyword hook of the same phase. Swapping them in an override,
    /// such as calling ExitNodeKeyword from EnterNode, would run the shared step in the wrong
    /// phase.
    /// </summary>
    [DelegateRequest(1, 498, VisitorRequest.Visit)]
    protected virtual void VisitSqlstateSqlcodeKeyword(Db2SqlstateSqlcodeKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }
    [DelegateRequest(1, 498, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSqlstateSqlcodeKeyword(Db2SqlstateSqlcodeKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 498, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSqlstateSqlcodeKeyword(Db2SqlstateSqlcodeKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 498, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSqlstateSqlcodeKeyword(Db2SqlstateSqlcodeKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 498, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSqlstateSqlcodeKeyword(Db2SqlstateSqlcodeKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }
    /// <summary>
    /// The hooks are protected virtual, so only this provider and its subclasses can call or
    /// replace them. Outside callers cannot invoke a per-type hook directly.
    /// </summary>
    [DelegateRequest(1, 499, VisitorRequest.Visit)]
    protected virtual void VisitStatementInformationKeyword(Db2StatementInformationKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }
    [DelegateRequest(1, 499, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStatementInformationKeyword(Db2StatementInformationKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 499, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStatementInformationKeyword(Db2StatementInformationKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 499, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStatementInformationKeyword(Db2StatementInformationKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 499, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStatementInformationKeyword(Db2StatementInformationKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }
    /// <summary>
    /// Db2StaticAdaptiveKeyword's hooks mirror the other keyword types one for one. A subclass that
    /// needs different handling for it overrides only the phases it cares about.
    /// </summary>
    [DelegateRequest(1, 500, VisitorRequest.Visit)]
    protected virtual void VisitStaticAdaptiveKeyword(Db2StaticAdaptiveKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }
    [DelegateRequest(1, 500, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStaticAdaptiveKeyword(Db2StaticAdaptiveKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 500, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStaticAdaptiveKeyword(Db2StaticAdaptiveKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 500, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStaticAdaptiveKeyword(Db2StaticAdaptiveKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 500, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStaticAdaptiveKeyword(Db2StaticAdaptiveKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 501, VisitorRequest.Visit)]
    protected virtual void VisitStringSubtypeKeyword(Db2StringSubtypeKeyword node, TContext ctx)
    {
        // Through these hooks, VisitKeyword receives nodes of all sixteen keyword types in this
        // file. Code in an override of VisitKeyword that must treat Db2StringSubtypeKeyword
        // differently has to check the node's runtime type.
        this.VisitKeyword(node, ctx);
    }
    [DelegateRequest(1, 501, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStringSubtypeKeyword(Db2StringSubtypeKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 501, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStringSubtypeKeyword(Db2StringSubtypeKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 501, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStringSubtypeKeyword(Db2StringSubtypeKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 501, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStringSubtypeKeyword(Db2StringSubtypeKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }
    /// <summary>
    /// Db2SymmetricHighLowKeyword uses the same forwarding for all five phases.
    /// </summary>
    [DelegateRequest(1, 502, VisitorRequest.Visit)]
    protected virtual void VisitSymmetricHighLowKeyword(Db2SymmetricHighLowKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }
    [DelegateRequest(1, 502, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSymmetricHighLowKeyword(Db2SymmetricHighLowKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 502, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSymmetricHighLowKeyword(Db2SymmetricHighLowKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 502, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSymmetricHighLowKeyword(Db2SymmetricHighLowKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 502, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSymmetricHighLowKeyword(Db2SymmetricHighLowKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }
    /// <summary>
    /// Db2SystemUserKeyword's hooks make one call each. Replacing one of them without calling the
    /// Keyword-level method changes only that phase, leaving the other four phases for this type
    /// unchanged.
    /// </summary>
    [DelegateRequest(1, 503, VisitorRequest.Visit)]
    protected virtual void VisitSystemUserKeyword(Db2SystemUserKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }
    [DelegateRequest(1, 503, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSystemUserKeyword(Db2SystemUserKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 503, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSystemUserKeyword(Db2SystemUserKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 503, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSystemUserKeyword(Db2SystemUserKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 503, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSystemUserKeyword(Db2SystemUserKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }
    /// <summary>
    /// Db2TextInternalBinaryFixedKeyword forwards like the others. Its attribute numbers follow on
    /// by one from the previous type's.
    /// </summary>
    [DelegateRequest(1, 504, VisitorRequest.Visit)]
    protected virtual void VisitTextInternalBinaryFixedKeyword(Db2TextInternalBinaryFixedKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }
    [DelegateRequest(1, 504, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTextInternalBinaryFixedKeyword(Db2TextInternalBinaryFixedKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 504, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTextInternalBinaryFixedKeyword(Db2TextInternalBinaryFixedKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 504, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTextInternalBinaryFixedKeyword(Db2TextInternalBinaryFixedKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 504, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTextInternalBinaryFixedKeyword(Db2TextInternalBinaryFixedKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }
    /// <summary>
    /// Db2TimeRoundNanosTimeExtraZerosKeyword: the five hooks differ only in phase, and each keeps
    /// its node parameter typed to this node type.
    /// </summary>
    [DelegateRequest(1, 505, VisitorRequest.Visit)]
    protected virtual void VisitTimeRoundNanosTimeExtraZerosKeyword(Db2TimeRoundNanosTimeExtraZerosKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }
    [DelegateRequest(1, 505, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTimeRoundNanosTimeExtraZerosKeyword(Db2TimeRoundNanosTimeExtraZerosKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 505, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTimeRoundNanosTimeExtraZerosKeyword(Db2TimeRoundNanosTimeExtraZerosKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 505, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTimeRoundNanosTimeExtraZerosKeyword(Db2TimeRoundNanosTimeExtraZerosKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 505, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTimeRoundNanosTimeExtraZerosKeyword(Db2TimeRoundNanosTimeExtraZerosKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }
    /// <summary>
    /// Db2TimestampTokenKeyword has default hooks that add nothing beyond the shared keyword-level
    /// handling for each phase.
    /// </summary>
    [DelegateRequest(1, 506, VisitorRequest.Visit)]
    protected virtual void VisitTimestampTokenKeyword(Db2TimestampTokenKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }
    [DelegateRequest(1, 506, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTimestampTokenKeyword(Db2TimestampTokenKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 506, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTimestampTokenKeyword(Db2TimestampTokenKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 506, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTimestampTokenKeyword(Db2TimestampTokenKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 506, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTimestampTokenKeyword(Db2TimestampTokenKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }
    /// <summary>
    /// Db2TreatXmlcastKeyword forwards in the same way; an override of any Keyword-level hook
    /// affects it unless the matching hook here is overridden.
    /// </summary>
    [DelegateRequest(1, 507, VisitorRequest.Visit)]
    protected virtual void VisitTreatXmlcastKeyword(Db2TreatXmlcastKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }
    [DelegateRequest(1, 507, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTreatXmlcastKeyword(Db2TreatXmlcastKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 507, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTreatXmlcastKeyword(Db2TreatXmlcastKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 507, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTreatXmlcastKeyword(Db2TreatXmlcastKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 507, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTreatXmlcastKeyword(Db2TreatXmlcastKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }
    /// <summary>
    /// Db2TruncStringKeyword is the last type in this run whose hooks forward to the Keyword-level
    /// methods; the types after it forward elsewhere.
    /// </summary>
    [DelegateRequest(1, 508, VisitorRequest.Visit)]
    protected virtual void VisitTruncStringKeyword(Db2TruncStringKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }
    [DelegateRequest(1, 508, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTruncStringKeyword(Db2TruncStringKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 508, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTruncStringKeyword(Db2TruncStringKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }
    [DelegateRequest(1, 508, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTruncStringKeyword(Db2TruncStringKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }
    [DelegateRequest(1, 508, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTruncStringKeyword(Db2TruncStringKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }
    /// <summary>
    /// Unlike the types above, Db2TypeAliasKeyword forwards each phase to a TypeAliasKeywordBase
    /// method rather than to the Keyword hook. Whether an override of VisitKeyword reaches this
    /// type therefore depends on VisitTypeAliasKeywordBase, not on this hook.
    /// </summary>
    [DelegateRequest(1, 509, VisitorRequest.Visit)]
    protected virtual void VisitTypeAliasKeyword(Db2TypeAliasKeyword node, TContext ctx)
    {
        this.VisitTypeAliasKeywordBase(node, ctx);
    }
    [DelegateRequest(1, 509, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTypeAliasKeyword(Db2TypeAliasKeyword node, TContext ctx)
    {
        // The same split holds for BeforeChildren: this hook calls
        // BeforeChildrenTypeAliasKeywordBase, so overriding BeforeChildrenKeyword alone leaves
        // this type's step as it was.
        this.BeforeChildrenTypeAliasKeywordBase(node, ctx);
    }
    [DelegateRequest(1, 509, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTypeAliasKeyword(Db2TypeAliasKeyword node, TContext ctx)
    {
        this.AfterChildrenTypeAliasKeywordBase(node, ctx);
    }
    [DelegateRequest(1, 509, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTypeAliasKeyword(Db2TypeAliasKeyword node, TContext ctx)
    {
        this.EnterNodeTypeAliasKeywordBase(node, ctx);
    }
    /// <summary>
    /// All five phases of this type consistently call their TypeAliasKeywordBase counterpart, so
    /// the TypeAliasKeywordBase methods form the shared layer for this type.
    /// </summary>
    [DelegateRequest(1, 509, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTypeAliasKeyword(Db2TypeAliasKeyword node, TContext ctx)
    {
        this.ExitNodeTypeAliasKeywordBase(node, ctx);
    }
    /// <summary>
    /// Db2TypeStringConstant has only this one hook among these methods, and it forwards to
    /// VisitAtom rather than to any keyword hook. Overrides of VisitKeyword or of the
    /// TypeAliasKeywordBase methods do not change it.
    /// </summary>
    [DelegateRequest(1, 510, VisitorRequest.Visit)]
    protected virtual void VisitTypeStringConstant(Db2TypeStringConstant node, TContext ctx)
    {
        // Trace: when this hook runs for a Db2TypeStringConstant node, it calls VisitAtom(node,
        // ctx) once and returns. Any constant-specific Visit behaviour needs an override of this
        // method.
        this.VisitAtom(node, ctx);
    }
}
