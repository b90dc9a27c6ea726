/*
 * Routes tree-walk callbacks for a set of Db2 syntax-tree node types back into the enclosing
 * provider. Each nested delegate binds one node type to AstDelegate<TNode, TContext> and keeps a
 * reference to the provider it was built for. It forwards its overridden hooks (Visit,
 * BeforeChildren, AfterChildren, EnterNode, ExitNode) to the provider method named after the hook
 * plus the node type, passing node and context through unchanged. The delegates declare no state
 * but that provider reference, so anything a walk accumulates lives in the context object or the
 * provider. The check-constraint delegate differs: its ExitNode casts the node to the ANSI SQL
 * check-constraint type before forwarding.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.DB2.Sql.Ast
{
    public abstract partial class Db2DelegateProvider<TContext>
        : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Adapter for Db2Hierarchy nodes. Because it is nested in the generic provider, it reuses
        /// the provider's TContext, so the context type the base delegate receives is exactly the
        /// one the provider's handlers take, and no conversion is needed on the way through.
        /// </summary>
        private class HierarchyDelegate : AstDelegate<Db2Hierarchy,TContext > 
        {
            /// <summary>
            /// Set once by the constructor and never reassigned, so every hook of this delegate
            /// reaches the same provider instance for the delegate's whole life.
            /// </summary>
            private readonly Db2DelegateProvider< TContext> owner;
            
            /// <summary>
            /// The request goes to the AstDelegate base unchanged; this constructor adds only the
            /// back-reference. A null owner is stored without a check, and the first hook call
            /// would then throw a NullReferenceException.
            /// </summary>
            public HierarchyDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                // Must be assigned here because the field is readonly; every hook below depends on
                // it.
                this.owner = owner;
            }
    
            /// <summary>
            /// Adds no logic of its own: behaviour for Db2Hierarchy nodes is changed in the
            /// provider's VisitHierarchy, not here.
            /// </summary>
            protected override void Visit(Db2Hierarchy node,TContext ctx)
            {
                owner.VisitHierarchy(node, ctx);
            }
    
            /// <summary>
            /// BeforeChildren and AfterChildren each go to their same-named provider counterpart,
            /// so whatever order the base class calls them in is kept. Swapping the two targets
            /// would run each provider handler at the other's point in the walk.
            /// </summary>
            protected override void BeforeChildren(Db2Hierarchy node,TContext ctx)
            {
                owner.BeforeChildrenHierarchy(node, ctx);
            }
    
            protected override void AfterChildren(Db2Hierarchy node,TContext ctx)
            {
                owner.AfterChildrenHierarchy(node, ctx);
            }
    
            /// <summary>
            /// EnterNode and ExitNode are paired the same way as the children hooks; code in the
            /// provider that opens something in EnterNodeHierarchy and closes it in
            /// ExitNodeHierarchy relies on this one-to-one mapping.
            /// </summary>
            protected override void EnterNode(Db2Hierarchy node,TContext ctx)
            {
                owner.EnterNodeHierarchy(node, ctx);
            }
    
            protected override void ExitNode(Db2Hierarchy node,TContext ctx)
            {
                owner.ExitNodeHierarchy(node, ctx);
            }
        }
    
        /// <summary>
        /// Same forwarding shape as the hierarchy delegate, bound to Db2Summary. The generic
        /// argument fixes the node parameter type of all five overrides, so retargeting the
        /// delegate means changing it and every provider method name together.
        /// </summary>
        private class SummaryDelegate : AstDelegate<Db2Summary, TContext> 
        {
            /// <summary>
            /// Only this back-reference is stored, so the delegate carries no data from one node to
            /// the next.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            /// <summary>
            /// Takes the provider first and the request second, the same order as every other
            /// delegate constructor declared here.
            /// </summary>
            public SummaryDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2Summary node,TContext ctx)
            {
                // ctx is passed through untouched. TContext is unconstrained, so if it is a value
                // type the provider receives a copy, and changes made inside the handler are not
                // seen by later hooks.
                owner.VisitSummary(node, ctx);
            }
    
            protected override void BeforeChildren(Db2Summary node,TContext ctx)
            {
                // Forwards to BeforeChildrenSummary with the same node instance the base handed
                // in, so the provider can compare it by reference with the node given to the other
                // summary hooks.
                owner.BeforeChildrenSummary(node, ctx);
            }
    
            protected override void AfterChildren(Db2Summary node,TContext ctx)
            {
                owner.AfterChildrenSummary(node, ctx);
            }
    
            protected override void EnterNode(Db2Summary node,TContext ctx)
            {
                owner.EnterNodeSummary(node, ctx);
            }
    
            protected override void ExitNode(Db2Summary node,TContext ctx)
            {
                owner.ExitNodeSummary(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2WithOptions nodes; each override is a single call into the provider, so
        /// this class has no behaviour to test separately from the provider.
        /// </summary>
        private class WithOptionsDelegate : AstDelegate<Db2WithOptions, TContext> 
        {
            /// <summary>
            /// Readonly back-reference shared by all five hooks of this delegate.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            /// <summary>
            /// Nothing is validated here; the owner and request are accepted as given.
            /// </summary>
            public WithOptionsDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2WithOptions node,TContext ctx)
            {
                // Calls VisitWithOptions. The node is typed Db2WithOptions, so the provider
                // handler needs no cast to reach its members.
                owner.VisitWithOptions(node, ctx);
            }
    
            protected override void BeforeChildren(Db2WithOptions node,TContext ctx)
            {
                owner.BeforeChildrenWithOptions(node, ctx);
            }
    
            protected override void AfterChildren(Db2WithOptions node,TContext ctx)
            {
                // AfterChildrenWithOptions receives the same ctx instance that
                // BeforeChildrenWithOptions got, provided the base passes one context through a
                // walk; this delegate never replaces it.
                owner.AfterChildrenWithOptions(node, ctx);
            }
    
            protected override void EnterNode(Db2WithOptions node,TContext ctx)
            {
                owner.EnterNodeWithOptions(node, ctx);
            }
    
            protected override void ExitNode(Db2WithOptions node,TContext ctx)
            {
                owner.ExitNodeWithOptions(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2DefinitionOnly nodes, built on the same owner-plus-request pattern as its
        /// neighbours.
        /// </summary>
        private class DefinitionOnlyDelegate : AstDelegate<Db2DefinitionOnly, TContext> 
        {
            /// <summary>
            /// Holds the provider whose DefinitionOnly handlers receive every call.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public DefinitionOnlyDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2DefinitionOnly node,TContext ctx)
            {
                // One-line forward to VisitDefinitionOnly; any exception the provider throws
                // propagates straight out of this hook, since nothing here catches it.
                owner.VisitDefinitionOnly(node, ctx);
            }
    
            protected override void BeforeChildren(Db2DefinitionOnly node,TContext ctx)
            {
                owner.BeforeChildrenDefinitionOnly(node, ctx);
            }
    
            protected override void AfterChildren(Db2DefinitionOnly node,TContext ctx)
            {
                owner.AfterChildrenDefinitionOnly(node, ctx);
            }
    
            protected override void EnterNode(Db2DefinitionOnly node,TContext ctx)
            {
                // Forwards to EnterNodeDefinitionOnly without inspecting the node, so a null node
                // reaches the provider unchanged.
                owner.EnterNodeDefinitionOnly(node, ctx);
            }
    
            protected override void ExitNode(Db2DefinitionOnly node,TContext ctx)
            {
                owner.ExitNodeDefinitionOnly(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2RefreshableTableMaintainedBy nodes; kept apart from the MaintainedBy and
        /// RefreshableTable delegates because each binds its own node type and its own set of
        /// provider methods.
        /// </summary>
        private class RefreshableTableMaintainedByDelegate : AstDelegate<Db2RefreshableTableMaintainedBy, TContext> 
        {
            /// <summary>
            /// Back-reference to the provider; the same field shape recurs in each delegate that
            /// declares its own fields.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public RefreshableTableMaintainedByDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2RefreshableTableMaintainedBy node,TContext ctx)
            {
                // Routes to VisitRefreshableTableMaintainedBy, not to VisitMaintainedBy: the
                // provider method suffix always matches this delegate's node type.
                owner.VisitRefreshableTableMaintainedBy(node, ctx);
            }
    
            protected override void BeforeChildren(Db2RefreshableTableMaintainedBy node,TContext ctx)
            {
                owner.BeforeChildrenRefreshableTableMaintainedBy(node, ctx);
            }
    
            protected override void AfterChildren(Db2RefreshableTableMaintainedBy node,TContext ctx)
            {
                owner.AfterChildrenRefreshableTableMaintainedBy(node, ctx);
            }
    
            protected override void EnterNode(Db2RefreshableTableMaintainedBy node,TContext ctx)
            {
                // EnterNode and ExitNode forward to the RefreshableTableMaintainedBy pair, keeping
                // both ends of the node on the same provider methods.
                owner.EnterNodeRefreshableTableMaintainedBy(node, ctx);
            }
    
            protected override void ExitNode(Db2RefreshableTableMaintainedBy node,TContext ctx)
            {
                owner.ExitNodeRefreshableTableMaintainedBy(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2RefreshableTableOptimization nodes, routing each hook to the provider
        /// method carrying the RefreshableTableOptimization suffix.
        /// </summary>
        private class RefreshableTableOptimizationDelegate : AstDelegate<Db2RefreshableTableOptimization, TContext> 
        {
            private readonly Db2DelegateProvider<TContext> owner;
            
            /// <summary>
            /// The request is handed to the base, the provider kept locally; the delegate needs
            /// both before any hook can run.
            /// </summary>
            public RefreshableTableOptimizationDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2RefreshableTableOptimization node,TContext ctx)
            {
                // Direct forward; the return type is void, so the provider reports results only
                // through ctx or its own state.
                owner.VisitRefreshableTableOptimization(node, ctx);
            }
    
            protected override void BeforeChildren(Db2RefreshableTableOptimization node,TContext ctx)
            {
                owner.BeforeChildrenRefreshableTableOptimization(node, ctx);
            }
    
            protected override void AfterChildren(Db2RefreshableTableOptimization node,TContext ctx)
            {
                owner.AfterChildrenRefreshableTableOptimization(node, ctx);
            }
    
            protected override void EnterNode(Db2RefreshableTableOptimization node,TContext ctx)
            {
                owner.EnterNodeRefreshableTableOptimization(node, ctx);
            }
    
            protected override void ExitNode(Db2RefreshableTableOptimization node,TContext ctx)
            {
                owner.ExitNodeRefreshableTableOptimization(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2DataInitiallyDeferred nodes.
        /// </summary>
        private class DataInitiallyDeferredDelegate : AstDelegate<Db2DataInitiallyDeferred, TContext> 
        {
            /// <summary>
            /// Readonly so the provider a delegate serves cannot change after construction.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public DataInitiallyDeferredDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2DataInitiallyDeferred node,TContext ctx)
            {
                // Forwards to VisitDataInitiallyDeferred with node and context unchanged.
                owner.VisitDataInitiallyDeferred(node, ctx);
            }
    
            protected override void BeforeChildren(Db2DataInitiallyDeferred node,TContext ctx)
            {
                owner.BeforeChildrenDataInitiallyDeferred(node, ctx);
            }
    
            protected override void AfterChildren(Db2DataInitiallyDeferred node,TContext ctx)
            {
                owner.AfterChildrenDataInitiallyDeferred(node, ctx);
            }
    
            protected override void EnterNode(Db2DataInitiallyDeferred node,TContext ctx)
            {
                owner.EnterNodeDataInitiallyDeferred(node, ctx);
            }
    
            protected override void ExitNode(Db2DataInitiallyDeferred node,TContext ctx)
            {
                // ExitNodeDataInitiallyDeferred receives the same node object as the matching
                // EnterNodeDataInitiallyDeferred call, since neither hook substitutes it.
                owner.ExitNodeDataInitiallyDeferred(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2RefreshDeferredImmediate nodes; same five-hook forward as the others.
        /// </summary>
        private class RefreshDeferredImmediateDelegate : AstDelegate<Db2RefreshDeferredImmediate, TContext> 
        {
            /// <summary>
            /// Reference to the provider that owns the RefreshDeferredImmediate handlers.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public RefreshDeferredImmediateDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2RefreshDeferredImmediate node,TContext ctx)
            {
                // Single call into the provider; the delegate itself decides nothing about this
                // node.
                owner.VisitRefreshDeferredImmediate(node, ctx);
            }
    
            protected override void BeforeChildren(Db2RefreshDeferredImmediate node,TContext ctx)
            {
                // BeforeChildren goes to BeforeChildrenRefreshDeferredImmediate, AfterChildren to
                // the After variant; the mapping is by name and must stay aligned.
                owner.BeforeChildrenRefreshDeferredImmediate(node, ctx);
            }
    
            protected override void AfterChildren(Db2RefreshDeferredImmediate node,TContext ctx)
            {
                owner.AfterChildrenRefreshDeferredImmediate(node, ctx);
            }
    
            protected override void EnterNode(Db2RefreshDeferredImmediate node,TContext ctx)
            {
                owner.EnterNodeRefreshDeferredImmediate(node, ctx);
            }
    
            protected override void ExitNode(Db2RefreshDeferredImmediate node,TContext ctx)
            {
                owner.ExitNodeRefreshDeferredImmediate(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2PeriodDefinition nodes.
        /// </summary>
        private class PeriodDefinitionDelegate : AstDelegate<Db2PeriodDefinition, TContext> 
        {
            /// <summary>
            /// Stored once; the field is the delegate's only link to the handling code.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public PeriodDefinitionDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2PeriodDefinition node,TContext ctx)
            {
                // Calls VisitPeriodDefinition; to change how period definitions are handled,
                // override or edit that provider method rather than this forward.
                owner.VisitPeriodDefinition(node, ctx);
            }
    
            protected override void BeforeChildren(Db2PeriodDefinition node,TContext ctx)
            {
                owner.BeforeChildrenPeriodDefinition(node, ctx);
            }
    
            protected override void AfterChildren(Db2PeriodDefinition node,TContext ctx)
            {
                owner.AfterChildrenPeriodDefinition(node, ctx);
            }
    
            protected override void EnterNode(Db2PeriodDefinition node,TContext ctx)
            {
                // EnterNodePeriodDefinition gets the node typed as Db2PeriodDefinition, the type
                // named in the base class argument.
                owner.EnterNodePeriodDefinition(node, ctx);
            }
    
            protected override void ExitNode(Db2PeriodDefinition node,TContext ctx)
            {
                owner.ExitNodePeriodDefinition(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2StagingTableDefinition nodes, forwarding each hook to the
        /// StagingTableDefinition provider methods.
        /// </summary>
        private class StagingTableDefinitionDelegate : AstDelegate<Db2StagingTableDefinition, TContext> 
        {
            private readonly Db2DelegateProvider<TContext> owner;
            
            /// <summary>
            /// Constructor follows the shared pattern: request to base, provider to the field.
            /// </summary>
            public StagingTableDefinitionDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2StagingTableDefinition node,TContext ctx)
            {
                // Forwards to VisitStagingTableDefinition with the arguments as received.
                owner.VisitStagingTableDefinition(node, ctx);
            }
    
            protected override void BeforeChildren(Db2StagingTableDefinition node,TContext ctx)
            {
                owner.BeforeChildrenStagingTableDefinition(node, ctx);
            }
    
            protected override void AfterChildren(Db2StagingTableDefinition node,TContext ctx)
            {
                owner.AfterChildrenStagingTableDefinition(node, ctx);
            }
    
            protected override void EnterNode(Db2StagingTableDefinition node,TContext ctx)
            {
                owner.EnterNodeStagingTableDefinition(node, ctx);
            }
    
            protected override void ExitNode(Db2StagingTableDefinition node,TContext ctx)
            {
                // Last of the five forwards for this node type; it mirrors EnterNode above.
                owner.ExitNodeStagingTableDefinition(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2ForStringSubtypeData nodes.
        /// </summary>
        private class ForStringSubtypeDataDelegate : AstDelegate<Db2ForStringSubtypeData, TContext> 
        {
            /// <summary>
            /// Provider reference used by each of the five overrides below.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public ForStringSubtypeDataDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2ForStringSubtypeData node,TContext ctx)
            {
                // Forwards to VisitForStringSubtypeData; the delegate adds no filtering, so every
                // node the base hands in reaches the provider.
                owner.VisitForStringSubtypeData(node, ctx);
            }
    
            protected override void BeforeChildren(Db2ForStringSubtypeData node,TContext ctx)
            {
                owner.BeforeChildrenForStringSubtypeData(node, ctx);
            }
    
            protected override void AfterChildren(Db2ForStringSubtypeData node,TContext ctx)
            {
                // AfterChildrenForStringSubtypeData is reached only through this override, so
                // removing it would leave that provider method uncalled from this delegate.
                owner.AfterChildrenForStringSubtypeData(node, ctx);
            }
    
            protected override void EnterNode(Db2ForStringSubtypeData node,TContext ctx)
            {
                owner.EnterNodeForStringSubtypeData(node, ctx);
            }
    
            protected override void ExitNode(Db2ForStringSubtypeData node,TContext ctx)
            {
                owner.ExitNodeForStringSubtypeData(node, ctx);
            }
        }
    
        private partial class CheckConstraintDefinitionDelegate : AstDelegate<Db2CheckConstraintDefinition, TContext> 
        {
            /// <summary>
            /// Unlike its neighbours, this override does not pass the node on typed as the Db2 node
            /// class.
            /// </summary>
            protected override void ExitNode(Db2CheckConstraintDefinition node,TContext ctx)
            {
                // The explicit cast to Miberia.AnsiSql.AST.SqlCheckConstraintDefinition fixes at
                // compile time which ExitNodeCheckConstraintDefinition overload is chosen: the one
                // taking the ANSI SQL type, so a Db2 check constraint is handled on exit by the
                // same handler signature as an ANSI one.
                owner.ExitNodeCheckConstraintDefinition((Miberia.AnsiSql.AST.SqlCheckConstraintDefinition)node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2OIDColumnDefinition nodes; the OID letters are used as they appear in the
        /// type name, and the provider methods carry the same suffix.
        /// </summary>
        private class OIDColumnDefinitionDelegate : AstDelegate<Db2OIDColumnDefinition, TContext> 
        {
            /// <summary>
            /// Readonly provider reference; all hooks forward through it.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public OIDColumnDefinitionDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2OIDColumnDefinition node,TContext ctx)
            {
                // Forwards to VisitOIDColumnDefinition with node and context unchanged.
                owner.VisitOIDColumnDefinition(node, ctx);
            }
    
            protected override void BeforeChildren(Db2OIDColumnDefinition node,TContext ctx)
            {
                owner.BeforeChildrenOIDColumnDefinition(node, ctx);
            }
    
            protected override void AfterChildren(Db2OIDColumnDefinition node,TContext ctx)
            {
                owner.AfterChildrenOIDColumnDefinition(node, ctx);
            }
    
            protected override void EnterNode(Db2OIDColumnDefinition node,TContext ctx)
            {
                // Enter and exit hooks reach EnterNodeOIDColumnDefinition and
                // ExitNodeOIDColumnDefinition respectively.
                owner.EnterNodeOIDColumnDefinition(node, ctx);
            }
    
            protected override void ExitNode(Db2OIDColumnDefinition node,TContext ctx)
            {
                owner.ExitNodeOIDColumnDefinition(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2MaintainedBy nodes, separate from the RefreshableTableMaintainedBy
        /// delegate because its generic argument is a different node type.
        /// </summary>
        private class MaintainedByDelegate : AstDelegate<Db2MaintainedBy, TContext> 
        {
            /// <summary>
            /// Back-reference to the provider, fixed at construction.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public MaintainedByDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2MaintainedBy node,TContext ctx)
            {
                // Calls VisitMaintainedBy; the node is not inspected or replaced first.
                owner.VisitMaintainedBy(node, ctx);
            }
    
            protected override void BeforeChildren(Db2MaintainedBy node,TContext ctx)
            {
                owner.BeforeChildrenMaintainedBy(node, ctx);
            }
    
            protected override void AfterChildren(Db2MaintainedBy node,TContext ctx)
            {
                owner.AfterChildrenMaintainedBy(node, ctx);
            }
    
            protected override void EnterNode(Db2MaintainedBy node,TContext ctx)
            {
                owner.EnterNodeMaintainedBy(node, ctx);
            }
    
            protected override void ExitNode(Db2MaintainedBy node,TContext ctx)
            {
                owner.ExitNodeMaintainedBy(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2RefreshableTable nodes.
        /// </summary>
        private class RefreshableTableDelegate : AstDelegate<Db2RefreshableTable, TContext> 
        {
            /// <summary>
            /// Holds the provider whose RefreshableTable handlers this delegate serves.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public RefreshableTableDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2RefreshableTable node,TContext ctx)
            {
                // Forwards to VisitRefreshableTable.
                owner.VisitRefreshableTable(node, ctx);
            }
    
            protected override void BeforeChildren(Db2RefreshableTable node,TContext ctx)
            {
                // Children hooks map to BeforeChildrenRefreshableTable and
                // AfterChildrenRefreshableTable, keeping the base's call order intact.
                owner.BeforeChildrenRefreshableTable(node, ctx);
            }
    
            protected override void AfterChildren(Db2RefreshableTable node,TContext ctx)
            {
                owner.AfterChildrenRefreshableTable(node, ctx);
            }
    
            protected override void EnterNode(Db2RefreshableTable node,TContext ctx)
            {
                owner.EnterNodeRefreshableTable(node, ctx);
            }
    
            protected override void ExitNode(Db2RefreshableTable node,TContext ctx)
            {
                owner.ExitNodeRefreshableTable(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2CreateDistinctTypeStart nodes.
        /// </summary>
        private class CreateDistinctTypeStartDelegate : AstDelegate<Db2CreateDistinctTypeStart, TContext> 
        {
            /// <summary>
            /// Provider reference; the only field this class declares.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public CreateDistinctTypeStartDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2CreateDistinctTypeStart node,TContext ctx)
            {
                // Forwards to VisitCreateDistinctTypeStart with the same node and context.
                owner.VisitCreateDistinctTypeStart(node, ctx);
            }
    
            protected override void BeforeChildren(Db2CreateDistinctTypeStart node,TContext ctx)
            {
                owner.BeforeChildrenCreateDistinctTypeStart(node, ctx);
            }
    
            protected override void AfterChildren(Db2CreateDistinctTypeStart node,TContext ctx)
            {
                owner.AfterChildrenCreateDistinctTypeStart(node, ctx);
            }
    
            protected override void EnterNode(Db2CreateDistinctTypeStart node,TContext ctx)
            {
                owner.EnterNodeCreateDistinctTypeStart(node, ctx);
            }
    
            protected override void ExitNode(Db2CreateDistinctTypeStart node,TContext ctx)
            {
                // ExitNodeCreateDistinctTypeStart is the last provider method this delegate calls
                // for a node.
                owner.ExitNodeCreateDistinctTypeStart(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2WithComparisonsOption nodes.
        /// </summary>
        private class WithComparisonsOptionDelegate : AstDelegate<Db2WithComparisonsOption, TContext> 
        {
            private readonly Db2DelegateProvider<TContext> owner;
            
            /// <summary>
            /// Like every constructor declared here, it accepts any VisitorRequest and passes it to
            /// the base untouched.
            /// </summary>
            public WithComparisonsOptionDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2WithComparisonsOption node,TContext ctx)
            {
                // Single forward to VisitWithComparisonsOption.
                owner.VisitWithComparisonsOption(node, ctx);
            }
    
            protected override void BeforeChildren(Db2WithComparisonsOption node,TContext ctx)
            {
                owner.BeforeChildrenWithComparisonsOption(node, ctx);
            }
    
            protected override void AfterChildren(Db2WithComparisonsOption node,TContext ctx)
            {
                owner.AfterChildrenWithComparisonsOption(node, ctx);
            }
    
            protected override void EnterNode(Db2WithComparisonsOption node,TContext ctx)
            {
                owner.EnterNodeWithComparisonsOption(node, ctx);
            }
    
            protected override void ExitNode(Db2WithComparisonsOption node,TContext ctx)
            {
                owner.ExitNodeWithComparisonsOption(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2ColumnOptionReadOnly nodes; the ReadOnly in the name is the node type's,
        /// not a property of the delegate.
        /// </summary>
        private class ColumnOptionReadOnlyDelegate : AstDelegate<Db2ColumnOptionReadOnly, TContext> 
        {
            /// <summary>
            /// Readonly back-reference to the provider.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public ColumnOptionReadOnlyDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2ColumnOptionReadOnly node,TContext ctx)
            {
                // Forwards to VisitColumnOptionReadOnly without checks.
                owner.VisitColumnOptionReadOnly(node, ctx);
            }
    
            protected override void BeforeChildren(Db2ColumnOptionReadOnly node,TContext ctx)
            {
                owner.BeforeChildrenColumnOptionReadOnly(node, ctx);
            }
    
            protected override void AfterChildren(Db2ColumnOptionReadOnly node,TContext ctx)
            {
                owner.AfterChildrenColumnOptionReadOnly(node, ctx);
            }
    
            protected override void EnterNode(Db2ColumnOptionReadOnly node,TContext ctx)
            {
                owner.EnterNodeColumnOptionReadOnly(node, ctx);
            }
    
            protected override void ExitNode(Db2ColumnOptionReadOnly node,TContext ctx)
            {
                owner.ExitNodeColumnOptionReadOnly(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2UnderClause nodes.
        /// </summary>
        private class UnderClauseDelegate : AstDelegate<Db2UnderClause, TContext> 
        {
            /// <summary>
            /// The provider whose UnderClause handlers receive each call.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public UnderClauseDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2UnderClause node,TContext ctx)
            {
                // Calls VisitUnderClause; node and context reach the provider exactly as the base
                // supplied them.
                owner.VisitUnderClause(node, ctx);
            }
    
            protected override void BeforeChildren(Db2UnderClause node,TContext ctx)
            {
                owner.BeforeChildrenUnderClause(node, ctx);
            }
    
            protected override void AfterChildren(Db2UnderClause node,TContext ctx)
            {
                owner.AfterChildrenUnderClause(node, ctx);
            }
    
            protected override void EnterNode(Db2UnderClause node,TContext ctx)
            {
                owner.EnterNodeUnderClause(node, ctx);
            }
    
            protected override void ExitNode(Db2UnderClause node,TContext ctx)
            {
                owner.ExitNodeUnderClause(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2OfTypeViewDefinition nodes, one of three view-definition delegates here,
        /// each bound to its own node type.
        /// </summary>
        private class OfTypeViewDefinitionDelegate : AstDelegate<Db2OfTypeViewDefinition, TContext> 
        {
            /// <summary>
            /// Stored provider reference used by all hooks.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public OfTypeViewDefinitionDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2OfTypeViewDefinition node,TContext ctx)
            {
                // Forwards to VisitOfTypeViewDefinition.
                owner.VisitOfTypeViewDefinition(node, ctx);
            }
    
            protected override void BeforeChildren(Db2OfTypeViewDefinition node,TContext ctx)
            {
                owner.BeforeChildrenOfTypeViewDefinition(node, ctx);
            }
    
            protected override void AfterChildren(Db2OfTypeViewDefinition node,TContext ctx)
            {
                owner.AfterChildrenOfTypeViewDefinition(node, ctx);
            }
    
            protected override void EnterNode(Db2OfTypeViewDefinition node,TContext ctx)
            {
                owner.EnterNodeOfTypeViewDefinition(node, ctx);
            }
    
            protected override void ExitNode(Db2OfTypeViewDefinition node,TContext ctx)
            {
                owner.ExitNodeOfTypeViewDefinition(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2RootViewDefinition nodes; root and sub view definitions get separate
        /// delegates, so each keeps its own provider handlers.
        /// </summary>
        private class RootViewDefinitionDelegate : AstDelegate<Db2RootViewDefinition, TContext> 
        {
            /// <summary>
            /// Readonly back-reference fixed at construction.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public RootViewDefinitionDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2RootViewDefinition node,TContext ctx)
            {
                // Forwards to VisitRootViewDefinition.
                owner.VisitRootViewDefinition(node, ctx);
            }
    
            protected override void BeforeChildren(Db2RootViewDefinition node,TContext ctx)
            {
                owner.BeforeChildrenRootViewDefinition(node, ctx);
            }
    
            protected override void AfterChildren(Db2RootViewDefinition node,TContext ctx)
            {
                owner.AfterChildrenRootViewDefinition(node, ctx);
            }
    
            protected override void EnterNode(Db2RootViewDefinition node,TContext ctx)
            {
                owner.EnterNodeRootViewDefinition(node, ctx);
            }
    
            protected override void ExitNode(Db2RootViewDefinition node,TContext ctx)
            {
                owner.ExitNodeRootViewDefinition(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2SubViewDefinition nodes, paired with the root view delegate above.
        /// </summary>
        private class SubViewDefinitionDelegate : AstDelegate<Db2SubViewDefinition, TContext> 
        {
            /// <summary>
            /// Provider reference for the SubViewDefinition handlers.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public SubViewDefinitionDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2SubViewDefinition node,TContext ctx)
            {
                // Forwards to VisitSubViewDefinition with arguments unchanged.
                owner.VisitSubViewDefinition(node, ctx);
            }
    
            protected override void BeforeChildren(Db2SubViewDefinition node,TContext ctx)
            {
                owner.BeforeChildrenSubViewDefinition(node, ctx);
            }
    
            protected override void AfterChildren(Db2SubViewDefinition node,TContext ctx)
            {
                owner.AfterChildrenSubViewDefinition(node, ctx);
            }
    
            protected override void EnterNode(Db2SubViewDefinition node,TContext ctx)
            {
                owner.EnterNodeSubViewDefinition(node, ctx);
            }
    
            protected override void ExitNode(Db2SubViewDefinition node,TContext ctx)
            {
                owner.ExitNodeSubViewDefinition(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2WithReplace nodes.
        /// </summary>
        private class WithReplaceDelegate : AstDelegate<Db2WithReplace, TContext> 
        {
            /// <summary>
            /// Back-reference to the provider; never null-checked.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public WithReplaceDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2WithReplace node,TContext ctx)
            {
                // Forwards to VisitWithReplace.
                owner.VisitWithReplace(node, ctx);
            }
    
            protected override void BeforeChildren(Db2WithReplace node,TContext ctx)
            {
                owner.BeforeChildrenWithReplace(node, ctx);
            }
    
            protected override void AfterChildren(Db2WithReplace node,TContext ctx)
            {
                owner.AfterChildrenWithReplace(node, ctx);
            }
    
            protected override void EnterNode(Db2WithReplace node,TContext ctx)
            {
                owner.EnterNodeWithReplace(node, ctx);
            }
    
            protected override void ExitNode(Db2WithReplace node,TContext ctx)
            {
                owner.ExitNodeWithReplace(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2WithRowMovement nodes.
        /// </summary>
        private class WithRowMovementDelegate : AstDelegate<Db2WithRowMovement, TContext> 
        {
            /// <summary>
            /// Provider reference shared by this delegate's five hooks.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public WithRowMovementDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2WithRowMovement node,TContext ctx)
            {
                // Forwards to VisitWithRowMovement.
                owner.VisitWithRowMovement(node, ctx);
            }
    
            protected override void BeforeChildren(Db2WithRowMovement node,TContext ctx)
            {
                owner.BeforeChildrenWithRowMovement(node, ctx);
            }
    
            protected override void AfterChildren(Db2WithRowMovement node,TContext ctx)
            {
                owner.AfterChildrenWithRowMovement(node, ctx);
            }
    
            protected override void EnterNode(Db2WithRowMovement node,TContext ctx)
            {
                owner.EnterNodeWithRowMovement(node, ctx);
            }
    
            protected override void ExitNode(Db2WithRowMovement node,TContext ctx)
            {
                owner.ExitNodeWithRowMovement(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2OfTypeName nodes, distinct from the OfTypeViewDefinition delegate because
        /// it binds a different node type.
        /// </summary>
        private class OfTypeNameDelegate : AstDelegate<Db2OfTypeName, TContext> 
        {
            /// <summary>
            /// Readonly provider reference.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public OfTypeNameDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2OfTypeName node,TContext ctx)
            {
                // Forwards to VisitOfTypeName.
                owner.VisitOfTypeName(node, ctx);
            }
    
            protected override void BeforeChildren(Db2OfTypeName node,TContext ctx)
            {
                owner.BeforeChildrenOfTypeName(node, ctx);
            }
    
            protected override void AfterChildren(Db2OfTypeName node,TContext ctx)
            {
                owner.AfterChildrenOfTypeName(node, ctx);
            }
    
            protected override void EnterNode(Db2OfTypeName node,TContext ctx)
            {
                owner.EnterNodeOfTypeName(node, ctx);
            }
    
            protected override void ExitNode(Db2OfTypeName node,TContext ctx)
            {
                owner.ExitNodeOfTypeName(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2TypedElementConstraint nodes. Unlike the check-constraint exit hook,
        /// every hook here passes the node on with its own Db2 type.
        /// </summary>
        private class TypedElementConstraintDelegate : AstDelegate<Db2TypedElementConstraint, TContext> 
        {
            /// <summary>
            /// Provider reference for the TypedElementConstraint handlers.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public TypedElementConstraintDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2TypedElementConstraint node,TContext ctx)
            {
                // Forwards to VisitTypedElementConstraint without casting.
                owner.VisitTypedElementConstraint(node, ctx);
            }
    
            protected override void BeforeChildren(Db2TypedElementConstraint node,TContext ctx)
            {
                owner.BeforeChildrenTypedElementConstraint(node, ctx);
            }
    
            protected override void AfterChildren(Db2TypedElementConstraint node,TContext ctx)
            {
                owner.AfterChildrenTypedElementConstraint(node, ctx);
            }
    
            protected override void EnterNode(Db2TypedElementConstraint node,TContext ctx)
            {
                owner.EnterNodeTypedElementConstraint(node, ctx);
            }
    
            protected override void ExitNode(Db2TypedElementConstraint node,TContext ctx)
            {
                owner.ExitNodeTypedElementConstraint(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2MaterializedQueryDefinition nodes.
        /// </summary>
        private class MaterializedQueryDefinitionDelegate : AstDelegate<Db2MaterializedQueryDefinition, TContext> 
        {
            /// <summary>
            /// Stored once; every MaterializedQueryDefinition hook goes through it.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public MaterializedQueryDefinitionDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2MaterializedQueryDefinition node,TContext ctx)
            {
                // Forwards to VisitMaterializedQueryDefinition.
                owner.VisitMaterializedQueryDefinition(node, ctx);
            }
    
            protected override void BeforeChildren(Db2MaterializedQueryDefinition node,TContext ctx)
            {
                owner.BeforeChildrenMaterializedQueryDefinition(node, ctx);
            }
    
            protected override void AfterChildren(Db2MaterializedQueryDefinition node,TContext ctx)
            {
                owner.AfterChildrenMaterializedQueryDefinition(node, ctx);
            }
    
            protected override void EnterNode(Db2MaterializedQueryDefinition node,TContext ctx)
            {
                owner.EnterNodeMaterializedQueryDefinition(node, ctx);
            }
    
            protected override void ExitNode(Db2MaterializedQueryDefinition node,TContext ctx)
            {
                owner.ExitNodeMaterializedQueryDefinition(node, ctx);
            }
        }
    
        /// <summary>
        /// Adapter for Db2AnchoredDataType nodes, the last delegate in the provider's set declared
        /// here.
        /// </summary>
        private class AnchoredDataTypeDelegate : AstDelegate<Db2AnchoredDataType, TContext> 
        {
            /// <summary>
            /// Readonly back-reference to the provider.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public AnchoredDataTypeDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }
    
            protected override void Visit(Db2AnchoredDataType node,TContext ctx)
            {
                // Forwards to VisitAnchoredDataType; like every other forward here, it returns
                // nothing and adds no handling of its own.
                owner.VisitAnchoredDataType(node, ctx);
            }
    
            protected override void BeforeChildren(Db2AnchoredDataType node,TContext ctx)
            {
                owner.BeforeChildrenAnchoredDataType(node, ctx);
            }
    
            protected override void AfterChildren(Db2AnchoredDataType node,TContext ctx)
            {
                owner.AfterChildrenAnchoredDataType(node, ctx);
            }
    
            protected override void EnterNode(Db2AnchoredDataType node,TContext ctx)
            {
                owner.EnterNodeAnchoredDataType(node, ctx);
            }
    
            protected override void ExitNode(Db2AnchoredDataType node,TContext ctx)
            {
                // Final exit forward; after this call the delegate has no further work for the
                // node.
                owner.ExitNodeAnchoredDataType(node, ctx);
            }
        }
    }
}
