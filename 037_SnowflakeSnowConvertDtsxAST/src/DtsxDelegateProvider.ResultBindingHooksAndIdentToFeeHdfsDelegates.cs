/*
 * Connects a tree visitor to overridable hooks, one set per kind of DTSX node. Each hook carries a
 * DelegateRequest attribute giving language extent 1, a numeric node-type id and one of five
 * phases: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Several hooks pass the node
 * on to the same phase of a more general kind. SqlTaskData reaches BaseExecutableObjectData and
 * then Compound, whose hooks do nothing, like those of Atom. CreateDelegate turns an extent, id
 * and phase into a new nested adapter that keeps the provider as owner and forwards each phase to
 * the matching owner hook; unlisted ids and other extents go to the base provider.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::System.ComponentModel.Composition;
using global::System.Diagnostics.CodeAnalysis;
using global::System.Linq;
using global::System.Linq.Expressions;
using global::Zenletia.Common.Tools;
using global::Zenletia.Common.Visitor;
using global::Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.Dtsx.AST

{
    public abstract partial class DtsxDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {

        /// <summary>
        /// Result bindings, node-type id 70, have no behaviour of their own here. Both the enter
        /// and exit hooks hand the node to the Compound hook of the same phase. A subclass that
        /// overrides only EnterNodeCompound therefore also sees result bindings. That stops only if
        /// it also overrides this hook and does not call the base.
        /// </summary>
        [DelegateRequest(1, 70, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeResultBinding(DtsxResultBinding node, TContext ctx)
        {
            // Virtual dispatch applies. If a subclass overrides EnterNodeCompound, its version
            // runs here instead of the empty body further down.
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Mirrors the enter hook, so a subclass that pairs EnterNodeCompound with ExitNodeCompound
        /// gets the exit call for the same result-binding node it saw on entry.
        /// </summary>
        [DelegateRequest(1, 70, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeResultBinding(DtsxResultBinding node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// SQL task data, id 71, forwards one level up to BaseExecutableObjectData rather than
        /// straight to Compound. A Visit on a DtsxSqlTaskData therefore runs VisitSqlTaskData, then
        /// VisitBaseExecutableObjectData, then VisitCompound. An override at any of those three
        /// levels sees the node.
        /// </summary>
        [DelegateRequest(1, 71, VisitorRequest.Visit)]
        protected virtual void VisitSqlTaskData(DtsxSqlTaskData node, TContext ctx)
        {
            this.VisitBaseExecutableObjectData(node, ctx);
        }

        /// <summary>
        /// Before the children of a SQL task node are walked, the same two-step chain runs. It ends
        /// in the empty BeforeChildrenCompound unless a subclass overrides one of the levels.
        /// </summary>
        [DelegateRequest(1, 71, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSqlTaskData(DtsxSqlTaskData node, TContext ctx)
        {
            this.BeforeChildrenBaseExecutableObjectData(node, ctx);
        }

        /// <summary>
        /// The after-children phase takes the identical route, so work split between before and
        /// after hooks meets the same levels in the same order.
        /// </summary>
        [DelegateRequest(1, 71, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSqlTaskData(DtsxSqlTaskData node, TContext ctx)
        {
            this.AfterChildrenBaseExecutableObjectData(node, ctx);
        }

        [DelegateRequest(1, 71, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSqlTaskData(DtsxSqlTaskData node, TContext ctx)
        {
            this.EnterNodeBaseExecutableObjectData(node, ctx);
        }

        /// <summary>
        /// The exit hook walks the same levels as EnterNodeSqlTaskData, one hop at a time through
        /// BaseExecutableObjectData.
        /// </summary>
        [DelegateRequest(1, 71, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSqlTaskData(DtsxSqlTaskData node, TContext ctx)
        {
            this.ExitNodeBaseExecutableObjectData(node, ctx);
        }


        /// <summary>
        /// Hooks for executable object data, id 75, forward each phase to Compound. CreateDelegate
        /// has no case 75, so a delegate request for id 75 itself is passed to base.CreateDelegate.
        /// These hooks are still reached through the SqlTaskData hooks above.
        /// </summary>
        [DelegateRequest(1, 75, VisitorRequest.Visit)]
        protected virtual void VisitBaseExecutableObjectData(DtsxBaseExecutableObjectData node, TContext ctx)
        {
            // Goes directly to Compound. This is the second hop when reached from a SqlTaskData
            // hook and the only hop when called for a node of this kind on its own.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 75, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBaseExecutableObjectData(DtsxBaseExecutableObjectData node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 75, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBaseExecutableObjectData(DtsxBaseExecutableObjectData node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 75, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBaseExecutableObjectData(DtsxBaseExecutableObjectData node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 75, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBaseExecutableObjectData(DtsxBaseExecutableObjectData node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// Atom hooks, id 76, have empty bodies and forward nowhere. A node routed to them has no
        /// effect unless a subclass overrides them. Id 76 also has no case in CreateDelegate.
        /// </summary>
        [DelegateRequest(1, 76, VisitorRequest.Visit)]
        protected virtual void VisitAtom(DtsxAtom node, TContext ctx)
        {
        }

        [DelegateRequest(1, 76, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAtom(DtsxAtom node, TContext ctx)
        {
        }

        [DelegateRequest(1, 76, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAtom(DtsxAtom node, TContext ctx)
        {
        }

        [DelegateRequest(1, 76, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAtom(DtsxAtom node, TContext ctx)
        {
        }

        [DelegateRequest(1, 76, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAtom(DtsxAtom node, TContext ctx)
        {
        }


        /// <summary>
        /// Compound hooks, id 77, are where every forwarding chain here ends. ResultBinding,
        /// SqlTaskData via BaseExecutableObjectData, BaseExecutableObjectData and
        /// BaseForEachEnumeratorObjectDataElement all arrive here. Their bodies are empty.
        /// Overriding one of them adds behaviour for a given phase to all those kinds at once,
        /// except where a more specific override does not pass the call on.
        /// </summary>
        [DelegateRequest(1, 77, VisitorRequest.Visit)]
        protected virtual void VisitCompound(DtsxCompound node, TContext ctx)
        {
        }

        [DelegateRequest(1, 77, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompound(DtsxCompound node, TContext ctx)
        {
        }

        [DelegateRequest(1, 77, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompound(DtsxCompound node, TContext ctx)
        {
        }

        [DelegateRequest(1, 77, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompound(DtsxCompound node, TContext ctx)
        {
        }

        [DelegateRequest(1, 77, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompound(DtsxCompound node, TContext ctx)
        {
        }


        /// <summary>
        /// Id 78 goes to Compound in a single step, unlike SqlTaskData's two. To change these nodes
        /// without touching other compounds, override these hooks rather than the Compound ones.
        /// </summary>
        [DelegateRequest(1, 78, VisitorRequest.Visit)]
        protected virtual void VisitBaseForEachEnumeratorObjectDataElement(DtsxBaseForEachEnumeratorObjectDataElement node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 78, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBaseForEachEnumeratorObjectDataElement(DtsxBaseForEachEnumeratorObjectDataElement node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 78, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBaseForEachEnumeratorObjectDataElement(DtsxBaseForEachEnumeratorObjectDataElement node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 78, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBaseForEachEnumeratorObjectDataElement(DtsxBaseForEachEnumeratorObjectDataElement node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 78, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBaseForEachEnumeratorObjectDataElement(DtsxBaseForEachEnumeratorObjectDataElement node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }


        /// <summary>
        /// Factory called with a language extent, a node-type id and a phase. For extent 1 it
        /// builds a fresh adapter on every call and passes this provider as owner along with the
        /// unchanged phase. For example, (1, 4, Visit) yields a ParameterAssignmentDelegate whose
        /// Visit override calls VisitParameterAssignment on this provider.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // Ids only have meaning here within extent 1. Any other extent skips the switch and is
            // answered by the base provider, even if its id equals one of the cases below.
            if (languageExtent == 1)
            {
                // Case order does not affect matching in a C# switch. Ids 72 to 74 come first,
                // then 0 to 71 in ascending order. Each id maps to one adapter type; ids 75 to 78,
                // whose hooks appear above, have no case.
                switch (astType)
                {

                    // Ids 72 to 74 cover identifier, keyword and literal-value nodes, each with
                    // its own adapter type.
                    case 72:
                        return new IdentDelegate(this, request);

                    case 73:
                        return new KeywordDelegate(this, request);

                    case 74:
                        return new LiteralValueDelegate(this, request);

                    // Id 0 starts the ascending run. For example, (1, 0, ExitNode) creates a
                    // BulkInsertTaskObjectDataDelegate whose ExitNode override calls
                    // ExitNodeBulkInsertTaskObjectData.
                    case 0:
                        return new BulkInsertTaskObjectDataDelegate(this, request);

                    case 1:
                        return new FlatFileColumnDelegate(this, request);

                    case 2:
                        return new NameDelegate(this, request);

                    case 3:
                        return new ExecutePackageTaskObjectDataDelegate(this, request);

                    case 4:
                        return new ParameterAssignmentDelegate(this, request);

                    case 5:
                        return new ExpressionTaskObjectDataDelegate(this, request);

                    case 6:
                        return new FileSystemTaskObjectDataDelegate(this, request);

                    case 7:
                        return new FeeAdoDelegate(this, request);

                    case 8:
                        return new FeeFveDelegate(this, request);

                    case 9:
                        // Id 9 produces FeeHdfsEnumeratorDelegate, the partial adapter declared
                        // last below.
                        return new FeeHdfsEnumeratorDelegate(this, request);

                    case 10:
                        return new FeeNodeListDelegate(this, request);

                    case 11:
                        return new FeeSchemaRowsetDelegate(this, request);

                    case 12:
                        return new FeeSmoDelegate(this, request);

                    case 13:
                        return new FeieiDelegate(this, request);

                    case 14:
                        return new FeieiItemsDelegate(this, request);

                    case 15:
                        return new FeieiItemValueDelegate(this, request);

                    case 16:
                        return new ForEachFileEnumeratorPropertiesDelegate(this, request);

                    case 17:
                        return new RestrictionDelegate(this, request);

                    case 18:
                        return new ComponentDelegate(this, request);

                    case 19:
                        return new ComponentConnectionDelegate(this, request);

                    case 20:
                        return new ConnectionManagerDelegate(this, request);

                    case 21:
                        return new ControlFlowExecutableDelegate(this, request);

                    case 22:
                        return new EventHandlerDelegate(this, request);

                    case 23:
                        return new ExecutableDelegate(this, request);

                    case 24:
                        return new ExecutableConnectionManagerDelegate(this, request);

                    case 25:
                        return new ConnectionManagerObjectDataDelegate(this, request);

                    case 26:
                        return new ExecutablesDelegate(this, request);

                    case 27:
                        return new ExternalMetadataColumnDelegate(this, request);

                    case 28:
                        return new FEFEPropertyDelegate(this, request);

                    case 29:
                        return new ForEachEnumeratorDelegate(this, request);

                    case 30:
                        return new ForEachEnumeratorObjectDataDelegate(this, request);

                    case 31:
                        return new ForEachVariableMappingDelegate(this, request);

                    case 32:
                        return new InputDelegate(this, request);

                    case 33:
                        return new InputPropertiesDelegate(this, request);

                    case 34:
                        return new InputColumnsDelegate(this, request);

                    case 35:
                        return new MetadataColumnsDelegate(this, request);

                    case 36:
                        return new InputColumnDelegate(this, request);

                    case 37:
                        return new LiteralDelegate(this, request);

                    case 38:
                        return new LoggingOptionsDelegate(this, request);

                    case 39:
                        return new LoggingOptionsPropertyDelegate(this, request);

                    case 40:
                        return new LoggingOptionsPropertyPropertyDelegate(this, request);

                    case 41:
                        return new OutputDelegate(this, request);

                    case 42:
                        return new OutputPropertiesDelegate(this, request);

                    case 43:
                        return new OutputColumnsDelegate(this, request);

                    case 44:
                        return new OutputColumnDelegate(this, request);

                    case 45:
                        return new OutputColumnPropertiesDelegate(this, request);

                    case 46:
                        return new PackageParameterDelegate(this, request);

                    case 47:
                        return new PackageParameterPropertyDelegate(this, request);

                    case 48:
                        return new PackageParameterPropertyEncryptedValuePropertyDelegate(this, request);

                    case 49:
                        return new PackageVariableDelegate(this, request);

                    case 50:
                        return new PackageVariablePropertyDelegate(this, request);

                    case 51:
                        return new PipelineDelegate(this, request);

                    case 52:
                        return new PipelineComponentsDelegate(this, request);

                    case 53:
                        return new PipelinePathsDelegate(this, request);

                    case 54:
                        return new PipelinePathDelegate(this, request);

                    case 55:
                        return new PrecedenceConstraintDelegate(this, request);

                    case 56:
                        return new PropertyDelegate(this, request);

                    case 57:
                        return new PropertyExpressionDelegate(this, request);

                    case 58:
                        return new ReferenceColumnDelegate(this, request);

                    case 59:
                        return new ReferenceMetadataDelegate(this, request);

                    case 60:
                        return new ScriptProjectDelegate(this, request);

                    case 61:
                        return new ScriptProjectBinaryItemDelegate(this, request);

                    case 62:
                        return new ScriptProjectBreakpointDelegate(this, request);

                    case 63:
                        return new ScriptProjectProjectItemDelegate(this, request);

                    case 64:
                        return new SelectedLogProviderDelegate(this, request);

                    case 65:
                        return new SelectedLogProvidersDelegate(this, request);

                    case 66:
                        return new VariableDelegate(this, request);

                    case 67:
                        return new VariableValueDelegate(this, request);

                    case 68:
                        return new SendMailTaskObjectDataDelegate(this, request);

                    case 69:
                        return new ParameterBindingDelegate(this, request);

                    // Id 70 is the same id carried by the DelegateRequest attributes on the
                    // ResultBinding hooks above.
                    case 70:
                        return new ResultBindingDelegate(this, request);

                    // Id 71 matches the DelegateRequest id on the SqlTaskData hooks and is the
                    // highest id in the ascending run.
                    case 71:
                        return new SqlTaskDataDelegate(this, request);
                }
            }

            // Reached for any extent other than 1, and for any extent-1 id without a case: 75 to
            // 78, negatives or anything above 78. For example, (1, 76, EnterNode) ends up here, as
            // does (2, 4, Visit).
            return base.CreateDelegate(languageExtent, astType, request);
        }

        /// <summary>
        /// Adapter for DtsxIdent nodes, created for id 72. It holds no state besides the owner and
        /// passes each of the five phases to the owner hook of the same prefix. All behaviour
        /// therefore lives in the provider's overridable methods. As a nested type it can reach the
        /// owner's protected and private members.
        /// </summary>
        private class IdentDelegate : AstDelegate<DtsxIdent, TContext>
        {
            /// <summary>
            /// Assigned once in the constructor and never changed. Each forwarded call goes to this
            /// provider instance, so overrides in the concrete subclass are the ones that run.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;


            /// <summary>
            /// The phase goes to the AstDelegate base constructor. The owner is kept here so every
            /// override below has a target.
            /// </summary>
            public IdentDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            /// <summary>
            /// Each of Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode maps one-to-one
            /// onto the owner hook with that prefix and the Ident suffix. No phase adds work or
            /// skips the call.
            /// </summary>
            protected override void Visit(DtsxIdent node, TContext ctx)
            {
                this.owner.VisitIdent(node, ctx);
            }

            protected override void BeforeChildren(DtsxIdent node, TContext ctx)
            {
                this.owner.BeforeChildrenIdent(node, ctx);
            }

            protected override void AfterChildren(DtsxIdent node, TContext ctx)
            {
                this.owner.AfterChildrenIdent(node, ctx);
            }

            protected override void EnterNode(DtsxIdent node, TContext ctx)
            {
                this.owner.EnterNodeIdent(node, ctx);
            }

            protected override void ExitNode(DtsxIdent node, TContext ctx)
            {
                this.owner.ExitNodeIdent(node, ctx);
            }
        }

        /// <summary>
        /// Keyword adapter built for id 73, with the same owner field and five single-call
        /// forwards, targeting the Keyword hooks.
        /// </summary>
        private class KeywordDelegate : AstDelegate<DtsxKeyword, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;


            public KeywordDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            /// <summary>
            /// The parameter type comes from the AstDelegate type argument, so the owner hook
            /// receives a DtsxKeyword with no cast in this method.
            /// </summary>
            protected override void Visit(DtsxKeyword node, TContext ctx)
            {
                this.owner.VisitKeyword(node, ctx);
            }

            protected override void BeforeChildren(DtsxKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenKeyword(node, ctx);
            }

            protected override void AfterChildren(DtsxKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenKeyword(node, ctx);
            }

            protected override void EnterNode(DtsxKeyword node, TContext ctx)
            {
                this.owner.EnterNodeKeyword(node, ctx);
            }

            protected override void ExitNode(DtsxKeyword node, TContext ctx)
            {
                this.owner.ExitNodeKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Literal-value adapter for id 74. It forwards each phase to the LiteralValue hook of the
        /// same prefix.
        /// </summary>
        private class LiteralValueDelegate : AstDelegate<DtsxLiteralValue, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;


            public LiteralValueDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            /// <summary>
            /// The context object is passed through unchanged, so state a subclass keeps in
            /// TContext is the same object the visitor supplied for this node.
            /// </summary>
            protected override void Visit(DtsxLiteralValue node, TContext ctx)
            {
                this.owner.VisitLiteralValue(node, ctx);
            }

            protected override void BeforeChildren(DtsxLiteralValue node, TContext ctx)
            {
                this.owner.BeforeChildrenLiteralValue(node, ctx);
            }

            protected override void AfterChildren(DtsxLiteralValue node, TContext ctx)
            {
                this.owner.AfterChildrenLiteralValue(node, ctx);
            }

            protected override void EnterNode(DtsxLiteralValue node, TContext ctx)
            {
                this.owner.EnterNodeLiteralValue(node, ctx);
            }

            protected override void ExitNode(DtsxLiteralValue node, TContext ctx)
            {
                this.owner.ExitNodeLiteralValue(node, ctx);
            }
        }

        /// <summary>
        /// Bulk-insert task adapter for id 0. Every override calls the owner's hook with the
        /// BulkInsertTaskObjectData suffix.
        /// </summary>
        private class BulkInsertTaskObjectDataDelegate : AstDelegate<DtsxBulkInsertTaskObjectData, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;


            public BulkInsertTaskObjectDataDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(DtsxBulkInsertTaskObjectData node, TContext ctx)
            {
                this.owner.VisitBulkInsertTaskObjectData(node, ctx);
            }

            protected override void BeforeChildren(DtsxBulkInsertTaskObjectData node, TContext ctx)
            {
                this.owner.BeforeChildrenBulkInsertTaskObjectData(node, ctx);
            }

            protected override void AfterChildren(DtsxBulkInsertTaskObjectData node, TContext ctx)
            {
                this.owner.AfterChildrenBulkInsertTaskObjectData(node, ctx);
            }

            protected override void EnterNode(DtsxBulkInsertTaskObjectData node, TContext ctx)
            {
                this.owner.EnterNodeBulkInsertTaskObjectData(node, ctx);
            }

            protected override void ExitNode(DtsxBulkInsertTaskObjectData node, TContext ctx)
            {
                this.owner.ExitNodeBulkInsertTaskObjectData(node, ctx);
            }
        }

        /// <summary>
        /// Flat-file column adapter for id 1, forwarding to the FlatFileColumn hooks.
        /// </summary>
        private class FlatFileColumnDelegate : AstDelegate<DtsxFlatFileColumn, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;


            public FlatFileColumnDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(DtsxFlatFileColumn node, TContext ctx)
            {
                this.owner.VisitFlatFileColumn(node, ctx);
            }

            protected override void BeforeChildren(DtsxFlatFileColumn node, TContext ctx)
            {
                this.owner.BeforeChildrenFlatFileColumn(node, ctx);
            }

            protected override void AfterChildren(DtsxFlatFileColumn node, TContext ctx)
            {
                this.owner.AfterChildrenFlatFileColumn(node, ctx);
            }

            protected override void EnterNode(DtsxFlatFileColumn node, TContext ctx)
            {
                this.owner.EnterNodeFlatFileColumn(node, ctx);
            }

            protected override void ExitNode(DtsxFlatFileColumn node, TContext ctx)
            {
                this.owner.ExitNodeFlatFileColumn(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for id 2 bound to DtsxName, forwarding to the Name hooks.
        /// </summary>
        private class NameDelegate : AstDelegate<DtsxName, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;


            public NameDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(DtsxName node, TContext ctx)
            {
                this.owner.VisitName(node, ctx);
            }

            protected override void BeforeChildren(DtsxName node, TContext ctx)
            {
                this.owner.BeforeChildrenName(node, ctx);
            }

            protected override void AfterChildren(DtsxName node, TContext ctx)
            {
                this.owner.AfterChildrenName(node, ctx);
            }

            protected override void EnterNode(DtsxName node, TContext ctx)
            {
                this.owner.EnterNodeName(node, ctx);
            }

            protected override void ExitNode(DtsxName node, TContext ctx)
            {
                this.owner.ExitNodeName(node, ctx);
            }
        }

        /// <summary>
        /// Execute-package task adapter for id 3, forwarding to the ExecutePackageTaskObjectData
        /// hooks.
        /// </summary>
        private class ExecutePackageTaskObjectDataDelegate : AstDelegate<DtsxExecutePackageTaskObjectData, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;


            public ExecutePackageTaskObjectDataDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(DtsxExecutePackageTaskObjectData node, TContext ctx)
            {
                this.owner.VisitExecutePackageTaskObjectData(node, ctx);
            }

            protected override void BeforeChildren(DtsxExecutePackageTaskObjectData node, TContext ctx)
            {
                this.owner.BeforeChildrenExecutePackageTaskObjectData(node, ctx);
            }

            protected override void AfterChildren(DtsxExecutePackageTaskObjectData node, TContext ctx)
            {
                this.owner.AfterChildrenExecutePackageTaskObjectData(node, ctx);
            }

            protected override void EnterNode(DtsxExecutePackageTaskObjectData node, TContext ctx)
            {
                this.owner.EnterNodeExecutePackageTaskObjectData(node, ctx);
            }

            protected override void ExitNode(DtsxExecutePackageTaskObjectData node, TContext ctx)
            {
                this.owner.ExitNodeExecutePackageTaskObjectData(node, ctx);
            }
        }

        /// <summary>
        /// Parameter-assignment adapter for id 4, the example traced at CreateDelegate.
        /// </summary>
        private class ParameterAssignmentDelegate : AstDelegate<DtsxParameterAssignment, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;


            public ParameterAssignmentDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            /// <summary>
            /// The Visit phase here calls VisitParameterAssignment on the owner, so overriding that
            /// hook in a subclass changes what happens for these nodes.
            /// </summary>
            protected override void Visit(DtsxParameterAssignment node, TContext ctx)
            {
                this.owner.VisitParameterAssignment(node, ctx);
            }

            protected override void BeforeChildren(DtsxParameterAssignment node, TContext ctx)
            {
                this.owner.BeforeChildrenParameterAssignment(node, ctx);
            }

            protected override void AfterChildren(DtsxParameterAssignment node, TContext ctx)
            {
                this.owner.AfterChildrenParameterAssignment(node, ctx);
            }

            protected override void EnterNode(DtsxParameterAssignment node, TContext ctx)
            {
                this.owner.EnterNodeParameterAssignment(node, ctx);
            }

            protected override void ExitNode(DtsxParameterAssignment node, TContext ctx)
            {
                this.owner.ExitNodeParameterAssignment(node, ctx);
            }
        }

        /// <summary>
        /// Expression task adapter for id 5, forwarding to the ExpressionTaskObjectData hooks.
        /// </summary>
        private class ExpressionTaskObjectDataDelegate : AstDelegate<DtsxExpressionTaskObjectData, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;


            public ExpressionTaskObjectDataDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(DtsxExpressionTaskObjectData node, TContext ctx)
            {
                this.owner.VisitExpressionTaskObjectData(node, ctx);
            }

            protected override void BeforeChildren(DtsxExpressionTaskObjectData node, TContext ctx)
            {
                this.owner.BeforeChildrenExpressionTaskObjectData(node, ctx);
            }

            protected override void AfterChildren(DtsxExpressionTaskObjectData node, TContext ctx)
            {
                this.owner.AfterChildrenExpressionTaskObjectData(node, ctx);
            }

            protected override void EnterNode(DtsxExpressionTaskObjectData node, TContext ctx)
            {
                this.owner.EnterNodeExpressionTaskObjectData(node, ctx);
            }

            protected override void ExitNode(DtsxExpressionTaskObjectData node, TContext ctx)
            {
                this.owner.ExitNodeExpressionTaskObjectData(node, ctx);
            }
        }

        /// <summary>
        /// File-system task adapter for id 6, forwarding to the FileSystemTaskObjectData hooks.
        /// </summary>
        private class FileSystemTaskObjectDataDelegate : AstDelegate<DtsxFileSystemTaskObjectData, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;


            public FileSystemTaskObjectDataDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(DtsxFileSystemTaskObjectData node, TContext ctx)
            {
                this.owner.VisitFileSystemTaskObjectData(node, ctx);
            }

            protected override void BeforeChildren(DtsxFileSystemTaskObjectData node, TContext ctx)
            {
                this.owner.BeforeChildrenFileSystemTaskObjectData(node, ctx);
            }

            protected override void AfterChildren(DtsxFileSystemTaskObjectData node, TContext ctx)
            {
                this.owner.AfterChildrenFileSystemTaskObjectData(node, ctx);
            }

            protected override void EnterNode(DtsxFileSystemTaskObjectData node, TContext ctx)
            {
                this.owner.EnterNodeFileSystemTaskObjectData(node, ctx);
            }

            protected override void ExitNode(DtsxFileSystemTaskObjectData node, TContext ctx)
            {
                this.owner.ExitNodeFileSystemTaskObjectData(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for id 7 bound to DtsxFeeAdo, forwarding each phase to the FeeAdo hook of the
        /// same prefix.
        /// </summary>
        private class FeeAdoDelegate : AstDelegate<DtsxFeeAdo, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;


            public FeeAdoDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(DtsxFeeAdo node, TContext ctx)
            {
                this.owner.VisitFeeAdo(node, ctx);
            }

            protected override void BeforeChildren(DtsxFeeAdo node, TContext ctx)
            {
                this.owner.BeforeChildrenFeeAdo(node, ctx);
            }

            protected override void AfterChildren(DtsxFeeAdo node, TContext ctx)
            {
                this.owner.AfterChildrenFeeAdo(node, ctx);
            }

            protected override void EnterNode(DtsxFeeAdo node, TContext ctx)
            {
                this.owner.EnterNodeFeeAdo(node, ctx);
            }

            protected override void ExitNode(DtsxFeeAdo node, TContext ctx)
            {
                this.owner.ExitNodeFeeAdo(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for id 8 bound to DtsxFeeFve, forwarding to the FeeFve hooks.
        /// </summary>
        private class FeeFveDelegate : AstDelegate<DtsxFeeFve, TContext>
        {
            private readonly DtsxDelegateProvider<TContext> owner;


            public FeeFveDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            protected override void Visit(DtsxFeeFve node, TContext ctx)
            {
                this.owner.VisitFeeFve(node, ctx);
            }

            protected override void BeforeChildren(DtsxFeeFve node, TContext ctx)
            {
                this.owner.BeforeChildrenFeeFve(node, ctx);
            }

            protected override void AfterChildren(DtsxFeeFve node, TContext ctx)
            {
                this.owner.AfterChildrenFeeFve(node, ctx);
            }

            protected override void EnterNode(DtsxFeeFve node, TContext ctx)
            {
                this.owner.EnterNodeFeeFve(node, ctx);
            }

            protected override void ExitNode(DtsxFeeFve node, TContext ctx)
            {
                this.owner.ExitNodeFeeFve(node, ctx);
            }
        }

        private partial class FeeHdfsEnumeratorDelegate : AstDelegate<DtsxFeeHdfsEnumerator, TContext>
        {
            /// <summary>
            /// Owner for the id 9 adapter, assigned once in the constructor like the other
            /// adapters' owners.
            /// </summary>
            private readonly DtsxDelegateProvider<TContext> owner;


            /// <summary>
            /// Receives the phase from CreateDelegate case 9 and passes it to the AstDelegate base
            /// constructor.
            /// </summary>
            public FeeHdfsEnumeratorDelegate(DtsxDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }


            /// <summary>
            /// Forwards the Visit phase for DtsxFeeHdfsEnumerator nodes to the owner's
            /// VisitFeeHdfsEnumerator hook.
            /// </summary>
            protected override void Visit(DtsxFeeHdfsEnumerator node, TContext ctx)
            {
                this.owner.VisitFeeHdfsEnumerator(node, ctx);
            }
        }
    }
}
