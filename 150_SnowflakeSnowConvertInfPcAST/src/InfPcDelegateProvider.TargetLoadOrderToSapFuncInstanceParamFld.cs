/*
 * Declares overridable hooks for a run of InfPc AST node types, and the visitor finds them through
 * DelegateRequest attributes. Each attribute pairs an integer id, shared by every hook of one node
 * type, with a traversal phase from VisitorRequest. No hook does any work of its own: each passes
 * the node and context straight to the handler for the same phase of a broader category. That
 * category is Compound for most types and BasePipelineElement for InfPcTransformation. A subclass
 * can change a whole category by overriding the category handler, or change one node type in one
 * phase by overriding just that hook. TContext is handed through unchanged, so any state a
 * traversal shares has to live in that object.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public abstract partial class InfPcDelegateProvider<TContext>
        : DelegateProviderBase<TContext>
    {

        /// <summary>
        /// Id 55 ties these hooks to InfPcTargetLoadOrder, which has four phases in this file, with
        /// no Visit entry. Each one falls back to the Compound handler for the same phase, so this
        /// type behaves exactly like any other compound until one of these hooks is overridden.
        /// </summary>
        [DelegateRequest(55, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTargetLoadOrder(InfPcTargetLoadOrder node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        /// <summary>
        /// Overriding only this phase leaves the other three InfPcTargetLoadOrder hooks on the
        /// Compound path. The node's handling can therefore be changed in one phase without
        /// touching the rest.
        /// </summary>
        [DelegateRequest(55, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTargetLoadOrder(InfPcTargetLoadOrder node, TContext ctx){AfterChildrenCompound(node, ctx);}

        /// <summary>
        /// The default body is just the call to EnterNodeCompound. An override that does not call
        /// base drops the Compound enter logic for InfPcTargetLoadOrder nodes, while other compound
        /// types keep it.
        /// </summary>
        [DelegateRequest(55, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTargetLoadOrder(InfPcTargetLoadOrder node, TContext ctx){EnterNodeCompound(node, ctx);}

        [DelegateRequest(55, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTargetLoadOrder(InfPcTargetLoadOrder node, TContext ctx){ExitNodeCompound(node, ctx);}

        /// <summary>
        /// Id 56 groups every InfPcTask hook. Unlike the id 55 group, it includes a Visit phase,
        /// which forwards to VisitCompound.
        /// </summary>
        [DelegateRequest(56, VisitorRequest.Visit)]
        protected virtual void VisitTask(InfPcTask node, TContext ctx){VisitCompound(node, ctx);}

        /// <summary>
        /// The attribute's id and phase are what the visitor matches on. Renaming this method
        /// leaves that routing as it is, but changing the id would move the hook to another node
        /// type's group.
        /// </summary>
        [DelegateRequest(56, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTask(InfPcTask node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(56, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTask(InfPcTask node, TContext ctx){AfterChildrenCompound(node, ctx);}

        [DelegateRequest(56, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTask(InfPcTask node, TContext ctx){EnterNodeCompound(node, ctx);}

        /// <summary>
        /// This is the last of the five InfPcTask phases. Like the others, it forwards to the
        /// Compound handler of the same name, so the Compound overrides govern tasks by default.
        /// </summary>
        [DelegateRequest(56, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTask(InfPcTask node, TContext ctx){ExitNodeCompound(node, ctx);}

        /// <summary>
        /// InfPcTaskInstance gets its own id, 57, even though its defaults match InfPcTask's. A
        /// subclass can therefore treat a task definition and a task instance differently by
        /// overriding one group and not the other.
        /// </summary>
        [DelegateRequest(57, VisitorRequest.Visit)]
        protected virtual void VisitTaskInstance(InfPcTaskInstance node, TContext ctx){VisitCompound(node, ctx);}

        [DelegateRequest(57, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTaskInstance(InfPcTaskInstance node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(57, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTaskInstance(InfPcTaskInstance node, TContext ctx){AfterChildrenCompound(node, ctx);}

        [DelegateRequest(57, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTaskInstance(InfPcTaskInstance node, TContext ctx){EnterNodeCompound(node, ctx);}

        [DelegateRequest(57, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTaskInstance(InfPcTaskInstance node, TContext ctx){ExitNodeCompound(node, ctx);}

        /// <summary>
        /// Id 58 covers InfPcTimer with the usual five Compound-forwarding phases. Customising
        /// timers alone means overriding these hooks rather than the shared Compound handlers.
        /// </summary>
        [DelegateRequest(58, VisitorRequest.Visit)]
        protected virtual void VisitTimer(InfPcTimer node, TContext ctx){VisitCompound(node, ctx);}

        [DelegateRequest(58, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimer(InfPcTimer node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(58, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimer(InfPcTimer node, TContext ctx){AfterChildrenCompound(node, ctx);}

        [DelegateRequest(58, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimer(InfPcTimer node, TContext ctx){EnterNodeCompound(node, ctx);}

        [DelegateRequest(58, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimer(InfPcTimer node, TContext ctx){ExitNodeCompound(node, ctx);}

        /// <summary>
        /// Id 59 is the one group here that forwards to the BasePipelineElement handlers instead of
        /// Compound. Compound overrides therefore never reach InfPcTransformation through these
        /// defaults; to change it, override the BasePipelineElement family or these hooks directly.
        /// </summary>
        [DelegateRequest(59, VisitorRequest.Visit)]
        protected virtual void VisitTransformation(InfPcTransformation node, TContext ctx){VisitBasePipelineElement(node, ctx);}

        /// <summary>
        /// All five phases for id 59 use the BasePipelineElement family. Sending one of them to
        /// Compound would split the handling of a single transformation node across two handler
        /// sets.
        /// </summary>
        [DelegateRequest(59, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTransformation(InfPcTransformation node, TContext ctx){BeforeChildrenBasePipelineElement(node, ctx);}

        [DelegateRequest(59, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTransformation(InfPcTransformation node, TContext ctx){AfterChildrenBasePipelineElement(node, ctx);}

        [DelegateRequest(59, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTransformation(InfPcTransformation node, TContext ctx){EnterNodeBasePipelineElement(node, ctx);}

        /// <summary>
        /// The exit phase also stays on the BasePipelineElement family. Any state opened in
        /// EnterNodeBasePipelineElement is therefore closed by its own counterpart.
        /// </summary>
        [DelegateRequest(59, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTransformation(InfPcTransformation node, TContext ctx){ExitNodeBasePipelineElement(node, ctx);}

        /// <summary>
        /// InfPcTransformField, id 60, goes back to the Compound family. A field inside a
        /// transformation is handled as a plain compound, not as a pipeline element.
        /// </summary>
        [DelegateRequest(60, VisitorRequest.Visit)]
        protected virtual void VisitTransformField(InfPcTransformField node, TContext ctx){VisitCompound(node, ctx);}

        [DelegateRequest(60, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTransformField(InfPcTransformField node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(60, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTransformField(InfPcTransformField node, TContext ctx){AfterChildrenCompound(node, ctx);}

        [DelegateRequest(60, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTransformField(InfPcTransformField node, TContext ctx){EnterNodeCompound(node, ctx);}

        [DelegateRequest(60, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTransformField(InfPcTransformField node, TContext ctx){ExitNodeCompound(node, ctx);}

        /// <summary>
        /// Id 61 is for InfPcTransformFieldAttrDef, which has its own group separate from
        /// InfPcTransformField. Attribute definitions can thus be handled apart from the fields
        /// that carry them.
        /// </summary>
        [DelegateRequest(61, VisitorRequest.Visit)]
        protected virtual void VisitTransformFieldAttrDef(InfPcTransformFieldAttrDef node, TContext ctx){VisitCompound(node, ctx);}

        [DelegateRequest(61, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTransformFieldAttrDef(InfPcTransformFieldAttrDef node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(61, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTransformFieldAttrDef(InfPcTransformFieldAttrDef node, TContext ctx){AfterChildrenCompound(node, ctx);}

        [DelegateRequest(61, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTransformFieldAttrDef(InfPcTransformFieldAttrDef node, TContext ctx){EnterNodeCompound(node, ctx);}

        [DelegateRequest(61, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTransformFieldAttrDef(InfPcTransformFieldAttrDef node, TContext ctx){ExitNodeCompound(node, ctx);}

        /// <summary>
        /// Id 62 routes InfPcTransformResourceRef through the Compound handlers. An override here
        /// affects only resource references, not the transformation that holds them.
        /// </summary>
        [DelegateRequest(62, VisitorRequest.Visit)]
        protected virtual void VisitTransformResourceRef(InfPcTransformResourceRef node, TContext ctx){VisitCompound(node, ctx);}

        [DelegateRequest(62, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTransformResourceRef(InfPcTransformResourceRef node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(62, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTransformResourceRef(InfPcTransformResourceRef node, TContext ctx){AfterChildrenCompound(node, ctx);}

        [DelegateRequest(62, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTransformResourceRef(InfPcTransformResourceRef node, TContext ctx){EnterNodeCompound(node, ctx);}

        [DelegateRequest(62, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTransformResourceRef(InfPcTransformResourceRef node, TContext ctx){ExitNodeCompound(node, ctx);}

        /// <summary>
        /// Id 63 is for InfPcValuePair. Its five phases follow the standard Compound delegation, so
        /// without an override a pair is traversed like any other compound.
        /// </summary>
        [DelegateRequest(63, VisitorRequest.Visit)]
        protected virtual void VisitValuePair(InfPcValuePair node, TContext ctx){VisitCompound(node, ctx);}

        [DelegateRequest(63, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenValuePair(InfPcValuePair node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(63, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenValuePair(InfPcValuePair node, TContext ctx){AfterChildrenCompound(node, ctx);}

        [DelegateRequest(63, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeValuePair(InfPcValuePair node, TContext ctx){EnterNodeCompound(node, ctx);}

        [DelegateRequest(63, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeValuePair(InfPcValuePair node, TContext ctx){ExitNodeCompound(node, ctx);}

        /// <summary>
        /// Id 64 is for InfPcWorkflow. Because its default is Compound, a subclass that needs
        /// workflow-level setup or teardown overrides EnterNodeWorkflow or ExitNodeWorkflow here,
        /// leaving every other compound alone.
        /// </summary>
        [DelegateRequest(64, VisitorRequest.Visit)]
        protected virtual void VisitWorkflow(InfPcWorkflow node, TContext ctx){VisitCompound(node, ctx);}

        [DelegateRequest(64, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWorkflow(InfPcWorkflow node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(64, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWorkflow(InfPcWorkflow node, TContext ctx){AfterChildrenCompound(node, ctx);}

        [DelegateRequest(64, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWorkflow(InfPcWorkflow node, TContext ctx){EnterNodeCompound(node, ctx);}

        [DelegateRequest(64, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWorkflow(InfPcWorkflow node, TContext ctx){ExitNodeCompound(node, ctx);}

        /// <summary>
        /// Id 65 is for InfPcWorkflowEvent, with the standard Compound forwarding across all five
        /// phases.
        /// </summary>
        [DelegateRequest(65, VisitorRequest.Visit)]
        protected virtual void VisitWorkflowEvent(InfPcWorkflowEvent node, TContext ctx){VisitCompound(node, ctx);}

        [DelegateRequest(65, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWorkflowEvent(InfPcWorkflowEvent node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(65, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWorkflowEvent(InfPcWorkflowEvent node, TContext ctx){AfterChildrenCompound(node, ctx);}

        [DelegateRequest(65, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWorkflowEvent(InfPcWorkflowEvent node, TContext ctx){EnterNodeCompound(node, ctx);}

        [DelegateRequest(65, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWorkflowEvent(InfPcWorkflowEvent node, TContext ctx){ExitNodeCompound(node, ctx);}

        /// <summary>
        /// Id 66 is for InfPcWorkflowLink. Links have their own hooks, distinct from workflows and
        /// tasks, so link handling can be customised without affecting the nodes they join.
        /// </summary>
        [DelegateRequest(66, VisitorRequest.Visit)]
        protected virtual void VisitWorkflowLink(InfPcWorkflowLink node, TContext ctx){VisitCompound(node, ctx);}

        [DelegateRequest(66, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWorkflowLink(InfPcWorkflowLink node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(66, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWorkflowLink(InfPcWorkflowLink node, TContext ctx){AfterChildrenCompound(node, ctx);}

        [DelegateRequest(66, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWorkflowLink(InfPcWorkflowLink node, TContext ctx){EnterNodeCompound(node, ctx);}

        [DelegateRequest(66, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWorkflowLink(InfPcWorkflowLink node, TContext ctx){ExitNodeCompound(node, ctx);}

        /// <summary>
        /// Id 67 is for InfPcWorkflowVariable. Each phase passes the same ctx instance on to the
        /// Compound handler, so a variable-collecting override can record what it finds into ctx.
        /// </summary>
        [DelegateRequest(67, VisitorRequest.Visit)]
        protected virtual void VisitWorkflowVariable(InfPcWorkflowVariable node, TContext ctx){VisitCompound(node, ctx);}

        [DelegateRequest(67, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWorkflowVariable(InfPcWorkflowVariable node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(67, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWorkflowVariable(InfPcWorkflowVariable node, TContext ctx){AfterChildrenCompound(node, ctx);}

        [DelegateRequest(67, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWorkflowVariable(InfPcWorkflowVariable node, TContext ctx){EnterNodeCompound(node, ctx);}

        [DelegateRequest(67, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWorkflowVariable(InfPcWorkflowVariable node, TContext ctx){ExitNodeCompound(node, ctx);}

        /// <summary>
        /// Id 68 is for InfPcWorklet. Its defaults are identical to InfPcWorkflow's, but the
        /// separate id lets the two be overridden independently.
        /// </summary>
        [DelegateRequest(68, VisitorRequest.Visit)]
        protected virtual void VisitWorklet(InfPcWorklet node, TContext ctx){VisitCompound(node, ctx);}

        [DelegateRequest(68, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWorklet(InfPcWorklet node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(68, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWorklet(InfPcWorklet node, TContext ctx){AfterChildrenCompound(node, ctx);}

        [DelegateRequest(68, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWorklet(InfPcWorklet node, TContext ctx){EnterNodeCompound(node, ctx);}

        [DelegateRequest(68, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWorklet(InfPcWorklet node, TContext ctx){ExitNodeCompound(node, ctx);}

        /// <summary>
        /// Id 69 covers InfPcXmlInfo through the Compound handlers.
        /// </summary>
        [DelegateRequest(69, VisitorRequest.Visit)]
        protected virtual void VisitXmlInfo(InfPcXmlInfo node, TContext ctx){VisitCompound(node, ctx);}

        [DelegateRequest(69, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlInfo(InfPcXmlInfo node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(69, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlInfo(InfPcXmlInfo node, TContext ctx){AfterChildrenCompound(node, ctx);}

        [DelegateRequest(69, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlInfo(InfPcXmlInfo node, TContext ctx){EnterNodeCompound(node, ctx);}

        [DelegateRequest(69, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlInfo(InfPcXmlInfo node, TContext ctx){ExitNodeCompound(node, ctx);}

        /// <summary>
        /// Id 70 is for InfPcXmlText. Its hooks are a separate group from InfPcXmlInfo's, so each
        /// can be handled on its own.
        /// </summary>
        [DelegateRequest(70, VisitorRequest.Visit)]
        protected virtual void VisitXmlText(InfPcXmlText node, TContext ctx){VisitCompound(node, ctx);}

        [DelegateRequest(70, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlText(InfPcXmlText node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(70, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlText(InfPcXmlText node, TContext ctx){AfterChildrenCompound(node, ctx);}

        [DelegateRequest(70, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlText(InfPcXmlText node, TContext ctx){EnterNodeCompound(node, ctx);}

        [DelegateRequest(70, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlText(InfPcXmlText node, TContext ctx){ExitNodeCompound(node, ctx);}

        /// <summary>
        /// Id 71 is for InfPcErpInfo, whose five phases keep the standard Compound forwarding.
        /// </summary>
        [DelegateRequest(71, VisitorRequest.Visit)]
        protected virtual void VisitErpInfo(InfPcErpInfo node, TContext ctx){VisitCompound(node, ctx);}

        [DelegateRequest(71, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenErpInfo(InfPcErpInfo node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(71, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenErpInfo(InfPcErpInfo node, TContext ctx){AfterChildrenCompound(node, ctx);}

        [DelegateRequest(71, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeErpInfo(InfPcErpInfo node, TContext ctx){EnterNodeCompound(node, ctx);}

        [DelegateRequest(71, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeErpInfo(InfPcErpInfo node, TContext ctx){ExitNodeCompound(node, ctx);}

        /// <summary>
        /// Id 72 is for InfPcSapCodeBlock. Each phase passes through to the matching Compound
        /// handler unless a subclass overrides it.
        /// </summary>
        [DelegateRequest(72, VisitorRequest.Visit)]
        protected virtual void VisitSapCodeBlock(InfPcSapCodeBlock node, TContext ctx){VisitCompound(node, ctx);}

        [DelegateRequest(72, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSapCodeBlock(InfPcSapCodeBlock node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(72, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSapCodeBlock(InfPcSapCodeBlock node, TContext ctx){AfterChildrenCompound(node, ctx);}

        [DelegateRequest(72, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSapCodeBlock(InfPcSapCodeBlock node, TContext ctx){EnterNodeCompound(node, ctx);}

        [DelegateRequest(72, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSapCodeBlock(InfPcSapCodeBlock node, TContext ctx){ExitNodeCompound(node, ctx);}

        /// <summary>
        /// Id 73 is for InfPcSapFuncInstanceParam. Its hooks are distinct from the id 74 group that
        /// follows, so a parameter and its fields can be treated differently.
        /// </summary>
        [DelegateRequest(73, VisitorRequest.Visit)]
        protected virtual void VisitSapFuncInstanceParam(InfPcSapFuncInstanceParam node, TContext ctx){VisitCompound(node, ctx);}

        [DelegateRequest(73, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSapFuncInstanceParam(InfPcSapFuncInstanceParam node, TContext ctx){BeforeChildrenCompound(node, ctx);}

        [DelegateRequest(73, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSapFuncInstanceParam(InfPcSapFuncInstanceParam node, TContext ctx){AfterChildrenCompound(node, ctx);}

        [DelegateRequest(73, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSapFuncInstanceParam(InfPcSapFuncInstanceParam node, TContext ctx){EnterNodeCompound(node, ctx);}

        [DelegateRequest(73, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSapFuncInstanceParam(InfPcSapFuncInstanceParam node, TContext ctx){ExitNodeCompound(node, ctx);}

        /// <summary>
        /// Id 74 is for InfPcSapFuncInstanceParamFld. Only its Visit phase appears in this file,
        /// and it forwards to VisitCompound like the other Compound-routed hooks.
        /// </summary>
        [DelegateRequest(74, VisitorRequest.Visit)]
        protected virtual void VisitSapFuncInstanceParamFld(InfPcSapFuncInstanceParamFld node, TContext ctx){VisitCompound(node, ctx);}

    }
}
