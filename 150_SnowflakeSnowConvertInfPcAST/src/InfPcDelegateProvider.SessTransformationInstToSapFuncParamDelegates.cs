/*
 * Routes visitor callbacks for individual AST node types to the enclosing provider. Each nested
 * class is an AstDelegate bound to one node type. Each overrides five hooks: Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode. Each hook makes a single call on an owner
 * reference to the provider method named by joining the hook name and the node type, passing the
 * node and context through unchanged. The delegates keep no other state and make no decisions, so
 * what happens on a node is settled by the base class and the provider. The context type comes
 * from the outer class, so a provider and its delegates share one TContext.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Snowflake.Etl.AST;

namespace Snowflake.SnowConvert.InfPc.AST;

public abstract partial class InfPcDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    private partial class SessTransformationInstDelegate : AstDelegate<InfPcSessTransformationInst, TContext>
    {
        /// <summary>
        /// The body is one call with no condition, so this delegate never filters
        /// InfPcSessTransformationInst nodes. Whether such a node is handled is decided by the base
        /// class that invokes the hook and by VisitSessTransformationInst on the provider.
        /// </summary>
        protected override void Visit(InfPcSessTransformationInst node, TContext ctx)
        {
            owner.VisitSessTransformationInst(node, ctx);
        }
        /// <summary>
        /// BeforeChildren and AfterChildren go to separate provider methods, and this delegate
        /// keeps nothing between the two calls. Work begun in BeforeChildrenSessTransformationInst
        /// that must be finished later therefore has to be tracked in ctx or the provider.
        /// </summary>
        protected override void BeforeChildren(InfPcSessTransformationInst node, TContext ctx)
        {
            owner.BeforeChildrenSessTransformationInst(node, ctx);
        }
        protected override void AfterChildren(InfPcSessTransformationInst node, TContext ctx)
        {
            owner.AfterChildrenSessTransformationInst(node, ctx);
        }
        /// <summary>
        /// EnterNode and ExitNode form a second pair of hooks, apart from the children pair, and
        /// each has its own provider method. Renaming one of those provider methods breaks this
        /// forwarding at compile time rather than silently.
        /// </summary>
        protected override void EnterNode(InfPcSessTransformationInst node, TContext ctx)
        {
            owner.EnterNodeSessTransformationInst(node, ctx);
        }
        protected override void ExitNode(InfPcSessTransformationInst node, TContext ctx)
        {
            owner.ExitNodeSessTransformationInst(node, ctx);
        }
    }

    /// <summary>
    /// Binds the visitor to InfPcShortcut nodes. The generic argument fixes the node type of every
    /// override below, so VisitShortcut and its siblings receive a typed node and need no cast.
    /// </summary>
    private class ShortcutDelegate : AstDelegate<InfPcShortcut, TContext>
    {
        /// <summary>
        /// The provider that created this delegate. It is readonly, so it is set once in the
        /// constructor and every hook on this instance reaches the same provider for the instance's
        /// whole life.
        /// </summary>
        private readonly InfPcDelegateProvider<TContext> owner;

        /// <summary>
        /// The request is handed straight to the base constructor and is not read here. The
        /// delegate adds only the owner reference to what AstDelegate already holds.
        /// </summary>
        public ShortcutDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        /// <summary>
        /// ctx passes through untouched. Any state that must carry from one Shortcut node to the
        /// next has to live in the context object or in the provider, because this delegate has no
        /// field for it.
        /// </summary>
        protected override void Visit(InfPcShortcut node, TContext ctx)
        {
            owner.VisitShortcut(node, ctx);
        }
        protected override void BeforeChildren(InfPcShortcut node, TContext ctx)
        {
            owner.BeforeChildrenShortcut(node, ctx);
        }
        protected override void AfterChildren(InfPcShortcut node, TContext ctx)
        {
            owner.AfterChildrenShortcut(node, ctx);
        }
        protected override void EnterNode(InfPcShortcut node, TContext ctx)
        {
            owner.EnterNodeShortcut(node, ctx);
        }
        protected override void ExitNode(InfPcShortcut node, TContext ctx)
        {
            owner.ExitNodeShortcut(node, ctx);
        }
    }

    /// <summary>
    /// Same forwarding shape as the other delegates, here for InfPcSourceElement. Being nested in
    /// the provider, it can call the provider's hook methods whatever their access level, since
    /// nested types see the enclosing type's private members.
    /// </summary>
    private class SourceElementDelegate : AstDelegate<InfPcSourceElement, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        /// <summary>
        /// The owner argument is stored without a null check. A null value would surface only as a
        /// NullReferenceException on the first hook forwarded by this instance, not at
        /// construction.
        /// </summary>
        public SourceElementDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        /// <summary>
        /// The name mapping is mechanical: hook name followed by node type name. For example, Visit
        /// on a SourceElement node reaches VisitSourceElement, and ExitNode on the same node
        /// reaches ExitNodeSourceElement.
        /// </summary>
        protected override void Visit(InfPcSourceElement node, TContext ctx)
        {
            owner.VisitSourceElement(node, ctx);
        }
        protected override void BeforeChildren(InfPcSourceElement node, TContext ctx)
        {
            owner.BeforeChildrenSourceElement(node, ctx);
        }
        protected override void AfterChildren(InfPcSourceElement node, TContext ctx)
        {
            owner.AfterChildrenSourceElement(node, ctx);
        }
        protected override void EnterNode(InfPcSourceElement node, TContext ctx)
        {
            owner.EnterNodeSourceElement(node, ctx);
        }
        protected override void ExitNode(InfPcSourceElement node, TContext ctx)
        {
            owner.ExitNodeSourceElement(node, ctx);
        }
    }

    /// <summary>
    /// Handles InfPcSourceField nodes. Like its siblings it has no field besides owner, so one
    /// instance can serve any number of nodes without carrying values from one node to the next.
    /// </summary>
    private class SourceFieldDelegate : AstDelegate<InfPcSourceField, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public SourceFieldDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        /// <summary>
        /// Each of the five overrides is a single statement. A change to how source fields are
        /// processed therefore belongs in the provider's SourceField methods, not in this class.
        /// </summary>
        protected override void Visit(InfPcSourceField node, TContext ctx)
        {
            owner.VisitSourceField(node, ctx);
        }
        protected override void BeforeChildren(InfPcSourceField node, TContext ctx)
        {
            owner.BeforeChildrenSourceField(node, ctx);
        }
        protected override void AfterChildren(InfPcSourceField node, TContext ctx)
        {
            owner.AfterChildrenSourceField(node, ctx);
        }
        protected override void EnterNode(InfPcSourceField node, TContext ctx)
        {
            owner.EnterNodeSourceField(node, ctx);
        }
        protected override void ExitNode(InfPcSourceField node, TContext ctx)
        {
            owner.ExitNodeSourceField(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcStartOptions nodes. It is private and nested, so only code inside
    /// InfPcDelegateProvider can construct it.
    /// </summary>
    private class StartOptionsDelegate : AstDelegate<InfPcStartOptions, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        /// <summary>
        /// Assigning owner is the constructor's only work beyond the base call, so no provider
        /// method runs while the delegate is being built.
        /// </summary>
        public StartOptionsDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        /// <summary>
        /// There is no try or catch here. An exception thrown by VisitStartOptions propagates
        /// straight out of this override to whatever invoked the hook.
        /// </summary>
        protected override void Visit(InfPcStartOptions node, TContext ctx)
        {
            owner.VisitStartOptions(node, ctx);
        }
        protected override void BeforeChildren(InfPcStartOptions node, TContext ctx)
        {
            owner.BeforeChildrenStartOptions(node, ctx);
        }
        protected override void AfterChildren(InfPcStartOptions node, TContext ctx)
        {
            owner.AfterChildrenStartOptions(node, ctx);
        }
        protected override void EnterNode(InfPcStartOptions node, TContext ctx)
        {
            owner.EnterNodeStartOptions(node, ctx);
        }
        protected override void ExitNode(InfPcStartOptions node, TContext ctx)
        {
            owner.ExitNodeStartOptions(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcTarget nodes. TargetField, TargetIndex and TargetLoadOrder each have their
    /// own delegate, so these Target hooks reach only the Target methods on the provider and never
    /// those of the other three types.
    /// </summary>
    private class TargetDelegate : AstDelegate<InfPcTarget, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public TargetDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        /// <summary>
        /// The override returns void, like every hook in this file. Results can flow back only
        /// through side effects on ctx or on the provider.
        /// </summary>
        protected override void Visit(InfPcTarget node, TContext ctx)
        {
            owner.VisitTarget(node, ctx);
        }
        protected override void BeforeChildren(InfPcTarget node, TContext ctx)
        {
            owner.BeforeChildrenTarget(node, ctx);
        }
        protected override void AfterChildren(InfPcTarget node, TContext ctx)
        {
            owner.AfterChildrenTarget(node, ctx);
        }
        protected override void EnterNode(InfPcTarget node, TContext ctx)
        {
            owner.EnterNodeTarget(node, ctx);
        }
        protected override void ExitNode(InfPcTarget node, TContext ctx)
        {
            owner.ExitNodeTarget(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcTargetField nodes. Its methods mirror the Target delegate's but call
    /// TargetField-named provider methods, so target-level and field-level handling can differ.
    /// </summary>
    private class TargetFieldDelegate : AstDelegate<InfPcTargetField, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public TargetFieldDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        /// <summary>
        /// For a TargetField node, Visit reaches VisitTargetField and EnterNode reaches
        /// EnterNodeTargetField. No other provider method is touched by this class.
        /// </summary>
        protected override void Visit(InfPcTargetField node, TContext ctx)
        {
            owner.VisitTargetField(node, ctx);
        }
        protected override void BeforeChildren(InfPcTargetField node, TContext ctx)
        {
            owner.BeforeChildrenTargetField(node, ctx);
        }
        protected override void AfterChildren(InfPcTargetField node, TContext ctx)
        {
            owner.AfterChildrenTargetField(node, ctx);
        }
        protected override void EnterNode(InfPcTargetField node, TContext ctx)
        {
            owner.EnterNodeTargetField(node, ctx);
        }
        protected override void ExitNode(InfPcTargetField node, TContext ctx)
        {
            owner.ExitNodeTargetField(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcTargetIndex nodes. To add handling for a new node type, follow this shape:
    /// a class deriving from AstDelegate for that type, an owner field, this constructor, and five
    /// provider methods named hook plus type.
    /// </summary>
    private class TargetIndexDelegate : AstDelegate<InfPcTargetIndex, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public TargetIndexDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        /// <summary>
        /// The node is passed on as the same reference the base class supplied, so changes the
        /// provider makes to it are made on that node itself.
        /// </summary>
        protected override void Visit(InfPcTargetIndex node, TContext ctx)
        {
            owner.VisitTargetIndex(node, ctx);
        }
        protected override void BeforeChildren(InfPcTargetIndex node, TContext ctx)
        {
            owner.BeforeChildrenTargetIndex(node, ctx);
        }
        protected override void AfterChildren(InfPcTargetIndex node, TContext ctx)
        {
            owner.AfterChildrenTargetIndex(node, ctx);
        }
        protected override void EnterNode(InfPcTargetIndex node, TContext ctx)
        {
            owner.EnterNodeTargetIndex(node, ctx);
        }
        protected override void ExitNode(InfPcTargetIndex node, TContext ctx)
        {
            owner.ExitNodeTargetIndex(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcTargetLoadOrder nodes. It is constructed with a provider and a request,
    /// and it keeps the provider for forwarding.
    /// </summary>
    private class TargetLoadOrderDelegate : AstDelegate<InfPcTargetLoadOrder, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public TargetLoadOrderDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcTargetLoadOrder node, TContext ctx)
        {
            owner.VisitTargetLoadOrder(node, ctx);
        }
        protected override void BeforeChildren(InfPcTargetLoadOrder node, TContext ctx)
        {
            // If BeforeChildrenTargetLoadOrder is left as a no-op in the provider, this call still
            // happens and simply does nothing. The delegate cannot tell which provider methods do
            // real work.
            owner.BeforeChildrenTargetLoadOrder(node, ctx);
        }
        protected override void AfterChildren(InfPcTargetLoadOrder node, TContext ctx)
        {
            owner.AfterChildrenTargetLoadOrder(node, ctx);
        }
        protected override void EnterNode(InfPcTargetLoadOrder node, TContext ctx)
        {
            owner.EnterNodeTargetLoadOrder(node, ctx);
        }
        protected override void ExitNode(InfPcTargetLoadOrder node, TContext ctx)
        {
            owner.ExitNodeTargetLoadOrder(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcTask nodes. Like all the delegates it derives from AstDelegate with the
    /// outer TContext, so the context a provider receives has the same type whichever node type
    /// triggered the hook.
    /// </summary>
    private class TaskDelegate : AstDelegate<InfPcTask, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public TaskDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        /// <summary>
        /// Forwards to VisitTask only. InfPcTaskInstance nodes go through TaskInstanceDelegate
        /// instead, so code added here does not run for them.
        /// </summary>
        protected override void Visit(InfPcTask node, TContext ctx)
        {
            owner.VisitTask(node, ctx);
        }
        protected override void BeforeChildren(InfPcTask node, TContext ctx)
        {
            owner.BeforeChildrenTask(node, ctx);
        }
        protected override void AfterChildren(InfPcTask node, TContext ctx)
        {
            owner.AfterChildrenTask(node, ctx);
        }
        protected override void EnterNode(InfPcTask node, TContext ctx)
        {
            owner.EnterNodeTask(node, ctx);
        }
        protected override void ExitNode(InfPcTask node, TContext ctx)
        {
            owner.ExitNodeTask(node, ctx);
        }
    }

    /// <summary>
    /// Kept separate from TaskDelegate, so InfPcTask and InfPcTaskInstance nodes reach distinct
    /// provider methods even where the provider handles them alike.
    /// </summary>
    private class TaskInstanceDelegate : AstDelegate<InfPcTaskInstance, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public TaskInstanceDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcTaskInstance node, TContext ctx)
        {
            owner.VisitTaskInstance(node, ctx);
        }
        /// <summary>
        /// The child hooks for a task instance map to BeforeChildrenTaskInstance and
        /// AfterChildrenTaskInstance. Neither call depends on anything done in the other.
        /// </summary>
        protected override void BeforeChildren(InfPcTaskInstance node, TContext ctx)
        {
            owner.BeforeChildrenTaskInstance(node, ctx);
        }
        protected override void AfterChildren(InfPcTaskInstance node, TContext ctx)
        {
            owner.AfterChildrenTaskInstance(node, ctx);
        }
        protected override void EnterNode(InfPcTaskInstance node, TContext ctx)
        {
            owner.EnterNodeTaskInstance(node, ctx);
        }
        protected override void ExitNode(InfPcTaskInstance node, TContext ctx)
        {
            owner.ExitNodeTaskInstance(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcTimer nodes. The pattern is identical to the other delegates, so any
    /// behavior specific to a timer must be written in the provider's Timer methods.
    /// </summary>
    private class TimerDelegate : AstDelegate<InfPcTimer, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public TimerDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcTimer node, TContext ctx)
        {
            // One call and return. The override neither inspects the node nor reads ctx before
            // forwarding, so the provider sees exactly what the base class passed.
            owner.VisitTimer(node, ctx);
        }
        protected override void BeforeChildren(InfPcTimer node, TContext ctx)
        {
            owner.BeforeChildrenTimer(node, ctx);
        }
        protected override void AfterChildren(InfPcTimer node, TContext ctx)
        {
            owner.AfterChildrenTimer(node, ctx);
        }
        protected override void EnterNode(InfPcTimer node, TContext ctx)
        {
            owner.EnterNodeTimer(node, ctx);
        }
        protected override void ExitNode(InfPcTimer node, TContext ctx)
        {
            owner.ExitNodeTimer(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcTransformation nodes. TransformField, TransformFieldAttrDef and
    /// TransformResourceRef have their own delegates, so these hooks carry only
    /// transformation-level calls.
    /// </summary>
    private class TransformationDelegate : AstDelegate<InfPcTransformation, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public TransformationDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcTransformation node, TContext ctx)
        {
            // Visit on a Transformation node reaches VisitTransformation. The node stays typed as
            // InfPcTransformation, so the provider method can use its members directly.
            owner.VisitTransformation(node, ctx);
        }
        protected override void BeforeChildren(InfPcTransformation node, TContext ctx)
        {
            owner.BeforeChildrenTransformation(node, ctx);
        }
        protected override void AfterChildren(InfPcTransformation node, TContext ctx)
        {
            owner.AfterChildrenTransformation(node, ctx);
        }
        protected override void EnterNode(InfPcTransformation node, TContext ctx)
        {
            owner.EnterNodeTransformation(node, ctx);
        }
        protected override void ExitNode(InfPcTransformation node, TContext ctx)
        {
            owner.ExitNodeTransformation(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcTransformField nodes. The owner reference is the only state, so sharing
    /// one instance across many field nodes keeps no per-field data.
    /// </summary>
    private class TransformFieldDelegate : AstDelegate<InfPcTransformField, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public TransformFieldDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcTransformField node, TContext ctx)
        {
            owner.VisitTransformField(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenTransformField and AfterChildrenTransformField are reached through
        /// distinct overrides. The provider can bracket work around a field's children without this
        /// class knowing about it.
        /// </summary>
        protected override void BeforeChildren(InfPcTransformField node, TContext ctx)
        {
            owner.BeforeChildrenTransformField(node, ctx);
        }
        protected override void AfterChildren(InfPcTransformField node, TContext ctx)
        {
            owner.AfterChildrenTransformField(node, ctx);
        }
        protected override void EnterNode(InfPcTransformField node, TContext ctx)
        {
            owner.EnterNodeTransformField(node, ctx);
        }
        protected override void ExitNode(InfPcTransformField node, TContext ctx)
        {
            owner.ExitNodeTransformField(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcTransformFieldAttrDef nodes. The provider method names are built from the
    /// same type suffix, for example VisitTransformFieldAttrDef and ExitNodeTransformFieldAttrDef.
    /// </summary>
    private class TransformFieldAttrDefDelegate : AstDelegate<InfPcTransformFieldAttrDef, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public TransformFieldAttrDefDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcTransformFieldAttrDef node, TContext ctx)
        {
            owner.VisitTransformFieldAttrDef(node, ctx);
        }
        protected override void BeforeChildren(InfPcTransformFieldAttrDef node, TContext ctx)
        {
            owner.BeforeChildrenTransformFieldAttrDef(node, ctx);
        }
        protected override void AfterChildren(InfPcTransformFieldAttrDef node, TContext ctx)
        {
            owner.AfterChildrenTransformFieldAttrDef(node, ctx);
        }
        protected override void EnterNode(InfPcTransformFieldAttrDef node, TContext ctx)
        {
            // EnterNode goes only to EnterNodeTransformFieldAttrDef. Whether it runs before or
            // after the child hooks is up to the base class, not to this delegate.
            owner.EnterNodeTransformFieldAttrDef(node, ctx);
        }
        protected override void ExitNode(InfPcTransformFieldAttrDef node, TContext ctx)
        {
            owner.ExitNodeTransformFieldAttrDef(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcTransformResourceRef nodes. It forwards all five hooks and overrides
    /// nothing else from AstDelegate.
    /// </summary>
    private class TransformResourceRefDelegate : AstDelegate<InfPcTransformResourceRef, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public TransformResourceRefDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcTransformResourceRef node, TContext ctx)
        {
            // A single forwarding call. Renaming VisitTransformResourceRef on the provider means
            // changing this line too, or the build fails.
            owner.VisitTransformResourceRef(node, ctx);
        }
        protected override void BeforeChildren(InfPcTransformResourceRef node, TContext ctx)
        {
            owner.BeforeChildrenTransformResourceRef(node, ctx);
        }
        protected override void AfterChildren(InfPcTransformResourceRef node, TContext ctx)
        {
            owner.AfterChildrenTransformResourceRef(node, ctx);
        }
        protected override void EnterNode(InfPcTransformResourceRef node, TContext ctx)
        {
            owner.EnterNodeTransformResourceRef(node, ctx);
        }
        protected override void ExitNode(InfPcTransformResourceRef node, TContext ctx)
        {
            owner.ExitNodeTransformResourceRef(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcValuePair nodes. The owner field is readonly and private, so no code
    /// outside this class can redirect its hooks to another provider.
    /// </summary>
    private class ValuePairDelegate : AstDelegate<InfPcValuePair, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public ValuePairDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcValuePair node, TContext ctx)
        {
            // For a ValuePair node, Visit reaches VisitValuePair with the same node and ctx. No
            // value is computed or altered on the way.
            owner.VisitValuePair(node, ctx);
        }
        protected override void BeforeChildren(InfPcValuePair node, TContext ctx)
        {
            owner.BeforeChildrenValuePair(node, ctx);
        }
        protected override void AfterChildren(InfPcValuePair node, TContext ctx)
        {
            owner.AfterChildrenValuePair(node, ctx);
        }
        protected override void EnterNode(InfPcValuePair node, TContext ctx)
        {
            owner.EnterNodeValuePair(node, ctx);
        }
        protected override void ExitNode(InfPcValuePair node, TContext ctx)
        {
            owner.ExitNodeValuePair(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcWorkflow nodes. Workflow, WorkflowEvent, WorkflowLink, WorkflowVariable
    /// and Worklet each have their own delegate, so each node type reaches its own provider
    /// methods.
    /// </summary>
    private class WorkflowDelegate : AstDelegate<InfPcWorkflow, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public WorkflowDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcWorkflow node, TContext ctx)
        {
            owner.VisitWorkflow(node, ctx);
        }
        protected override void BeforeChildren(InfPcWorkflow node, TContext ctx)
        {
            // Work the provider starts in BeforeChildrenWorkflow must be kept in ctx or the
            // provider until AfterChildrenWorkflow, because this delegate keeps no state between
            // the two calls.
            owner.BeforeChildrenWorkflow(node, ctx);
        }
        protected override void AfterChildren(InfPcWorkflow node, TContext ctx)
        {
            owner.AfterChildrenWorkflow(node, ctx);
        }
        protected override void EnterNode(InfPcWorkflow node, TContext ctx)
        {
            owner.EnterNodeWorkflow(node, ctx);
        }
        protected override void ExitNode(InfPcWorkflow node, TContext ctx)
        {
            owner.ExitNodeWorkflow(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcWorkflowEvent nodes. It does not distinguish between event nodes, so any
    /// per-event branching must be done in the provider's WorkflowEvent methods.
    /// </summary>
    private class WorkflowEventDelegate : AstDelegate<InfPcWorkflowEvent, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public WorkflowEventDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcWorkflowEvent node, TContext ctx)
        {
            // One call with no guard. A null node or ctx is passed on as is and is handled, or
            // not, by VisitWorkflowEvent.
            owner.VisitWorkflowEvent(node, ctx);
        }
        protected override void BeforeChildren(InfPcWorkflowEvent node, TContext ctx)
        {
            owner.BeforeChildrenWorkflowEvent(node, ctx);
        }
        protected override void AfterChildren(InfPcWorkflowEvent node, TContext ctx)
        {
            owner.AfterChildrenWorkflowEvent(node, ctx);
        }
        protected override void EnterNode(InfPcWorkflowEvent node, TContext ctx)
        {
            owner.EnterNodeWorkflowEvent(node, ctx);
        }
        protected override void ExitNode(InfPcWorkflowEvent node, TContext ctx)
        {
            owner.ExitNodeWorkflowEvent(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcWorkflowLink nodes. It calls only the five WorkflowLink-named provider
    /// methods.
    /// </summary>
    private class WorkflowLinkDelegate : AstDelegate<InfPcWorkflowLink, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public WorkflowLinkDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcWorkflowLink node, TContext ctx)
        {
            // Visit on a WorkflowLink node maps to VisitWorkflowLink, following the same
            // hook-plus-type rule as every other delegate here.
            owner.VisitWorkflowLink(node, ctx);
        }
        protected override void BeforeChildren(InfPcWorkflowLink node, TContext ctx)
        {
            owner.BeforeChildrenWorkflowLink(node, ctx);
        }
        protected override void AfterChildren(InfPcWorkflowLink node, TContext ctx)
        {
            owner.AfterChildrenWorkflowLink(node, ctx);
        }
        protected override void EnterNode(InfPcWorkflowLink node, TContext ctx)
        {
            owner.EnterNodeWorkflowLink(node, ctx);
        }
        protected override void ExitNode(InfPcWorkflowLink node, TContext ctx)
        {
            owner.ExitNodeWorkflowLink(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcWorkflowVariable nodes. The constructor signature matches its siblings',
    /// so every delegate here is built from a provider and a VisitorRequest.
    /// </summary>
    private class WorkflowVariableDelegate : AstDelegate<InfPcWorkflowVariable, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public WorkflowVariableDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcWorkflowVariable node, TContext ctx)
        {
            owner.VisitWorkflowVariable(node, ctx);
        }
        protected override void BeforeChildren(InfPcWorkflowVariable node, TContext ctx)
        {
            owner.BeforeChildrenWorkflowVariable(node, ctx);
        }
        /// <summary>
        /// AfterChildren forwards to AfterChildrenWorkflowVariable. It neither returns nor records
        /// anything, so the provider's side effects are its only result.
        /// </summary>
        protected override void AfterChildren(InfPcWorkflowVariable node, TContext ctx)
        {
            owner.AfterChildrenWorkflowVariable(node, ctx);
        }
        protected override void EnterNode(InfPcWorkflowVariable node, TContext ctx)
        {
            owner.EnterNodeWorkflowVariable(node, ctx);
        }
        protected override void ExitNode(InfPcWorkflowVariable node, TContext ctx)
        {
            owner.ExitNodeWorkflowVariable(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcWorklet nodes. It is separate from WorkflowDelegate, so worklet and
    /// workflow handling can diverge without either delegate changing.
    /// </summary>
    private class WorkletDelegate : AstDelegate<InfPcWorklet, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public WorkletDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcWorklet node, TContext ctx)
        {
            // Visit on a Worklet node reaches VisitWorklet, and any exception it throws passes
            // straight through this override.
            owner.VisitWorklet(node, ctx);
        }
        protected override void BeforeChildren(InfPcWorklet node, TContext ctx)
        {
            owner.BeforeChildrenWorklet(node, ctx);
        }
        protected override void AfterChildren(InfPcWorklet node, TContext ctx)
        {
            owner.AfterChildrenWorklet(node, ctx);
        }
        protected override void EnterNode(InfPcWorklet node, TContext ctx)
        {
            owner.EnterNodeWorklet(node, ctx);
        }
        protected override void ExitNode(InfPcWorklet node, TContext ctx)
        {
            owner.ExitNodeWorklet(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcXmlInfo nodes. XmlText nodes use XmlTextDelegate, so the two node types
    /// reach separate provider methods.
    /// </summary>
    private class XmlInfoDelegate : AstDelegate<InfPcXmlInfo, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public XmlInfoDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcXmlInfo node, TContext ctx)
        {
            // ctx is the outer TContext, unchanged, so XmlInfo handling in the provider shares
            // state with every other node type's handling through the same context object.
            owner.VisitXmlInfo(node, ctx);
        }
        protected override void BeforeChildren(InfPcXmlInfo node, TContext ctx)
        {
            owner.BeforeChildrenXmlInfo(node, ctx);
        }
        protected override void AfterChildren(InfPcXmlInfo node, TContext ctx)
        {
            owner.AfterChildrenXmlInfo(node, ctx);
        }
        protected override void EnterNode(InfPcXmlInfo node, TContext ctx)
        {
            owner.EnterNodeXmlInfo(node, ctx);
        }
        protected override void ExitNode(InfPcXmlInfo node, TContext ctx)
        {
            owner.ExitNodeXmlInfo(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcXmlText nodes. As with the rest, it adds no behavior beyond routing each
    /// hook to its provider counterpart.
    /// </summary>
    private class XmlTextDelegate : AstDelegate<InfPcXmlText, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public XmlTextDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcXmlText node, TContext ctx)
        {
            owner.VisitXmlText(node, ctx);
        }
        protected override void BeforeChildren(InfPcXmlText node, TContext ctx)
        {
            owner.BeforeChildrenXmlText(node, ctx);
        }
        protected override void AfterChildren(InfPcXmlText node, TContext ctx)
        {
            owner.AfterChildrenXmlText(node, ctx);
        }
        protected override void EnterNode(InfPcXmlText node, TContext ctx)
        {
            // EnterNode maps to EnterNodeXmlText, and ExitNode below maps to ExitNodeXmlText. A
            // provider pairing work across the two uses exactly these names.
            owner.EnterNodeXmlText(node, ctx);
        }
        protected override void ExitNode(InfPcXmlText node, TContext ctx)
        {
            owner.ExitNodeXmlText(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcErpInfo nodes. It holds the provider reference it was given and routes
    /// hooks to the ErpInfo-named methods.
    /// </summary>
    private class ErpInfoDelegate : AstDelegate<InfPcErpInfo, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public ErpInfoDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcErpInfo node, TContext ctx)
        {
            // Visit on an ErpInfo node reaches VisitErpInfo with the node already typed as
            // InfPcErpInfo.
            owner.VisitErpInfo(node, ctx);
        }
        protected override void BeforeChildren(InfPcErpInfo node, TContext ctx)
        {
            owner.BeforeChildrenErpInfo(node, ctx);
        }
        protected override void AfterChildren(InfPcErpInfo node, TContext ctx)
        {
            owner.AfterChildrenErpInfo(node, ctx);
        }
        protected override void EnterNode(InfPcErpInfo node, TContext ctx)
        {
            owner.EnterNodeErpInfo(node, ctx);
        }
        protected override void ExitNode(InfPcErpInfo node, TContext ctx)
        {
            owner.ExitNodeErpInfo(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcSapCodeBlock nodes. All logic for such nodes lives in the provider's
    /// SapCodeBlock methods, since this class only forwards.
    /// </summary>
    private class SapCodeBlockDelegate : AstDelegate<InfPcSapCodeBlock, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public SapCodeBlockDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcSapCodeBlock node, TContext ctx)
        {
            owner.VisitSapCodeBlock(node, ctx);
        }
        protected override void BeforeChildren(InfPcSapCodeBlock node, TContext ctx)
        {
            // BeforeChildrenSapCodeBlock is called with the same node and ctx that Visit would
            // receive. The delegate does not alter either between hooks.
            owner.BeforeChildrenSapCodeBlock(node, ctx);
        }
        protected override void AfterChildren(InfPcSapCodeBlock node, TContext ctx)
        {
            owner.AfterChildrenSapCodeBlock(node, ctx);
        }
        protected override void EnterNode(InfPcSapCodeBlock node, TContext ctx)
        {
            owner.EnterNodeSapCodeBlock(node, ctx);
        }
        protected override void ExitNode(InfPcSapCodeBlock node, TContext ctx)
        {
            owner.ExitNodeSapCodeBlock(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcSapFuncInstanceParam nodes. InfPcSapFuncInstanceParamFld and
    /// InfPcSapFuncParam have their own delegates, so these three closely named types reach
    /// distinct provider methods.
    /// </summary>
    private class SapFuncInstanceParamDelegate : AstDelegate<InfPcSapFuncInstanceParam, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public SapFuncInstanceParamDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcSapFuncInstanceParam node, TContext ctx)
        {
            // The suffix must match exactly: Visit here reaches VisitSapFuncInstanceParam, not
            // VisitSapFuncInstanceParamFld or VisitSapFuncParam.
            owner.VisitSapFuncInstanceParam(node, ctx);
        }
        protected override void BeforeChildren(InfPcSapFuncInstanceParam node, TContext ctx)
        {
            owner.BeforeChildrenSapFuncInstanceParam(node, ctx);
        }
        protected override void AfterChildren(InfPcSapFuncInstanceParam node, TContext ctx)
        {
            owner.AfterChildrenSapFuncInstanceParam(node, ctx);
        }
        protected override void EnterNode(InfPcSapFuncInstanceParam node, TContext ctx)
        {
            owner.EnterNodeSapFuncInstanceParam(node, ctx);
        }
        protected override void ExitNode(InfPcSapFuncInstanceParam node, TContext ctx)
        {
            owner.ExitNodeSapFuncInstanceParam(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcSapFuncInstanceParamFld nodes. Its provider methods end in
    /// SapFuncInstanceParamFld, for example ExitNodeSapFuncInstanceParamFld.
    /// </summary>
    private class SapFuncInstanceParamFldDelegate : AstDelegate<InfPcSapFuncInstanceParamFld, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public SapFuncInstanceParamFldDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcSapFuncInstanceParamFld node, TContext ctx)
        {
            // A single forwarding call. The node is typed as InfPcSapFuncInstanceParamFld, so the
            // provider method can read its members without a cast.
            owner.VisitSapFuncInstanceParamFld(node, ctx);
        }
        protected override void BeforeChildren(InfPcSapFuncInstanceParamFld node, TContext ctx)
        {
            owner.BeforeChildrenSapFuncInstanceParamFld(node, ctx);
        }
        protected override void AfterChildren(InfPcSapFuncInstanceParamFld node, TContext ctx)
        {
            owner.AfterChildrenSapFuncInstanceParamFld(node, ctx);
        }
        protected override void EnterNode(InfPcSapFuncInstanceParamFld node, TContext ctx)
        {
            owner.EnterNodeSapFuncInstanceParamFld(node, ctx);
        }
        protected override void ExitNode(InfPcSapFuncInstanceParamFld node, TContext ctx)
        {
            owner.ExitNodeSapFuncInstanceParamFld(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for InfPcSapFuncParam nodes. It follows the same readonly-owner and constructor
    /// pattern as every other delegate in the provider.
    /// </summary>
    private class SapFuncParamDelegate : AstDelegate<InfPcSapFuncParam, TContext>
    {
        private readonly InfPcDelegateProvider<TContext> owner;

        public SapFuncParamDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;        
        }
        protected override void Visit(InfPcSapFuncParam node, TContext ctx)
        {
            // Visit on a SapFuncParam node reaches VisitSapFuncParam. As with every override here,
            // the node and ctx pass through unchanged and nothing is returned.
            owner.VisitSapFuncParam(node, ctx);
        }
        protected override void BeforeChildren(InfPcSapFuncParam node, TContext ctx)
        {
            owner.BeforeChildrenSapFuncParam(node, ctx);
        }
        protected override void AfterChildren(InfPcSapFuncParam node, TContext ctx)
        {
            owner.AfterChildrenSapFuncParam(node, ctx);
        }
        protected override void EnterNode(InfPcSapFuncParam node, TContext ctx)
        {
            owner.EnterNodeSapFuncParam(node, ctx);
        }
        protected override void ExitNode(InfPcSapFuncParam node, TContext ctx)
        {
            owner.ExitNodeSapFuncParam(node, ctx);
        }
    }
}
