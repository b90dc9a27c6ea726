/*
 * Forwards visitor callbacks for a run of Oracle grant AST node types to shared handlers in the
 * base hierarchy. Each node type gets handlers for some of the five visitor requests (Visit,
 * BeforeChildren, AfterChildren, EnterNode, ExitNode). Every handler passes its node and context
 * on unchanged to the handler for the same request. The target is the Compound handler for every
 * group except OraExecuteAnyProcedureGrant, which goes to the ExecuteProcedureGrant handlers. No
 * fields are kept, so the only shared state is whatever ctx carries. The order of calls is set by
 * the visitor that reads the DelegateRequest tags, not by anything here.
 */
using System.Collections.Immutable;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast
{
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRoot(1, 1328)]
    public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Both arguments are plain integers. The first, 1, is the same in every DelegateRequest
        /// here and equals the first argument of the class's DelegateProviderRoot attribute. The
        /// second is shared by all handlers of one node type and rises by one from group to group.
        /// Here 612 tags only this ExitNode handler, so a subclass that overrides it changes just
        /// the exit step for OraDropIndexTypeGrant.
        /// </summary>
        [DelegateRequest(1, 612, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropIndexTypeGrant(OraDropIndexTypeGrant node, TContext ctx)
        {
            // The node is passed through as is, so OraDropIndexTypeGrant ends the same way as any
            // compound node. An override that leaves out this call, or a base call, loses whatever
            // ExitNodeCompound does for this type.
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The five OraDropLibraryGrant handlers all carry the pair (1, 613) and differ only in the
        /// VisitorRequest value. Changing the number on just one of them would split that handler
        /// away from its siblings.
        /// </summary>
        [DelegateRequest(1, 613, VisitorRequest.Visit)]
        protected virtual void VisitDropLibraryGrant(OraDropLibraryGrant node, TContext ctx)
        {
            // This call compiles only because OraDropLibraryGrant is accepted by VisitCompound's
            // parameter type. Pointing it at a narrower handler would need the node to be
            // assignable to that handler's parameter instead.
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// The BeforeChildren and AfterChildren handlers are separate methods, so a subclass can
        /// act on either side of the child walk for this node on its own. The other side keeps the
        /// compound default.
        /// </summary>
        [DelegateRequest(1, 613, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropLibraryGrant(OraDropLibraryGrant node, TContext ctx)
        {
            // The context object is handed on by reference, not rebuilt. Anything
            // BeforeChildrenCompound stores in ctx is what the later handlers for this node and
            // its children see.
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 613, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropLibraryGrant(OraDropLibraryGrant node, TContext ctx)
        {
            // This mirrors the BeforeChildren forward above. If a subclass overrides only one of
            // the pair, it must keep any state it pushed into ctx balanced by itself.
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode form a second pair of hooks, apart from the BeforeChildren and
        /// AfterChildren pair. Each pair forwards to its own Compound counterpart, so overriding
        /// one pair does not change the other.
        /// </summary>
        [DelegateRequest(1, 613, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropLibraryGrant(OraDropLibraryGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 613, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropLibraryGrant(OraDropLibraryGrant node, TContext ctx)
        {
            // Calling ExitNodeCompound from here keeps OraDropLibraryGrant on exactly the default
            // exit path. Only a subclass override can make this type behave differently.
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The OraDropLockdownProfileGrant group follows the same five-handler pattern under (1,
        /// 614). Each method is a one-line forward with the same arguments.
        /// </summary>
        [DelegateRequest(1, 614, VisitorRequest.Visit)]
        protected virtual void VisitDropLockdownProfileGrant(OraDropLockdownProfileGrant node, TContext ctx)
        {
            // Nothing is checked here, so a null node or ctx is not caught at this level. It is
            // handed straight to VisitCompound.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 614, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropLockdownProfileGrant(OraDropLockdownProfileGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 614, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropLockdownProfileGrant(OraDropLockdownProfileGrant node, TContext ctx)
        {
            // There is no return value, so any effect of the child walk must go through ctx or the
            // node. This forward gives nothing back to the caller.
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 614, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropLockdownProfileGrant(OraDropLockdownProfileGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 614, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropLockdownProfileGrant(OraDropLockdownProfileGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Under (1, 615), OraDropMaterializedViewGrant again maps each request kind to the
        /// Compound handler with the matching name. Visit goes to VisitCompound, EnterNode goes to
        /// EnterNodeCompound, and so on. Mixing up a pair would run the wrong step.
        /// </summary>
        [DelegateRequest(1, 615, VisitorRequest.Visit)]
        protected virtual void VisitDropMaterializedViewGrant(OraDropMaterializedViewGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 615, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropMaterializedViewGrant(OraDropMaterializedViewGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 615, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropMaterializedViewGrant(OraDropMaterializedViewGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 615, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropMaterializedViewGrant(OraDropMaterializedViewGrant node, TContext ctx)
        {
            // As with the other EnterNode handlers, a subclass that overrides this one alone still
            // gets the compound behaviour for the other four requests on this node type.
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 615, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropMaterializedViewGrant(OraDropMaterializedViewGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The OraDropMeasureFolderGrant handlers under (1, 616) use the same forward pattern as
        /// the groups above.
        /// </summary>
        [DelegateRequest(1, 616, VisitorRequest.Visit)]
        protected virtual void VisitDropMeasureFolderGrant(OraDropMeasureFolderGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 616, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropMeasureFolderGrant(OraDropMeasureFolderGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 616, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropMeasureFolderGrant(OraDropMeasureFolderGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 616, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropMeasureFolderGrant(OraDropMeasureFolderGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 616, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropMeasureFolderGrant(OraDropMeasureFolderGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The OraDropMiningModelGrant handlers carry (1, 617). Each number is used by exactly one
        /// node type in this file, so a typo that reuses a neighbour's number would tag this
        /// handler with the wrong group.
        /// </summary>
        [DelegateRequest(1, 617, VisitorRequest.Visit)]
        protected virtual void VisitDropMiningModelGrant(OraDropMiningModelGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 617, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropMiningModelGrant(OraDropMiningModelGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 617, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropMiningModelGrant(OraDropMiningModelGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 617, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropMiningModelGrant(OraDropMiningModelGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 617, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropMiningModelGrant(OraDropMiningModelGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The OraDropOperatorGrant group under (1, 618) gives all five requests to the Compound
        /// handlers.
        /// </summary>
        [DelegateRequest(1, 618, VisitorRequest.Visit)]
        protected virtual void VisitDropOperatorGrant(OraDropOperatorGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 618, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropOperatorGrant(OraDropOperatorGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 618, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropOperatorGrant(OraDropOperatorGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 618, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropOperatorGrant(OraDropOperatorGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 618, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropOperatorGrant(OraDropOperatorGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The OraDropOutlineGrant group sits under (1, 619), with one method per VisitorRequest
        /// value.
        /// </summary>
        [DelegateRequest(1, 619, VisitorRequest.Visit)]
        protected virtual void VisitDropOutlineGrant(OraDropOutlineGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 619, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropOutlineGrant(OraDropOutlineGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 619, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropOutlineGrant(OraDropOutlineGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 619, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropOutlineGrant(OraDropOutlineGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 619, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropOutlineGrant(OraDropOutlineGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The OraDropPublicSynonymGrant group under (1, 620) and the OraDropSynonymGrant group
        /// under (1, 625) are separate. Overriding one leaves the other on the compound defaults.
        /// </summary>
        [DelegateRequest(1, 620, VisitorRequest.Visit)]
        protected virtual void VisitDropPublicSynonymGrant(OraDropPublicSynonymGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 620, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropPublicSynonymGrant(OraDropPublicSynonymGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 620, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropPublicSynonymGrant(OraDropPublicSynonymGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 620, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropPublicSynonymGrant(OraDropPublicSynonymGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 620, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropPublicSynonymGrant(OraDropPublicSynonymGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The OraDropRollbackSegmentGrant group carries (1, 621), with the same five forwards.
        /// </summary>
        [DelegateRequest(1, 621, VisitorRequest.Visit)]
        protected virtual void VisitDropRollbackSegmentGrant(OraDropRollbackSegmentGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 621, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropRollbackSegmentGrant(OraDropRollbackSegmentGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 621, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropRollbackSegmentGrant(OraDropRollbackSegmentGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 621, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropRollbackSegmentGrant(OraDropRollbackSegmentGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 621, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropRollbackSegmentGrant(OraDropRollbackSegmentGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The OraDropSequenceGrant group carries (1, 622).
        /// </summary>
        [DelegateRequest(1, 622, VisitorRequest.Visit)]
        protected virtual void VisitDropSequenceGrant(OraDropSequenceGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 622, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropSequenceGrant(OraDropSequenceGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 622, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropSequenceGrant(OraDropSequenceGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 622, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropSequenceGrant(OraDropSequenceGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 622, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropSequenceGrant(OraDropSequenceGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The OraDropSqlProfileGrant group under (1, 623) is kept apart from the
        /// OraDropSqlTranslationProfileGrant group under (1, 624). Each has its own five handlers.
        /// </summary>
        [DelegateRequest(1, 623, VisitorRequest.Visit)]
        protected virtual void VisitDropSqlProfileGrant(OraDropSqlProfileGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 623, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropSqlProfileGrant(OraDropSqlProfileGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 623, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropSqlProfileGrant(OraDropSqlProfileGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 623, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropSqlProfileGrant(OraDropSqlProfileGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 623, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropSqlProfileGrant(OraDropSqlProfileGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The OraDropSqlTranslationProfileGrant group is tagged (1, 624). Each of its handlers
        /// forwards to the Compound method for the same request.
        /// </summary>
        [DelegateRequest(1, 624, VisitorRequest.Visit)]
        protected virtual void VisitDropSqlTranslationProfileGrant(OraDropSqlTranslationProfileGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 624, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropSqlTranslationProfileGrant(OraDropSqlTranslationProfileGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 624, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropSqlTranslationProfileGrant(OraDropSqlTranslationProfileGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 624, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropSqlTranslationProfileGrant(OraDropSqlTranslationProfileGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 624, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropSqlTranslationProfileGrant(OraDropSqlTranslationProfileGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The OraDropSynonymGrant group under (1, 625) forwards to Compound, like the
        /// public-synonym group.
        /// </summary>
        [DelegateRequest(1, 625, VisitorRequest.Visit)]
        protected virtual void VisitDropSynonymGrant(OraDropSynonymGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 625, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropSynonymGrant(OraDropSynonymGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 625, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropSynonymGrant(OraDropSynonymGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 625, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropSynonymGrant(OraDropSynonymGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 625, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropSynonymGrant(OraDropSynonymGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The OraDropTablespaceGrant group under (1, 626) is the last drop-grant group in this
        /// file.
        /// </summary>
        [DelegateRequest(1, 626, VisitorRequest.Visit)]
        protected virtual void VisitDropTablespaceGrant(OraDropTablespaceGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 626, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropTablespaceGrant(OraDropTablespaceGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 626, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropTablespaceGrant(OraDropTablespaceGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 626, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropTablespaceGrant(OraDropTablespaceGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 626, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropTablespaceGrant(OraDropTablespaceGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraExecuteAnyClassGrant under (1, 627) still forwards to the Compound handlers. It does
        /// not use the ExecuteProcedureGrant route taken by the next group.
        /// </summary>
        [DelegateRequest(1, 627, VisitorRequest.Visit)]
        protected virtual void VisitExecuteAnyClassGrant(OraExecuteAnyClassGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 627, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteAnyClassGrant(OraExecuteAnyClassGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 627, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteAnyClassGrant(OraExecuteAnyClassGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 627, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteAnyClassGrant(OraExecuteAnyClassGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 627, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteAnyClassGrant(OraExecuteAnyClassGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Unlike its neighbours, OraExecuteAnyProcedureGrant under (1, 628) routes every request
        /// to the ExecuteProcedureGrant handlers instead of the Compound ones. A subclass that
        /// overrides an ExecuteProcedureGrant handler therefore changes this node type too, unless
        /// it also overrides the handler here.
        /// </summary>
        [DelegateRequest(1, 628, VisitorRequest.Visit)]
        protected virtual void VisitExecuteAnyProcedureGrant(OraExecuteAnyProcedureGrant node, TContext ctx)
        {
            // The call compiles only because OraExecuteAnyProcedureGrant is accepted by
            // VisitExecuteProcedureGrant's parameter type. Changing the node's type hierarchy
            // would break this forward.
            this.VisitExecuteProcedureGrant(node, ctx);
        }

        [DelegateRequest(1, 628, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteAnyProcedureGrant(OraExecuteAnyProcedureGrant node, TContext ctx)
        {
            // Each of the five requests in this group goes to the ExecuteProcedureGrant handler
            // for the same step. Before-children work stays paired with its after-children
            // counterpart on that route.
            this.BeforeChildrenExecuteProcedureGrant(node, ctx);
        }

        [DelegateRequest(1, 628, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteAnyProcedureGrant(OraExecuteAnyProcedureGrant node, TContext ctx)
        {
            this.AfterChildrenExecuteProcedureGrant(node, ctx);
        }

        [DelegateRequest(1, 628, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteAnyProcedureGrant(OraExecuteAnyProcedureGrant node, TContext ctx)
        {
            this.EnterNodeExecuteProcedureGrant(node, ctx);
        }

        [DelegateRequest(1, 628, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteAnyProcedureGrant(OraExecuteAnyProcedureGrant node, TContext ctx)
        {
            // The exit step also goes through ExitNodeExecuteProcedureGrant. This keeps all five
            // requests for this node type on one route instead of mixing it with the Compound
            // defaults.
            this.ExitNodeExecuteProcedureGrant(node, ctx);
        }

        /// <summary>
        /// OraExecuteAnyProgramGrant under (1, 629) goes back to the Compound handlers, like the
        /// groups before the procedure grant.
        /// </summary>
        [DelegateRequest(1, 629, VisitorRequest.Visit)]
        protected virtual void VisitExecuteAnyProgramGrant(OraExecuteAnyProgramGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 629, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteAnyProgramGrant(OraExecuteAnyProgramGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 629, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteAnyProgramGrant(OraExecuteAnyProgramGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 629, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteAnyProgramGrant(OraExecuteAnyProgramGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 629, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteAnyProgramGrant(OraExecuteAnyProgramGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraExecuteAnyTypeGrant is tagged (1, 630). Its Visit, BeforeChildren and AfterChildren
        /// handlers forward to the Compound methods in the same way as the other groups.
        /// </summary>
        [DelegateRequest(1, 630, VisitorRequest.Visit)]
        protected virtual void VisitExecuteAnyTypeGrant(OraExecuteAnyTypeGrant node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 630, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteAnyTypeGrant(OraExecuteAnyTypeGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 630, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteAnyTypeGrant(OraExecuteAnyTypeGrant node, TContext ctx)
        {
            // After-children work for this node runs only after the visitor has handled its
            // children. The step itself is left to AfterChildrenCompound.
            this.AfterChildrenCompound(node, ctx);
        }
    }
}
