/*
 * Routes visitor callbacks for a run of Oracle statement node types, from OraAlterDatabaseGrant
 * through OraAlterSystemGrant, to the generic compound-node handlers. Each method carries a
 * DelegateRequest attribute that names one VisitorRequest kind. Its body passes the node and the
 * context unchanged to the Compound handler of that same kind, so Visit goes to VisitCompound,
 * EnterNode to EnterNodeCompound, BeforeChildren to BeforeChildrenCompound, and so on. Because
 * every handler is protected virtual, a derived provider can override one node type and one
 * callback while all the other types keep the shared compound behaviour. None of these methods
 * keeps state on the provider, so anything that must last from one callback to the next has to
 * travel in ctx.
 */
#nullable enable

using System.Diagnostics.CodeAnalysis;

using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    [DelegateProviderRoot(1, 1328)]
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        // Grant Statements

        #region Grant node methods

        [DelegateRequest(1, 524, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterDatabaseGrant(OraAlterDatabaseGrant node, TContext ctx)
        {
            // The node goes to EnterNodeCompound exactly as received. An override that leaves out
            // this call drops the compound entry work for OraAlterDatabaseGrant only; every other
            // node type still reaches it.
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// This is the exit side of the handler above. Both carry 524 as the second attribute
        /// argument, and that shared number is what pairs them with the same node type.
        /// </summary>
        [DelegateRequest(1, 524, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterDatabaseGrant(OraAlterDatabaseGrant node, TContext ctx)
        {
            // If an override of the entry handler puts extra data into ctx, this is the matching
            // exit point for the same node type. ExitNodeCompound by itself only performs the
            // shared compound exit.
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// OraAlterDatabaseLinkGrant handlers all use 525. The second attribute argument goes up by
        /// one for each node type in this file, ending at 542, and is the same on all handlers of a
        /// single type.
        /// </summary>
        [DelegateRequest(1, 525, VisitorRequest.Visit)]
        protected virtual void VisitAlterDatabaseLinkGrant(OraAlterDatabaseLinkGrant node, TContext ctx)
        {
            // The Visit request is answered by the compound visit with no change to node or ctx,
            // so by default this type is indistinguishable from any other compound node at this
            // step.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren are named as a pair around the node's children. The
        /// default handling adds nothing of its own and hands both to their compound equivalents.
        /// </summary>
        [DelegateRequest(1, 525, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterDatabaseLinkGrant(OraAlterDatabaseLinkGrant node, TContext ctx)
        {
            // To run code for OraAlterDatabaseLinkGrant before its children are handled, override
            // this method and keep the base call if the compound step should still happen.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 525, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterDatabaseLinkGrant(OraAlterDatabaseLinkGrant node, TContext ctx)
        {
            // This calls AfterChildrenCompound with the same ctx instance that
            // BeforeChildrenCompound received for this node, provided the visitor passes one
            // context through the traversal.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 525, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterDatabaseLinkGrant(OraAlterDatabaseLinkGrant node, TContext ctx)
        {
            // Entry for OraAlterDatabaseLinkGrant uses the same compound routine as the other
            // types here. Changing EnterNodeCompound therefore changes this type too, unless this
            // method is overridden.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 525, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterDatabaseLinkGrant(OraAlterDatabaseLinkGrant node, TContext ctx)
        {
            // Exit is forwarded unchanged. An override must call the base to keep the compound
            // exit for this type.
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// OraAlterDimensionGrant uses number 526 and has the same five forwarding handlers as the
        /// previous type.
        /// </summary>
        [DelegateRequest(1, 526, VisitorRequest.Visit)]
        protected virtual void VisitAlterDimensionGrant(OraAlterDimensionGrant node, TContext ctx)
        {
            // The node type is known statically here, but the call passes it as a compound node.
            // Any type-specific handling therefore has to live in an override of this method and
            // not in VisitCompound.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 526, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterDimensionGrant(OraAlterDimensionGrant node, TContext ctx)
        {
            // This forwards to BeforeChildrenCompound without inspecting the node, so a node with
            // no children is handled the same way as one with many.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 526, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterDimensionGrant(OraAlterDimensionGrant node, TContext ctx)
        {
            // The after-children step for 526 ends in the shared compound routine.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 526, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterDimensionGrant(OraAlterDimensionGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// This is the exit for OraAlterDimensionGrant, matching the entry handler above it under
        /// 526.
        /// </summary>
        [DelegateRequest(1, 526, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterDimensionGrant(OraAlterDimensionGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// OraAlterHierarchyGrant is registered under 527 for each of its five requests.
        /// </summary>
        [DelegateRequest(1, 527, VisitorRequest.Visit)]
        protected virtual void VisitAlterHierarchyGrant(OraAlterHierarchyGrant node, TContext ctx)
        {
            // Example: a Visit request for an OraAlterHierarchyGrant node lands here through the
            // attribute (1, 527, Visit) and ends in VisitCompound with the same node and ctx.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 527, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterHierarchyGrant(OraAlterHierarchyGrant node, TContext ctx)
        {
            // There is no per-type work before the children unless a subclass overrides this
            // method.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 527, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterHierarchyGrant(OraAlterHierarchyGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 527, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterHierarchyGrant(OraAlterHierarchyGrant node, TContext ctx)
        {
            // This enters through the compound path; the numbering stays 527 for the whole group.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 527, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterHierarchyGrant(OraAlterHierarchyGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// OraAlterIndexTypeGrant handlers are tagged 528. Overriding any one of them leaves the
        /// other four on the default compound path.
        /// </summary>
        [DelegateRequest(1, 528, VisitorRequest.Visit)]
        protected virtual void VisitAlterIndexTypeGrant(OraAlterIndexTypeGrant node, TContext ctx)
        {
            // Visit for 528 is delegated unchanged.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 528, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterIndexTypeGrant(OraAlterIndexTypeGrant node, TContext ctx)
        {
            // The step before the children is delegated to the compound routine with no filtering
            // by node content.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 528, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterIndexTypeGrant(OraAlterIndexTypeGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 528, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterIndexTypeGrant(OraAlterIndexTypeGrant node, TContext ctx)
        {
            // Entry for OraAlterIndexTypeGrant is handled the same way as entry for the
            // neighbouring types.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 528, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterIndexTypeGrant(OraAlterIndexTypeGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// OraAlterLibraryGrant is numbered 529 and repeats the same forwarding pattern.
        /// </summary>
        [DelegateRequest(1, 529, VisitorRequest.Visit)]
        protected virtual void VisitAlterLibraryGrant(OraAlterLibraryGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 529, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterLibraryGrant(OraAlterLibraryGrant node, TContext ctx)
        {
            // Because the generic handler receives ctx, anything it records there is shared with
            // the matching after-children call.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 529, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterLibraryGrant(OraAlterLibraryGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 529, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterLibraryGrant(OraAlterLibraryGrant node, TContext ctx)
        {
            // The entry handler for 529 adds no behaviour of its own.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 529, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterLibraryGrant(OraAlterLibraryGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// OraAlterLockdownProfileGrant is bound to 530.
        /// </summary>
        [DelegateRequest(1, 530, VisitorRequest.Visit)]
        protected virtual void VisitAlterLockdownProfileGrant(OraAlterLockdownProfileGrant node, TContext ctx)
        {
            // The Visit request goes straight to the compound visit.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 530, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterLockdownProfileGrant(OraAlterLockdownProfileGrant node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 530, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterLockdownProfileGrant(OraAlterLockdownProfileGrant node, TContext ctx)
        {
            // The after-children work for 530 is whatever AfterChildrenCompound does.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 530, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterLockdownProfileGrant(OraAlterLockdownProfileGrant node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 530, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterLockdownProfileGrant(OraAlterLockdownProfileGrant node, TContext ctx)
        {
            // This exit handler closes the 530 group.
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// OraAlterMaterializedViewGrant handlers share the number 531.
        /// </summary>
        [DelegateRequest(1, 531, VisitorRequest.Visit)]
        protected virtual void VisitAlterMaterializedViewGrant(OraAlterMaterializedViewGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 531, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterMaterializedViewGrant(OraAlterMaterializedViewGrant node, TContext ctx)
        {
            // To act on this node type before its children, override here rather than in the
            // generic routine, which would affect every type.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 531, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterMaterializedViewGrant(OraAlterMaterializedViewGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 531, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterMaterializedViewGrant(OraAlterMaterializedViewGrant node, TContext ctx)
        {
            // Entry for 531 is forwarded unchanged.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 531, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterMaterializedViewGrant(OraAlterMaterializedViewGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// OraAlterMiningModelGrant is numbered 532.
        /// </summary>
        [DelegateRequest(1, 532, VisitorRequest.Visit)]
        protected virtual void VisitAlterMiningModelGrant(OraAlterMiningModelGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 532, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterMiningModelGrant(OraAlterMiningModelGrant node, TContext ctx)
        {
            // This step before the children is delegated with no extra checks.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 532, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterMiningModelGrant(OraAlterMiningModelGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 532, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterMiningModelGrant(OraAlterMiningModelGrant node, TContext ctx)
        {
            // Entry for 532 uses the compound default.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 532, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterMiningModelGrant(OraAlterMiningModelGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// OraAlterOperatorGrant is bound to 533 for each of its handlers.
        /// </summary>
        [DelegateRequest(1, 533, VisitorRequest.Visit)]
        protected virtual void VisitAlterOperatorGrant(OraAlterOperatorGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 533, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterOperatorGrant(OraAlterOperatorGrant node, TContext ctx)
        {
            // As with the other types, ctx is the only channel between this call and the later
            // after-children call.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 533, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterOperatorGrant(OraAlterOperatorGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 533, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterOperatorGrant(OraAlterOperatorGrant node, TContext ctx)
        {
            // Entry for OraAlterOperatorGrant performs no work beyond the compound entry.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 533, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterOperatorGrant(OraAlterOperatorGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// OraAlterOutlineGrant is numbered 534.
        /// </summary>
        [DelegateRequest(1, 534, VisitorRequest.Visit)]
        protected virtual void VisitAlterOutlineGrant(OraAlterOutlineGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 534, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterOutlineGrant(OraAlterOutlineGrant node, TContext ctx)
        {
            // This is delegated to the generic before-children step.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 534, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterOutlineGrant(OraAlterOutlineGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 534, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterOutlineGrant(OraAlterOutlineGrant node, TContext ctx)
        {
            // Entry for 534 is forwarded unchanged.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 534, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterOutlineGrant(OraAlterOutlineGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// OraAlterProfileGrant is bound to 535.
        /// </summary>
        [DelegateRequest(1, 535, VisitorRequest.Visit)]
        protected virtual void VisitAlterProfileGrant(OraAlterProfileGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 535, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterProfileGrant(OraAlterProfileGrant node, TContext ctx)
        {
            // No work specific to this type happens before the children by default.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 535, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterProfileGrant(OraAlterProfileGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 535, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterProfileGrant(OraAlterProfileGrant node, TContext ctx)
        {
            // Entry for 535 goes to the compound routine.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 535, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterProfileGrant(OraAlterProfileGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// OraAlterResourceCostGrant uses 536.
        /// </summary>
        [DelegateRequest(1, 536, VisitorRequest.Visit)]
        protected virtual void VisitAlterResourceCostGrant(OraAlterResourceCostGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 536, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterResourceCostGrant(OraAlterResourceCostGrant node, TContext ctx)
        {
            // The step before the children is forwarded with the same node and ctx.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 536, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterResourceCostGrant(OraAlterResourceCostGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 536, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterResourceCostGrant(OraAlterResourceCostGrant node, TContext ctx)
        {
            // Entry for 536 uses the compound default.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 536, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterResourceCostGrant(OraAlterResourceCostGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// OraAlterRollbackSegmentGrant is numbered 537.
        /// </summary>
        [DelegateRequest(1, 537, VisitorRequest.Visit)]
        protected virtual void VisitAlterRollbackSegmentGrant(OraAlterRollbackSegmentGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 537, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterRollbackSegmentGrant(OraAlterRollbackSegmentGrant node, TContext ctx)
        {
            // This is delegated before the children, the same as for every other type in the file.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 537, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterRollbackSegmentGrant(OraAlterRollbackSegmentGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 537, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterRollbackSegmentGrant(OraAlterRollbackSegmentGrant node, TContext ctx)
        {
            // Entry for 537 is forwarded unchanged.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 537, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterRollbackSegmentGrant(OraAlterRollbackSegmentGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// OraAlterSequenceGrant is bound to 538.
        /// </summary>
        [DelegateRequest(1, 538, VisitorRequest.Visit)]
        protected virtual void VisitAlterSequenceGrant(OraAlterSequenceGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 538, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterSequenceGrant(OraAlterSequenceGrant node, TContext ctx)
        {
            // Example: a BeforeChildren request for an OraAlterSequenceGrant node arrives through
            // (1, 538, BeforeChildren) and ends in BeforeChildrenCompound with the same arguments.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 538, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterSequenceGrant(OraAlterSequenceGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 538, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterSequenceGrant(OraAlterSequenceGrant node, TContext ctx)
        {
            // Entry for 538 goes to the compound routine.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 538, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterSequenceGrant(OraAlterSequenceGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// OraAlterSessionGrant uses 539.
        /// </summary>
        [DelegateRequest(1, 539, VisitorRequest.Visit)]
        protected virtual void VisitAlterSessionGrant(OraAlterSessionGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 539, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterSessionGrant(OraAlterSessionGrant node, TContext ctx)
        {
            // This step before the children is the compound default.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 539, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterSessionGrant(OraAlterSessionGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 539, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterSessionGrant(OraAlterSessionGrant node, TContext ctx)
        {
            // Entry for 539 is forwarded unchanged.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 539, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterSessionGrant(OraAlterSessionGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// OraAlterSqlProfileGrant is numbered 540.
        /// </summary>
        [DelegateRequest(1, 540, VisitorRequest.Visit)]
        protected virtual void VisitAlterSqlProfileGrant(OraAlterSqlProfileGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 540, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterSqlProfileGrant(OraAlterSqlProfileGrant node, TContext ctx)
        {
            // This is delegated before the children.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 540, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterSqlProfileGrant(OraAlterSqlProfileGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 540, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterSqlProfileGrant(OraAlterSqlProfileGrant node, TContext ctx)
        {
            // Entry for 540 uses the compound default.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 540, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterSqlProfileGrant(OraAlterSqlProfileGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// OraAlterSqlTranslationProfileGrant is bound to 541.
        /// </summary>
        [DelegateRequest(1, 541, VisitorRequest.Visit)]
        protected virtual void VisitAlterSqlTranslationProfileGrant(OraAlterSqlTranslationProfileGrant node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 541, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterSqlTranslationProfileGrant(OraAlterSqlTranslationProfileGrant node, TContext ctx)
        {
            // This step before the children is forwarded unchanged.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 541, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterSqlTranslationProfileGrant(OraAlterSqlTranslationProfileGrant node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 541, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterSqlTranslationProfileGrant(OraAlterSqlTranslationProfileGrant node, TContext ctx)
        {
            // Entry for 541 goes to the compound routine.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 541, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterSqlTranslationProfileGrant(OraAlterSqlTranslationProfileGrant node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// OraAlterSystemGrant takes 542, the highest number in this file.
        /// </summary>
        [DelegateRequest(1, 542, VisitorRequest.Visit)]
        protected virtual void VisitAlterSystemGrant(OraAlterSystemGrant node, TContext ctx)
        {
            // The Visit request for 542 ends in VisitCompound.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 542, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterSystemGrant(OraAlterSystemGrant node, TContext ctx)
        {
            // The step before the children of OraAlterSystemGrant is delegated with the same node
            // and ctx.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 542, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterSystemGrant(OraAlterSystemGrant node, TContext ctx)
        {
            // The after-children step for OraAlterSystemGrant is the last handler in this file. It
            // still goes to AfterChildrenCompound, so an override should call the base to keep the
            // compound work.
            AfterChildrenCompound(node, ctx);
        }

        #endregion
    }
}
