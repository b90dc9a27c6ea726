/*
 * Maps each phase of a tree walk over dialect-specific SQL nodes onto the handler of a more
 * general node kind, so a subclass gets the general behaviour for free and overrides only the
 * hooks it wants to change. Every method is protected virtual, takes the node plus a
 * caller-supplied context of type TContext, and passes both unchanged to the same phase's handler
 * for a broader kind such as Compound, Query, Expr, Into or SegmentationSpec. A DelegateRequest
 * attribute ties each method to one VisitorRequest phase: Visit, BeforeChildren, AfterChildren,
 * EnterNode or ExitNode. The methods here read or write no fields, so any state travels in ctx.
 * Some targets are declared in this same file, so a call can pass through more than one level.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.Vt.Sql.Ast
{
    #pragma warning disable CS0693 // For recursion purposes
    public abstract partial class VtDelegateProvider<TContext>:Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> {
        #pragma warning disable CS1591 // XML comments
        #pragma warning disable CA1822 // Member do not access instance data
        /// <summary>
        /// ExitNode for VtTimeSeriesClause goes to ExitNodeSelectBodyClause, so whatever the
        /// select-body exit hook does on leaving a node also runs for a time series clause. An
        /// override of this method that does not call base cuts that link for this node kind only.
        /// </summary>
        [DelegateRequest(1, 79, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeSeriesClause(VtTimeSeriesClause node,TContext ctx) {ExitNodeSelectBodyClause(node,ctx);}
        /// <summary>
        /// All five hooks for VtViewInheritedPrivileges carry 80 as the second attribute argument,
        /// and each forwards to the ViewSpecification hook of the same phase. Down the file that
        /// number rises by one with each node kind, and all phases of one kind share it; 79 above
        /// and 81 below follow the same pattern.
        /// </summary>
        [DelegateRequest(1, 80, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitViewInheritedPrivileges(VtViewInheritedPrivileges node,TContext ctx) {VisitViewSpecification(node,ctx);}
        /// <summary>
        /// Overriding only this method leaves BeforeChildrenViewSpecification itself untouched, so
        /// other node kinds that forward to it keep their behaviour; only VtViewInheritedPrivileges
        /// nodes see the change.
        /// </summary>
        [DelegateRequest(1, 80, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenViewInheritedPrivileges(VtViewInheritedPrivileges node,TContext ctx) {BeforeChildrenViewSpecification(node,ctx);}
        [DelegateRequest(1, 80, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenViewInheritedPrivileges(VtViewInheritedPrivileges node,TContext ctx) {AfterChildrenViewSpecification(node,ctx);}
        [DelegateRequest(1, 80, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeViewInheritedPrivileges(VtViewInheritedPrivileges node,TContext ctx) {EnterNodeViewSpecification(node,ctx);}
        [DelegateRequest(1, 80, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeViewInheritedPrivileges(VtViewInheritedPrivileges node,TContext ctx) {ExitNodeViewSpecification(node,ctx);}
        /// <summary>
        /// VtAccessrankClause gets nothing of its own here: all five phases fall straight through
        /// to the Compound hooks. A subclass that overrides, for example, EnterNodeCompound is
        /// therefore called for this clause as well, unless EnterNodeAccessrankClause is overridden
        /// to stop the forwarding.
        /// </summary>
        [DelegateRequest(1, 81, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAccessrankClause(VtAccessrankClause node,TContext ctx) {VisitCompound(node,ctx);}
        [DelegateRequest(1, 81, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAccessrankClause(VtAccessrankClause node,TContext ctx) {BeforeChildrenCompound(node,ctx);}
        [DelegateRequest(1, 81, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAccessrankClause(VtAccessrankClause node,TContext ctx) {AfterChildrenCompound(node,ctx);}
        [DelegateRequest(1, 81, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAccessrankClause(VtAccessrankClause node,TContext ctx) {EnterNodeCompound(node,ctx);}
        [DelegateRequest(1, 81, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAccessrankClause(VtAccessrankClause node,TContext ctx) {ExitNodeCompound(node,ctx);}
        /// <summary>
        /// VtAllProjections routes to the ProjectionsOption hooks, the same target used by
        /// VtProjectionsList further down. An override of a ProjectionsOption hook affects both
        /// kinds alike unless one of them is overridden separately.
        /// </summary>
        [DelegateRequest(1, 82, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAllProjections(VtAllProjections node,TContext ctx) {VisitProjectionsOption(node,ctx);}
        [DelegateRequest(1, 82, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAllProjections(VtAllProjections node,TContext ctx) {BeforeChildrenProjectionsOption(node,ctx);}
        [DelegateRequest(1, 82, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAllProjections(VtAllProjections node,TContext ctx) {AfterChildrenProjectionsOption(node,ctx);}
        [DelegateRequest(1, 82, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAllProjections(VtAllProjections node,TContext ctx) {EnterNodeProjectionsOption(node,ctx);}
        [DelegateRequest(1, 82, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAllProjections(VtAllProjections node,TContext ctx) {ExitNodeProjectionsOption(node,ctx);}
        /// <summary>
        /// Like several other kinds in this file, enabled/disabled constraint options forward every
        /// phase to Compound. The Compound hooks therefore receive nodes of many unrelated Vt
        /// clause types, and an override there cannot assume which one it was given.
        /// </summary>
        [DelegateRequest(1, 83, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitEnabledDisabledConstraintOption(VtEnabledDisabledConstraintOption node,TContext ctx) {VisitCompound(node,ctx);}
        [DelegateRequest(1, 83, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEnabledDisabledConstraintOption(VtEnabledDisabledConstraintOption node,TContext ctx) {BeforeChildrenCompound(node,ctx);}
        [DelegateRequest(1, 83, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEnabledDisabledConstraintOption(VtEnabledDisabledConstraintOption node,TContext ctx) {AfterChildrenCompound(node,ctx);}
        [DelegateRequest(1, 83, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEnabledDisabledConstraintOption(VtEnabledDisabledConstraintOption node,TContext ctx) {EnterNodeCompound(node,ctx);}
        [DelegateRequest(1, 83, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEnabledDisabledConstraintOption(VtEnabledDisabledConstraintOption node,TContext ctx) {ExitNodeCompound(node,ctx);}
        /// <summary>
        /// VtEncodedByClause and VtEncodingClause below are separate node kinds with their own
        /// attribute numbers, 84 and 85, even though both send every phase to Compound. To give one
        /// of them distinct behaviour, override its own hooks here. Inside a Compound hook the two
        /// can be told apart only by checking the runtime type.
        /// </summary>
        [DelegateRequest(1, 84, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitEncodedByClause(VtEncodedByClause node,TContext ctx) {VisitCompound(node,ctx);}
        [DelegateRequest(1, 84, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEncodedByClause(VtEncodedByClause node,TContext ctx) {BeforeChildrenCompound(node,ctx);}
        [DelegateRequest(1, 84, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEncodedByClause(VtEncodedByClause node,TContext ctx) {AfterChildrenCompound(node,ctx);}
        [DelegateRequest(1, 84, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEncodedByClause(VtEncodedByClause node,TContext ctx) {EnterNodeCompound(node,ctx);}
        [DelegateRequest(1, 84, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEncodedByClause(VtEncodedByClause node,TContext ctx) {ExitNodeCompound(node,ctx);}
        [DelegateRequest(1, 85, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitEncodingClause(VtEncodingClause node,TContext ctx) {VisitCompound(node,ctx);}
        [DelegateRequest(1, 85, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEncodingClause(VtEncodingClause node,TContext ctx) {BeforeChildrenCompound(node,ctx);}
        [DelegateRequest(1, 85, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEncodingClause(VtEncodingClause node,TContext ctx) {AfterChildrenCompound(node,ctx);}
        [DelegateRequest(1, 85, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEncodingClause(VtEncodingClause node,TContext ctx) {EnterNodeCompound(node,ctx);}
        [DelegateRequest(1, 85, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEncodingClause(VtEncodingClause node,TContext ctx) {ExitNodeCompound(node,ctx);}
        /// <summary>
        /// Worked trace: VisitEpoch calls VisitEpochQuery, which in turn calls VisitQuery, so a
        /// VtEpoch node reaches the Query handler through two levels. Overriding VisitEpochQuery
        /// therefore changes what happens for both VtEpoch and VtEpochTime, unless those hooks are
        /// overridden too.
        /// </summary>
        [DelegateRequest(1, 86, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitEpoch(VtEpoch node,TContext ctx) {VisitEpochQuery(node,ctx);}
        [DelegateRequest(1, 86, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEpoch(VtEpoch node,TContext ctx) {BeforeChildrenEpochQuery(node,ctx);}
        [DelegateRequest(1, 86, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEpoch(VtEpoch node,TContext ctx) {AfterChildrenEpochQuery(node,ctx);}
        [DelegateRequest(1, 86, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEpoch(VtEpoch node,TContext ctx) {EnterNodeEpochQuery(node,ctx);}
        [DelegateRequest(1, 86, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEpoch(VtEpoch node,TContext ctx) {ExitNodeEpochQuery(node,ctx);}
        /// <summary>
        /// VtEpochQuery is the shared middle step for VtEpoch and VtEpochTime, and its hooks
        /// forward to the Query hooks of the same phase. VisitEpoch passes a VtEpoch where this
        /// method expects a VtEpochQuery. That call compiles only because VtEpoch converts
        /// implicitly to VtEpochQuery, so changing either type's hierarchy breaks the forwarding.
        /// </summary>
        [DelegateRequest(1, 87, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitEpochQuery(VtEpochQuery node,TContext ctx) {VisitQuery(node,ctx);}
        [DelegateRequest(1, 87, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEpochQuery(VtEpochQuery node,TContext ctx) {BeforeChildrenQuery(node,ctx);}
        [DelegateRequest(1, 87, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEpochQuery(VtEpochQuery node,TContext ctx) {AfterChildrenQuery(node,ctx);}
        [DelegateRequest(1, 87, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEpochQuery(VtEpochQuery node,TContext ctx) {EnterNodeQuery(node,ctx);}
        [DelegateRequest(1, 87, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEpochQuery(VtEpochQuery node,TContext ctx) {ExitNodeQuery(node,ctx);}
        /// <summary>
        /// VtEpochTime takes the same two-step path as VtEpoch. For example, EnterNodeEpochTime
        /// leads to EnterNodeEpochQuery and then to EnterNodeQuery, and the other four phases are
        /// chained the same way.
        /// </summary>
        [DelegateRequest(1, 88, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitEpochTime(VtEpochTime node,TContext ctx) {VisitEpochQuery(node,ctx);}
        [DelegateRequest(1, 88, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEpochTime(VtEpochTime node,TContext ctx) {BeforeChildrenEpochQuery(node,ctx);}
        [DelegateRequest(1, 88, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEpochTime(VtEpochTime node,TContext ctx) {AfterChildrenEpochQuery(node,ctx);}
        [DelegateRequest(1, 88, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEpochTime(VtEpochTime node,TContext ctx) {EnterNodeEpochQuery(node,ctx);}
        [DelegateRequest(1, 88, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEpochTime(VtEpochTime node,TContext ctx) {ExitNodeEpochQuery(node,ctx);}
        /// <summary>
        /// Group-by clauses use the Compound hooks; through these methods they get nothing beyond
        /// what Compound does for any other compound clause.
        /// </summary>
        [DelegateRequest(1, 89, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitGroupByClause(VtGroupByClause node,TContext ctx) {VisitCompound(node,ctx);}
        [DelegateRequest(1, 89, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGroupByClause(VtGroupByClause node,TContext ctx) {BeforeChildrenCompound(node,ctx);}
        [DelegateRequest(1, 89, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGroupByClause(VtGroupByClause node,TContext ctx) {AfterChildrenCompound(node,ctx);}
        [DelegateRequest(1, 89, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGroupByClause(VtGroupByClause node,TContext ctx) {EnterNodeCompound(node,ctx);}
        [DelegateRequest(1, 89, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGroupByClause(VtGroupByClause node,TContext ctx) {ExitNodeCompound(node,ctx);}
        /// <summary>
        /// VtGroupedClause is a distinct kind from VtGroupByClause above, numbered 90 rather than
        /// 89, yet both end up at Compound. Overriding one group's hooks leaves the other
        /// unchanged.
        /// </summary>
        [DelegateRequest(1, 90, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitGroupedClause(VtGroupedClause node,TContext ctx) {VisitCompound(node,ctx);}
        [DelegateRequest(1, 90, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGroupedClause(VtGroupedClause node,TContext ctx) {BeforeChildrenCompound(node,ctx);}
        [DelegateRequest(1, 90, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGroupedClause(VtGroupedClause node,TContext ctx) {AfterChildrenCompound(node,ctx);}
        [DelegateRequest(1, 90, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGroupedClause(VtGroupedClause node,TContext ctx) {EnterNodeCompound(node,ctx);}
        [DelegateRequest(1, 90, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGroupedClause(VtGroupedClause node,TContext ctx) {ExitNodeCompound(node,ctx);}
        /// <summary>
        /// Hash segmentation goes to the SegmentationSpec hooks rather than Compound. One override
        /// there covers this clause and any other node kind that also forwards to SegmentationSpec.
        /// </summary>
        [DelegateRequest(1, 91, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitHashSegmentationClause(VtHashSegmentationClause node,TContext ctx) {VisitSegmentationSpec(node,ctx);}
        [DelegateRequest(1, 91, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHashSegmentationClause(VtHashSegmentationClause node,TContext ctx) {BeforeChildrenSegmentationSpec(node,ctx);}
        [DelegateRequest(1, 91, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHashSegmentationClause(VtHashSegmentationClause node,TContext ctx) {AfterChildrenSegmentationSpec(node,ctx);}
        [DelegateRequest(1, 91, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHashSegmentationClause(VtHashSegmentationClause node,TContext ctx) {EnterNodeSegmentationSpec(node,ctx);}
        [DelegateRequest(1, 91, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHashSegmentationClause(VtHashSegmentationClause node,TContext ctx) {ExitNodeSegmentationSpec(node,ctx);}
        /// <summary>
        /// VtInheritedPrivileges forwards to Compound, while VtViewInheritedPrivileges above
        /// forwards to ViewSpecification. The two similarly named kinds take different paths, so an
        /// override written for one is never reached by the other.
        /// </summary>
        [DelegateRequest(1, 92, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitInheritedPrivileges(VtInheritedPrivileges node,TContext ctx) {VisitCompound(node,ctx);}
        [DelegateRequest(1, 92, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInheritedPrivileges(VtInheritedPrivileges node,TContext ctx) {BeforeChildrenCompound(node,ctx);}
        [DelegateRequest(1, 92, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInheritedPrivileges(VtInheritedPrivileges node,TContext ctx) {AfterChildrenCompound(node,ctx);}
        [DelegateRequest(1, 92, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInheritedPrivileges(VtInheritedPrivileges node,TContext ctx) {EnterNodeCompound(node,ctx);}
        [DelegateRequest(1, 92, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInheritedPrivileges(VtInheritedPrivileges node,TContext ctx) {ExitNodeCompound(node,ctx);}
        /// <summary>
        /// The dialect's into clause reuses the general Into hooks phase for phase. Any Into
        /// handling in the base provider therefore applies here unchanged.
        /// </summary>
        [DelegateRequest(1, 93, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitIntoClause(VtIntoClause node,TContext ctx) {VisitInto(node,ctx);}
        [DelegateRequest(1, 93, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIntoClause(VtIntoClause node,TContext ctx) {BeforeChildrenInto(node,ctx);}
        [DelegateRequest(1, 93, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIntoClause(VtIntoClause node,TContext ctx) {AfterChildrenInto(node,ctx);}
        [DelegateRequest(1, 93, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIntoClause(VtIntoClause node,TContext ctx) {EnterNodeInto(node,ctx);}
        [DelegateRequest(1, 93, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIntoClause(VtIntoClause node,TContext ctx) {ExitNodeInto(node,ctx);}
        /// <summary>
        /// VtLimitAll is handled as an expression: every phase forwards to the Expr hooks. Code
        /// that overrides an Expr hook is also called for this node and has to cope with it
        /// alongside ordinary expressions.
        /// </summary>
        [DelegateRequest(1, 94, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitLimitAll(VtLimitAll node,TContext ctx) {VisitExpr(node,ctx);}
        [DelegateRequest(1, 94, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLimitAll(VtLimitAll node,TContext ctx) {BeforeChildrenExpr(node,ctx);}
        [DelegateRequest(1, 94, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLimitAll(VtLimitAll node,TContext ctx) {AfterChildrenExpr(node,ctx);}
        [DelegateRequest(1, 94, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLimitAll(VtLimitAll node,TContext ctx) {EnterNodeExpr(node,ctx);}
        [DelegateRequest(1, 94, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLimitAll(VtLimitAll node,TContext ctx) {ExitNodeExpr(node,ctx);}
        /// <summary>
        /// The on-commit scope is another pass-through to Compound, numbered 95, with no handling
        /// of its own at any phase.
        /// </summary>
        [DelegateRequest(1, 95, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitOnCommitScope(VtOnCommitScope node,TContext ctx) {VisitCompound(node,ctx);}
        [DelegateRequest(1, 95, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnCommitScope(VtOnCommitScope node,TContext ctx) {BeforeChildrenCompound(node,ctx);}
        [DelegateRequest(1, 95, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnCommitScope(VtOnCommitScope node,TContext ctx) {AfterChildrenCompound(node,ctx);}
        [DelegateRequest(1, 95, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnCommitScope(VtOnCommitScope node,TContext ctx) {EnterNodeCompound(node,ctx);}
        [DelegateRequest(1, 95, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOnCommitScope(VtOnCommitScope node,TContext ctx) {ExitNodeCompound(node,ctx);}
        /// <summary>
        /// VtProjectionClause goes to TableLikeClauseOption, not to ProjectionsOption like
        /// VtAllProjections and VtProjectionsList. An override meant for every projection-related
        /// node has to cover both targets.
        /// </summary>
        [DelegateRequest(1, 96, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitProjectionClause(VtProjectionClause node,TContext ctx) {VisitTableLikeClauseOption(node,ctx);}
        [DelegateRequest(1, 96, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenProjectionClause(VtProjectionClause node,TContext ctx) {BeforeChildrenTableLikeClauseOption(node,ctx);}
        [DelegateRequest(1, 96, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProjectionClause(VtProjectionClause node,TContext ctx) {AfterChildrenTableLikeClauseOption(node,ctx);}
        [DelegateRequest(1, 96, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProjectionClause(VtProjectionClause node,TContext ctx) {EnterNodeTableLikeClauseOption(node,ctx);}
        [DelegateRequest(1, 96, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProjectionClause(VtProjectionClause node,TContext ctx) {ExitNodeTableLikeClauseOption(node,ctx);}
        /// <summary>
        /// VtProjectionsList forwards its Visit, BeforeChildren, AfterChildren and EnterNode phases
        /// to the ProjectionsOption hooks. As everywhere in this file, ctx passes through
        /// untouched, so after each call the context holds whatever state the target hook left in
        /// it.
        /// </summary>
        [DelegateRequest(1, 97, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitProjectionsList(VtProjectionsList node,TContext ctx) {VisitProjectionsOption(node,ctx);}
        [DelegateRequest(1, 97, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenProjectionsList(VtProjectionsList node,TContext ctx) {BeforeChildrenProjectionsOption(node,ctx);}
        [DelegateRequest(1, 97, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProjectionsList(VtProjectionsList node,TContext ctx) {AfterChildrenProjectionsOption(node,ctx);}
        [DelegateRequest(1, 97, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProjectionsList(VtProjectionsList node,TContext ctx) {EnterNodeProjectionsOption(node,ctx);}
        #pragma warning restore CA1822 // Member do not access instance data
        #pragma warning restore CS1591 // XML comments
    }
    #pragma warning restore CS0693 // For recursion purposes
}
