/*
 * Routes each visitor phase for a run of Oracle grant nodes to the generic compound-node handling.
 * Each method is a protected virtual hook with a DelegateRequest attribute. The attribute pairs a
 * numeric id, shared by all handlers of one node type, with a VisitorRequest phase. Each body
 * passes the node and context unchanged to the Compound method for the same phase. No state is
 * held here, so a derived class changes one node type and phase by overriding a single method, and
 * calls base to keep the default.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    // Generated delegate methods
    [DelegateRequest(1, 577, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateMiningModelGrant(OraCreateMiningModelGrant node, TContext ctx)
    {
        // Ends the exit phase for OraCreateMiningModelGrant, id 577, with the shared compound exit
        // handling. A derived class can override only this method to react when that node is left.
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Id 578 groups the OraCreateOperatorGrant handlers. The second DelegateRequest argument stays
    /// fixed across them while the VisitorRequest value moves through Visit, BeforeChildren,
    /// AfterChildren, EnterNode and ExitNode.
    /// </summary>
    [DelegateRequest(1, 578, VisitorRequest.Visit)]
    protected virtual void VisitCreateOperatorGrant(OraCreateOperatorGrant node, TContext ctx)
    {
        // The node is passed without a cast, so OraCreateOperatorGrant converts implicitly to
        // whatever parameter type VisitCompound declares. The ctx value goes through untouched.
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 578, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateOperatorGrant(OraCreateOperatorGrant node, TContext ctx)
    {
        // Whatever BeforeChildrenCompound does applies here unchanged. An override that skips the
        // base call drops that default for operator grants only, and other node types keep it.
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 578, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateOperatorGrant(OraCreateOperatorGrant node, TContext ctx)
    {
        // Mirrors the BeforeChildren step by plain delegation, this time for the AfterChildren
        // request.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// EnterNode and ExitNode are requested separately from Visit, so a provider can hook entry to
    /// and exit from this node apart from the Visit call.
    /// </summary>
    [DelegateRequest(1, 578, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateOperatorGrant(OraCreateOperatorGrant node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 578, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateOperatorGrant(OraCreateOperatorGrant node, TContext ctx)
    {
        // Exit handling for operator grants is the last handler with id 578.
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Ids rise by one per node type in this file, in the alphabetical order of the type names. For
    /// example, 578 is operator, 579 is outline, 580 is pluggable database, and so on up to 595.
    /// </summary>
    [DelegateRequest(1, 579, VisitorRequest.Visit)]
    protected virtual void VisitCreateOutlineGrant(OraCreateOutlineGrant node, TContext ctx)
    {
        // Outline grants get no special visit logic. The generic compound visit is their whole
        // behaviour until a subclass overrides this method.
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 579, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateOutlineGrant(OraCreateOutlineGrant node, TContext ctx)
    {
        // Uses the same before-children forwarding as operator grants, keyed on id 579 instead of
        // 578.
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 579, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateOutlineGrant(OraCreateOutlineGrant node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 579, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateOutlineGrant(OraCreateOutlineGrant node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 579, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateOutlineGrant(OraCreateOutlineGrant node, TContext ctx)
    {
        // Exit handling for id 579 follows the same pattern, and returning from here ends this
        // provider's own work for the outline grant node.
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Id 580 belongs to OraCreatePluggableDatabaseGrant. Its handlers differ from their neighbours
    /// only in node type and id.
    /// </summary>
    [DelegateRequest(1, 580, VisitorRequest.Visit)]
    protected virtual void VisitCreatePluggableDatabaseGrant(OraCreatePluggableDatabaseGrant node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 580, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreatePluggableDatabaseGrant(OraCreatePluggableDatabaseGrant node, TContext ctx)
    {
        // Calling base from an override keeps this forwarding, so custom logic can run before or
        // after the compound step.
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 580, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreatePluggableDatabaseGrant(OraCreatePluggableDatabaseGrant node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 580, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreatePluggableDatabaseGrant(OraCreatePluggableDatabaseGrant node, TContext ctx)
    {
        // The enter hook for pluggable database grants adds nothing beyond EnterNodeCompound.
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 580, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreatePluggableDatabaseGrant(OraCreatePluggableDatabaseGrant node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Public synonym grants, id 581, have handlers apart from plain synonym grants at id 587, so
    /// either can be overridden without touching the other.
    /// </summary>
    [DelegateRequest(1, 581, VisitorRequest.Visit)]
    protected virtual void VisitCreatePublicSynonymGrant(OraCreatePublicSynonymGrant node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 581, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreatePublicSynonymGrant(OraCreatePublicSynonymGrant node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 581, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreatePublicSynonymGrant(OraCreatePublicSynonymGrant node, TContext ctx)
    {
        // Forwarded after-children handling for id 581 behaves the same as for any other compound
        // node.
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 581, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreatePublicSynonymGrant(OraCreatePublicSynonymGrant node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 581, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreatePublicSynonymGrant(OraCreatePublicSynonymGrant node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 582, VisitorRequest.Visit)]
    protected virtual void VisitCreateRollbackSegmentGrant(OraCreateRollbackSegmentGrant node, TContext ctx)
    {
        // Without an override, visiting a rollback segment grant, id 582, behaves exactly like
        // visiting any other compound node.
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 582, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateRollbackSegmentGrant(OraCreateRollbackSegmentGrant node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 582, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateRollbackSegmentGrant(OraCreateRollbackSegmentGrant node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 582, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateRollbackSegmentGrant(OraCreateRollbackSegmentGrant node, TContext ctx)
    {
        // Entry to a rollback segment grant uses the shared compound entry logic and passes ctx
        // through unchanged.
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 582, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateRollbackSegmentGrant(OraCreateRollbackSegmentGrant node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// All OraCreateSequenceGrant handlers share id 583, and only the VisitorRequest value tells
    /// them apart. For example, (1, 583, EnterNode) differs from (1, 583, ExitNode) only in its
    /// third argument.
    /// </summary>
    [DelegateRequest(1, 583, VisitorRequest.Visit)]
    protected virtual void VisitCreateSequenceGrant(OraCreateSequenceGrant node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 583, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateSequenceGrant(OraCreateSequenceGrant node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 583, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateSequenceGrant(OraCreateSequenceGrant node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 583, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateSequenceGrant(OraCreateSequenceGrant node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 583, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateSequenceGrant(OraCreateSequenceGrant node, TContext ctx)
    {
        // Sequence grants leave through ExitNodeCompound, like every ExitNode handler in this
        // file.
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Session grants, id 584, are kept apart from debug connect session grants at id 591, and each
    /// has its own handlers.
    /// </summary>
    [DelegateRequest(1, 584, VisitorRequest.Visit)]
    protected virtual void VisitCreateSessionGrant(OraCreateSessionGrant node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 584, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateSessionGrant(OraCreateSessionGrant node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 584, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateSessionGrant(OraCreateSessionGrant node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 584, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateSessionGrant(OraCreateSessionGrant node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 584, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateSessionGrant(OraCreateSessionGrant node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Ids 585 and 586 sit next to each other for SQL profile and SQL translation profile grants,
    /// and both forward to the compound handlers in the same way.
    /// </summary>
    [DelegateRequest(1, 585, VisitorRequest.Visit)]
    protected virtual void VisitCreateSqlProfileGrant(OraCreateSqlProfileGrant node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 585, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateSqlProfileGrant(OraCreateSqlProfileGrant node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 585, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateSqlProfileGrant(OraCreateSqlProfileGrant node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 585, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateSqlProfileGrant(OraCreateSqlProfileGrant node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 585, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateSqlProfileGrant(OraCreateSqlProfileGrant node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 586, VisitorRequest.Visit)]
    protected virtual void VisitCreateSqlTranslationProfileGrant(OraCreateSqlTranslationProfileGrant node, TContext ctx)
    {
        // Translation profile grants need no extra visit work here, so the compound visit handles
        // them.
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 586, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateSqlTranslationProfileGrant(OraCreateSqlTranslationProfileGrant node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 586, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateSqlTranslationProfileGrant(OraCreateSqlTranslationProfileGrant node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 586, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateSqlTranslationProfileGrant(OraCreateSqlTranslationProfileGrant node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 586, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateSqlTranslationProfileGrant(OraCreateSqlTranslationProfileGrant node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// An override here receives the node already typed as OraCreateSynonymGrant, id 587, so it can
    /// use grant-specific members without a cast.
    /// </summary>
    [DelegateRequest(1, 587, VisitorRequest.Visit)]
    protected virtual void VisitCreateSynonymGrant(OraCreateSynonymGrant node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 587, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateSynonymGrant(OraCreateSynonymGrant node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 587, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateSynonymGrant(OraCreateSynonymGrant node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 587, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateSynonymGrant(OraCreateSynonymGrant node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 587, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateSynonymGrant(OraCreateSynonymGrant node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Id 588 maps tablespace grants onto the same five compound calls.
    /// </summary>
    [DelegateRequest(1, 588, VisitorRequest.Visit)]
    protected virtual void VisitCreateTablespaceGrant(OraCreateTablespaceGrant node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 588, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateTablespaceGrant(OraCreateTablespaceGrant node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 588, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateTablespaceGrant(OraCreateTablespaceGrant node, TContext ctx)
    {
        // After the children of a tablespace grant, control passes to AfterChildrenCompound with
        // the original node and context.
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 588, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateTablespaceGrant(OraCreateTablespaceGrant node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 588, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateTablespaceGrant(OraCreateTablespaceGrant node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Id 589 is the last create grant in this file. From 590 on, the type names move to debug,
    /// delete and drop grants.
    /// </summary>
    [DelegateRequest(1, 589, VisitorRequest.Visit)]
    protected virtual void VisitCreateTypeGrant(OraCreateTypeGrant node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 589, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateTypeGrant(OraCreateTypeGrant node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 589, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateTypeGrant(OraCreateTypeGrant node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 589, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateTypeGrant(OraCreateTypeGrant node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 589, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateTypeGrant(OraCreateTypeGrant node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Id 590 covers OraDebugAnyProcedureGrant, still handled entirely by the compound forwarding.
    /// </summary>
    [DelegateRequest(1, 590, VisitorRequest.Visit)]
    protected virtual void VisitDebugAnyProcedureGrant(OraDebugAnyProcedureGrant node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 590, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDebugAnyProcedureGrant(OraDebugAnyProcedureGrant node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 590, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDebugAnyProcedureGrant(OraDebugAnyProcedureGrant node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 590, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDebugAnyProcedureGrant(OraDebugAnyProcedureGrant node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 590, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDebugAnyProcedureGrant(OraDebugAnyProcedureGrant node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 591, VisitorRequest.Visit)]
    protected virtual void VisitDebugConnectSessionGrant(OraDebugConnectSessionGrant node, TContext ctx)
    {
        // The visit for debug connect session grants, id 591, delegates like the create grants
        // above.
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 591, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDebugConnectSessionGrant(OraDebugConnectSessionGrant node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 591, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDebugConnectSessionGrant(OraDebugConnectSessionGrant node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 591, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDebugConnectSessionGrant(OraDebugConnectSessionGrant node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 591, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDebugConnectSessionGrant(OraDebugConnectSessionGrant node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Id 592 is for delete-any-table grants, and their handlers match the pattern used for the
    /// create grants.
    /// </summary>
    [DelegateRequest(1, 592, VisitorRequest.Visit)]
    protected virtual void VisitDeleteAnyTableGrant(OraDeleteAnyTableGrant node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 592, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDeleteAnyTableGrant(OraDeleteAnyTableGrant node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 592, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDeleteAnyTableGrant(OraDeleteAnyTableGrant node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 592, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDeleteAnyTableGrant(OraDeleteAnyTableGrant node, TContext ctx)
    {
        // Entering a delete-any-table grant goes straight to EnterNodeCompound.
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 592, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDeleteAnyTableGrant(OraDeleteAnyTableGrant node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Cube delete grants, id 593, follow the same mapping. To give them custom behaviour, override
    /// a single phase here.
    /// </summary>
    [DelegateRequest(1, 593, VisitorRequest.Visit)]
    protected virtual void VisitDeleteCubeGrant(OraDeleteCubeGrant node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 593, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDeleteCubeGrant(OraDeleteCubeGrant node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 593, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDeleteCubeGrant(OraDeleteCubeGrant node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 593, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDeleteCubeGrant(OraDeleteCubeGrant node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 593, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDeleteCubeGrant(OraDeleteCubeGrant node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Id 594 handles OraDeleteMeasureFolderGrant with the same five forwarding calls.
    /// </summary>
    [DelegateRequest(1, 594, VisitorRequest.Visit)]
    protected virtual void VisitDeleteMeasureFolderGrant(OraDeleteMeasureFolderGrant node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 594, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDeleteMeasureFolderGrant(OraDeleteMeasureFolderGrant node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 594, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDeleteMeasureFolderGrant(OraDeleteMeasureFolderGrant node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 594, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDeleteMeasureFolderGrant(OraDeleteMeasureFolderGrant node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 594, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDeleteMeasureFolderGrant(OraDeleteMeasureFolderGrant node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Id 595, for OraDropAnalyticViewGrant, is the highest id in this file.
    /// </summary>
    [DelegateRequest(1, 595, VisitorRequest.Visit)]
    protected virtual void VisitDropAnalyticViewGrant(OraDropAnalyticViewGrant node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 595, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDropAnalyticViewGrant(OraDropAnalyticViewGrant node, TContext ctx)
    {
        // Before the children of a drop analytic view grant, the shared compound hook runs with
        // the node as given.
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 595, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDropAnalyticViewGrant(OraDropAnalyticViewGrant node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 595, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDropAnalyticViewGrant(OraDropAnalyticViewGrant node, TContext ctx)
    {
        // Enter handling for drop analytic view grants defers to EnterNodeCompound, like every
        // EnterNode handler shown here.
        EnterNodeCompound(node, ctx);
    }

}
}
