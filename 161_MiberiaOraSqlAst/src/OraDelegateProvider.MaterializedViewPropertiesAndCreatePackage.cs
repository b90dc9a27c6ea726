/*
 * Forwards visitor callbacks for a set of node types (on-prebuilt-table clauses, materialized-view
 * property nodes, query-computation and query-rewrite clauses, package creation nodes, routine
 * headings, record-spec items and Et output file nodes) to the handlers of a broader node family.
 * Each protected virtual method takes one node and a TContext and passes both, unchanged, to a
 * handler of the same phase, chiefly the compound, clause, data-definition or record-spec-item
 * handlers. The methods of one node type share one DelegateRequest argument pair, and the
 * VisitorRequest in the attribute names the same phase as the method's prefix. Most routes are one
 * hop. Package-body nodes go through the package handlers first, and package-body-start nodes go
 * through the package-start handlers. This partial declares no fields, so it holds no state of its
 * own.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Each OraOnPrebuiltTableClause handler here carries the pair (1, 173) and forwards to the
        /// compound handler of its own phase. Overriding a compound handler in a subclass therefore
        /// also changes this node, unless the matching method here is overridden too.
        /// </summary>
        [DelegateRequest(1, 173, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnPrebuiltTableClause(OraOnPrebuiltTableClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// The attribute's VisitorRequest, the method name's prefix and the compound method that is
        /// called all name the same phase. A new handler should keep all three in step.
        /// </summary>
        [DelegateRequest(1, 173, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnPrebuiltTableClause(OraOnPrebuiltTableClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// The node is passed on as is, and TContext stays generic, so nothing in this method
        /// depends on what the context holds.
        /// </summary>
        [DelegateRequest(1, 173, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnPrebuiltTableClause(OraOnPrebuiltTableClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// All five phases for OraOnPrebuiltTableOrMaterializedViewProps share 174 and send the
        /// node to the compound family. The call compiles only because this node type is assignable
        /// to that handler's parameter type.
        /// </summary>
        [DelegateRequest(1, 174, VisitorRequest.Visit)]
        protected virtual void VisitOnPrebuiltTableOrMaterializedViewProps(OraOnPrebuiltTableOrMaterializedViewProps node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// BeforeChildrenCompound is virtual and is called without base, so a subclass override of
        /// it runs here. To treat this node apart from other compounds, override this method
        /// instead.
        /// </summary>
        [DelegateRequest(1, 174, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnPrebuiltTableOrMaterializedViewProps(OraOnPrebuiltTableOrMaterializedViewProps node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// The after-children step mirrors the before-children one. Both must be changed together
        /// if this node ever needs its own handling around its children.
        /// </summary>
        [DelegateRequest(1, 174, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnPrebuiltTableOrMaterializedViewProps(OraOnPrebuiltTableOrMaterializedViewProps node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// The enter and exit handlers for 174 mirror each other, so a change to one should be
        /// mirrored in the other to keep paired phases balanced.
        /// </summary>
        [DelegateRequest(1, 174, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnPrebuiltTableOrMaterializedViewProps(OraOnPrebuiltTableOrMaterializedViewProps node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 174, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnPrebuiltTableOrMaterializedViewProps(OraOnPrebuiltTableOrMaterializedViewProps node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraOnQueryComputationClause is routed to the clause handlers, not the compound ones, so
        /// in every phase it gets whatever the clause family does.
        /// </summary>
        [DelegateRequest(1, 175, VisitorRequest.Visit)]
        protected virtual void VisitOnQueryComputationClause(OraOnQueryComputationClause node, TContext ctx)
        {
            VisitClause(node, ctx);
        }

        /// <summary>
        /// A subclass override of BeforeChildrenClause also reaches this node, because the call
        /// dispatches virtually.
        /// </summary>
        [DelegateRequest(1, 175, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnQueryComputationClause(OraOnQueryComputationClause node, TContext ctx)
        {
            BeforeChildrenClause(node, ctx);
        }

        [DelegateRequest(1, 175, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnQueryComputationClause(OraOnQueryComputationClause node, TContext ctx)
        {
            AfterChildrenClause(node, ctx);
        }

        /// <summary>
        /// Enter and exit for 175 both go to the clause family, so the paired phases stay
        /// consistent for this node.
        /// </summary>
        [DelegateRequest(1, 175, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnQueryComputationClause(OraOnQueryComputationClause node, TContext ctx)
        {
            EnterNodeClause(node, ctx);
        }

        [DelegateRequest(1, 175, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnQueryComputationClause(OraOnQueryComputationClause node, TContext ctx)
        {
            ExitNodeClause(node, ctx);
        }

        /// <summary>
        /// OraPhysicalAndMaterializedViewProperties, under 176, is handled purely as a compound in
        /// all five phases. Like 174, it adds no behaviour of its own.
        /// </summary>
        [DelegateRequest(1, 176, VisitorRequest.Visit)]
        protected virtual void VisitPhysicalAndMaterializedViewProperties(OraPhysicalAndMaterializedViewProperties node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 176, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPhysicalAndMaterializedViewProperties(OraPhysicalAndMaterializedViewProperties node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// To hook the end of this node's children without touching other compounds, override this
        /// method rather than AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(1, 176, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPhysicalAndMaterializedViewProperties(OraPhysicalAndMaterializedViewProperties node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 176, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePhysicalAndMaterializedViewProperties(OraPhysicalAndMaterializedViewProperties node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 176, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePhysicalAndMaterializedViewProperties(OraPhysicalAndMaterializedViewProperties node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraQueryRewriteClause, under 177, goes to the clause handlers in the same way as the
        /// query-computation clause under 175.
        /// </summary>
        [DelegateRequest(1, 177, VisitorRequest.Visit)]
        protected virtual void VisitQueryRewriteClause(OraQueryRewriteClause node, TContext ctx)
        {
            VisitClause(node, ctx);
        }

        [DelegateRequest(1, 177, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenQueryRewriteClause(OraQueryRewriteClause node, TContext ctx)
        {
            BeforeChildrenClause(node, ctx);
        }

        /// <summary>
        /// The clause-family forward is kept for every phase of 177. Sending only some phases
        /// elsewhere would split the node's handling across two families.
        /// </summary>
        [DelegateRequest(1, 177, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenQueryRewriteClause(OraQueryRewriteClause node, TContext ctx)
        {
            AfterChildrenClause(node, ctx);
        }

        [DelegateRequest(1, 177, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeQueryRewriteClause(OraQueryRewriteClause node, TContext ctx)
        {
            EnterNodeClause(node, ctx);
        }

        [DelegateRequest(1, 177, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeQueryRewriteClause(OraQueryRewriteClause node, TContext ctx)
        {
            ExitNodeClause(node, ctx);
        }

        /// <summary>
        /// The name ends in Clause, yet this node goes to the compound handlers rather than the
        /// clause ones. Go by the call, not the name, when working out which family applies.
        /// </summary>
        [DelegateRequest(1, 178, VisitorRequest.Visit)]
        protected virtual void VisitReducedPrecisionClause(OraReducedPrecisionClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 178, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReducedPrecisionClause(OraReducedPrecisionClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Every phase under 178 uses the compound family, so an override in that family reaches
        /// this node.
        /// </summary>
        [DelegateRequest(1, 178, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReducedPrecisionClause(OraReducedPrecisionClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 178, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReducedPrecisionClause(OraReducedPrecisionClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 178, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReducedPrecisionClause(OraReducedPrecisionClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraUsingNoIndexClause, under 179, is another Clause-named node that the code sends to
        /// the compound handlers.
        /// </summary>
        [DelegateRequest(1, 179, VisitorRequest.Visit)]
        protected virtual void VisitUsingNoIndexClause(OraUsingNoIndexClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 179, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUsingNoIndexClause(OraUsingNoIndexClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 179, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUsingNoIndexClause(OraUsingNoIndexClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 179, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUsingNoIndexClause(OraUsingNoIndexClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// The exit forward closes the compound route for 179. The enter and exit pair both go to
        /// the compound family.
        /// </summary>
        [DelegateRequest(1, 179, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUsingNoIndexClause(OraUsingNoIndexClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// A package node is handed to the data-definition handlers. VisitCreatePackageBody also
        /// calls this method, so a change here affects package bodies too, unless their handler is
        /// overridden separately.
        /// </summary>
        [DelegateRequest(1, 180, VisitorRequest.Visit)]
        protected virtual void VisitCreatePackage(OraCreatePackage node, TContext ctx)
        {
            VisitDataDefinitionLanguage(node, ctx);
        }

        /// <summary>
        /// This method sits in the middle of the body-to-package-to-data-definition chain for the
        /// before-children phase.
        /// </summary>
        [DelegateRequest(1, 180, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreatePackage(OraCreatePackage node, TContext ctx)
        {
            BeforeChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 180, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreatePackage(OraCreatePackage node, TContext ctx)
        {
            AfterChildrenDataDefinitionLanguage(node, ctx);
        }

        /// <summary>
        /// Entering a package node reaches EnterNodeDataDefinitionLanguage. Entering a package body
        /// reaches it too, by way of this method.
        /// </summary>
        [DelegateRequest(1, 180, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreatePackage(OraCreatePackage node, TContext ctx)
        {
            EnterNodeDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 180, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreatePackage(OraCreatePackage node, TContext ctx)
        {
            ExitNodeDataDefinitionLanguage(node, ctx);
        }

        /// <summary>
        /// Traced for a body node in the Visit phase: this calls VisitCreatePackage, which calls
        /// VisitDataDefinitionLanguage. With no overrides, the body ends where any data-definition
        /// node would.
        /// </summary>
        [DelegateRequest(1, 181, VisitorRequest.Visit)]
        protected virtual void VisitCreatePackageBody(OraCreatePackageBody node, TContext ctx)
        {
            VisitCreatePackage(node, ctx);
        }

        /// <summary>
        /// The call goes through BeforeChildrenCreatePackage rather than straight to the
        /// data-definition handler. This way any package-level override also applies to bodies, and
        /// skipping the middle call would bypass it.
        /// </summary>
        [DelegateRequest(1, 181, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreatePackageBody(OraCreatePackageBody node, TContext ctx)
        {
            BeforeChildrenCreatePackage(node, ctx);
        }

        [DelegateRequest(1, 181, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreatePackageBody(OraCreatePackageBody node, TContext ctx)
        {
            AfterChildrenCreatePackage(node, ctx);
        }

        /// <summary>
        /// Passing the body node to EnterNodeCreatePackage compiles only because
        /// OraCreatePackageBody is assignable to OraCreatePackage.
        /// </summary>
        [DelegateRequest(1, 181, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreatePackageBody(OraCreatePackageBody node, TContext ctx)
        {
            EnterNodeCreatePackage(node, ctx);
        }

        /// <summary>
        /// The exit forward uses the same two-hop chain as the other phases, so body nodes enter
        /// and exit through the same path.
        /// </summary>
        [DelegateRequest(1, 181, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreatePackageBody(OraCreatePackageBody node, TContext ctx)
        {
            ExitNodeCreatePackage(node, ctx);
        }

        /// <summary>
        /// The package block-end node, under 182, is treated as a plain compound, separate from the
        /// package and data-definition chain.
        /// </summary>
        [DelegateRequest(1, 182, VisitorRequest.Visit)]
        protected virtual void VisitCreatePackageBlockEnd(OraCreatePackageBlockEnd node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 182, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreatePackageBlockEnd(OraCreatePackageBlockEnd node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 182, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreatePackageBlockEnd(OraCreatePackageBlockEnd node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 182, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreatePackageBlockEnd(OraCreatePackageBlockEnd node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 182, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreatePackageBlockEnd(OraCreatePackageBlockEnd node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraPlRoutineHeading, under 183, forwards each phase to the compound handlers.
        /// </summary>
        [DelegateRequest(1, 183, VisitorRequest.Visit)]
        protected virtual void VisitPlRoutineHeading(OraPlRoutineHeading node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 183, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPlRoutineHeading(OraPlRoutineHeading node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Override this method, not the compound one, to act after a routine heading's children
        /// without affecting other compounds.
        /// </summary>
        [DelegateRequest(1, 183, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPlRoutineHeading(OraPlRoutineHeading node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 183, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePlRoutineHeading(OraPlRoutineHeading node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 183, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePlRoutineHeading(OraPlRoutineHeading node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Body-start nodes go to the package-start handlers, which in turn call the compound ones.
        /// Here, too, a package-start override reaches body starts. C# allows the start handlers to
        /// be declared further down.
        /// </summary>
        [DelegateRequest(1, 184, VisitorRequest.Visit)]
        protected virtual void VisitCreatePackageBodyStart(OraCreatePackageBodyStart node, TContext ctx)
        {
            VisitCreatePackageStart(node, ctx);
        }

        [DelegateRequest(1, 184, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreatePackageBodyStart(OraCreatePackageBodyStart node, TContext ctx)
        {
            BeforeChildrenCreatePackageStart(node, ctx);
        }

        /// <summary>
        /// The after-children phase follows the same two hops as Visit:
        /// AfterChildrenCreatePackageStart, then AfterChildrenCompound.
        /// </summary>
        [DelegateRequest(1, 184, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreatePackageBodyStart(OraCreatePackageBodyStart node, TContext ctx)
        {
            AfterChildrenCreatePackageStart(node, ctx);
        }

        [DelegateRequest(1, 184, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreatePackageBodyStart(OraCreatePackageBodyStart node, TContext ctx)
        {
            EnterNodeCreatePackageStart(node, ctx);
        }

        [DelegateRequest(1, 184, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreatePackageBodyStart(OraCreatePackageBodyStart node, TContext ctx)
        {
            ExitNodeCreatePackageStart(node, ctx);
        }

        /// <summary>
        /// The package-start handlers under 185 are the middle link for body-start nodes and the
        /// final per-type step before the compound family.
        /// </summary>
        [DelegateRequest(1, 185, VisitorRequest.Visit)]
        protected virtual void VisitCreatePackageStart(OraCreatePackageStart node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 185, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreatePackageStart(OraCreatePackageStart node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// A change here affects both OraCreatePackageStart and OraCreatePackageBodyStart nodes,
        /// because the body-start handler calls this method.
        /// </summary>
        [DelegateRequest(1, 185, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreatePackageStart(OraCreatePackageStart node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 185, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreatePackageStart(OraCreatePackageStart node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 185, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreatePackageStart(OraCreatePackageStart node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The three node types under 186 to 188 all forward to the RecordSpecItem handlers rather
        /// than the compound ones, so that family's overrides reach each of them.
        /// </summary>
        [DelegateRequest(1, 186, VisitorRequest.Visit)]
        protected virtual void VisitCharactersetLanguageTerritory(OraCharactersetLanguageTerritory node, TContext ctx)
        {
            VisitRecordSpecItem(node, ctx);
        }

        [DelegateRequest(1, 186, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCharactersetLanguageTerritory(OraCharactersetLanguageTerritory node, TContext ctx)
        {
            BeforeChildrenRecordSpecItem(node, ctx);
        }

        /// <summary>
        /// The after-children forward for 186 keeps this node on the record-spec-item route in
        /// every phase.
        /// </summary>
        [DelegateRequest(1, 186, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCharactersetLanguageTerritory(OraCharactersetLanguageTerritory node, TContext ctx)
        {
            AfterChildrenRecordSpecItem(node, ctx);
        }

        [DelegateRequest(1, 186, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCharactersetLanguageTerritory(OraCharactersetLanguageTerritory node, TContext ctx)
        {
            EnterNodeRecordSpecItem(node, ctx);
        }

        [DelegateRequest(1, 186, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCharactersetLanguageTerritory(OraCharactersetLanguageTerritory node, TContext ctx)
        {
            ExitNodeRecordSpecItem(node, ctx);
        }

        /// <summary>
        /// OraDnfsSkipDateCache, under 187, is handled exactly as 186 is, through the
        /// record-spec-item family.
        /// </summary>
        [DelegateRequest(1, 187, VisitorRequest.Visit)]
        protected virtual void VisitDnfsSkipDateCache(OraDnfsSkipDateCache node, TContext ctx)
        {
            VisitRecordSpecItem(node, ctx);
        }

        [DelegateRequest(1, 187, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDnfsSkipDateCache(OraDnfsSkipDateCache node, TContext ctx)
        {
            BeforeChildrenRecordSpecItem(node, ctx);
        }

        /// <summary>
        /// Only an override of this method, not of the shared family handler, singles out this
        /// node's after-children step.
        /// </summary>
        [DelegateRequest(1, 187, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDnfsSkipDateCache(OraDnfsSkipDateCache node, TContext ctx)
        {
            AfterChildrenRecordSpecItem(node, ctx);
        }

        [DelegateRequest(1, 187, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDnfsSkipDateCache(OraDnfsSkipDateCache node, TContext ctx)
        {
            EnterNodeRecordSpecItem(node, ctx);
        }

        [DelegateRequest(1, 187, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDnfsSkipDateCache(OraDnfsSkipDateCache node, TContext ctx)
        {
            ExitNodeRecordSpecItem(node, ctx);
        }

        /// <summary>
        /// OraDnfsSkipDateCacheReadsize, under 188, is a separate node type from the one under 187,
        /// even though both are sent to the same family.
        /// </summary>
        [DelegateRequest(1, 188, VisitorRequest.Visit)]
        protected virtual void VisitDnfsSkipDateCacheReadsize(OraDnfsSkipDateCacheReadsize node, TContext ctx)
        {
            VisitRecordSpecItem(node, ctx);
        }

        [DelegateRequest(1, 188, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDnfsSkipDateCacheReadsize(OraDnfsSkipDateCacheReadsize node, TContext ctx)
        {
            BeforeChildrenRecordSpecItem(node, ctx);
        }

        [DelegateRequest(1, 188, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDnfsSkipDateCacheReadsize(OraDnfsSkipDateCacheReadsize node, TContext ctx)
        {
            AfterChildrenRecordSpecItem(node, ctx);
        }

        /// <summary>
        /// Enter and exit for 188 both go to the record-spec-item handlers, matching the other two
        /// items in this group.
        /// </summary>
        [DelegateRequest(1, 188, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDnfsSkipDateCacheReadsize(OraDnfsSkipDateCacheReadsize node, TContext ctx)
        {
            EnterNodeRecordSpecItem(node, ctx);
        }

        [DelegateRequest(1, 188, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDnfsSkipDateCacheReadsize(OraDnfsSkipDateCacheReadsize node, TContext ctx)
        {
            ExitNodeRecordSpecItem(node, ctx);
        }

        /// <summary>
        /// OraEtOutputFiles, under 189, returns to the compound family. It is not routed as a
        /// record-spec item.
        /// </summary>
        [DelegateRequest(1, 189, VisitorRequest.Visit)]
        protected virtual void VisitEtOutputFiles(OraEtOutputFiles node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 189, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEtOutputFiles(OraEtOutputFiles node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// After its children are handled, the node goes to AfterChildrenCompound, like the other
        /// compounds in this file.
        /// </summary>
        [DelegateRequest(1, 189, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEtOutputFiles(OraEtOutputFiles node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 189, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEtOutputFiles(OraEtOutputFiles node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 189, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEtOutputFiles(OraEtOutputFiles node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraEtOutputFilesOption, under 190, follows its parent type's route to the compound
        /// handlers in all five phases.
        /// </summary>
        [DelegateRequest(1, 190, VisitorRequest.Visit)]
        protected virtual void VisitEtOutputFilesOption(OraEtOutputFilesOption node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 190, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEtOutputFilesOption(OraEtOutputFilesOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Overriding this method is the way to act on an option node after its children without
        /// changing OraEtOutputFiles or other compounds.
        /// </summary>
        [DelegateRequest(1, 190, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEtOutputFilesOption(OraEtOutputFilesOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 190, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEtOutputFilesOption(OraEtOutputFilesOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// The last exit forward closes the compound route for 190, so enter and exit for this node
        /// stay paired in the same family.
        /// </summary>
        [DelegateRequest(1, 190, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEtOutputFilesOption(OraEtOutputFilesOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
    }
}
