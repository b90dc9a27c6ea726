/*
 * Routes Snowflake-specific syntax tree nodes to the traversal handlers that the generic SQL
 * provider already has, so each node reuses the behaviour of a broader kind. Every method carries
 * a DelegateRequest with a number and a VisitorRequest phase. The methods for one node class share
 * the number and differ only in phase. Each one passes the node and the context unchanged to the
 * same-phase handler for compound nodes, caller-or-owner nodes, routine bodies, start options,
 * scope types or data definition statements. Nothing is stored here, and because every method is
 * protected virtual, a subclass can change one phase of one node class on its own.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// SfNullInput has no behaviour of its own: its AfterChildren phase is the generic compound
        /// one. Overriding this method changes only SfNullInput, whereas changing
        /// AfterChildrenCompound would reach every node in this class that is routed to it.
        /// </summary>
        [DelegateRequest(104, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNullInput (SfNullInput node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// The number in the tag is the same as on the other SfNullInput handlers, so only the
        /// VisitorRequest value tells these tags apart.
        /// </summary>
        [DelegateRequest(104, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNullInput (SfNullInput node, TContext ctx) => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// The exit phase also goes to the compound handler, so entering and leaving an SfNullInput
        /// follow the same compound path as its other phases.
        /// </summary>
        [DelegateRequest(104, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNullInput (SfNullInput node, TContext ctx) => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Unlike the compound-routed nodes around it, SfRestrictedCaller reuses the
        /// caller-or-owner handlers, so by default it gets that handling instead of the generic
        /// compound one.
        /// </summary>
        [DelegateRequest(105, VisitorRequest.Visit)]
        protected virtual void VisitRestrictedCaller (SfRestrictedCaller node, TContext ctx) => this.VisitCallerOrOwner(node, ctx);

        /// <summary>
        /// Each phase maps to the caller-or-owner handler of the same phase. Keeping the mapping
        /// phase for phase keeps the walk's order intact: the caller-or-owner BeforeChildren step
        /// still runs before its AfterChildren step.
        /// </summary>
        [DelegateRequest(105, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRestrictedCaller (SfRestrictedCaller node, TContext ctx) => this.BeforeChildrenCallerOrOwner(node, ctx);

        [DelegateRequest(105, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRestrictedCaller (SfRestrictedCaller node, TContext ctx) => this.AfterChildrenCallerOrOwner(node, ctx);

        [DelegateRequest(105, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRestrictedCaller (SfRestrictedCaller node, TContext ctx) => this.EnterNodeCallerOrOwner(node, ctx);

        [DelegateRequest(105, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRestrictedCaller (SfRestrictedCaller node, TContext ctx) => this.ExitNodeCallerOrOwner(node, ctx);

        /// <summary>
        /// SfReturnsNullOnNullInput is routed to the compound handlers in every phase, the same
        /// routing that SfNullInput uses.
        /// </summary>
        [DelegateRequest(106, VisitorRequest.Visit)]
        protected virtual void VisitReturnsNullOnNullInput (SfReturnsNullOnNullInput node, TContext ctx) => this.VisitCompound(node, ctx);

        [DelegateRequest(106, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReturnsNullOnNullInput (SfReturnsNullOnNullInput node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

        [DelegateRequest(106, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReturnsNullOnNullInput (SfReturnsNullOnNullInput node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

        [DelegateRequest(106, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReturnsNullOnNullInput (SfReturnsNullOnNullInput node, TContext ctx) => this.EnterNodeCompound(node, ctx);

        [DelegateRequest(106, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReturnsNullOnNullInput (SfReturnsNullOnNullInput node, TContext ctx) => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// The cast to SqlRoutineBody is what stops this from calling itself. With an SfRoutineBody
        /// argument, C# overload resolution would pick the more specific SfRoutineBody overload,
        /// which is this very method, and recurse until the stack overflows. Cast to the base type,
        /// the call binds to the base routine-body handler instead.
        /// </summary>
        [DelegateRequest(107, VisitorRequest.Visit)]
        protected virtual void VisitRoutineBody (SfRoutineBody node, TContext ctx) => this.VisitRoutineBody((SqlRoutineBody)node, ctx);

        /// <summary>
        /// The same cast is needed in every routine-body phase. Removing it from any one method
        /// turns that phase into endless self-recursion.
        /// </summary>
        [DelegateRequest(107, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRoutineBody (SfRoutineBody node, TContext ctx) => this.BeforeChildrenRoutineBody((SqlRoutineBody)node, ctx);

        [DelegateRequest(107, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRoutineBody (SfRoutineBody node, TContext ctx) => this.AfterChildrenRoutineBody((SqlRoutineBody)node, ctx);

        /// <summary>
        /// Entry and exit go to the base routine-body handlers too, so the SfRoutineBody subtree is
        /// opened and closed exactly as a base routine body would be.
        /// </summary>
        [DelegateRequest(107, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRoutineBody (SfRoutineBody node, TContext ctx) => this.EnterNodeRoutineBody((SqlRoutineBody)node, ctx);

        [DelegateRequest(107, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRoutineBody (SfRoutineBody node, TContext ctx) => this.ExitNodeRoutineBody((SqlRoutineBody)node, ctx);

        /// <summary>
        /// SfScopedTemporary is treated as a start option. The target's name differs from this
        /// method's name, so the call cannot bind back here, and unlike the routine-body handlers
        /// no cast is needed.
        /// </summary>
        [DelegateRequest(108, VisitorRequest.Visit)]
        protected virtual void VisitScopedTemporary (SfScopedTemporary node, TContext ctx) => this.VisitStartOption(node, ctx);

        [DelegateRequest(108, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenScopedTemporary (SfScopedTemporary node, TContext ctx) => this.BeforeChildrenStartOption(node, ctx);

        [DelegateRequest(108, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenScopedTemporary (SfScopedTemporary node, TContext ctx) => this.AfterChildrenStartOption(node, ctx);

        [DelegateRequest(108, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeScopedTemporary (SfScopedTemporary node, TContext ctx) => this.EnterNodeStartOption(node, ctx);

        /// <summary>
        /// The exit phase closes the start-option handling opened by EnterNodeScopedTemporary,
        /// keeping the pair within the same handler family.
        /// </summary>
        [DelegateRequest(108, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeScopedTemporary (SfScopedTemporary node, TContext ctx) => this.ExitNodeStartOption(node, ctx);

        /// <summary>
        /// Procedure-scoped and session-scoped types both go to the same ScopeType handlers, so by
        /// default a visitor cannot tell them apart. To treat them differently, override these
        /// methods, not the shared ScopeType ones.
        /// </summary>
        [DelegateRequest(109, VisitorRequest.Visit)]
        protected virtual void VisitProcedureScopedType (SfProcedureScopedType node, TContext ctx) => this.VisitScopeType(node, ctx);

        [DelegateRequest(109, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenProcedureScopedType (SfProcedureScopedType node, TContext ctx) => this.BeforeChildrenScopeType(node, ctx);

        [DelegateRequest(109, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProcedureScopedType (SfProcedureScopedType node, TContext ctx) => this.AfterChildrenScopeType(node, ctx);

        [DelegateRequest(109, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProcedureScopedType (SfProcedureScopedType node, TContext ctx) => this.EnterNodeScopeType(node, ctx);

        [DelegateRequest(109, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProcedureScopedType (SfProcedureScopedType node, TContext ctx) => this.ExitNodeScopeType(node, ctx);

        /// <summary>
        /// SfSessionScopedType mirrors SfProcedureScopedType phase for phase; only the number in
        /// the tags and the node class differ.
        /// </summary>
        [DelegateRequest(110, VisitorRequest.Visit)]
        protected virtual void VisitSessionScopedType (SfSessionScopedType node, TContext ctx) => this.VisitScopeType(node, ctx);

        [DelegateRequest(110, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSessionScopedType (SfSessionScopedType node, TContext ctx) => this.BeforeChildrenScopeType(node, ctx);

        [DelegateRequest(110, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSessionScopedType (SfSessionScopedType node, TContext ctx) => this.AfterChildrenScopeType(node, ctx);

        [DelegateRequest(110, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSessionScopedType (SfSessionScopedType node, TContext ctx) => this.EnterNodeScopeType(node, ctx);

        [DelegateRequest(110, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSessionScopedType (SfSessionScopedType node, TContext ctx) => this.ExitNodeScopeType(node, ctx);

        /// <summary>
        /// SfStrictOption is handled as a generic compound, not as a start option like
        /// SfScopedTemporary, even though both are option nodes by name.
        /// </summary>
        [DelegateRequest(111, VisitorRequest.Visit)]
        protected virtual void VisitStrictOption (SfStrictOption node, TContext ctx) => this.VisitCompound(node, ctx);

        [DelegateRequest(111, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStrictOption (SfStrictOption node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

        [DelegateRequest(111, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStrictOption (SfStrictOption node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

        [DelegateRequest(111, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStrictOption (SfStrictOption node, TContext ctx) => this.EnterNodeCompound(node, ctx);

        [DelegateRequest(111, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStrictOption (SfStrictOption node, TContext ctx) => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Creating a storage integration gets the base data definition handling. The explicit cast
        /// binds the call to the overload that takes SqlDataDefinitionLanguage, so the base handler
        /// runs whatever static type the node has.
        /// </summary>
        [DelegateRequest(112, VisitorRequest.Visit)]
        protected virtual void VisitCreateStorageIntegration (SfCreateStorageIntegration node, TContext ctx) => this.VisitDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);

        [DelegateRequest(112, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateStorageIntegration (SfCreateStorageIntegration node, TContext ctx) => this.BeforeChildrenDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);

        [DelegateRequest(112, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateStorageIntegration (SfCreateStorageIntegration node, TContext ctx) => this.AfterChildrenDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);

        [DelegateRequest(112, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateStorageIntegration (SfCreateStorageIntegration node, TContext ctx) => this.EnterNodeDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);

        /// <summary>
        /// The exit phase uses the same cast as the other four, so every phase of this statement
        /// lands in the same DDL handler family.
        /// </summary>
        [DelegateRequest(112, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateStorageIntegration (SfCreateStorageIntegration node, TContext ctx) => this.ExitNodeDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);

        /// <summary>
        /// SfCreateMaskingPolicy shares the DDL routing and the cast with
        /// SfCreateStorageIntegration, so both create statements look alike to any visitor that
        /// only overrides the DDL handlers.
        /// </summary>
        [DelegateRequest(113, VisitorRequest.Visit)]
        protected virtual void VisitCreateMaskingPolicy (SfCreateMaskingPolicy node, TContext ctx) => this.VisitDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);

        [DelegateRequest(113, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateMaskingPolicy (SfCreateMaskingPolicy node, TContext ctx) => this.BeforeChildrenDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);

        [DelegateRequest(113, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateMaskingPolicy (SfCreateMaskingPolicy node, TContext ctx) => this.AfterChildrenDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);

        [DelegateRequest(113, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateMaskingPolicy (SfCreateMaskingPolicy node, TContext ctx) => this.EnterNodeDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);

        [DelegateRequest(113, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateMaskingPolicy (SfCreateMaskingPolicy node, TContext ctx) => this.ExitNodeDataDefinitionLanguage((SqlDataDefinitionLanguage)node, ctx);

        /// <summary>
        /// SfMaskingPolicyBody is a compound, not a DDL node. A visitor that overrides only the DDL
        /// handlers sees the create-masking-policy node itself but not this body class.
        /// </summary>
        [DelegateRequest(114, VisitorRequest.Visit)]
        protected virtual void VisitMaskingPolicyBody (SfMaskingPolicyBody node, TContext ctx) => this.VisitCompound(node, ctx);

        [DelegateRequest(114, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMaskingPolicyBody (SfMaskingPolicyBody node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

        [DelegateRequest(114, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMaskingPolicyBody (SfMaskingPolicyBody node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

        [DelegateRequest(114, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMaskingPolicyBody (SfMaskingPolicyBody node, TContext ctx) => this.EnterNodeCompound(node, ctx);

        [DelegateRequest(114, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMaskingPolicyBody (SfMaskingPolicyBody node, TContext ctx) => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// SfNameDataType gets generic compound handling in every phase. Any special treatment of
        /// the pair must be added by overriding these methods.
        /// </summary>
        [DelegateRequest(115, VisitorRequest.Visit)]
        protected virtual void VisitNameDataType (SfNameDataType node, TContext ctx) => this.VisitCompound(node, ctx);

        [DelegateRequest(115, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNameDataType (SfNameDataType node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

        [DelegateRequest(115, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNameDataType (SfNameDataType node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

        [DelegateRequest(115, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNameDataType (SfNameDataType node, TContext ctx) => this.EnterNodeCompound(node, ctx);

        [DelegateRequest(115, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNameDataType (SfNameDataType node, TContext ctx) => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// The masking, projection and tokenization column-policy nodes are all routed to the same
        /// compound handlers, so a visitor reacting to one kind of policy must override that
        /// class's methods and leave the other two untouched.
        /// </summary>
        [DelegateRequest(116, VisitorRequest.Visit)]
        protected virtual void VisitColumnWithMaskingPolicy (SfColumnWithMaskingPolicy node, TContext ctx) => this.VisitCompound(node, ctx);

        [DelegateRequest(116, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnWithMaskingPolicy (SfColumnWithMaskingPolicy node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

        [DelegateRequest(116, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnWithMaskingPolicy (SfColumnWithMaskingPolicy node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

        [DelegateRequest(116, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnWithMaskingPolicy (SfColumnWithMaskingPolicy node, TContext ctx) => this.EnterNodeCompound(node, ctx);

        [DelegateRequest(116, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnWithMaskingPolicy (SfColumnWithMaskingPolicy node, TContext ctx) => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Projection-policy columns follow the same compound path as the masking-policy ones
        /// above; only the tag number separates them.
        /// </summary>
        [DelegateRequest(117, VisitorRequest.Visit)]
        protected virtual void VisitColumnWithProjectionPolicy (SfColumnWithProjectionPolicy node, TContext ctx) => this.VisitCompound(node, ctx);

        [DelegateRequest(117, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnWithProjectionPolicy (SfColumnWithProjectionPolicy node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

        [DelegateRequest(117, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnWithProjectionPolicy (SfColumnWithProjectionPolicy node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

        [DelegateRequest(117, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnWithProjectionPolicy (SfColumnWithProjectionPolicy node, TContext ctx) => this.EnterNodeCompound(node, ctx);

        [DelegateRequest(117, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnWithProjectionPolicy (SfColumnWithProjectionPolicy node, TContext ctx) => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Tokenization-policy columns complete the three column-policy classes, which are all
        /// routed identically.
        /// </summary>
        [DelegateRequest(118, VisitorRequest.Visit)]
        protected virtual void VisitColumnWithTokenizationPolicy (SfColumnWithTokenizationPolicy node, TContext ctx) => this.VisitCompound(node, ctx);

        [DelegateRequest(118, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnWithTokenizationPolicy (SfColumnWithTokenizationPolicy node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

        [DelegateRequest(118, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnWithTokenizationPolicy (SfColumnWithTokenizationPolicy node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

        [DelegateRequest(118, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnWithTokenizationPolicy (SfColumnWithTokenizationPolicy node, TContext ctx) => this.EnterNodeCompound(node, ctx);

        [DelegateRequest(118, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnWithTokenizationPolicy (SfColumnWithTokenizationPolicy node, TContext ctx) => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// SfContactPurposePair goes through the compound handlers with the context passed
        /// unchanged, so whatever the compound handlers do with ctx happens here too.
        /// </summary>
        [DelegateRequest(119, VisitorRequest.Visit)]
        protected virtual void VisitContactPurposePair (SfContactPurposePair node, TContext ctx) => this.VisitCompound(node, ctx);

        [DelegateRequest(119, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenContactPurposePair (SfContactPurposePair node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

        [DelegateRequest(119, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenContactPurposePair (SfContactPurposePair node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

        [DelegateRequest(119, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeContactPurposePair (SfContactPurposePair node, TContext ctx) => this.EnterNodeCompound(node, ctx);

        [DelegateRequest(119, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeContactPurposePair (SfContactPurposePair node, TContext ctx) => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// SfPrivacyPolicyEntityKey is also a plain compound in every phase, which means its
        /// children are walked by the compound logic between the BeforeChildren and AfterChildren
        /// calls.
        /// </summary>
        [DelegateRequest(120, VisitorRequest.Visit)]
        protected virtual void VisitPrivacyPolicyEntityKey (SfPrivacyPolicyEntityKey node, TContext ctx) => this.VisitCompound(node, ctx);

        [DelegateRequest(120, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrivacyPolicyEntityKey (SfPrivacyPolicyEntityKey node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

        [DelegateRequest(120, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrivacyPolicyEntityKey (SfPrivacyPolicyEntityKey node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

        [DelegateRequest(120, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrivacyPolicyEntityKey (SfPrivacyPolicyEntityKey node, TContext ctx) => this.EnterNodeCompound(node, ctx);

        [DelegateRequest(120, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrivacyPolicyEntityKey (SfPrivacyPolicyEntityKey node, TContext ctx) => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// SfWithAggregationPolicy is routed to the compound handlers like the column-policy nodes,
        /// so an aggregation policy and a column policy get the same default treatment.
        /// </summary>
        [DelegateRequest(121, VisitorRequest.Visit)]
        protected virtual void VisitWithAggregationPolicy (SfWithAggregationPolicy node, TContext ctx) => this.VisitCompound(node, ctx);

        [DelegateRequest(121, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithAggregationPolicy (SfWithAggregationPolicy node, TContext ctx) => this.BeforeChildrenCompound(node, ctx);

        [DelegateRequest(121, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithAggregationPolicy (SfWithAggregationPolicy node, TContext ctx) => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// The enter phase goes to EnterNodeCompound with the original node and context, so
        /// overriding this method changes only how an SfWithAggregationPolicy is entered.
        /// </summary>
        [DelegateRequest(121, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithAggregationPolicy (SfWithAggregationPolicy node, TContext ctx) => this.EnterNodeCompound(node, ctx);

    }
}
