/*
 * Handlers for a run of Oracle grant nodes in a SQL syntax tree, each marked with a
 * DelegateRequest attribute that carries a numeric id and a visitor phase (Visit, BeforeChildren,
 * AfterChildren, EnterNode or ExitNode). Every method passes its node and context unchanged to
 * another handler of the same phase and does nothing else. The three ANY grants here (table,
 * trigger, view) reuse the handler of the matching plain grant. The other grants, from attribute
 * dimension through mining model, reuse the generic Compound handlers. All behaviour and any state
 * therefore live in the called handlers and in the TContext object passed through each call.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

#nullable disable
namespace Miberia.Ora.Sql.Ast
{

    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {

        /// <summary>
        /// The second attribute argument, 560, ties this handler to OraCreateAnyTableGrant. Each
        /// node type in this file has its own consecutive value, and all handlers for one type
        /// share it: 561 is the trigger grant and 577 the mining model grant.
        /// </summary>
        [DelegateRequest(1, 560, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateAnyTableGrant(OraCreateAnyTableGrant node, TContext ctx)
        {
            // In this phase the ANY table grant is handled exactly like a plain table grant,
            // because the node is passed on as it is. To give the ANY form its own after-children
            // step without changing the plain table grant, override this method in a subclass.
            this.AfterChildrenCreateTableGrant(node, ctx);
        }

        /// <summary>
        /// Entry phase for the same id, 560. Nothing runs before the call, so the called
        /// table-grant handler alone decides what happens on entry.
        /// </summary>
        [DelegateRequest(1, 560, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateAnyTableGrant(OraCreateAnyTableGrant node, TContext ctx)
        {
            // This call compiles only because the table-grant handler accepts an
            // OraCreateAnyTableGrant. If that handler's parameter type changes, this call breaks
            // too.
            this.EnterNodeCreateTableGrant(node, ctx);
        }

        /// <summary>
        /// Exit phase for id 560. It must name the same phase as the handler it calls, because
        /// calling a different phase would run table-grant logic at the wrong point of the walk.
        /// </summary>
        [DelegateRequest(1, 560, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateAnyTableGrant(OraCreateAnyTableGrant node, TContext ctx)
        {
            // Any context the table-grant exit step reads or writes is the same ctx given here, so
            // state built up in earlier phases is still visible to it.
            this.ExitNodeCreateTableGrant(node, ctx);
        }
        /// <summary>
        /// Id 561 groups all five phases for OraCreateAnyTriggerGrant. Each phase forwards to the
        /// trigger-grant handler with the same phase name.
        /// </summary>
        [DelegateRequest(1, 561, VisitorRequest.Visit)]
        protected virtual void VisitCreateAnyTriggerGrant(OraCreateAnyTriggerGrant node, TContext ctx)
        {
            // The ANY trigger grant is treated as a plain trigger grant. The node keeps its
            // runtime type, so the called handler can still tell the two apart if it checks the
            // type.
            this.VisitCreateTriggerGrant(node, ctx);
        }

        /// <summary>
        /// Runs the trigger-grant before-children step. This wrapper adds no work around the call,
        /// so any handling of the node's children belongs there.
        /// </summary>
        [DelegateRequest(1, 561, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateAnyTriggerGrant(OraCreateAnyTriggerGrant node, TContext ctx)
        {
            this.BeforeChildrenCreateTriggerGrant(node, ctx);
        }

        /// <summary>
        /// Mirrors the BeforeChildren wrapper above; the two together bracket the children under
        /// the trigger-grant logic.
        /// </summary>
        [DelegateRequest(1, 561, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateAnyTriggerGrant(OraCreateAnyTriggerGrant node, TContext ctx)
        {
            this.AfterChildrenCreateTriggerGrant(node, ctx);
        }

        /// <summary>
        /// Entry for id 561. An override here affects only ANY trigger grants, while an override of
        /// the plain trigger-grant entry handler also reaches this node through this call.
        /// </summary>
        [DelegateRequest(1, 561, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateAnyTriggerGrant(OraCreateAnyTriggerGrant node, TContext ctx)
        {
            this.EnterNodeCreateTriggerGrant(node, ctx);
        }

        /// <summary>
        /// Exit for id 561, forwarding with the same node and ctx as the other four trigger phases.
        /// </summary>
        [DelegateRequest(1, 561, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateAnyTriggerGrant(OraCreateAnyTriggerGrant node, TContext ctx)
        {
            this.ExitNodeCreateTriggerGrant(node, ctx);
        }
        /// <summary>
        /// Id 562 covers OraCreateAnyViewGrant. Its handlers forward to the view-grant handlers, so
        /// the ANY view grant is handled as a plain view grant in every phase listed here.
        /// </summary>
        [DelegateRequest(1, 562, VisitorRequest.Visit)]
        protected virtual void VisitCreateAnyViewGrant(OraCreateAnyViewGrant node, TContext ctx)
        {
            // The node passes through unchanged. Its processing is whatever the view-grant Visit
            // handler does, including any descent into children that handler may start.
            this.VisitCreateViewGrant(node, ctx);
        }

        /// <summary>
        /// Before-children step for id 562, delegated to the view-grant counterpart.
        /// </summary>
        [DelegateRequest(1, 562, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateAnyViewGrant(OraCreateAnyViewGrant node, TContext ctx)
        {
            this.BeforeChildrenCreateViewGrant(node, ctx);
        }

        /// <summary>
        /// After-children step for id 562. It is kept matched with the BeforeChildren delegation so
        /// both phases use view-grant logic.
        /// </summary>
        [DelegateRequest(1, 562, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateAnyViewGrant(OraCreateAnyViewGrant node, TContext ctx)
        {
            this.AfterChildrenCreateViewGrant(node, ctx);
        }

        /// <summary>
        /// Entry for id 562, forwarding to view-grant entry.
        /// </summary>
        [DelegateRequest(1, 562, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateAnyViewGrant(OraCreateAnyViewGrant node, TContext ctx)
        {
            this.EnterNodeCreateViewGrant(node, ctx);
        }

        /// <summary>
        /// Exit for id 562, forwarding to view-grant exit.
        /// </summary>
        [DelegateRequest(1, 562, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateAnyViewGrant(OraCreateAnyViewGrant node, TContext ctx)
        {
            this.ExitNodeCreateViewGrant(node, ctx);
        }
        /// <summary>
        /// From id 563 on, the grants have no dedicated parent handler and fall back to the
        /// Compound handlers. An attribute dimension grant is therefore processed like any other
        /// compound node. An override of a Compound handler reaches every one of these grant types,
        /// unless the type-specific method here is overridden as well.
        /// </summary>
        [DelegateRequest(1, 563, VisitorRequest.Visit)]
        protected virtual void VisitCreateAttributeDimensionGrant(OraCreateAttributeDimensionGrant node, TContext ctx)
        {
            // Passing this node to VisitCompound compiles only because the compound handler
            // accepts OraCreateAttributeDimensionGrant. Nothing here depends on the node's own
            // fields.
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// Before-children for id 563, delegated to the compound step.
        /// </summary>
        [DelegateRequest(1, 563, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateAttributeDimensionGrant(OraCreateAttributeDimensionGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// After-children for id 563, paired with the before-children call above.
        /// </summary>
        [DelegateRequest(1, 563, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateAttributeDimensionGrant(OraCreateAttributeDimensionGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 563, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateAttributeDimensionGrant(OraCreateAttributeDimensionGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 563, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateAttributeDimensionGrant(OraCreateAttributeDimensionGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Id 564, the cluster grant. It follows the same five-phase Compound pattern as id 563, so
        /// adding type-specific handling means overriding these methods rather than the shared
        /// Compound ones.
        /// </summary>
        [DelegateRequest(1, 564, VisitorRequest.Visit)]
        protected virtual void VisitCreateClusterGrant(OraCreateClusterGrant node, TContext ctx)
        {
            // Generic compound visit. No cluster-specific data is read at this level.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 564, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateClusterGrant(OraCreateClusterGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 564, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateClusterGrant(OraCreateClusterGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 564, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateClusterGrant(OraCreateClusterGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 564, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateClusterGrant(OraCreateClusterGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Id 565 belongs to the cube build process grant and id 566 to the cube grant. The similar
        /// names still get separate ids and separate overridable handlers, although both end in the
        /// same Compound calls.
        /// </summary>
        [DelegateRequest(1, 565, VisitorRequest.Visit)]
        protected virtual void VisitCreateCubeBuildProcessGrant(OraCreateCubeBuildProcessGrant node, TContext ctx)
        {
            // Compound visit for id 565.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 565, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateCubeBuildProcessGrant(OraCreateCubeBuildProcessGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 565, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateCubeBuildProcessGrant(OraCreateCubeBuildProcessGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 565, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateCubeBuildProcessGrant(OraCreateCubeBuildProcessGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 565, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateCubeBuildProcessGrant(OraCreateCubeBuildProcessGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Cube grant, id 566. A subclass can change cube grants alone by overriding these methods,
        /// leaving cube build process grants on the Compound path.
        /// </summary>
        [DelegateRequest(1, 566, VisitorRequest.Visit)]
        protected virtual void VisitCreateCubeGrant(OraCreateCubeGrant node, TContext ctx)
        {
            // Compound visit for id 566.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 566, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateCubeGrant(OraCreateCubeGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 566, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateCubeGrant(OraCreateCubeGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 566, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateCubeGrant(OraCreateCubeGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 566, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateCubeGrant(OraCreateCubeGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Id 567, the database link grant, handled by the generic compound steps in all five
        /// phases.
        /// </summary>
        [DelegateRequest(1, 567, VisitorRequest.Visit)]
        protected virtual void VisitCreateDatabaseLinkGrant(OraCreateDatabaseLinkGrant node, TContext ctx)
        {
            // Compound visit for id 567.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 567, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateDatabaseLinkGrant(OraCreateDatabaseLinkGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 567, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateDatabaseLinkGrant(OraCreateDatabaseLinkGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 567, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateDatabaseLinkGrant(OraCreateDatabaseLinkGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 567, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateDatabaseLinkGrant(OraCreateDatabaseLinkGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Id 568 is the plain dimension grant. It is distinct from the attribute dimension grant
        /// at 563, although both currently resolve to the same Compound handlers.
        /// </summary>
        [DelegateRequest(1, 568, VisitorRequest.Visit)]
        protected virtual void VisitCreateDimensionGrant(OraCreateDimensionGrant node, TContext ctx)
        {
            // Compound visit for id 568.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 568, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateDimensionGrant(OraCreateDimensionGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 568, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateDimensionGrant(OraCreateDimensionGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 568, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateDimensionGrant(OraCreateDimensionGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 568, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateDimensionGrant(OraCreateDimensionGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Id 569, the external job grant. It is separate from the job grant at 572, so the two can
        /// be given different handling by overriding one set of methods.
        /// </summary>
        [DelegateRequest(1, 569, VisitorRequest.Visit)]
        protected virtual void VisitCreateExternalJobGrant(OraCreateExternalJobGrant node, TContext ctx)
        {
            // Compound visit for id 569.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 569, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateExternalJobGrant(OraCreateExternalJobGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 569, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateExternalJobGrant(OraCreateExternalJobGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 569, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateExternalJobGrant(OraCreateExternalJobGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 569, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateExternalJobGrant(OraCreateExternalJobGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Id 570, the hierarchy grant, handled through the compound phase handlers.
        /// </summary>
        [DelegateRequest(1, 570, VisitorRequest.Visit)]
        protected virtual void VisitCreateHierarchyGrant(OraCreateHierarchyGrant node, TContext ctx)
        {
            // Compound visit for id 570.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 570, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateHierarchyGrant(OraCreateHierarchyGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 570, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateHierarchyGrant(OraCreateHierarchyGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 570, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateHierarchyGrant(OraCreateHierarchyGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 570, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateHierarchyGrant(OraCreateHierarchyGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Id 571, the index type grant, on the same Compound path.
        /// </summary>
        [DelegateRequest(1, 571, VisitorRequest.Visit)]
        protected virtual void VisitCreateIndexTypeGrant(OraCreateIndexTypeGrant node, TContext ctx)
        {
            // Compound visit for id 571.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 571, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateIndexTypeGrant(OraCreateIndexTypeGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 571, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateIndexTypeGrant(OraCreateIndexTypeGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 571, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateIndexTypeGrant(OraCreateIndexTypeGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 571, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateIndexTypeGrant(OraCreateIndexTypeGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Id 572, the job grant. Like the external job grant at 569, it delegates every phase to
        /// Compound.
        /// </summary>
        [DelegateRequest(1, 572, VisitorRequest.Visit)]
        protected virtual void VisitCreateJobGrant(OraCreateJobGrant node, TContext ctx)
        {
            // Compound visit for id 572.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 572, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateJobGrant(OraCreateJobGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 572, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateJobGrant(OraCreateJobGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 572, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateJobGrant(OraCreateJobGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 572, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateJobGrant(OraCreateJobGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Id 573, the library grant.
        /// </summary>
        [DelegateRequest(1, 573, VisitorRequest.Visit)]
        protected virtual void VisitCreateLibraryGrant(OraCreateLibraryGrant node, TContext ctx)
        {
            // Compound visit for id 573.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 573, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateLibraryGrant(OraCreateLibraryGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 573, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateLibraryGrant(OraCreateLibraryGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 573, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateLibraryGrant(OraCreateLibraryGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 573, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateLibraryGrant(OraCreateLibraryGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Id 574, the lockdown profile grant, forwarded in each phase to the compound handler of
        /// that phase.
        /// </summary>
        [DelegateRequest(1, 574, VisitorRequest.Visit)]
        protected virtual void VisitCreateLockdownProfileGrant(OraCreateLockdownProfileGrant node, TContext ctx)
        {
            // Compound visit for id 574.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 574, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateLockdownProfileGrant(OraCreateLockdownProfileGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 574, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateLockdownProfileGrant(OraCreateLockdownProfileGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 574, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateLockdownProfileGrant(OraCreateLockdownProfileGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 574, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateLockdownProfileGrant(OraCreateLockdownProfileGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Id 575, the materialized view grant. Unlike the ANY view grant at 562, which uses
        /// view-grant handlers, this one goes to Compound, so an override of view-grant handling
        /// does not reach it.
        /// </summary>
        [DelegateRequest(1, 575, VisitorRequest.Visit)]
        protected virtual void VisitCreateMaterializedViewGrant(OraCreateMaterializedViewGrant node, TContext ctx)
        {
            // Compound visit for id 575.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 575, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateMaterializedViewGrant(OraCreateMaterializedViewGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 575, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateMaterializedViewGrant(OraCreateMaterializedViewGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 575, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateMaterializedViewGrant(OraCreateMaterializedViewGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 575, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateMaterializedViewGrant(OraCreateMaterializedViewGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Id 576, the measure folder grant, delegated to the compound steps.
        /// </summary>
        [DelegateRequest(1, 576, VisitorRequest.Visit)]
        protected virtual void VisitCreateMeasureFolderGrant(OraCreateMeasureFolderGrant node, TContext ctx)
        {
            // Compound visit for id 576.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 576, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateMeasureFolderGrant(OraCreateMeasureFolderGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 576, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateMeasureFolderGrant(OraCreateMeasureFolderGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 576, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateMeasureFolderGrant(OraCreateMeasureFolderGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 576, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateMeasureFolderGrant(OraCreateMeasureFolderGrant node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Id 577, the mining model grant, the last id handled in this part of the class.
        /// </summary>
        [DelegateRequest(1, 577, VisitorRequest.Visit)]
        protected virtual void VisitCreateMiningModelGrant(OraCreateMiningModelGrant node, TContext ctx)
        {
            // Compound visit for id 577, with the node and ctx passed through unchanged.
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// Before-children for id 577, run through the compound step like the earlier grants.
        /// </summary>
        [DelegateRequest(1, 577, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateMiningModelGrant(OraCreateMiningModelGrant node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// After-children for id 577, paired with the before-children call above.
        /// </summary>
        [DelegateRequest(1, 577, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateMiningModelGrant(OraCreateMiningModelGrant node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Entry for id 577, forwarding to EnterNodeCompound like every other entry handler from id
        /// 563 on.
        /// </summary>
        [DelegateRequest(1, 577, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateMiningModelGrant(OraCreateMiningModelGrant node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
    }
}
