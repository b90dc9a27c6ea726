/*
 * Routes tree-visitor hooks for many node types to per-type methods on one provider object.
 * InfPcDelegateProvider<TContext> nests a small delegate class for each node type listed here.
 * Each one derives from AstDelegate for that node type and keeps a read-only reference to the
 * provider that built it. All but SessTransformationInstDelegate override Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode, and each override makes one call to the provider's
 * matching method with the node and context unchanged. Behaviour therefore lives in the provider
 * and in TContext, not in the delegates. The provider class is excluded from code coverage
 * measurement.
 */
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Collections.Immutable;

namespace Snowflake.SnowConvert.InfPc.AST
{

    #region "Delegate provider"
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [DelegateProviderBase.DelegateProviderRoot(0, 92)]
    public abstract partial class InfPcDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Adapter for InfPcInstanceElement nodes. It overrides five hooks, and each body is one
        /// call on owner, so the provider's InstanceElement methods are the only place where
        /// behaviour for this node type is defined. The delegate keeps no per-visit data of its
        /// own.
        /// </summary>
        private class InstanceElementDelegate :  AstDelegate<InfPcInstanceElement, TContext> 
        {
            /// <summary>
            /// The provider that created this delegate. Being readonly, it is fixed once
            /// construction ends, so every hook call on this delegate reaches the same provider
            /// instance.
            /// </summary>
            private readonly InfPcDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes unchanged to the AstDelegate base constructor and is not inspected
            /// here. owner is not null-checked, so a null owner would only show up as a
            /// NullReferenceException when the first hook runs.
            /// </summary>
            public InstanceElementDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            /// <summary>
            /// AstDelegate decides when each hook fires and in what order. These overrides only
            /// forward the call, so no ordering is chosen in this class.
            /// </summary>
            protected override void Visit(InfPcInstanceElement node, TContext ctx)
            {
                // Because the delegate class is nested in the provider, it can call provider
                // members that are not public. The node keeps its static type
                // InfPcInstanceElement, so neither side needs a cast.
                owner.VisitInstanceElement(node, ctx);
            }
            protected override void BeforeChildren(InfPcInstanceElement node, TContext ctx)
            {
                owner.BeforeChildrenInstanceElement(node, ctx);
            }
            protected override void AfterChildren(InfPcInstanceElement node, TContext ctx)
            {
                owner.AfterChildrenInstanceElement(node, ctx);
            }
            protected override void EnterNode(InfPcInstanceElement node, TContext ctx)
            {
                owner.EnterNodeInstanceElement(node, ctx);
            }
            protected override void ExitNode(InfPcInstanceElement node, TContext ctx)
            {
                owner.ExitNodeInstanceElement(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcKeyRange with the same shape as the other adapters. Each owner method
        /// name is the hook name followed by the node type name without its InfPc prefix, for
        /// example EnterNode on an InfPcKeyRange calls EnterNodeKeyRange.
        /// </summary>
        private class KeyRangeDelegate :  AstDelegate<InfPcKeyRange, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            /// <summary>
            /// owner is assigned in the body, which C# runs only after the base constructor has
            /// returned. While AstDelegate's constructor is still running, this field is still
            /// null.
            /// </summary>
            public KeyRangeDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            /// <summary>
            /// Visit passes node and ctx through as they are. Any result of the visit has to be
            /// recorded in ctx or in the provider, because this method returns nothing.
            /// </summary>
            protected override void Visit(InfPcKeyRange node, TContext ctx)
            {
                owner.VisitKeyRange(node, ctx);
            }
            protected override void BeforeChildren(InfPcKeyRange node, TContext ctx)
            {
                owner.BeforeChildrenKeyRange(node, ctx);
            }
            protected override void AfterChildren(InfPcKeyRange node, TContext ctx)
            {
                owner.AfterChildrenKeyRange(node, ctx);
            }
            protected override void EnterNode(InfPcKeyRange node, TContext ctx)
            {
                owner.EnterNodeKeyRange(node, ctx);
            }
            protected override void ExitNode(InfPcKeyRange node, TContext ctx)
            {
                owner.ExitNodeKeyRange(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcLiteral nodes. ctx is passed by value, so if TContext is a value type,
        /// each provider method gets its own copy, and changes made there do not flow back to the
        /// caller or on to the next hook.
        /// </summary>
        private class LiteralDelegate :  AstDelegate<InfPcLiteral, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public LiteralDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            /// <summary>
            /// Forwarding happens with the same ctx object the traversal supplied. For a
            /// reference-type TContext, changes made by VisitLiteral are visible to later hooks and
            /// nodes.
            /// </summary>
            protected override void Visit(InfPcLiteral node, TContext ctx)
            {
                owner.VisitLiteral(node, ctx);
            }
            protected override void BeforeChildren(InfPcLiteral node, TContext ctx)
            {
                owner.BeforeChildrenLiteral(node, ctx);
            }
            protected override void AfterChildren(InfPcLiteral node, TContext ctx)
            {
                owner.AfterChildrenLiteral(node, ctx);
            }
            protected override void EnterNode(InfPcLiteral node, TContext ctx)
            {
                owner.EnterNodeLiteral(node, ctx);
            }
            protected override void ExitNode(InfPcLiteral node, TContext ctx)
            {
                owner.ExitNodeLiteral(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcMacroArgument. The class is private, so only
        /// InfPcDelegateProvider&lt;TContext&gt; can create it. Outside code only ever sees it
        /// through its AstDelegate base type.
        /// </summary>
        private class MacroArgumentDelegate :  AstDelegate<InfPcMacroArgument, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            /// <summary>
            /// The constructor takes the owner first and the request second. The request belongs to
            /// the base class, and the owner is the one field this class adds.
            /// </summary>
            public MacroArgumentDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            protected override void Visit(InfPcMacroArgument node, TContext ctx)
            {
                owner.VisitMacroArgument(node, ctx);
            }
            protected override void BeforeChildren(InfPcMacroArgument node, TContext ctx)
            {
                owner.BeforeChildrenMacroArgument(node, ctx);
            }
            protected override void AfterChildren(InfPcMacroArgument node, TContext ctx)
            {
                owner.AfterChildrenMacroArgument(node, ctx);
            }
            protected override void EnterNode(InfPcMacroArgument node, TContext ctx)
            {
                owner.EnterNodeMacroArgument(node, ctx);
            }
            protected override void ExitNode(InfPcMacroArgument node, TContext ctx)
            {
                owner.ExitNodeMacroArgument(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcMapDependency. Holding owner keeps the provider reachable for as long
        /// as this delegate is referenced, so the two objects share a lifetime from the garbage
        /// collector's point of view.
        /// </summary>
        private class MapDependencyDelegate :  AstDelegate<InfPcMapDependency, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public MapDependencyDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            /// <summary>
            /// The hook is protected, so outside code cannot call it directly. It runs only when
            /// the AstDelegate machinery invokes it for an InfPcMapDependency node.
            /// </summary>
            protected override void Visit(InfPcMapDependency node, TContext ctx)
            {
                owner.VisitMapDependency(node, ctx);
            }
            protected override void BeforeChildren(InfPcMapDependency node, TContext ctx)
            {
                owner.BeforeChildrenMapDependency(node, ctx);
            }
            protected override void AfterChildren(InfPcMapDependency node, TContext ctx)
            {
                owner.AfterChildrenMapDependency(node, ctx);
            }
            protected override void EnterNode(InfPcMapDependency node, TContext ctx)
            {
                owner.EnterNodeMapDependency(node, ctx);
            }
            protected override void ExitNode(InfPcMapDependency node, TContext ctx)
            {
                owner.ExitNodeMapDependency(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcMapping. To add a node type, follow this pattern: add a nested class
        /// deriving AstDelegate for that type, store owner, override the five hooks, and make sure
        /// the provider has a method for each hook. Otherwise the forwarding calls will not
        /// compile.
        /// </summary>
        private class MappingDelegate :  AstDelegate<InfPcMapping, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public MappingDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            /// <summary>
            /// A mapping node reaches VisitMapping through this delegate only. If the override is
            /// removed, the provider's VisitMapping is no longer called from here.
            /// </summary>
            protected override void Visit(InfPcMapping node, TContext ctx)
            {
                owner.VisitMapping(node, ctx);
            }
            protected override void BeforeChildren(InfPcMapping node, TContext ctx)
            {
                owner.BeforeChildrenMapping(node, ctx);
            }
            protected override void AfterChildren(InfPcMapping node, TContext ctx)
            {
                owner.AfterChildrenMapping(node, ctx);
            }
            protected override void EnterNode(InfPcMapping node, TContext ctx)
            {
                owner.EnterNodeMapping(node, ctx);
            }
            protected override void ExitNode(InfPcMapping node, TContext ctx)
            {
                owner.ExitNodeMapping(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcMappingVariable. The nested class reuses the outer TContext, so a
        /// delegate built by InfPcDelegateProvider&lt;T&gt; accepts only a T context. This keeps
        /// the context type consistent across all node types of one provider.
        /// </summary>
        private class MappingVariableDelegate :  AstDelegate<InfPcMappingVariable, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public MappingVariableDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            /// <summary>
            /// No filtering happens before the call. Every node AstDelegate passes to this hook
            /// goes to VisitMappingVariable.
            /// </summary>
            protected override void Visit(InfPcMappingVariable node, TContext ctx)
            {
                owner.VisitMappingVariable(node, ctx);
            }
            protected override void BeforeChildren(InfPcMappingVariable node, TContext ctx)
            {
                owner.BeforeChildrenMappingVariable(node, ctx);
            }
            protected override void AfterChildren(InfPcMappingVariable node, TContext ctx)
            {
                owner.AfterChildrenMappingVariable(node, ctx);
            }
            protected override void EnterNode(InfPcMappingVariable node, TContext ctx)
            {
                owner.EnterNodeMappingVariable(node, ctx);
            }
            protected override void ExitNode(InfPcMappingVariable node, TContext ctx)
            {
                owner.ExitNodeMappingVariable(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcMapplet. Following the naming rule, AfterChildren on an InfPcMapplet
        /// lands in AfterChildrenMapplet, and ExitNode lands in ExitNodeMapplet.
        /// </summary>
        private class MappletDelegate :  AstDelegate<InfPcMapplet, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public MappletDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            protected override void Visit(InfPcMapplet node, TContext ctx)
            {
                owner.VisitMapplet(node, ctx);
            }
            protected override void BeforeChildren(InfPcMapplet node, TContext ctx)
            {
                owner.BeforeChildrenMapplet(node, ctx);
            }
            /// <summary>
            /// The hook named for the phase after children is forwarded like the others. Any work
            /// that needs the children's results has to be done in the provider's
            /// AfterChildrenMapplet.
            /// </summary>
            protected override void AfterChildren(InfPcMapplet node, TContext ctx)
            {
                owner.AfterChildrenMapplet(node, ctx);
            }
            protected override void EnterNode(InfPcMapplet node, TContext ctx)
            {
                owner.EnterNodeMapplet(node, ctx);
            }
            protected override void ExitNode(InfPcMapplet node, TContext ctx)
            {
                owner.ExitNodeMapplet(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcMetadataExtension. Its five overrides match the five provider methods
        /// one to one. Renaming a provider method means changing the matching call here too.
        /// </summary>
        private class MetadataExtensionDelegate :  AstDelegate<InfPcMetadataExtension, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public MetadataExtensionDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            /// <summary>
            /// Forwards with no try/catch, so an exception thrown by the provider's
            /// VisitMetadataExtension propagates to whatever invoked this hook.
            /// </summary>
            protected override void Visit(InfPcMetadataExtension node, TContext ctx)
            {
                owner.VisitMetadataExtension(node, ctx);
            }
            protected override void BeforeChildren(InfPcMetadataExtension node, TContext ctx)
            {
                owner.BeforeChildrenMetadataExtension(node, ctx);
            }
            protected override void AfterChildren(InfPcMetadataExtension node, TContext ctx)
            {
                owner.AfterChildrenMetadataExtension(node, ctx);
            }
            protected override void EnterNode(InfPcMetadataExtension node, TContext ctx)
            {
                owner.EnterNodeMetadataExtension(node, ctx);
            }
            protected override void ExitNode(InfPcMetadataExtension node, TContext ctx)
            {
                owner.ExitNodeMetadataExtension(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcNamedElement. Its overrides are typed on InfPcNamedElement exactly, and
        /// the provider methods they call receive that same static type.
        /// </summary>
        private class NamedElementDelegate :  AstDelegate<InfPcNamedElement, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public NamedElementDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            protected override void Visit(InfPcNamedElement node, TContext ctx)
            {
                owner.VisitNamedElement(node, ctx);
            }
            protected override void BeforeChildren(InfPcNamedElement node, TContext ctx)
            {
                owner.BeforeChildrenNamedElement(node, ctx);
            }
            protected override void AfterChildren(InfPcNamedElement node, TContext ctx)
            {
                owner.AfterChildrenNamedElement(node, ctx);
            }
            /// <summary>
            /// EnterNode and ExitNode are forwarded separately from BeforeChildren and
            /// AfterChildren. The provider can respond to each of the four points independently.
            /// </summary>
            protected override void EnterNode(InfPcNamedElement node, TContext ctx)
            {
                owner.EnterNodeNamedElement(node, ctx);
            }
            protected override void ExitNode(InfPcNamedElement node, TContext ctx)
            {
                owner.ExitNodeNamedElement(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcNameValuePair. Each hook call maps to exactly one provider call and no
        /// other work, so counting hook invocations equals counting provider calls.
        /// </summary>
        private class NameValuePairDelegate :  AstDelegate<InfPcNameValuePair, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public NameValuePairDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            /// <summary>
            /// The node is not copied or wrapped before the call. VisitNameValuePair receives the
            /// very object the traversal holds.
            /// </summary>
            protected override void Visit(InfPcNameValuePair node, TContext ctx)
            {
                owner.VisitNameValuePair(node, ctx);
            }
            protected override void BeforeChildren(InfPcNameValuePair node, TContext ctx)
            {
                owner.BeforeChildrenNameValuePair(node, ctx);
            }
            protected override void AfterChildren(InfPcNameValuePair node, TContext ctx)
            {
                owner.AfterChildrenNameValuePair(node, ctx);
            }
            protected override void EnterNode(InfPcNameValuePair node, TContext ctx)
            {
                owner.EnterNodeNameValuePair(node, ctx);
            }
            protected override void ExitNode(InfPcNameValuePair node, TContext ctx)
            {
                owner.ExitNodeNameValuePair(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcPartition. Like the others, it keeps only the readonly owner. Any state
        /// stored on the base class comes from the request given at construction.
        /// </summary>
        private class PartitionDelegate :  AstDelegate<InfPcPartition, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public PartitionDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            /// <summary>
            /// Return type is void at every hook, so nothing flows back from the provider to
            /// AstDelegate through these calls.
            /// </summary>
            protected override void Visit(InfPcPartition node, TContext ctx)
            {
                owner.VisitPartition(node, ctx);
            }
            protected override void BeforeChildren(InfPcPartition node, TContext ctx)
            {
                owner.BeforeChildrenPartition(node, ctx);
            }
            protected override void AfterChildren(InfPcPartition node, TContext ctx)
            {
                owner.AfterChildrenPartition(node, ctx);
            }
            protected override void EnterNode(InfPcPartition node, TContext ctx)
            {
                owner.EnterNodePartition(node, ctx);
            }
            protected override void ExitNode(InfPcPartition node, TContext ctx)
            {
                owner.ExitNodePartition(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcPowrmart, following the same forwarding rule: hook name plus the node
        /// type name without InfPc, for example BeforeChildren calls BeforeChildrenPowrmart.
        /// </summary>
        private class PowrmartDelegate :  AstDelegate<InfPcPowrmart, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            /// <summary>
            /// One delegate instance is tied to one provider and one request. A second provider
            /// needs its own delegate instances.
            /// </summary>
            public PowrmartDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            protected override void Visit(InfPcPowrmart node, TContext ctx)
            {
                owner.VisitPowrmart(node, ctx);
            }
            protected override void BeforeChildren(InfPcPowrmart node, TContext ctx)
            {
                owner.BeforeChildrenPowrmart(node, ctx);
            }
            protected override void AfterChildren(InfPcPowrmart node, TContext ctx)
            {
                owner.AfterChildrenPowrmart(node, ctx);
            }
            protected override void EnterNode(InfPcPowrmart node, TContext ctx)
            {
                owner.EnterNodePowrmart(node, ctx);
            }
            protected override void ExitNode(InfPcPowrmart node, TContext ctx)
            {
                owner.ExitNodePowrmart(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcRecurring. Hooks go only to methods whose names end in Recurring. A
        /// provider method with a different suffix is never reached from this delegate.
        /// </summary>
        private class RecurringDelegate :  AstDelegate<InfPcRecurring, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public RecurringDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            protected override void Visit(InfPcRecurring node, TContext ctx)
            {
                owner.VisitRecurring(node, ctx);
            }
            protected override void BeforeChildren(InfPcRecurring node, TContext ctx)
            {
                owner.BeforeChildrenRecurring(node, ctx);
            }
            protected override void AfterChildren(InfPcRecurring node, TContext ctx)
            {
                owner.AfterChildrenRecurring(node, ctx);
            }
            protected override void EnterNode(InfPcRecurring node, TContext ctx)
            {
                owner.EnterNodeRecurring(node, ctx);
            }
            protected override void ExitNode(InfPcRecurring node, TContext ctx)
            {
                owner.ExitNodeRecurring(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcRepeat. Its shape is identical to InfPcRecurring's adapter, but it
        /// forwards to the Repeat-suffixed methods, so the two node types stay separate in the
        /// provider.
        /// </summary>
        private class RepeatDelegate :  AstDelegate<InfPcRepeat, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public RepeatDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            protected override void Visit(InfPcRepeat node, TContext ctx)
            {
                owner.VisitRepeat(node, ctx);
            }
            protected override void BeforeChildren(InfPcRepeat node, TContext ctx)
            {
                owner.BeforeChildrenRepeat(node, ctx);
            }
            protected override void AfterChildren(InfPcRepeat node, TContext ctx)
            {
                owner.AfterChildrenRepeat(node, ctx);
            }
            protected override void EnterNode(InfPcRepeat node, TContext ctx)
            {
                owner.EnterNodeRepeat(node, ctx);
            }
            protected override void ExitNode(InfPcRepeat node, TContext ctx)
            {
                owner.ExitNodeRepeat(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcRepository. Nothing here depends on the position of the node in the
        /// tree. Any parent or child handling has to be done by the provider through ctx.
        /// </summary>
        private class RepositoryDelegate :  AstDelegate<InfPcRepository, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public RepositoryDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            /// <summary>
            /// The call is made on owner, not on this, so behaviour can be changed by changing the
            /// provider without touching the delegate.
            /// </summary>
            protected override void Visit(InfPcRepository node, TContext ctx)
            {
                owner.VisitRepository(node, ctx);
            }
            protected override void BeforeChildren(InfPcRepository node, TContext ctx)
            {
                owner.BeforeChildrenRepository(node, ctx);
            }
            protected override void AfterChildren(InfPcRepository node, TContext ctx)
            {
                owner.AfterChildrenRepository(node, ctx);
            }
            protected override void EnterNode(InfPcRepository node, TContext ctx)
            {
                owner.EnterNodeRepository(node, ctx);
            }
            protected override void ExitNode(InfPcRepository node, TContext ctx)
            {
                owner.ExitNodeRepository(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcResourceReference. It forwards all five hooks with node and ctx passed
        /// through untouched.
        /// </summary>
        private class ResourceReferenceDelegate :  AstDelegate<InfPcResourceReference, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public ResourceReferenceDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            protected override void Visit(InfPcResourceReference node, TContext ctx)
            {
                owner.VisitResourceReference(node, ctx);
            }
            protected override void BeforeChildren(InfPcResourceReference node, TContext ctx)
            {
                owner.BeforeChildrenResourceReference(node, ctx);
            }
            protected override void AfterChildren(InfPcResourceReference node, TContext ctx)
            {
                owner.AfterChildrenResourceReference(node, ctx);
            }
            protected override void EnterNode(InfPcResourceReference node, TContext ctx)
            {
                // EnterNodeResourceReference gets the same node instance that the matching
                // ExitNode call later passes on, because neither override replaces it.
                owner.EnterNodeResourceReference(node, ctx);
            }
            protected override void ExitNode(InfPcResourceReference node, TContext ctx)
            {
                owner.ExitNodeResourceReference(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcScheduleInfo. It is one of three schedule-related adapters here, each
        /// bound to a different node type and a different method suffix: ScheduleInfo,
        /// ScheduleOptions and Scheduler.
        /// </summary>
        private class ScheduleInfoDelegate :  AstDelegate<InfPcScheduleInfo, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public ScheduleInfoDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            protected override void Visit(InfPcScheduleInfo node, TContext ctx)
            {
                owner.VisitScheduleInfo(node, ctx);
            }
            protected override void BeforeChildren(InfPcScheduleInfo node, TContext ctx)
            {
                owner.BeforeChildrenScheduleInfo(node, ctx);
            }
            protected override void AfterChildren(InfPcScheduleInfo node, TContext ctx)
            {
                owner.AfterChildrenScheduleInfo(node, ctx);
            }
            protected override void EnterNode(InfPcScheduleInfo node, TContext ctx)
            {
                owner.EnterNodeScheduleInfo(node, ctx);
            }
            protected override void ExitNode(InfPcScheduleInfo node, TContext ctx)
            {
                owner.ExitNodeScheduleInfo(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcScheduleOptions. Its method suffix is ScheduleOptions, so its calls
        /// never overlap with those of the ScheduleInfo or Scheduler adapters.
        /// </summary>
        private class ScheduleOptionsDelegate :  AstDelegate<InfPcScheduleOptions, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public ScheduleOptionsDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            protected override void Visit(InfPcScheduleOptions node, TContext ctx)
            {
                owner.VisitScheduleOptions(node, ctx);
            }
            protected override void BeforeChildren(InfPcScheduleOptions node, TContext ctx)
            {
                owner.BeforeChildrenScheduleOptions(node, ctx);
            }
            protected override void AfterChildren(InfPcScheduleOptions node, TContext ctx)
            {
                owner.AfterChildrenScheduleOptions(node, ctx);
            }
            protected override void EnterNode(InfPcScheduleOptions node, TContext ctx)
            {
                owner.EnterNodeScheduleOptions(node, ctx);
            }
            protected override void ExitNode(InfPcScheduleOptions node, TContext ctx)
            {
                owner.ExitNodeScheduleOptions(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcScheduler. Because of the naming rule, Visit here calls VisitScheduler
        /// and not VisitScheduleInfo, even though the names are close.
        /// </summary>
        private class SchedulerDelegate :  AstDelegate<InfPcScheduler, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public SchedulerDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            protected override void Visit(InfPcScheduler node, TContext ctx)
            {
                owner.VisitScheduler(node, ctx);
            }
            protected override void BeforeChildren(InfPcScheduler node, TContext ctx)
            {
                owner.BeforeChildrenScheduler(node, ctx);
            }
            protected override void AfterChildren(InfPcScheduler node, TContext ctx)
            {
                owner.AfterChildrenScheduler(node, ctx);
            }
            protected override void EnterNode(InfPcScheduler node, TContext ctx)
            {
                owner.EnterNodeScheduler(node, ctx);
            }
            protected override void ExitNode(InfPcScheduler node, TContext ctx)
            {
                owner.ExitNodeScheduler(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcSeblJoin. It keeps the exact node type in every signature, so the
        /// provider's SeblJoin methods can use that node's members without casting.
        /// </summary>
        private class SeblJoinDelegate :  AstDelegate<InfPcSeblJoin, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public SeblJoinDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            protected override void Visit(InfPcSeblJoin node, TContext ctx)
            {
                owner.VisitSeblJoin(node, ctx);
            }
            protected override void BeforeChildren(InfPcSeblJoin node, TContext ctx)
            {
                owner.BeforeChildrenSeblJoin(node, ctx);
            }
            protected override void AfterChildren(InfPcSeblJoin node, TContext ctx)
            {
                owner.AfterChildrenSeblJoin(node, ctx);
            }
            protected override void EnterNode(InfPcSeblJoin node, TContext ctx)
            {
                owner.EnterNodeSeblJoin(node, ctx);
            }
            protected override void ExitNode(InfPcSeblJoin node, TContext ctx)
            {
                owner.ExitNodeSeblJoin(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcSeblLink. It and the SeblMvLink adapter use separate suffixes, SeblLink
        /// and SeblMvLink, so each link node type gets its own provider methods.
        /// </summary>
        private class SeblLinkDelegate :  AstDelegate<InfPcSeblLink, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public SeblLinkDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            protected override void Visit(InfPcSeblLink node, TContext ctx)
            {
                owner.VisitSeblLink(node, ctx);
            }
            protected override void BeforeChildren(InfPcSeblLink node, TContext ctx)
            {
                owner.BeforeChildrenSeblLink(node, ctx);
            }
            protected override void AfterChildren(InfPcSeblLink node, TContext ctx)
            {
                owner.AfterChildrenSeblLink(node, ctx);
            }
            protected override void EnterNode(InfPcSeblLink node, TContext ctx)
            {
                owner.EnterNodeSeblLink(node, ctx);
            }
            protected override void ExitNode(InfPcSeblLink node, TContext ctx)
            {
                owner.ExitNodeSeblLink(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcSeblMvLink. Hooks forward with node and ctx unchanged to the methods
        /// ending in SeblMvLink.
        /// </summary>
        private class SeblMvLinkDelegate :  AstDelegate<InfPcSeblMvLink, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public SeblMvLinkDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            protected override void Visit(InfPcSeblMvLink node, TContext ctx)
            {
                owner.VisitSeblMvLink(node, ctx);
            }
            protected override void BeforeChildren(InfPcSeblMvLink node, TContext ctx)
            {
                owner.BeforeChildrenSeblMvLink(node, ctx);
            }
            protected override void AfterChildren(InfPcSeblMvLink node, TContext ctx)
            {
                owner.AfterChildrenSeblMvLink(node, ctx);
            }
            protected override void EnterNode(InfPcSeblMvLink node, TContext ctx)
            {
                owner.EnterNodeSeblMvLink(node, ctx);
            }
            protected override void ExitNode(InfPcSeblMvLink node, TContext ctx)
            {
                owner.ExitNodeSeblMvLink(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcSeblMvLinkRel. Its suffix contains SeblMvLink as a prefix, but the
        /// calls name the full SeblMvLinkRel methods, so the two types do not share provider
        /// methods.
        /// </summary>
        private class SeblMvLinkRelDelegate :  AstDelegate<InfPcSeblMvLinkRel, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public SeblMvLinkRelDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            protected override void Visit(InfPcSeblMvLinkRel node, TContext ctx)
            {
                owner.VisitSeblMvLinkRel(node, ctx);
            }
            protected override void BeforeChildren(InfPcSeblMvLinkRel node, TContext ctx)
            {
                owner.BeforeChildrenSeblMvLinkRel(node, ctx);
            }
            protected override void AfterChildren(InfPcSeblMvLinkRel node, TContext ctx)
            {
                owner.AfterChildrenSeblMvLinkRel(node, ctx);
            }
            protected override void EnterNode(InfPcSeblMvLinkRel node, TContext ctx)
            {
                owner.EnterNodeSeblMvLinkRel(node, ctx);
            }
            protected override void ExitNode(InfPcSeblMvLinkRel node, TContext ctx)
            {
                owner.ExitNodeSeblMvLinkRel(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcSeblSrcInfo. Like every adapter above, it overrides all five hooks, so
        /// every phase AstDelegate raises for this type reaches the provider.
        /// </summary>
        private class SeblSrcInfoDelegate :  AstDelegate<InfPcSeblSrcInfo, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public SeblSrcInfoDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            protected override void Visit(InfPcSeblSrcInfo node, TContext ctx)
            {
                owner.VisitSeblSrcInfo(node, ctx);
            }
            protected override void BeforeChildren(InfPcSeblSrcInfo node, TContext ctx)
            {
                owner.BeforeChildrenSeblSrcInfo(node, ctx);
            }
            protected override void AfterChildren(InfPcSeblSrcInfo node, TContext ctx)
            {
                owner.AfterChildrenSeblSrcInfo(node, ctx);
            }
            protected override void EnterNode(InfPcSeblSrcInfo node, TContext ctx)
            {
                owner.EnterNodeSeblSrcInfo(node, ctx);
            }
            protected override void ExitNode(InfPcSeblSrcInfo node, TContext ctx)
            {
                owner.ExitNodeSeblSrcInfo(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcSession. Session, SessionComponent and SessionExtension each have their
        /// own adapter and their own methods, so handling one of them does not run code for the
        /// others.
        /// </summary>
        private class SessionDelegate :  AstDelegate<InfPcSession, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public SessionDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            /// <summary>
            /// VisitSession gets only the node and ctx. Anything it needs about surrounding nodes
            /// must already be in ctx.
            /// </summary>
            protected override void Visit(InfPcSession node, TContext ctx)
            {
                owner.VisitSession(node, ctx);
            }
            protected override void BeforeChildren(InfPcSession node, TContext ctx)
            {
                owner.BeforeChildrenSession(node, ctx);
            }
            protected override void AfterChildren(InfPcSession node, TContext ctx)
            {
                owner.AfterChildrenSession(node, ctx);
            }
            protected override void EnterNode(InfPcSession node, TContext ctx)
            {
                owner.EnterNodeSession(node, ctx);
            }
            protected override void ExitNode(InfPcSession node, TContext ctx)
            {
                owner.ExitNodeSession(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcSessionComponent, forwarding each hook to the SessionComponent-suffixed
        /// provider method.
        /// </summary>
        private class SessionComponentDelegate :  AstDelegate<InfPcSessionComponent, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public SessionComponentDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            protected override void Visit(InfPcSessionComponent node, TContext ctx)
            {
                owner.VisitSessionComponent(node, ctx);
            }
            protected override void BeforeChildren(InfPcSessionComponent node, TContext ctx)
            {
                owner.BeforeChildrenSessionComponent(node, ctx);
            }
            protected override void AfterChildren(InfPcSessionComponent node, TContext ctx)
            {
                owner.AfterChildrenSessionComponent(node, ctx);
            }
            protected override void EnterNode(InfPcSessionComponent node, TContext ctx)
            {
                owner.EnterNodeSessionComponent(node, ctx);
            }
            protected override void ExitNode(InfPcSessionComponent node, TContext ctx)
            {
                owner.ExitNodeSessionComponent(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcSessionExtension, forwarding each hook to the SessionExtension-suffixed
        /// provider method.
        /// </summary>
        private class SessionExtensionDelegate :  AstDelegate<InfPcSessionExtension, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public SessionExtensionDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            protected override void Visit(InfPcSessionExtension node, TContext ctx)
            {
                owner.VisitSessionExtension(node, ctx);
            }
            protected override void BeforeChildren(InfPcSessionExtension node, TContext ctx)
            {
                owner.BeforeChildrenSessionExtension(node, ctx);
            }
            protected override void AfterChildren(InfPcSessionExtension node, TContext ctx)
            {
                owner.AfterChildrenSessionExtension(node, ctx);
            }
            protected override void EnterNode(InfPcSessionExtension node, TContext ctx)
            {
                owner.EnterNodeSessionExtension(node, ctx);
            }
            protected override void ExitNode(InfPcSessionExtension node, TContext ctx)
            {
                owner.ExitNodeSessionExtension(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for InfPcSessTransformationGroup. Note the suffix here is
        /// SessTransformationGroup, with Sess rather than Session, matching the node type name.
        /// </summary>
        private class SessTransformationGroupDelegate :  AstDelegate<InfPcSessTransformationGroup, TContext> 
        {
            private readonly InfPcDelegateProvider<TContext> owner;
            public SessTransformationGroupDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
            protected override void Visit(InfPcSessTransformationGroup node, TContext ctx)
            {
                owner.VisitSessTransformationGroup(node, ctx);
            }
            protected override void BeforeChildren(InfPcSessTransformationGroup node, TContext ctx)
            {
                owner.BeforeChildrenSessTransformationGroup(node, ctx);
            }
            protected override void AfterChildren(InfPcSessTransformationGroup node, TContext ctx)
            {
                owner.AfterChildrenSessTransformationGroup(node, ctx);
            }
            protected override void EnterNode(InfPcSessTransformationGroup node, TContext ctx)
            {
                owner.EnterNodeSessTransformationGroup(node, ctx);
            }
            protected override void ExitNode(InfPcSessTransformationGroup node, TContext ctx)
            {
                owner.ExitNodeSessTransformationGroup(node, ctx);
            }
        }

        private partial class SessTransformationInstDelegate :  AstDelegate<InfPcSessTransformationInst, TContext> 
        {
            /// <summary>
            /// Provider reference for InfPcSessTransformationInst nodes. Unlike the classes above,
            /// this partial declaration holds only owner and the constructor and declares no hook
            /// overrides.
            /// </summary>
            private readonly InfPcDelegateProvider<TContext> owner;
            /// <summary>
            /// Builds the delegate the same way as the others: the request goes to the AstDelegate
            /// base, then owner is stored.
            /// </summary>
            public SessTransformationInstDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request) 
            { 
                this.owner = owner;
            }
        }
    }
    #endregion
}
