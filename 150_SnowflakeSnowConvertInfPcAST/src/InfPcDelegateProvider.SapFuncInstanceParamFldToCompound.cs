/*
 * Supplies overridable hooks for a visitor over the InfPc syntax tree, one per node type and
 * VisitorRequest event, each tagged with a DelegateRequest attribute that pairs a per-type number
 * with the event the method answers. Every hook for the SAP node types and for
 * InfPcBasePipelineElement passes its node and context straight to the Compound hook for the same
 * event, and the Compound and Atom hooks have empty bodies. A subclass can therefore override one
 * Compound hook to act on all of those node types at once, or override a type's own hook to handle
 * that type alone. The class keeps no fields, so anything a traversal must carry between hooks has
 * to live in the TContext value handed to each call.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.InfPc.AST
{
    #region DELEGATE_PROVIDER_ROOT (Source=Ast)
    [DelegateProviderBase.DelegateProviderRoot(0, 89)]
    public abstract partial class InfPcDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {

        #region INFPCSAPFUNCINSTANCEPARAMFLD


        /// <summary>
        /// Every hook in this region uses 74 as the attribute's second argument, which groups them
        /// under InfPcSapFuncInstanceParamFld, while the third argument picks the VisitorRequest
        /// event; a new hook for this type should reuse 74 so its attributes match the rest of the
        /// region.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 74, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSapFuncInstanceParamFld(InfPcSapFuncInstanceParamFld node, TContext ctx)
        {
            // The call compiles only because InfPcSapFuncInstanceParamFld converts to
            // InfPcCompound, and with the default empty BeforeChildrenCompound it does nothing
            // until a subclass overrides one of the two methods.
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// An override here that does not call base stops AfterChildrenCompound from running for
        /// this node type only; the other node types in this partial still reach it through their
        /// own forwarding hooks.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 74, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSapFuncInstanceParamFld(InfPcSapFuncInstanceParamFld node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 74, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSapFuncInstanceParamFld(InfPcSapFuncInstanceParamFld node, TContext ctx)
        {
            // ctx is passed on unchanged, so if TContext is a value type the Compound hook
            // receives a copy and any change it makes to that copy is not seen by this method or
            // the visitor.
            EnterNodeCompound(node, ctx);
        }


        [DelegateProviderBase.DelegateRequest(0, 74, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSapFuncInstanceParamFld(InfPcSapFuncInstanceParamFld node, TContext ctx)
        {
            // Overriding both this hook and ExitNodeCompound while calling base here runs the
            // specific code and then the shared Compound code for this type.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region INFPCSAPFUNCPARAM


        /// <summary>
        /// Like the other Visit hooks in this partial, it only forwards to VisitCompound, so
        /// behaviour placed in VisitCompound applies to InfPcSapFuncParam unless this method is
        /// overridden without calling base.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 75, VisitorRequest.Visit)]
        protected virtual void VisitSapFuncParam(InfPcSapFuncParam node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 75, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSapFuncParam(InfPcSapFuncParam node, TContext ctx)
        {
            // A subclass that needs InfPcSapFuncParam treated unlike other compound nodes in this
            // event can override this hook and leave BeforeChildrenCompound shared by the rest.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 75, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSapFuncParam(InfPcSapFuncParam node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 75, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSapFuncParam(InfPcSapFuncParam node, TContext ctx)
        {
            // For example, if a subclass overrides EnterNodeCompound to add one to a counter in
            // ctx, and the visitor enters an InfPcSapFunction and then an InfPcSapFuncParam, both
            // forward to EnterNodeCompound and the counter goes from 0 to 2.
            EnterNodeCompound(node, ctx);
        }


        [DelegateProviderBase.DelegateRequest(0, 75, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSapFuncParam(InfPcSapFuncParam node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region INFPCSAPFUNCTION


        /// <summary>
        /// The hooks for InfPcSapFunction share 76 in their attributes; the Visit event goes to
        /// VisitCompound, which does nothing by default.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 76, VisitorRequest.Visit)]
        protected virtual void VisitSapFunction(InfPcSapFunction node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 76, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSapFunction(InfPcSapFunction node, TContext ctx)
        {
            // No check is made on node or ctx before forwarding, so a null argument reaches
            // BeforeChildrenCompound as is, and the empty default body never reads it.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 76, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSapFunction(InfPcSapFunction node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 76, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSapFunction(InfPcSapFunction node, TContext ctx)
        {
            // Because the forwarding is the whole body, calling base from an override of this hook
            // is the same as calling EnterNodeCompound directly.
            EnterNodeCompound(node, ctx);
        }


        [DelegateProviderBase.DelegateRequest(0, 76, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSapFunction(InfPcSapFunction node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region INFPCSAPFUNCTIONINSTANCE


        /// <summary>
        /// InfPcSapFunctionInstance hooks carry 77 and follow the same forwarding to the Compound
        /// hook of the same event.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 77, VisitorRequest.Visit)]
        protected virtual void VisitSapFunctionInstance(InfPcSapFunctionInstance node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 77, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSapFunctionInstance(InfPcSapFunctionInstance node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 77, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSapFunctionInstance(InfPcSapFunctionInstance node, TContext ctx)
        {
            // An override of AfterChildrenCompound that inspects the node has to check its runtime
            // type if it must tell an InfPcSapFunctionInstance from the other node types that
            // forward here.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 77, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSapFunctionInstance(InfPcSapFunctionInstance node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        [DelegateProviderBase.DelegateRequest(0, 77, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSapFunctionInstance(InfPcSapFunctionInstance node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region INFPCSAPOUTPUTPORT


        /// <summary>
        /// InfPcSapOutputPort hooks carry 78, and each one hands its node to the Compound hook of
        /// the same event.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 78, VisitorRequest.Visit)]
        protected virtual void VisitSapOutputPort(InfPcSapOutputPort node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 78, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSapOutputPort(InfPcSapOutputPort node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 78, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSapOutputPort(InfPcSapOutputPort node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 78, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSapOutputPort(InfPcSapOutputPort node, TContext ctx)
        {
            // Entering an output port reaches EnterNodeCompound, so a shared enter hook sees ports
            // together with functions, parameters and the other types here.
            EnterNodeCompound(node, ctx);
        }


        [DelegateProviderBase.DelegateRequest(0, 78, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSapOutputPort(InfPcSapOutputPort node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region INFPCSAPPROGRAM


        /// <summary>
        /// InfPcSapProgram hooks carry 79; the Visit event is passed to VisitCompound with the same
        /// node and context.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 79, VisitorRequest.Visit)]
        protected virtual void VisitSapProgram(InfPcSapProgram node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 79, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSapProgram(InfPcSapProgram node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 79, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSapProgram(InfPcSapProgram node, TContext ctx)
        {
            // With the default bodies, nothing in this chain changes the node or ctx, so a visitor
            // built on this class with no overrides walks the tree without side effects from these
            // hooks.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 79, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSapProgram(InfPcSapProgram node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        [DelegateProviderBase.DelegateRequest(0, 79, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSapProgram(InfPcSapProgram node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region INFPCSAPPROGRAMFLOWOBJECT


        /// <summary>
        /// InfPcSapProgramFlowObject hooks carry 80 and forward like the others, so a flow object
        /// gets whatever any Compound override does.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 80, VisitorRequest.Visit)]
        protected virtual void VisitSapProgramFlowObject(InfPcSapProgramFlowObject node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 80, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSapProgramFlowObject(InfPcSapProgramFlowObject node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 80, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSapProgramFlowObject(InfPcSapProgramFlowObject node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 80, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSapProgramFlowObject(InfPcSapProgramFlowObject node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        [DelegateProviderBase.DelegateRequest(0, 80, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSapProgramFlowObject(InfPcSapProgramFlowObject node, TContext ctx)
        {
            // Overriding this hook to return early without calling base leaves ExitNodeCompound
            // unrun for flow objects, which matters if a Compound override keeps paired enter and
            // exit state in ctx.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region INFPCSAPSTRUCTURE


        /// <summary>
        /// InfPcSapStructure hooks carry 81; each forwards to the Compound hook for its event.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 81, VisitorRequest.Visit)]
        protected virtual void VisitSapStructure(InfPcSapStructure node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 81, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSapStructure(InfPcSapStructure node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 81, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSapStructure(InfPcSapStructure node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 81, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSapStructure(InfPcSapStructure node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        [DelegateProviderBase.DelegateRequest(0, 81, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSapStructure(InfPcSapStructure node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region INFPCSAPSTRUCTUREFIELD


        [DelegateProviderBase.DelegateRequest(0, 82, VisitorRequest.Visit)]
        protected virtual void VisitSapStructureField(InfPcSapStructureField node, TContext ctx)
        {
            // InfPcSapStructureField hooks carry 82; this Visit hook forwards to VisitCompound, so
            // fields and their structure reach the same shared method and can be told apart only
            // by the node's runtime type.
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 82, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSapStructureField(InfPcSapStructureField node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 82, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSapStructureField(InfPcSapStructureField node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 82, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSapStructureField(InfPcSapStructureField node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        [DelegateProviderBase.DelegateRequest(0, 82, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSapStructureField(InfPcSapStructureField node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region INFPCSAPTABLEINSTANCEPARAM


        /// <summary>
        /// InfPcSapTableInstanceParam hooks carry 83 and pass each event to the matching Compound
        /// hook.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 83, VisitorRequest.Visit)]
        protected virtual void VisitSapTableInstanceParam(InfPcSapTableInstanceParam node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 83, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSapTableInstanceParam(InfPcSapTableInstanceParam node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 83, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSapTableInstanceParam(InfPcSapTableInstanceParam node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 83, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSapTableInstanceParam(InfPcSapTableInstanceParam node, TContext ctx)
        {
            // Since ctx is the only channel between hooks, an override here that records the
            // current table instance parameter must store it in ctx for a later hook to find it.
            EnterNodeCompound(node, ctx);
        }


        [DelegateProviderBase.DelegateRequest(0, 83, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSapTableInstanceParam(InfPcSapTableInstanceParam node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region INFPCSAPTABLEPARAM


        /// <summary>
        /// InfPcSapTableParam hooks carry 84, with the same forwarding to the Compound hooks.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 84, VisitorRequest.Visit)]
        protected virtual void VisitSapTableParam(InfPcSapTableParam node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 84, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSapTableParam(InfPcSapTableParam node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 84, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSapTableParam(InfPcSapTableParam node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 84, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSapTableParam(InfPcSapTableParam node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        [DelegateProviderBase.DelegateRequest(0, 84, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSapTableParam(InfPcSapTableParam node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region INFPCSAPVARIABLE


        /// <summary>
        /// InfPcSapVariable hooks carry 85 and forward each event to the Compound hook of the same
        /// name.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 85, VisitorRequest.Visit)]
        protected virtual void VisitSapVariable(InfPcSapVariable node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 85, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSapVariable(InfPcSapVariable node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 85, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSapVariable(InfPcSapVariable node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 85, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSapVariable(InfPcSapVariable node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }


        [DelegateProviderBase.DelegateRequest(0, 85, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSapVariable(InfPcSapVariable node, TContext ctx)
        {
            // Like every ExitNode hook above it in this partial, this ends in ExitNodeCompound,
            // which is empty unless a subclass overrides it.
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region INFPCBASEPIPELINEELEMENT


        /// <summary>
        /// InfPcBasePipelineElement hooks carry 89, the same number given as the second argument of
        /// the DelegateProviderRoot attribute on this class, and they forward to the Compound hooks
        /// like the SAP types.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 89, VisitorRequest.Visit)]
        protected virtual void VisitBasePipelineElement(InfPcBasePipelineElement node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 89, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBasePipelineElement(InfPcBasePipelineElement node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 89, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBasePipelineElement(InfPcBasePipelineElement node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 89, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBasePipelineElement(InfPcBasePipelineElement node, TContext ctx)
        {
            // An override of EnterNodeCompound also runs for pipeline elements through this hook,
            // not only for the SAP node types.
            EnterNodeCompound(node, ctx);
        }


        [DelegateProviderBase.DelegateRequest(0, 89, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBasePipelineElement(InfPcBasePipelineElement node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
        #endregion

        #region INFPCATOM


        /// <summary>
        /// The Atom hooks carry 90 and have empty bodies that call nothing, so overriding a
        /// Compound hook has no effect on InfPcAtom nodes; atom behaviour has to be put in these
        /// methods.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 90, VisitorRequest.Visit)]
        protected virtual void VisitAtom(InfPcAtom node, TContext ctx)
        {
        }

        [DelegateProviderBase.DelegateRequest(0, 90, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtom(InfPcAtom node, TContext ctx)
        {
        }

        [DelegateProviderBase.DelegateRequest(0, 90, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtom(InfPcAtom node, TContext ctx)
        {
        }

        /// <summary>
        /// An enter counter kept in EnterNodeCompound, as in the example for InfPcSapFuncParam,
        /// does not count atoms, since this hook does not forward anywhere.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 90, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtom(InfPcAtom node, TContext ctx)
        {
        }


        [DelegateProviderBase.DelegateRequest(0, 90, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtom(InfPcAtom node, TContext ctx)
        {
        }
        #endregion

        #region INFPCCOMPOUND


        /// <summary>
        /// The Compound hooks carry 91 and are where the forwarding hooks of every type from 74 to
        /// 89 in this partial end up; with these empty bodies a subclass that overrides nothing
        /// gets no action for any of those node types.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 91, VisitorRequest.Visit)]
        protected virtual void VisitCompound(InfPcCompound node, TContext ctx)
        {
        }

        [DelegateProviderBase.DelegateRequest(0, 91, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(InfPcCompound node, TContext ctx)
        {
        }

        /// <summary>
        /// Overriding this one method adds after-children behaviour for all the forwarding node
        /// types at once, while a type whose own AfterChildren hook is overridden without calling
        /// base is skipped.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 91, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(InfPcCompound node, TContext ctx)
        {
        }

        [DelegateProviderBase.DelegateRequest(0, 91, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(InfPcCompound node, TContext ctx)
        {
        }


        /// <summary>
        /// The last shared hook in the chain: changes to its behaviour reach every ExitNode hook
        /// that forwards here, so a subclass that keeps paired state in ctx can undo on exit what
        /// EnterNodeCompound set up.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 91, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(InfPcCompound node, TContext ctx)
        {
        }
        #endregion

    }
    #endregion
}
