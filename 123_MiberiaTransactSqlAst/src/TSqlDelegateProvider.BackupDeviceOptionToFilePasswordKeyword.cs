/*
 * Routes visitor callbacks for a run of T-SQL keyword node types to the provider's general keyword
 * handlers. Each method is a protected virtual hook tagged with DelegateRequest, which pairs a
 * per-type number with one VisitorRequest stage: Visit, BeforeChildren, AfterChildren, EnterNode
 * or ExitNode. Each hook passes its node and context, unchanged, to the keyword handler for the
 * same stage, such as VisitKeyword or ExitNodeKeyword, so by default these node types are treated
 * as plain keywords. A derived provider can override a single hook to give one keyword type its
 * own handling while every other type keeps the shared path.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// The second attribute argument, 545, is repeated on every hook of
    /// TSqlBackupDeviceOptionKeyword, and each later keyword type in this file takes the next
    /// number in turn, ending at 562; only the VisitorRequest stage differs between hooks of one
    /// type.
    /// </summary>
    [DelegateRequest(1, 545, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBackupDeviceOptionKeyword(
        TSqlBackupDeviceOptionKeyword node,
        TContext ctx
    )
    {
        // The node is passed on typed as TSqlBackupDeviceOptionKeyword; this compiles only because
        // that type is accepted as EnterNodeKeyword's node argument, so a change to the keyword
        // node types can break every forwarder in this file at once.
        this.EnterNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Shares the number 545 with the EnterNode hook above; overriding just one of the pair moves
    /// only that stage off the general keyword path, and the other stage still goes to the keyword
    /// handler.
    /// </summary>
    [DelegateRequest(1, 545, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBackupDeviceOptionKeyword(
        TSqlBackupDeviceOptionKeyword node,
        TContext ctx
    )
    {
        // ctx is neither read nor replaced here, so any state the traversal builds up lives in the
        // context object and in the keyword handlers, not in this class.
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Number 546 groups the five TSqlCheckNoCheckKeyword hooks; each stage maps to the keyword
    /// handler of the same name, with no filtering, reordering or skipped stage.
    /// </summary>
    [DelegateRequest(1, 546, VisitorRequest.Visit)]
    protected virtual void VisitCheckNoCheckKeyword(TSqlCheckNoCheckKeyword node, TContext ctx)
    {
        // Overriding this without calling base drops the VisitKeyword call for this node type
        // only; the other keyword types here still reach VisitKeyword through their own hooks.
        this.VisitKeyword(node, ctx);
    }

    [DelegateRequest(1, 546, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCheckNoCheckKeyword(
        TSqlCheckNoCheckKeyword node,
        TContext ctx
    )
    {
        // There is no null check; a null node or ctx reaches BeforeChildrenKeyword as given, so
        // null handling is whatever that handler does.
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 546, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCheckNoCheckKeyword(
        TSqlCheckNoCheckKeyword node,
        TContext ctx
    )
    {
        // The return type is void, so nothing comes back to the caller; any outcome of the
        // AfterChildren stage has to be recorded in ctx or on the node by the keyword handler.
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 546, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCheckNoCheckKeyword(TSqlCheckNoCheckKeyword node, TContext ctx)
    {
        // Enter and exit calls for this type go to EnterNodeKeyword and ExitNodeKeyword, the same
        // handlers the other keyword types use, so a change to either handler affects all of them
        // together.
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(1, 546, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCheckNoCheckKeyword(TSqlCheckNoCheckKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Hooks numbered 547 cover TSqlCheckPolicyExpirationKeyword; like the other groups here, all
    /// five stages appear and each delegates with the same two arguments it received.
    /// </summary>
    [DelegateRequest(1, 547, VisitorRequest.Visit)]
    protected virtual void VisitCheckPolicyExpirationKeyword(
        TSqlCheckPolicyExpirationKeyword node,
        TContext ctx
    )
    {
        // Tracing a TSqlCheckPolicyExpirationKeyword at the Visit stage: the hook tagged (1, 547,
        // Visit) runs VisitKeyword(node, ctx) and returns, adding no work of its own.
        this.VisitKeyword(node, ctx);
    }

    [DelegateRequest(1, 547, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCheckPolicyExpirationKeyword(
        TSqlCheckPolicyExpirationKeyword node,
        TContext ctx
    )
    {
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 547, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCheckPolicyExpirationKeyword(
        TSqlCheckPolicyExpirationKeyword node,
        TContext ctx
    )
    {
        // Calling through this keeps the call on the current provider instance, so the keyword
        // handler that runs is the one the concrete provider resolves.
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 547, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCheckPolicyExpirationKeyword(
        TSqlCheckPolicyExpirationKeyword node,
        TContext ctx
    )
    {
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(1, 547, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCheckPolicyExpirationKeyword(
        TSqlCheckPolicyExpirationKeyword node,
        TContext ctx
    )
    {
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// The type name TSqlClusteredNonClusteredKeywords is plural, yet its hooks (number 548)
    /// forward to the same single-keyword handlers as every other type here.
    /// </summary>
    [DelegateRequest(1, 548, VisitorRequest.Visit)]
    protected virtual void VisitClusteredNonClusteredKeywords(
        TSqlClusteredNonClusteredKeywords node,
        TContext ctx
    )
    {
        this.VisitKeyword(node, ctx);
    }

    [DelegateRequest(1, 548, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenClusteredNonClusteredKeywords(
        TSqlClusteredNonClusteredKeywords node,
        TContext ctx
    )
    {
        // BeforeChildrenKeyword receives exactly this node and ctx; no child nodes are touched in
        // this method.
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 548, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenClusteredNonClusteredKeywords(
        TSqlClusteredNonClusteredKeywords node,
        TContext ctx
    )
    {
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 548, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeClusteredNonClusteredKeywords(
        TSqlClusteredNonClusteredKeywords node,
        TContext ctx
    )
    {
        // Being protected, this hook can be called or overridden only from within the provider
        // hierarchy, not by outside callers.
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(1, 548, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeClusteredNonClusteredKeywords(
        TSqlClusteredNonClusteredKeywords node,
        TContext ctx
    )
    {
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// TSqlColumnOptionKeywords takes number 549 and, like TSqlClusteredNonClusteredKeywords, is
    /// plural in name but handled like a single keyword.
    /// </summary>
    [DelegateRequest(1, 549, VisitorRequest.Visit)]
    protected virtual void VisitColumnOptionKeywords(TSqlColumnOptionKeywords node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }

    [DelegateRequest(1, 549, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenColumnOptionKeywords(
        TSqlColumnOptionKeywords node,
        TContext ctx
    )
    {
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 549, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenColumnOptionKeywords(
        TSqlColumnOptionKeywords node,
        TContext ctx
    )
    {
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 549, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeColumnOptionKeywords(TSqlColumnOptionKeywords node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(1, 549, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnOptionKeywords(TSqlColumnOptionKeywords node, TContext ctx)
    {
        // An override that adds work here and still calls base keeps the general exit handling for
        // column option keywords.
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Hooks numbered 550 handle TSqlConcatLoopHashMergeRemoteKeyword with the same five-stage
    /// forwarding as every other type in this file.
    /// </summary>
    [DelegateRequest(1, 550, VisitorRequest.Visit)]
    protected virtual void VisitConcatLoopHashMergeRemoteKeyword(
        TSqlConcatLoopHashMergeRemoteKeyword node,
        TContext ctx
    )
    {
        this.VisitKeyword(node, ctx);
    }

    [DelegateRequest(1, 550, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenConcatLoopHashMergeRemoteKeyword(
        TSqlConcatLoopHashMergeRemoteKeyword node,
        TContext ctx
    )
    {
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 550, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenConcatLoopHashMergeRemoteKeyword(
        TSqlConcatLoopHashMergeRemoteKeyword node,
        TContext ctx
    )
    {
        // Leaving this unoverridden means the AfterChildren stage for this type behaves the same
        // as for any other keyword.
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 550, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeConcatLoopHashMergeRemoteKeyword(
        TSqlConcatLoopHashMergeRemoteKeyword node,
        TContext ctx
    )
    {
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(1, 550, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeConcatLoopHashMergeRemoteKeyword(
        TSqlConcatLoopHashMergeRemoteKeyword node,
        TContext ctx
    )
    {
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// TSqlCrossOrOuterKeyword uses number 551; its Visit hook is the only one of its five that
    /// calls VisitKeyword.
    /// </summary>
    [DelegateRequest(1, 551, VisitorRequest.Visit)]
    protected virtual void VisitCrossOrOuterKeyword(TSqlCrossOrOuterKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }

    [DelegateRequest(1, 551, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCrossOrOuterKeyword(
        TSqlCrossOrOuterKeyword node,
        TContext ctx
    )
    {
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 551, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCrossOrOuterKeyword(
        TSqlCrossOrOuterKeyword node,
        TContext ctx
    )
    {
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 551, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCrossOrOuterKeyword(TSqlCrossOrOuterKeyword node, TContext ctx)
    {
        // The stage name in the attribute, EnterNode, matches both the method prefix and the
        // keyword handler it calls; keeping those three in step is what every hook here does.
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(1, 551, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCrossOrOuterKeyword(TSqlCrossOrOuterKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Worked trace for number 552: a TSqlDatabaseLogKeyword at ExitNode meets
    /// ExitNodeDatabaseLogKeyword, which calls ExitNodeKeyword(node, ctx) and returns nothing.
    /// </summary>
    [DelegateRequest(1, 552, VisitorRequest.Visit)]
    protected virtual void VisitDatabaseLogKeyword(TSqlDatabaseLogKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }

    [DelegateRequest(1, 552, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDatabaseLogKeyword(TSqlDatabaseLogKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 552, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDatabaseLogKeyword(TSqlDatabaseLogKeyword node, TContext ctx)
    {
        // Nothing is computed before or after the forward, so the order of work for this stage is
        // set entirely by AfterChildrenKeyword.
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 552, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDatabaseLogKeyword(TSqlDatabaseLogKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(1, 552, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDatabaseLogKeyword(TSqlDatabaseLogKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// TSqlDataCompressionKeyword takes number 553, one above TSqlDatabaseLogKeyword, following the
    /// consecutive numbering used across the file.
    /// </summary>
    [DelegateRequest(1, 553, VisitorRequest.Visit)]
    protected virtual void VisitDataCompressionKeyword(TSqlDataCompressionKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }

    [DelegateRequest(1, 553, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDataCompressionKeyword(
        TSqlDataCompressionKeyword node,
        TContext ctx
    )
    {
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 553, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDataCompressionKeyword(
        TSqlDataCompressionKeyword node,
        TContext ctx
    )
    {
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 553, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDataCompressionKeyword(TSqlDataCompressionKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(1, 553, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDataCompressionKeyword(TSqlDataCompressionKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Number 554 groups the TSqlDateTimeKeyword hooks; they pass the node on without inspecting
    /// which date or time keyword it holds.
    /// </summary>
    [DelegateRequest(1, 554, VisitorRequest.Visit)]
    protected virtual void VisitDateTimeKeyword(TSqlDateTimeKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }

    [DelegateRequest(1, 554, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDateTimeKeyword(TSqlDateTimeKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 554, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDateTimeKeyword(TSqlDateTimeKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 554, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDateTimeKeyword(TSqlDateTimeKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(1, 554, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDateTimeKeyword(TSqlDateTimeKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// TSqlDayWeekMonthYearKeyword uses number 555; all of its stages reach the general keyword
    /// handlers unchanged.
    /// </summary>
    [DelegateRequest(1, 555, VisitorRequest.Visit)]
    protected virtual void VisitDayWeekMonthYearKeyword(TSqlDayWeekMonthYearKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }

    [DelegateRequest(1, 555, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDayWeekMonthYearKeyword(
        TSqlDayWeekMonthYearKeyword node,
        TContext ctx
    )
    {
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 555, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDayWeekMonthYearKeyword(
        TSqlDayWeekMonthYearKeyword node,
        TContext ctx
    )
    {
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 555, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDayWeekMonthYearKeyword(
        TSqlDayWeekMonthYearKeyword node,
        TContext ctx
    )
    {
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(1, 555, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDayWeekMonthYearKeyword(TSqlDayWeekMonthYearKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Hooks numbered 556 cover TSqlDbUserAccessKeyword, each a one-line forward to the keyword
    /// handler for its stage.
    /// </summary>
    [DelegateRequest(1, 556, VisitorRequest.Visit)]
    protected virtual void VisitDbUserAccessKeyword(TSqlDbUserAccessKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }

    [DelegateRequest(1, 556, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDbUserAccessKeyword(TSqlDbUserAccessKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 556, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDbUserAccessKeyword(TSqlDbUserAccessKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 556, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDbUserAccessKeyword(TSqlDbUserAccessKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(1, 556, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDbUserAccessKeyword(TSqlDbUserAccessKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// TSqlDefaultLanguageKeyword takes number 557; customising only this type means overriding
    /// these hooks rather than the shared keyword handlers, which would change every type.
    /// </summary>
    [DelegateRequest(1, 557, VisitorRequest.Visit)]
    protected virtual void VisitDefaultLanguageKeyword(TSqlDefaultLanguageKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }

    [DelegateRequest(1, 557, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDefaultLanguageKeyword(
        TSqlDefaultLanguageKeyword node,
        TContext ctx
    )
    {
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 557, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDefaultLanguageKeyword(
        TSqlDefaultLanguageKeyword node,
        TContext ctx
    )
    {
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 557, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDefaultLanguageKeyword(
        TSqlDefaultLanguageKeyword node,
        TContext ctx
    )
    {
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(1, 557, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDefaultLanguageKeyword(TSqlDefaultLanguageKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Number 558 is used by all five TSqlDelayedDurabilityKeyword hooks, each tagged with a
    /// different VisitorRequest stage.
    /// </summary>
    [DelegateRequest(1, 558, VisitorRequest.Visit)]
    protected virtual void VisitDelayedDurabilityKeyword(
        TSqlDelayedDurabilityKeyword node,
        TContext ctx
    )
    {
        this.VisitKeyword(node, ctx);
    }

    [DelegateRequest(1, 558, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDelayedDurabilityKeyword(
        TSqlDelayedDurabilityKeyword node,
        TContext ctx
    )
    {
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 558, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDelayedDurabilityKeyword(
        TSqlDelayedDurabilityKeyword node,
        TContext ctx
    )
    {
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 558, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDelayedDurabilityKeyword(
        TSqlDelayedDurabilityKeyword node,
        TContext ctx
    )
    {
        // Entering a delayed durability keyword does the same as entering any other keyword:
        // EnterNodeKeyword(node, ctx).
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(1, 558, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDelayedDurabilityKeyword(
        TSqlDelayedDurabilityKeyword node,
        TContext ctx
    )
    {
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// TSqlEncryptionOptionKeyword hooks carry number 559 and forward stage for stage like the
    /// rest.
    /// </summary>
    [DelegateRequest(1, 559, VisitorRequest.Visit)]
    protected virtual void VisitEncryptionOptionKeyword(TSqlEncryptionOptionKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }

    [DelegateRequest(1, 559, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEncryptionOptionKeyword(
        TSqlEncryptionOptionKeyword node,
        TContext ctx
    )
    {
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 559, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEncryptionOptionKeyword(
        TSqlEncryptionOptionKeyword node,
        TContext ctx
    )
    {
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 559, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEncryptionOptionKeyword(
        TSqlEncryptionOptionKeyword node,
        TContext ctx
    )
    {
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(1, 559, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEncryptionOptionKeyword(
        TSqlEncryptionOptionKeyword node,
        TContext ctx
    )
    {
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// Number 560 covers TSqlExactNumericTypeKeyword; the numeric type keyword is not examined
    /// here, only passed on.
    /// </summary>
    [DelegateRequest(1, 560, VisitorRequest.Visit)]
    protected virtual void VisitExactNumericTypeKeyword(TSqlExactNumericTypeKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }

    [DelegateRequest(1, 560, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenExactNumericTypeKeyword(
        TSqlExactNumericTypeKeyword node,
        TContext ctx
    )
    {
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 560, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenExactNumericTypeKeyword(
        TSqlExactNumericTypeKeyword node,
        TContext ctx
    )
    {
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 560, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeExactNumericTypeKeyword(
        TSqlExactNumericTypeKeyword node,
        TContext ctx
    )
    {
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(1, 560, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeExactNumericTypeKeyword(
        TSqlExactNumericTypeKeyword node,
        TContext ctx
    )
    {
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// TSqlFileFilegroupKeyword takes number 561, the next to last number used in this file.
    /// </summary>
    [DelegateRequest(1, 561, VisitorRequest.Visit)]
    protected virtual void VisitFileFilegroupKeyword(TSqlFileFilegroupKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }

    [DelegateRequest(1, 561, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFileFilegroupKeyword(TSqlFileFilegroupKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 561, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFileFilegroupKeyword(TSqlFileFilegroupKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 561, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFileFilegroupKeyword(TSqlFileFilegroupKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(1, 561, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFileFilegroupKeyword(TSqlFileFilegroupKeyword node, TContext ctx)
    {
        this.ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// TSqlFilePasswordKeyword takes number 562, the highest number used in this file, and its five
    /// hooks follow the same forwarding pattern.
    /// </summary>
    [DelegateRequest(1, 562, VisitorRequest.Visit)]
    protected virtual void VisitFilePasswordKeyword(TSqlFilePasswordKeyword node, TContext ctx)
    {
        this.VisitKeyword(node, ctx);
    }

    [DelegateRequest(1, 562, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFilePasswordKeyword(TSqlFilePasswordKeyword node, TContext ctx)
    {
        this.BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 562, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFilePasswordKeyword(TSqlFilePasswordKeyword node, TContext ctx)
    {
        this.AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 562, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFilePasswordKeyword(TSqlFilePasswordKeyword node, TContext ctx)
    {
        this.EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(1, 562, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFilePasswordKeyword(TSqlFilePasswordKeyword node, TContext ctx)
    {
        // The last hook in the file, like the others, forwards its node and ctx unchanged and
        // keeps no state.
        this.ExitNodeKeyword(node, ctx);
    }
}
