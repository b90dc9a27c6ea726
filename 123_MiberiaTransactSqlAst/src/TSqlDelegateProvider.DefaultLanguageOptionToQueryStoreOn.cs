/*
 * Supplies a default handler for each traversal phase of a series of T-SQL AST node types, and
 * each one forwards the typed node and the caller's context to the compound handler for the same
 * phase. Every handler carries a DelegateRequest attribute. Its first argument is always 1, its
 * second is shared by all handlers of one node type and rises by one from type to type (33 through
 * 51), and its VisitorRequest value matches the method's name prefix. Because each handler is
 * protected virtual, a derived provider can replace one phase for one node type while every other
 * phase keeps the compound default. The handlers keep no state of their own and pass the context
 * through unchanged.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// The DefaultLanguageOption handlers carry the pair (1, 33). Every handler of one node type
    /// repeats the same pair and differs only in its VisitorRequest value, so when editing one of
    /// them, keep the pair identical to its siblings.
    /// </summary>
    [DelegateRequest(1, 33, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDefaultLanguageOption(TSqlDefaultLanguageOption node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    /// <summary>
    /// An override that returns without calling base skips EnterNodeCompound for
    /// TSqlDefaultLanguageOption nodes only. Other node types still reach EnterNodeCompound through
    /// their own defaults, because no handler here calls another.
    /// </summary>
    [DelegateRequest(1, 33, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDefaultLanguageOption(TSqlDefaultLanguageOption node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 33, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDefaultLanguageOption(TSqlDefaultLanguageOption node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// DelayedDurability uses the pair (1, 34), one above DefaultLanguageOption. Across these
    /// handlers the second argument steps by exactly one per node type, and no two node types share
    /// a value.
    /// </summary>
    [DelegateRequest(1, 34, VisitorRequest.Visit)]
    protected virtual void VisitDelayedDurability(TSqlDelayedDurability node, TContext ctx)
        => VisitCompound(node, ctx);

    /// <summary>
    /// Overriding only this handler lets a derived provider act on a TSqlDelayedDurability node in
    /// the BeforeChildren phase. The Visit, AfterChildren, EnterNode and ExitNode phases of the
    /// same node type keep falling through to their compound defaults.
    /// </summary>
    [DelegateRequest(1, 34, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelayedDurability(TSqlDelayedDurability node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 34, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelayedDurability(TSqlDelayedDurability node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 34, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelayedDurability(TSqlDelayedDurability node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 34, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelayedDurability(TSqlDelayedDurability node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// DirectoryNameOption takes the pair (1, 35). The parameter is typed as the concrete
    /// TSqlDirectoryNameOption rather than a shared base, so an override reads that node's own
    /// members without a cast and can still call base to keep the compound behaviour.
    /// </summary>
    [DelegateRequest(1, 35, VisitorRequest.Visit)]
    protected virtual void VisitDirectoryNameOption(TSqlDirectoryNameOption node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 35, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDirectoryNameOption(TSqlDirectoryNameOption node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    /// <summary>
    /// In an override, where base is called decides what AfterChildrenCompound sees. Calling base
    /// first runs the compound work before the custom code, and calling it last lets the custom
    /// code change ctx before the compound handler receives it.
    /// </summary>
    [DelegateRequest(1, 35, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDirectoryNameOption(TSqlDirectoryNameOption node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 35, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDirectoryNameOption(TSqlDirectoryNameOption node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 35, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDirectoryNameOption(TSqlDirectoryNameOption node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// FederatedService uses the pair (1, 36) with the same five phases. Name prefix and
    /// VisitorRequest value move together, so renaming a method without changing its attribute
    /// would leave the two out of step.
    /// </summary>
    [DelegateRequest(1, 36, VisitorRequest.Visit)]
    protected virtual void VisitFederatedService(TSqlFederatedService node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 36, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFederatedService(TSqlFederatedService node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 36, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFederatedService(TSqlFederatedService node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 36, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFederatedService(TSqlFederatedService node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 36, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFederatedService(TSqlFederatedService node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// FileStreamOption takes the pair (1, 37). For example, an override of VisitFileStreamOption
    /// that records the node in ctx and then calls base.VisitFileStreamOption(node, ctx) still
    /// reaches VisitCompound with the same node and context.
    /// </summary>
    [DelegateRequest(1, 37, VisitorRequest.Visit)]
    protected virtual void VisitFileStreamOption(TSqlFileStreamOption node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 37, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFileStreamOption(TSqlFileStreamOption node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 37, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFileStreamOption(TSqlFileStreamOption node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 37, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFileStreamOption(TSqlFileStreamOption node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 37, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFileStreamOption(TSqlFileStreamOption node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// IncrementalOnOff takes the pair (1, 38). These handlers add no null check or validation of
    /// their own, so node and ctx reach BeforeChildrenCompound, VisitCompound and the rest exactly
    /// as they were received.
    /// </summary>
    [DelegateRequest(1, 38, VisitorRequest.Visit)]
    protected virtual void VisitIncrementalOnOff(TSqlIncrementalOnOff node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 38, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIncrementalOnOff(TSqlIncrementalOnOff node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 38, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIncrementalOnOff(TSqlIncrementalOnOff node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 38, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIncrementalOnOff(TSqlIncrementalOnOff node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 38, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIncrementalOnOff(TSqlIncrementalOnOff node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// KeywordEqualNumber takes the pair (1, 39). Only the typed parameter separates this handler
    /// from VisitCompound; the node is passed on as-is, with no conversion, so a sealed override
    /// here ends the compound Visit step for this type.
    /// </summary>
    [DelegateRequest(1, 39, VisitorRequest.Visit)]
    protected virtual void VisitKeywordEqualNumber(TSqlKeywordEqualNumber node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 39, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenKeywordEqualNumber(TSqlKeywordEqualNumber node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 39, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenKeywordEqualNumber(TSqlKeywordEqualNumber node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 39, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeKeywordEqualNumber(TSqlKeywordEqualNumber node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 39, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeKeywordEqualNumber(TSqlKeywordEqualNumber node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// ModeCopyOnly takes the pair (1, 40). Each handler is one expression-bodied line, so
    /// overriding any of them replaces the whole default for that phase; nothing else happens in
    /// the handler that an override could miss.
    /// </summary>
    [DelegateRequest(1, 40, VisitorRequest.Visit)]
    protected virtual void VisitModeCopyOnly(TSqlModeCopyOnly node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 40, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenModeCopyOnly(TSqlModeCopyOnly node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 40, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenModeCopyOnly(TSqlModeCopyOnly node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 40, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeModeCopyOnly(TSqlModeCopyOnly node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    /// <summary>
    /// ExitNodeCompound receives the same ctx instance that EnterNodeModeCopyOnly passed on,
    /// because neither handler swaps or wraps the context.
    /// </summary>
    [DelegateRequest(1, 40, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeModeCopyOnly(TSqlModeCopyOnly node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// NonTransactedAccess takes the pair (1, 41). Its five handlers follow the same Visit,
    /// BeforeChildren, AfterChildren, EnterNode, ExitNode order as the types above it, which keeps
    /// each group easy to compare with the others.
    /// </summary>
    [DelegateRequest(1, 41, VisitorRequest.Visit)]
    protected virtual void VisitNonTransactedAccess(TSqlNonTransactedAccess node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 41, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNonTransactedAccess(TSqlNonTransactedAccess node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 41, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNonTransactedAccess(TSqlNonTransactedAccess node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 41, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNonTransactedAccess(TSqlNonTransactedAccess node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 41, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNonTransactedAccess(TSqlNonTransactedAccess node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// ParameterizationOption takes the pair (1, 42). TContext is the provider's own type
    /// parameter, so an override works with whatever context type the concrete provider chose and
    /// needs no cast to reach its members.
    /// </summary>
    [DelegateRequest(1, 42, VisitorRequest.Visit)]
    protected virtual void VisitParameterizationOption(TSqlParameterizationOption node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 42, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParameterizationOption(TSqlParameterizationOption node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 42, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParameterizationOption(TSqlParameterizationOption node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 42, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParameterizationOption(TSqlParameterizationOption node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 42, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParameterizationOption(TSqlParameterizationOption node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// PersistentVersion takes the pair (1, 43). Like every handler here, it returns void, so an
    /// override reports results only by changing ctx or the node.
    /// </summary>
    [DelegateRequest(1, 43, VisitorRequest.Visit)]
    protected virtual void VisitPersistentVersion(TSqlPersistentVersion node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 43, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPersistentVersion(TSqlPersistentVersion node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 43, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPersistentVersion(TSqlPersistentVersion node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 43, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePersistentVersion(TSqlPersistentVersion node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 43, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePersistentVersion(TSqlPersistentVersion node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// QueryCapturePolicy takes the pair (1, 44), and QueryCapturePolicyOptionList below takes (1,
    /// 45). Despite the shared name stem, they are separate node types with separate numbers and
    /// separate overridable handlers.
    /// </summary>
    [DelegateRequest(1, 44, VisitorRequest.Visit)]
    protected virtual void VisitQueryCapturePolicy(TSqlQueryCapturePolicy node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 44, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryCapturePolicy(TSqlQueryCapturePolicy node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 44, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryCapturePolicy(TSqlQueryCapturePolicy node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 44, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryCapturePolicy(TSqlQueryCapturePolicy node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 44, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryCapturePolicy(TSqlQueryCapturePolicy node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// An override on the option list does not affect the QueryCapturePolicy handlers, since each
    /// type's phases are dispatched through its own methods.
    /// </summary>
    [DelegateRequest(1, 45, VisitorRequest.Visit)]
    protected virtual void VisitQueryCapturePolicyOptionList(TSqlQueryCapturePolicyOptionList node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 45, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryCapturePolicyOptionList(TSqlQueryCapturePolicyOptionList node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 45, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryCapturePolicyOptionList(TSqlQueryCapturePolicyOptionList node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 45, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryCapturePolicyOptionList(TSqlQueryCapturePolicyOptionList node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 45, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryCapturePolicyOptionList(TSqlQueryCapturePolicyOptionList node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// QueryStoreClear takes the pair (1, 46). It starts a run of six query-store node types,
    /// numbered 46 to 51, that all keep the same forwarding pattern.
    /// </summary>
    [DelegateRequest(1, 46, VisitorRequest.Visit)]
    protected virtual void VisitQueryStoreClear(TSqlQueryStoreClear node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 46, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryStoreClear(TSqlQueryStoreClear node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 46, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryStoreClear(TSqlQueryStoreClear node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 46, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryStoreClear(TSqlQueryStoreClear node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 46, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryStoreClear(TSqlQueryStoreClear node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// QueryStoreKeywordEqual takes the pair (1, 47). An override here sees only
    /// TSqlQueryStoreKeywordEqual nodes; changing the parameter type would break the override
    /// relationship with any derived provider that already overrides it.
    /// </summary>
    [DelegateRequest(1, 47, VisitorRequest.Visit)]
    protected virtual void VisitQueryStoreKeywordEqual(TSqlQueryStoreKeywordEqual node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 47, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryStoreKeywordEqual(TSqlQueryStoreKeywordEqual node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 47, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryStoreKeywordEqual(TSqlQueryStoreKeywordEqual node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 47, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryStoreKeywordEqual(TSqlQueryStoreKeywordEqual node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 47, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryStoreKeywordEqual(TSqlQueryStoreKeywordEqual node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// QueryStoreList takes the pair (1, 48). The handlers for a list node and for its elements are
    /// independent, so a list-level override does not replace the element types' own handlers.
    /// </summary>
    [DelegateRequest(1, 48, VisitorRequest.Visit)]
    protected virtual void VisitQueryStoreList(TSqlQueryStoreList node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 48, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryStoreList(TSqlQueryStoreList node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 48, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryStoreList(TSqlQueryStoreList node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 48, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryStoreList(TSqlQueryStoreList node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 48, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryStoreList(TSqlQueryStoreList node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// QueryStoreNumber takes the pair (1, 49). Its phases forward exactly like the
    /// KeywordEqualNumber group at 39.
    /// </summary>
    [DelegateRequest(1, 49, VisitorRequest.Visit)]
    protected virtual void VisitQueryStoreNumber(TSqlQueryStoreNumber node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 49, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryStoreNumber(TSqlQueryStoreNumber node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 49, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryStoreNumber(TSqlQueryStoreNumber node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 49, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryStoreNumber(TSqlQueryStoreNumber node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 49, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryStoreNumber(TSqlQueryStoreNumber node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// QueryStoreOff takes the pair (1, 50), and QueryStoreOn below takes (1, 51). The two are
    /// distinct node types, so code that must treat both alike has to override both.
    /// </summary>
    [DelegateRequest(1, 50, VisitorRequest.Visit)]
    protected virtual void VisitQueryStoreOff(TSqlQueryStoreOff node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 50, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryStoreOff(TSqlQueryStoreOff node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 50, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryStoreOff(TSqlQueryStoreOff node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 50, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryStoreOff(TSqlQueryStoreOff node, TContext ctx)
        => EnterNodeCompound(node, ctx);

    [DelegateRequest(1, 50, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeQueryStoreOff(TSqlQueryStoreOff node, TContext ctx)
        => ExitNodeCompound(node, ctx);

    /// <summary>
    /// QueryStoreOn carries the pair (1, 51), the highest second argument among these handlers.
    /// </summary>
    [DelegateRequest(1, 51, VisitorRequest.Visit)]
    protected virtual void VisitQueryStoreOn(TSqlQueryStoreOn node, TContext ctx)
        => VisitCompound(node, ctx);

    [DelegateRequest(1, 51, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenQueryStoreOn(TSqlQueryStoreOn node, TContext ctx)
        => BeforeChildrenCompound(node, ctx);

    [DelegateRequest(1, 51, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenQueryStoreOn(TSqlQueryStoreOn node, TContext ctx)
        => AfterChildrenCompound(node, ctx);

    [DelegateRequest(1, 51, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeQueryStoreOn(TSqlQueryStoreOn node, TContext ctx)
        => EnterNodeCompound(node, ctx);
}
