/*
 * Routes visitor callbacks for the SAP-related InfPc node types back into the enclosing generic
 * provider. Each of the ten nested private classes derives from AstDelegate for one node type,
 * keeps the provider instance passed to its constructor, and hands its VisitorRequest straight to
 * the base constructor. Each of the five hooks (Visit, BeforeChildren, AfterChildren, EnterNode,
 * ExitNode) forwards the node and context unchanged to an owner method named by the hook followed
 * by the node type without its InfPc prefix. The delegates hold no state beyond the owner
 * reference, so anything a traversal accumulates lives in the context object or in the provider.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public abstract partial class InfPcDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        /// <summary>
        /// Forwards hooks for InfPcSapFunction nodes; for example a Visit call on such a node
        /// becomes owner.VisitSapFunction(node, ctx) with the same node and context objects.
        /// </summary>
        private class SapFunctionDelegate : AstDelegate<InfPcSapFunction, TContext>
        {
            /// <summary>
            /// Assigned only in the constructor and readonly afterwards, so every hook of this
            /// delegate reaches the same provider instance for its whole lifetime.
            /// </summary>
            readonly InfPcDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner argument is stored as given with no check, so a null owner only surfaces
            /// as a NullReferenceException when the first hook runs.
            /// </summary>
            public SapFunctionDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The delegate does no work beyond the call, so changing what happens for this node
            /// type belongs in the provider's VisitSapFunction rather than here.
            /// </summary>
            protected override void Visit(InfPcSapFunction node, TContext ctx)
            {
                owner.VisitSapFunction(node, ctx);
            }
            /// <summary>
            /// The before and after phases map to separately named owner methods, letting a
            /// provider handle each phase for this node type independently.
            /// </summary>
            protected override void BeforeChildren(InfPcSapFunction node, TContext ctx)
            {
                owner.BeforeChildrenSapFunction(node, ctx);
            }
            protected override void AfterChildren(InfPcSapFunction node, TContext ctx)
            {
                owner.AfterChildrenSapFunction(node, ctx);
            }
            /// <summary>
            /// EnterNode and ExitNode follow the same naming rule, mapping to EnterNodeSapFunction
            /// and ExitNodeSapFunction on the owner.
            /// </summary>
            protected override void EnterNode(InfPcSapFunction node, TContext ctx)
            {
                owner.EnterNodeSapFunction(node, ctx);
            }
            protected override void ExitNode(InfPcSapFunction node, TContext ctx)
            {
                owner.ExitNodeSapFunction(node, ctx);
            }
        }

        /// <summary>
        /// Same forwarding scheme for InfPcSapFunctionInstance with the suffix SapFunctionInstance,
        /// so for example ExitNode reaches owner.ExitNodeSapFunctionInstance.
        /// </summary>
        private class SapFunctionInstanceDelegate : AstDelegate<InfPcSapFunctionInstance, TContext>
        {
            readonly InfPcDelegateProvider<TContext> owner;

            public SapFunctionInstanceDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// TContext is an unconstrained type parameter, so if it is a struct each hook passes a
            /// copy and changes the owner makes to it do not flow back to the caller.
            /// </summary>
            protected override void Visit(InfPcSapFunctionInstance node, TContext ctx)
            {
                owner.VisitSapFunctionInstance(node, ctx);
            }
            protected override void BeforeChildren(InfPcSapFunctionInstance node, TContext ctx)
            {
                owner.BeforeChildrenSapFunctionInstance(node, ctx);
            }
            protected override void AfterChildren(InfPcSapFunctionInstance node, TContext ctx)
            {
                owner.AfterChildrenSapFunctionInstance(node, ctx);
            }
            protected override void EnterNode(InfPcSapFunctionInstance node, TContext ctx)
            {
                owner.EnterNodeSapFunctionInstance(node, ctx);
            }
            protected override void ExitNode(InfPcSapFunctionInstance node, TContext ctx)
            {
                owner.ExitNodeSapFunctionInstance(node, ctx);
            }
        }

        /// <summary>
        /// Forwards the five hooks for InfPcSapOutputPort nodes to the owner methods ending in
        /// SapOutputPort, such as BeforeChildrenSapOutputPort.
        /// </summary>
        private class SapOutputPortDelegate : AstDelegate<InfPcSapOutputPort, TContext>
        {
            readonly InfPcDelegateProvider<TContext> owner;

            public SapOutputPortDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(InfPcSapOutputPort node, TContext ctx)
            {
                owner.VisitSapOutputPort(node, ctx);
            }
            protected override void BeforeChildren(InfPcSapOutputPort node, TContext ctx)
            {
                owner.BeforeChildrenSapOutputPort(node, ctx);
            }
            protected override void AfterChildren(InfPcSapOutputPort node, TContext ctx)
            {
                owner.AfterChildrenSapOutputPort(node, ctx);
            }
            protected override void EnterNode(InfPcSapOutputPort node, TContext ctx)
            {
                owner.EnterNodeSapOutputPort(node, ctx);
            }
            protected override void ExitNode(InfPcSapOutputPort node, TContext ctx)
            {
                owner.ExitNodeSapOutputPort(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for InfPcSapProgram nodes; AfterChildren here reaches
        /// owner.AfterChildrenSapProgram with the node typed as InfPcSapProgram, so the owner
        /// method needs no cast.
        /// </summary>
        private class SapProgramDelegate : AstDelegate<InfPcSapProgram, TContext>
        {
            /// <summary>
            /// Adding another node type means copying this pattern: a field for the owner, a
            /// constructor passing the request on, and five overrides, each of which needs a
            /// matching owner method or the code does not compile.
            /// </summary>
            readonly InfPcDelegateProvider<TContext> owner;

            public SapProgramDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(InfPcSapProgram node, TContext ctx)
            {
                owner.VisitSapProgram(node, ctx);
            }
            protected override void BeforeChildren(InfPcSapProgram node, TContext ctx)
            {
                owner.BeforeChildrenSapProgram(node, ctx);
            }
            protected override void AfterChildren(InfPcSapProgram node, TContext ctx)
            {
                owner.AfterChildrenSapProgram(node, ctx);
            }
            protected override void EnterNode(InfPcSapProgram node, TContext ctx)
            {
                owner.EnterNodeSapProgram(node, ctx);
            }
            protected override void ExitNode(InfPcSapProgram node, TContext ctx)
            {
                owner.ExitNodeSapProgram(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for InfPcSapProgramFlowObject nodes; the owner method names use the full
        /// suffix SapProgramFlowObject, for example EnterNodeSapProgramFlowObject.
        /// </summary>
        private class SapProgramFlowObjectDelegate : AstDelegate<InfPcSapProgramFlowObject, TContext>
        {
            readonly InfPcDelegateProvider<TContext> owner;

            public SapProgramFlowObjectDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(InfPcSapProgramFlowObject node, TContext ctx)
            {
                owner.VisitSapProgramFlowObject(node, ctx);
            }
            protected override void BeforeChildren(InfPcSapProgramFlowObject node, TContext ctx)
            {
                owner.BeforeChildrenSapProgramFlowObject(node, ctx);
            }
            protected override void AfterChildren(InfPcSapProgramFlowObject node, TContext ctx)
            {
                owner.AfterChildrenSapProgramFlowObject(node, ctx);
            }
            protected override void EnterNode(InfPcSapProgramFlowObject node, TContext ctx)
            {
                owner.EnterNodeSapProgramFlowObject(node, ctx);
            }
            protected override void ExitNode(InfPcSapProgramFlowObject node, TContext ctx)
            {
                owner.ExitNodeSapProgramFlowObject(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for InfPcSapStructure nodes to the owner methods ending in SapStructure;
        /// it is a separate class from the one for structure fields below, so each type keeps its
        /// own owner methods.
        /// </summary>
        private class SapStructureDelegate : AstDelegate<InfPcSapStructure, TContext>
        {
            readonly InfPcDelegateProvider<TContext> owner;

            public SapStructureDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(InfPcSapStructure node, TContext ctx)
            {
                owner.VisitSapStructure(node, ctx);
            }
            protected override void BeforeChildren(InfPcSapStructure node, TContext ctx)
            {
                owner.BeforeChildrenSapStructure(node, ctx);
            }
            protected override void AfterChildren(InfPcSapStructure node, TContext ctx)
            {
                owner.AfterChildrenSapStructure(node, ctx);
            }
            protected override void EnterNode(InfPcSapStructure node, TContext ctx)
            {
                owner.EnterNodeSapStructure(node, ctx);
            }
            protected override void ExitNode(InfPcSapStructure node, TContext ctx)
            {
                owner.ExitNodeSapStructure(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for InfPcSapStructureField nodes, so Visit on a field reaches
        /// owner.VisitSapStructureField rather than the structure-level method.
        /// </summary>
        private class SapStructureFieldDelegate : AstDelegate<InfPcSapStructureField, TContext>
        {
            readonly InfPcDelegateProvider<TContext> owner;

            public SapStructureFieldDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(InfPcSapStructureField node, TContext ctx)
            {
                owner.VisitSapStructureField(node, ctx);
            }
            protected override void BeforeChildren(InfPcSapStructureField node, TContext ctx)
            {
                owner.BeforeChildrenSapStructureField(node, ctx);
            }
            protected override void AfterChildren(InfPcSapStructureField node, TContext ctx)
            {
                owner.AfterChildrenSapStructureField(node, ctx);
            }
            protected override void EnterNode(InfPcSapStructureField node, TContext ctx)
            {
                owner.EnterNodeSapStructureField(node, ctx);
            }
            protected override void ExitNode(InfPcSapStructureField node, TContext ctx)
            {
                owner.ExitNodeSapStructureField(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for InfPcSapTableInstanceParam nodes to the owner methods ending in
        /// SapTableInstanceParam, for example ExitNodeSapTableInstanceParam.
        /// </summary>
        private class SapTableInstanceParamDelegate : AstDelegate<InfPcSapTableInstanceParam, TContext>
        {
            readonly InfPcDelegateProvider<TContext> owner;

            public SapTableInstanceParamDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(InfPcSapTableInstanceParam node, TContext ctx)
            {
                owner.VisitSapTableInstanceParam(node, ctx);
            }
            protected override void BeforeChildren(InfPcSapTableInstanceParam node, TContext ctx)
            {
                owner.BeforeChildrenSapTableInstanceParam(node, ctx);
            }
            protected override void AfterChildren(InfPcSapTableInstanceParam node, TContext ctx)
            {
                owner.AfterChildrenSapTableInstanceParam(node, ctx);
            }
            protected override void EnterNode(InfPcSapTableInstanceParam node, TContext ctx)
            {
                owner.EnterNodeSapTableInstanceParam(node, ctx);
            }
            protected override void ExitNode(InfPcSapTableInstanceParam node, TContext ctx)
            {
                owner.ExitNodeSapTableInstanceParam(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for InfPcSapTableParam nodes to the owner methods ending in
        /// SapTableParam, kept apart from the table instance parameter methods above.
        /// </summary>
        private class SapTableParamDelegate : AstDelegate<InfPcSapTableParam, TContext>
        {
            readonly InfPcDelegateProvider<TContext> owner;

            public SapTableParamDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(InfPcSapTableParam node, TContext ctx)
            {
                owner.VisitSapTableParam(node, ctx);
            }
            protected override void BeforeChildren(InfPcSapTableParam node, TContext ctx)
            {
                owner.BeforeChildrenSapTableParam(node, ctx);
            }
            protected override void AfterChildren(InfPcSapTableParam node, TContext ctx)
            {
                owner.AfterChildrenSapTableParam(node, ctx);
            }
            protected override void EnterNode(InfPcSapTableParam node, TContext ctx)
            {
                owner.EnterNodeSapTableParam(node, ctx);
            }
            protected override void ExitNode(InfPcSapTableParam node, TContext ctx)
            {
                owner.ExitNodeSapTableParam(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for InfPcSapVariable nodes to the owner methods ending in SapVariable,
        /// such as VisitSapVariable and AfterChildrenSapVariable.
        /// </summary>
        private class SapVariableDelegate : AstDelegate<InfPcSapVariable, TContext>
        {
            readonly InfPcDelegateProvider<TContext> owner;

            public SapVariableDelegate(InfPcDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// As in every delegate here, the node and context go through untouched, with no null
            /// check or filtering, so what reaches VisitSapVariable is exactly what the visitor
            /// supplied.
            /// </summary>
            protected override void Visit(InfPcSapVariable node, TContext ctx)
            {
                owner.VisitSapVariable(node, ctx);
            }
            protected override void BeforeChildren(InfPcSapVariable node, TContext ctx)
            {
                owner.BeforeChildrenSapVariable(node, ctx);
            }
            protected override void AfterChildren(InfPcSapVariable node, TContext ctx)
            {
                owner.AfterChildrenSapVariable(node, ctx);
            }
            protected override void EnterNode(InfPcSapVariable node, TContext ctx)
            {
                owner.EnterNodeSapVariable(node, ctx);
            }
            protected override void ExitNode(InfPcSapVariable node, TContext ctx)
            {
                owner.ExitNodeSapVariable(node, ctx);
            }
        }
    }
}
