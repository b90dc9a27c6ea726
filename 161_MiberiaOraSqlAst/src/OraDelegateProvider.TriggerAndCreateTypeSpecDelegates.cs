/*
 * Connects Oracle trigger and CREATE TYPE specification AST nodes to overridable hook methods on
 * the enclosing OraDelegateProvider. Each nested delegate is tied to one node type through
 * AstDelegate<TNode, TContext>, passes its VisitorRequest to the base constructor, and calls back
 * into the provider that created it. When a hook runs, the delegate calls the owner method named
 * after that hook and the node type, passing the node and context through unchanged. None of the
 * delegates calls its own hooks, so when each hook fires and in what order is decided by the
 * AstDelegate base. The only field any delegate here declares is its owner reference, so state
 * shared across hooks must live in the owner or in TContext.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    [DelegateProviderBase.DelegateProviderRootAttribute(1, 1328)]
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
		#region Delegates for OraAssociatesStatisticsTriggerEvent
        private partial class AssociatesStatisticsTriggerEventDelegate : AstDelegate<OraAssociatesStatisticsTriggerEvent, TContext>
        {
            /// <summary>
            /// Forwards the after-children hook for associates-statistics trigger events. To change
            /// what happens at this point, override the owner's
            /// AfterChildrenAssociatesStatisticsTriggerEvent rather than editing this delegate.
            /// </summary>
            protected override void AfterChildren(OraAssociatesStatisticsTriggerEvent node, TContext ctx)
            {
                this.owner.AfterChildrenAssociatesStatisticsTriggerEvent(node, ctx);
            }

            /// <summary>
            /// The node arrives already typed as OraAssociatesStatisticsTriggerEvent, so the owner
            /// method receives it without any cast.
            /// </summary>
            protected override void EnterNode(OraAssociatesStatisticsTriggerEvent node, TContext ctx)
            {
                this.owner.EnterNodeAssociatesStatisticsTriggerEvent(node, ctx);
            }

            /// <summary>
            /// No try/catch surrounds the call, so an exception from the owner's exit method
            /// propagates straight out of this hook into the traversal.
            /// </summary>
            protected override void ExitNode(OraAssociatesStatisticsTriggerEvent node, TContext ctx)
            {
                this.owner.ExitNodeAssociatesStatisticsTriggerEvent(node, ctx);
            }
        }
		#endregion

		#region Delegates for OraCompoundTrigger
        /// <summary>
        /// Binds OraCompoundTrigger nodes to the owner's five CompoundTrigger hook methods. It adds
        /// no logic, so every per-node decision is made in the owner.
        /// </summary>
        private class CompoundTriggerDelegate : AstDelegate<OraCompoundTrigger, TContext>
        {
            /// <summary>
            /// Readonly and assigned only in the constructor, so a delegate always reports to the
            /// provider that created it.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the AstDelegate base unchanged; this delegate's own constructor
            /// only records the owner.
            /// </summary>
            public CompoundTriggerDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The node and context are passed through as received. If TContext is a reference
            /// type, changes the owner makes to it are visible to the hooks that run afterwards.
            /// </summary>
            protected override void Visit(OraCompoundTrigger node, TContext ctx)
            {
                this.owner.VisitCompoundTrigger(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook. The delegate adds nothing around the call, so the
            /// owner method decides entirely what happens at this stage.
            /// </summary>
            protected override void BeforeChildren(OraCompoundTrigger node, TContext ctx)
            {
                this.owner.BeforeChildrenCompoundTrigger(node, ctx);
            }
            /// <summary>
            /// Forwards the after-children hook to the matching owner method, with the same node
            /// instance that BeforeChildren received for this node.
            /// </summary>
            protected override void AfterChildren(OraCompoundTrigger node, TContext ctx)
            {
                this.owner.AfterChildrenCompoundTrigger(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook. An exception thrown by the owner method is not caught here.
            /// </summary>
            protected override void EnterNode(OraCompoundTrigger node, TContext ctx)
            {
                this.owner.EnterNodeCompoundTrigger(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook, the last of the five hook methods this delegate maps to the
            /// owner.
            /// </summary>
            protected override void ExitNode(OraCompoundTrigger node, TContext ctx)
            {
                this.owner.ExitNodeCompoundTrigger(node, ctx);
            }
        }
		#endregion

		#region Delegates for OraCreateTriggerStart
        /// <summary>
        /// Maps every hook for OraCreateTriggerStart nodes to the owner methods whose names end in
        /// CreateTriggerStart.
        /// </summary>
        private class CreateTriggerStartDelegate : AstDelegate<OraCreateTriggerStart, TContext>
        {
            /// <summary>
            /// The back-reference that every forwarding call goes through. It is set once in the
            /// constructor.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner is stored before the constructor returns, so each hook can rely on it
            /// being assigned.
            /// </summary>
            public CreateTriggerStartDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit for the start of a CREATE TRIGGER node, passing the node and context
            /// as received.
            /// </summary>
            protected override void Visit(OraCreateTriggerStart node, TContext ctx)
            {
                this.owner.VisitCreateTriggerStart(node, ctx);
            }

            /// <summary>
            /// Hands the node to the owner's before-children method with no extra checks.
            /// </summary>
            protected override void BeforeChildren(OraCreateTriggerStart node, TContext ctx)
            {
                this.owner.BeforeChildrenCreateTriggerStart(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook to the owner, with no work done before or after the
            /// call.
            /// </summary>
            protected override void AfterChildren(OraCreateTriggerStart node, TContext ctx)
            {
                this.owner.AfterChildrenCreateTriggerStart(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook. The owner method gets the same context object that the
            /// other hooks receive for this node.
            /// </summary>
            protected override void EnterNode(OraCreateTriggerStart node, TContext ctx)
            {
                this.owner.EnterNodeCreateTriggerStart(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook. Because the delegate keeps no state, repeated exits on
            /// different nodes do not affect each other here.
            /// </summary>
            protected override void ExitNode(OraCreateTriggerStart node, TContext ctx)
            {
                this.owner.ExitNodeCreateTriggerStart(node, ctx);
            }
        }
        #endregion

		#region Delegates for OraDatabaseTriggerEvent
        /// <summary>
        /// Forwards hooks for OraDatabaseTriggerEvent nodes to the owner. The same five-hook
        /// pattern as the other delegates, tied to this node type.
        /// </summary>
        private class DatabaseTriggerEventDelegate : AstDelegate<OraDatabaseTriggerEvent, TContext>
        {
            /// <summary>
            /// Keeping the owner in a field lets the delegate's protected hook overrides reach the
            /// provider's per-node methods.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is handed to the base constructor unchanged; nothing in this class reads
            /// it again.
            /// </summary>
            public DatabaseTriggerEventDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit for database trigger events. The owner is not checked for null before
            /// the call.
            /// </summary>
            protected override void Visit(OraDatabaseTriggerEvent node, TContext ctx)
            {
                this.owner.VisitDatabaseTriggerEvent(node, ctx);
            }

            /// <summary>
            /// Passes the node to the owner's BeforeChildrenDatabaseTriggerEvent.
            /// </summary>
            protected override void BeforeChildren(OraDatabaseTriggerEvent node, TContext ctx)
            {
                this.owner.BeforeChildrenDatabaseTriggerEvent(node, ctx);
            }

            /// <summary>
            /// Passes the node to the owner's AfterChildrenDatabaseTriggerEvent.
            /// </summary>
            protected override void AfterChildren(OraDatabaseTriggerEvent node, TContext ctx)
            {
                this.owner.AfterChildrenDatabaseTriggerEvent(node, ctx);
            }

            /// <summary>
            /// Passes the node to the owner's EnterNodeDatabaseTriggerEvent.
            /// </summary>
            protected override void EnterNode(OraDatabaseTriggerEvent node, TContext ctx)
            {
                this.owner.EnterNodeDatabaseTriggerEvent(node, ctx);
            }

            /// <summary>
            /// Passes the node to the owner's ExitNodeDatabaseTriggerEvent.
            /// </summary>
            protected override void ExitNode(OraDatabaseTriggerEvent node, TContext ctx)
            {
                this.owner.ExitNodeDatabaseTriggerEvent(node, ctx);
            }
        }
        #endregion

		#region Delegates for OraDdlTriggerEvent
        /// <summary>
        /// Forwards hooks for OraDdlTriggerEvent nodes. Each override makes exactly one call to the
        /// owner method with the matching name.
        /// </summary>
        private class DdlTriggerEventDelegate : AstDelegate<OraDdlTriggerEvent, TContext>
        {
            /// <summary>
            /// The provider that handles DDL trigger event hooks. The field is readonly, so it
            /// cannot be swapped after construction.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner. All other setup comes from the AstDelegate base via the request.
            /// </summary>
            public DdlTriggerEventDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit. To change how DDL trigger events are handled, override the owner's
            /// VisitDdlTriggerEvent.
            /// </summary>
            protected override void Visit(OraDdlTriggerEvent node, TContext ctx)
            {
                this.owner.VisitDdlTriggerEvent(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook without changing its arguments.
            /// </summary>
            protected override void BeforeChildren(OraDdlTriggerEvent node, TContext ctx)
            {
                this.owner.BeforeChildrenDdlTriggerEvent(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook without changing its arguments.
            /// </summary>
            protected override void AfterChildren(OraDdlTriggerEvent node, TContext ctx)
            {
                this.owner.AfterChildrenDdlTriggerEvent(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook without changing its arguments.
            /// </summary>
            protected override void EnterNode(OraDdlTriggerEvent node, TContext ctx)
            {
                this.owner.EnterNodeDdlTriggerEvent(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook without changing its arguments.
            /// </summary>
            protected override void ExitNode(OraDdlTriggerEvent node, TContext ctx)
            {
                this.owner.ExitNodeDdlTriggerEvent(node, ctx);
            }
        }
        #endregion

		#region Delegates for OraEachRowTimingOption
        /// <summary>
        /// Forwards hooks for OraEachRowTimingOption nodes to the owner's EachRowTimingOption
        /// methods.
        /// </summary>
        private class EachRowTimingOptionDelegate : AstDelegate<OraEachRowTimingOption, TContext>
        {
            /// <summary>
            /// The owner provider that receives every forwarded call for this node type.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the owner and passes the request to the base class.
            /// </summary>
            public EachRowTimingOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Hands the each-row timing option node to the owner's Visit method, passing the
            /// context through unchanged.
            /// </summary>
            protected override void Visit(OraEachRowTimingOption node, TContext ctx)
            {
                this.owner.VisitEachRowTimingOption(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook. The delegate does not inspect the node.
            /// </summary>
            protected override void BeforeChildren(OraEachRowTimingOption node, TContext ctx)
            {
                this.owner.BeforeChildrenEachRowTimingOption(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook. The delegate does not inspect the node.
            /// </summary>
            protected override void AfterChildren(OraEachRowTimingOption node, TContext ctx)
            {
                this.owner.AfterChildrenEachRowTimingOption(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook to the owner.
            /// </summary>
            protected override void EnterNode(OraEachRowTimingOption node, TContext ctx)
            {
                this.owner.EnterNodeEachRowTimingOption(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook to the owner.
            /// </summary>
            protected override void ExitNode(OraEachRowTimingOption node, TContext ctx)
            {
                this.owner.ExitNodeEachRowTimingOption(node, ctx);
            }
        }
        #endregion

		#region Delegates for OraForActionTime
        /// <summary>
        /// Forwards hooks for OraForActionTime nodes to the owner's ForActionTime methods.
        /// </summary>
        private class ForActionTimeDelegate : AstDelegate<OraForActionTime, TContext>
        {
            /// <summary>
            /// Assigned only in the constructor. Every hook below dereferences it.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The owner is stored as given; the request configures the base delegate.
            /// </summary>
            public ForActionTimeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit for the FOR action-time node, with the same node instance and context
            /// the delegate received.
            /// </summary>
            protected override void Visit(OraForActionTime node, TContext ctx)
            {
                this.owner.VisitForActionTime(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook.
            /// </summary>
            protected override void BeforeChildren(OraForActionTime node, TContext ctx)
            {
                this.owner.BeforeChildrenForActionTime(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook.
            /// </summary>
            protected override void AfterChildren(OraForActionTime node, TContext ctx)
            {
                this.owner.AfterChildrenForActionTime(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook.
            /// </summary>
            protected override void EnterNode(OraForActionTime node, TContext ctx)
            {
                this.owner.EnterNodeForActionTime(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook.
            /// </summary>
            protected override void ExitNode(OraForActionTime node, TContext ctx)
            {
                this.owner.ExitNodeForActionTime(node, ctx);
            }
        }
        #endregion

		#region Delegates for OraNestedTableOfClause
        /// <summary>
        /// Forwards hooks for OraNestedTableOfClause nodes, so a provider subclass can react to
        /// that clause by overriding the NestedTableOfClause methods.
        /// </summary>
        private class NestedTableOfClauseDelegate : AstDelegate<OraNestedTableOfClause, TContext>
        {
            /// <summary>
            /// The owner provider. Set once and read by each of the five hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the owner and forwards the request to the AstDelegate base.
            /// </summary>
            public NestedTableOfClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit for the nested-table clause node.
            /// </summary>
            protected override void Visit(OraNestedTableOfClause node, TContext ctx)
            {
                this.owner.VisitNestedTableOfClause(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook for the nested-table clause.
            /// </summary>
            protected override void BeforeChildren(OraNestedTableOfClause node, TContext ctx)
            {
                this.owner.BeforeChildrenNestedTableOfClause(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook for the nested-table clause.
            /// </summary>
            protected override void AfterChildren(OraNestedTableOfClause node, TContext ctx)
            {
                this.owner.AfterChildrenNestedTableOfClause(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook for the nested-table clause.
            /// </summary>
            protected override void EnterNode(OraNestedTableOfClause node, TContext ctx)
            {
                this.owner.EnterNodeNestedTableOfClause(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook for the nested-table clause.
            /// </summary>
            protected override void ExitNode(OraNestedTableOfClause node, TContext ctx)
            {
                this.owner.ExitNodeNestedTableOfClause(node, ctx);
            }
        }
        #endregion

		#region Delegates for OraSetContainerTriggerEvent
        /// <summary>
        /// Forwards hooks for OraSetContainerTriggerEvent nodes to the owner's
        /// SetContainerTriggerEvent methods.
        /// </summary>
        private class SetContainerTriggerEventDelegate : AstDelegate<OraSetContainerTriggerEvent, TContext>
        {
            /// <summary>
            /// The owner provider that receives every call for set-container trigger events.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner; the request goes to the base constructor.
            /// </summary>
            public SetContainerTriggerEventDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit, passing the set-container event node and context as received.
            /// </summary>
            protected override void Visit(OraSetContainerTriggerEvent node, TContext ctx)
            {
                this.owner.VisitSetContainerTriggerEvent(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook.
            /// </summary>
            protected override void BeforeChildren(OraSetContainerTriggerEvent node, TContext ctx)
            {
                this.owner.BeforeChildrenSetContainerTriggerEvent(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook.
            /// </summary>
            protected override void AfterChildren(OraSetContainerTriggerEvent node, TContext ctx)
            {
                this.owner.AfterChildrenSetContainerTriggerEvent(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook.
            /// </summary>
            protected override void EnterNode(OraSetContainerTriggerEvent node, TContext ctx)
            {
                this.owner.EnterNodeSetContainerTriggerEvent(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook.
            /// </summary>
            protected override void ExitNode(OraSetContainerTriggerEvent node, TContext ctx)
            {
                this.owner.ExitNodeSetContainerTriggerEvent(node, ctx);
            }
        }
        #endregion

		#region Delegates for OraStatementTimingOption
        /// <summary>
        /// Forwards hooks for OraStatementTimingOption nodes, the statement-level counterpart of
        /// the each-row timing option delegate above.
        /// </summary>
        private class StatementTimingOptionDelegate : AstDelegate<OraStatementTimingOption, TContext>
        {
            /// <summary>
            /// The owner provider that receives the statement timing option hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the owner; the base class takes the request.
            /// </summary>
            public StatementTimingOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit to the owner's VisitStatementTimingOption.
            /// </summary>
            protected override void Visit(OraStatementTimingOption node, TContext ctx)
            {
                this.owner.VisitStatementTimingOption(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook to the owner.
            /// </summary>
            protected override void BeforeChildren(OraStatementTimingOption node, TContext ctx)
            {
                this.owner.BeforeChildrenStatementTimingOption(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook to the owner.
            /// </summary>
            protected override void AfterChildren(OraStatementTimingOption node, TContext ctx)
            {
                this.owner.AfterChildrenStatementTimingOption(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook to the owner.
            /// </summary>
            protected override void EnterNode(OraStatementTimingOption node, TContext ctx)
            {
                this.owner.EnterNodeStatementTimingOption(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook to the owner.
            /// </summary>
            protected override void ExitNode(OraStatementTimingOption node, TContext ctx)
            {
                this.owner.ExitNodeStatementTimingOption(node, ctx);
            }
        }
        #endregion

		#region Delegates for OraTimingPoint
        /// <summary>
        /// Forwards hooks for OraTimingPoint nodes to the owner's TimingPoint methods.
        /// </summary>
        private class TimingPointDelegate : AstDelegate<OraTimingPoint, TContext>
        {
            /// <summary>
            /// The owner provider that receives the timing point hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner and passes the request to AstDelegate.
            /// </summary>
            public TimingPointDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit for a single timing point node.
            /// </summary>
            protected override void Visit(OraTimingPoint node, TContext ctx)
            {
                this.owner.VisitTimingPoint(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook for the timing point.
            /// </summary>
            protected override void BeforeChildren(OraTimingPoint node, TContext ctx)
            {
                this.owner.BeforeChildrenTimingPoint(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook for the timing point.
            /// </summary>
            protected override void AfterChildren(OraTimingPoint node, TContext ctx)
            {
                this.owner.AfterChildrenTimingPoint(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook for the timing point.
            /// </summary>
            protected override void EnterNode(OraTimingPoint node, TContext ctx)
            {
                this.owner.EnterNodeTimingPoint(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook for the timing point.
            /// </summary>
            protected override void ExitNode(OraTimingPoint node, TContext ctx)
            {
                this.owner.ExitNodeTimingPoint(node, ctx);
            }
        }
        #endregion

		#region Delegates for OraTimingPointSection
        /// <summary>
        /// Forwards hooks for OraTimingPointSection nodes. It is kept separate from the timing
        /// point delegate, so the section and the point each reach their own owner methods.
        /// </summary>
        private class TimingPointSectionDelegate : AstDelegate<OraTimingPointSection, TContext>
        {
            /// <summary>
            /// The owner provider that receives the timing point section hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the owner and forwards the request.
            /// </summary>
            public TimingPointSectionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit for the timing point section.
            /// </summary>
            protected override void Visit(OraTimingPointSection node, TContext ctx)
            {
                this.owner.VisitTimingPointSection(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook for the section.
            /// </summary>
            protected override void BeforeChildren(OraTimingPointSection node, TContext ctx)
            {
                this.owner.BeforeChildrenTimingPointSection(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook for the section.
            /// </summary>
            protected override void AfterChildren(OraTimingPointSection node, TContext ctx)
            {
                this.owner.AfterChildrenTimingPointSection(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook for the section.
            /// </summary>
            protected override void EnterNode(OraTimingPointSection node, TContext ctx)
            {
                this.owner.EnterNodeTimingPointSection(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook for the section.
            /// </summary>
            protected override void ExitNode(OraTimingPointSection node, TContext ctx)
            {
                this.owner.ExitNodeTimingPointSection(node, ctx);
            }
        }
        #endregion

		#region Delegates for OraTransitionTableOrVariable
        /// <summary>
        /// Forwards hooks for OraTransitionTableOrVariable nodes to the owner's
        /// TransitionTableOrVariable methods.
        /// </summary>
        private class TransitionTableOrVariableDelegate : AstDelegate<OraTransitionTableOrVariable, TContext>
        {
            /// <summary>
            /// The owner provider that receives the transition table or variable hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner; the request configures the base.
            /// </summary>
            public TransitionTableOrVariableDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit with the transition table or variable node.
            /// </summary>
            protected override void Visit(OraTransitionTableOrVariable node, TContext ctx)
            {
                this.owner.VisitTransitionTableOrVariable(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook.
            /// </summary>
            protected override void BeforeChildren(OraTransitionTableOrVariable node, TContext ctx)
            {
                this.owner.BeforeChildrenTransitionTableOrVariable(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook.
            /// </summary>
            protected override void AfterChildren(OraTransitionTableOrVariable node, TContext ctx)
            {
                this.owner.AfterChildrenTransitionTableOrVariable(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook.
            /// </summary>
            protected override void EnterNode(OraTransitionTableOrVariable node, TContext ctx)
            {
                this.owner.EnterNodeTransitionTableOrVariable(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook.
            /// </summary>
            protected override void ExitNode(OraTransitionTableOrVariable node, TContext ctx)
            {
                this.owner.ExitNodeTransitionTableOrVariable(node, ctx);
            }
        }
        #endregion

		#region Delegates for OraTriggerAction
        /// <summary>
        /// Forwards hooks for OraTriggerAction nodes to the owner's TriggerAction methods.
        /// </summary>
        private class TriggerActionDelegate : AstDelegate<OraTriggerAction, TContext>
        {
            /// <summary>
            /// The owner provider that receives the trigger action hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the owner and passes the request on.
            /// </summary>
            public TriggerActionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit for the trigger action node.
            /// </summary>
            protected override void Visit(OraTriggerAction node, TContext ctx)
            {
                this.owner.VisitTriggerAction(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook for the trigger action.
            /// </summary>
            protected override void BeforeChildren(OraTriggerAction node, TContext ctx)
            {
                this.owner.BeforeChildrenTriggerAction(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook for the trigger action.
            /// </summary>
            protected override void AfterChildren(OraTriggerAction node, TContext ctx)
            {
                this.owner.AfterChildrenTriggerAction(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook for the trigger action.
            /// </summary>
            protected override void EnterNode(OraTriggerAction node, TContext ctx)
            {
                this.owner.EnterNodeTriggerAction(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook for the trigger action.
            /// </summary>
            protected override void ExitNode(OraTriggerAction node, TContext ctx)
            {
                this.owner.ExitNodeTriggerAction(node, ctx);
            }
        }
        #endregion

		#region OraTriggeredProcedureDelegate
        /// <summary>
        /// Forwards hooks for OraTriggeredBlockStatement nodes to the owner's
        /// TriggeredBlockStatement methods; the class name, not the region label, matches the owner
        /// methods it calls.
        /// </summary>
        private class TriggeredBlockStatementDelegate : AstDelegate<OraTriggeredBlockStatement, TContext>
        {
            /// <summary>
            /// The owner provider that receives the triggered block statement hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner; the base class takes the request.
            /// </summary>
            public TriggeredBlockStatementDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit for the triggered block statement.
            /// </summary>
            protected override void Visit(OraTriggeredBlockStatement node, TContext ctx)
            {
                this.owner.VisitTriggeredBlockStatement(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook.
            /// </summary>
            protected override void BeforeChildren(OraTriggeredBlockStatement node, TContext ctx)
            {
                this.owner.BeforeChildrenTriggeredBlockStatement(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook.
            /// </summary>
            protected override void AfterChildren(OraTriggeredBlockStatement node, TContext ctx)
            {
                this.owner.AfterChildrenTriggeredBlockStatement(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook.
            /// </summary>
            protected override void EnterNode(OraTriggeredBlockStatement node, TContext ctx)
            {
                this.owner.EnterNodeTriggeredBlockStatement(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook.
            /// </summary>
            protected override void ExitNode(OraTriggeredBlockStatement node, TContext ctx)
            {
                this.owner.ExitNodeTriggeredBlockStatement(node, ctx);
            }
        }
        #endregion

		#region Delegates for OraTriggerEditionClause
        /// <summary>
        /// Forwards hooks for OraTriggerEditionClause nodes to the owner's TriggerEditionClause
        /// methods.
        /// </summary>
        private class TriggerEditionClauseDelegate : AstDelegate<OraTriggerEditionClause, TContext>
        {
            /// <summary>
            /// The owner provider that receives the edition clause hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the owner and forwards the request.
            /// </summary>
            public TriggerEditionClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit for the trigger edition clause.
            /// </summary>
            protected override void Visit(OraTriggerEditionClause node, TContext ctx)
            {
                this.owner.VisitTriggerEditionClause(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook.
            /// </summary>
            protected override void BeforeChildren(OraTriggerEditionClause node, TContext ctx)
            {
                this.owner.BeforeChildrenTriggerEditionClause(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook.
            /// </summary>
            protected override void AfterChildren(OraTriggerEditionClause node, TContext ctx)
            {
                this.owner.AfterChildrenTriggerEditionClause(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook.
            /// </summary>
            protected override void EnterNode(OraTriggerEditionClause node, TContext ctx)
            {
                this.owner.EnterNodeTriggerEditionClause(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook.
            /// </summary>
            protected override void ExitNode(OraTriggerEditionClause node, TContext ctx)
            {
                this.owner.ExitNodeTriggerEditionClause(node, ctx);
            }
        }
        #endregion

		#region TriggerOnNestedTable
        /// <summary>
        /// Forwards hooks for OraTriggerOnNestedTable nodes. This is distinct from the nested-table
        /// clause delegate, so each node type reaches its own set of owner methods.
        /// </summary>
        private class TriggerOnNestedTableDelegate : AstDelegate<OraTriggerOnNestedTable, TContext>
        {
            /// <summary>
            /// The owner provider that receives the trigger-on-nested-table hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner; the request goes to the base.
            /// </summary>
            public TriggerOnNestedTableDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit for the trigger-on-nested-table node.
            /// </summary>
            protected override void Visit(OraTriggerOnNestedTable node, TContext ctx)
            {
                this.owner.VisitTriggerOnNestedTable(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook.
            /// </summary>
            protected override void BeforeChildren(OraTriggerOnNestedTable node, TContext ctx)
            {
                this.owner.BeforeChildrenTriggerOnNestedTable(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook.
            /// </summary>
            protected override void AfterChildren(OraTriggerOnNestedTable node, TContext ctx)
            {
                this.owner.AfterChildrenTriggerOnNestedTable(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook.
            /// </summary>
            protected override void EnterNode(OraTriggerOnNestedTable node, TContext ctx)
            {
                this.owner.EnterNodeTriggerOnNestedTable(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook.
            /// </summary>
            protected override void ExitNode(OraTriggerOnNestedTable node, TContext ctx)
            {
                this.owner.ExitNodeTriggerOnNestedTable(node, ctx);
            }
        }
        #endregion

		#region TriggerOnPluggableDatabase
        /// <summary>
        /// Forwards hooks for OraTriggerOnPluggableDatabase nodes to the owner's
        /// TriggerOnPluggableDatabase methods.
        /// </summary>
        private class TriggerOnPluggableDatabaseDelegate : AstDelegate<OraTriggerOnPluggableDatabase, TContext>
        {
            /// <summary>
            /// The owner provider that receives the pluggable-database trigger hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the owner and passes the request on.
            /// </summary>
            public TriggerOnPluggableDatabaseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit for the pluggable-database trigger target.
            /// </summary>
            protected override void Visit(OraTriggerOnPluggableDatabase node, TContext ctx)
            {
                this.owner.VisitTriggerOnPluggableDatabase(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook.
            /// </summary>
            protected override void BeforeChildren(OraTriggerOnPluggableDatabase node, TContext ctx)
            {
                this.owner.BeforeChildrenTriggerOnPluggableDatabase(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook.
            /// </summary>
            protected override void AfterChildren(OraTriggerOnPluggableDatabase node, TContext ctx)
            {
                this.owner.AfterChildrenTriggerOnPluggableDatabase(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook.
            /// </summary>
            protected override void EnterNode(OraTriggerOnPluggableDatabase node, TContext ctx)
            {
                this.owner.EnterNodeTriggerOnPluggableDatabase(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook.
            /// </summary>
            protected override void ExitNode(OraTriggerOnPluggableDatabase node, TContext ctx)
            {
                this.owner.ExitNodeTriggerOnPluggableDatabase(node, ctx);
            }
        }
        #endregion

		#region Delegates for OraTriggerOrderingClause
        /// <summary>
        /// Forwards hooks for OraTriggerOrderingClause nodes, which closes the trigger-related
        /// delegates; the delegates that follow handle CREATE TYPE specification nodes.
        /// </summary>
        private class TriggerOrderingClauseDelegate : AstDelegate<OraTriggerOrderingClause, TContext>
        {
            /// <summary>
            /// The owner provider that receives the ordering clause hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner; the base class takes the request.
            /// </summary>
            public TriggerOrderingClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit for the trigger ordering clause.
            /// </summary>
            protected override void Visit(OraTriggerOrderingClause node, TContext ctx)
            {
                this.owner.VisitTriggerOrderingClause(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook.
            /// </summary>
            protected override void BeforeChildren(OraTriggerOrderingClause node, TContext ctx)
            {
                this.owner.BeforeChildrenTriggerOrderingClause(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook.
            /// </summary>
            protected override void AfterChildren(OraTriggerOrderingClause node, TContext ctx)
            {
                this.owner.AfterChildrenTriggerOrderingClause(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook.
            /// </summary>
            protected override void EnterNode(OraTriggerOrderingClause node, TContext ctx)
            {
                this.owner.EnterNodeTriggerOrderingClause(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook.
            /// </summary>
            protected override void ExitNode(OraTriggerOrderingClause node, TContext ctx)
            {
                this.owner.ExitNodeTriggerOrderingClause(node, ctx);
            }
        }
		#endregion

		#region Delegates for OraConstructorSpec
        /// <summary>
        /// Forwards hooks for OraConstructorSpec nodes in a type specification to the owner's
        /// ConstructorSpec methods.
        /// </summary>
        private class ConstructorSpecDelegate : AstDelegate<OraConstructorSpec, TContext>
        {
            /// <summary>
            /// The owner provider that receives the constructor spec hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the owner and forwards the request.
            /// </summary>
            public ConstructorSpecDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit for the constructor spec node.
            /// </summary>
            protected override void Visit(OraConstructorSpec node, TContext ctx)
            {
                this.owner.VisitConstructorSpec(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook.
            /// </summary>
            protected override void BeforeChildren(OraConstructorSpec node, TContext ctx)
            {
                this.owner.BeforeChildrenConstructorSpec(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook.
            /// </summary>
            protected override void AfterChildren(OraConstructorSpec node, TContext ctx)
            {
                this.owner.AfterChildrenConstructorSpec(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook.
            /// </summary>
            protected override void EnterNode(OraConstructorSpec node, TContext ctx)
            {
                this.owner.EnterNodeConstructorSpec(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook.
            /// </summary>
            protected override void ExitNode(OraConstructorSpec node, TContext ctx)
            {
                this.owner.ExitNodeConstructorSpec(node, ctx);
            }
        }
        #endregion

		#region Delegates for OraConstructorSpecOutDefinition
        /// <summary>
        /// Forwards hooks for OraConstructorSpecOutDefinition nodes. These go to methods separate
        /// from the constructor spec delegate's, so the owner can handle the two node types
        /// differently.
        /// </summary>
        private class ConstructorSpecOutDefinitionDelegate : AstDelegate<OraConstructorSpecOutDefinition, TContext>
        {
            /// <summary>
            /// The owner provider that receives the out-definition hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner; the request goes to the base.
            /// </summary>
            public ConstructorSpecOutDefinitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit for the constructor spec out definition.
            /// </summary>
            protected override void Visit(OraConstructorSpecOutDefinition node, TContext ctx)
            {
                this.owner.VisitConstructorSpecOutDefinition(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook.
            /// </summary>
            protected override void BeforeChildren(OraConstructorSpecOutDefinition node, TContext ctx)
            {
                this.owner.BeforeChildrenConstructorSpecOutDefinition(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook.
            /// </summary>
            protected override void AfterChildren(OraConstructorSpecOutDefinition node, TContext ctx)
            {
                this.owner.AfterChildrenConstructorSpecOutDefinition(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook.
            /// </summary>
            protected override void EnterNode(OraConstructorSpecOutDefinition node, TContext ctx)
            {
                this.owner.EnterNodeConstructorSpecOutDefinition(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook.
            /// </summary>
            protected override void ExitNode(OraConstructorSpecOutDefinition node, TContext ctx)
            {
                this.owner.ExitNodeConstructorSpecOutDefinition(node, ctx);
            }
        }
        #endregion

		#region Delegates for OraCreateTypeElementSpec
        /// <summary>
        /// Forwards hooks for OraCreateTypeElementSpec nodes to the owner's CreateTypeElementSpec
        /// methods.
        /// </summary>
        private class CreateTypeElementSpecDelegate : AstDelegate<OraCreateTypeElementSpec, TContext>
        {
            /// <summary>
            /// The owner provider that receives the element spec hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the owner and passes the request on.
            /// </summary>
            public CreateTypeElementSpecDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit for the type element spec.
            /// </summary>
            protected override void Visit(OraCreateTypeElementSpec node, TContext ctx)
            {
                this.owner.VisitCreateTypeElementSpec(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook.
            /// </summary>
            protected override void BeforeChildren(OraCreateTypeElementSpec node, TContext ctx)
            {
                this.owner.BeforeChildrenCreateTypeElementSpec(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook.
            /// </summary>
            protected override void AfterChildren(OraCreateTypeElementSpec node, TContext ctx)
            {
                this.owner.AfterChildrenCreateTypeElementSpec(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook.
            /// </summary>
            protected override void EnterNode(OraCreateTypeElementSpec node, TContext ctx)
            {
                this.owner.EnterNodeCreateTypeElementSpec(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook.
            /// </summary>
            protected override void ExitNode(OraCreateTypeElementSpec node, TContext ctx)
            {
                this.owner.ExitNodeCreateTypeElementSpec(node, ctx);
            }
        }
        #endregion

		#region Delegates for OraCreateTypeInheritanceClause
        /// <summary>
        /// Forwards hooks for OraCreateTypeInheritanceClause nodes to the owner's
        /// CreateTypeInheritanceClause methods.
        /// </summary>
        private class CreateTypeInheritanceClauseDelegate : AstDelegate<OraCreateTypeInheritanceClause, TContext>
        {
            /// <summary>
            /// The owner provider that receives the inheritance clause hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner; the base class takes the request.
            /// </summary>
            public CreateTypeInheritanceClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit for the inheritance clause.
            /// </summary>
            protected override void Visit(OraCreateTypeInheritanceClause node, TContext ctx)
            {
                this.owner.VisitCreateTypeInheritanceClause(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook.
            /// </summary>
            protected override void BeforeChildren(OraCreateTypeInheritanceClause node, TContext ctx)
            {
                this.owner.BeforeChildrenCreateTypeInheritanceClause(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook.
            /// </summary>
            protected override void AfterChildren(OraCreateTypeInheritanceClause node, TContext ctx)
            {
                this.owner.AfterChildrenCreateTypeInheritanceClause(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook.
            /// </summary>
            protected override void EnterNode(OraCreateTypeInheritanceClause node, TContext ctx)
            {
                this.owner.EnterNodeCreateTypeInheritanceClause(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook.
            /// </summary>
            protected override void ExitNode(OraCreateTypeInheritanceClause node, TContext ctx)
            {
                this.owner.ExitNodeCreateTypeInheritanceClause(node, ctx);
            }
        }
        #endregion

		#region Delegates for OraMapOrderFunctionSpec
        /// <summary>
        /// Forwards hooks for OraMapOrderFunctionSpec nodes to the owner's MapOrderFunctionSpec
        /// methods.
        /// </summary>
        private class MapOrderFunctionSpecDelegate : AstDelegate<OraMapOrderFunctionSpec, TContext>
        {
            /// <summary>
            /// The owner provider that receives the map/order function spec hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the owner and forwards the request.
            /// </summary>
            public MapOrderFunctionSpecDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit for the map/order function spec.
            /// </summary>
            protected override void Visit(OraMapOrderFunctionSpec node, TContext ctx)
            {
                this.owner.VisitMapOrderFunctionSpec(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook.
            /// </summary>
            protected override void BeforeChildren(OraMapOrderFunctionSpec node, TContext ctx)
            {
                this.owner.BeforeChildrenMapOrderFunctionSpec(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook.
            /// </summary>
            protected override void AfterChildren(OraMapOrderFunctionSpec node, TContext ctx)
            {
                this.owner.AfterChildrenMapOrderFunctionSpec(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook.
            /// </summary>
            protected override void EnterNode(OraMapOrderFunctionSpec node, TContext ctx)
            {
                this.owner.EnterNodeMapOrderFunctionSpec(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook.
            /// </summary>
            protected override void ExitNode(OraMapOrderFunctionSpec node, TContext ctx)
            {
                this.owner.ExitNodeMapOrderFunctionSpec(node, ctx);
            }
        }
        #endregion

		#region Delegates for OraSubProgramSpec
        /// <summary>
        /// Forwards hooks for OraSubProgramSpec nodes to the owner's SubProgramSpec methods.
        /// </summary>
        private class SubProgramSpecDelegate : AstDelegate<OraSubProgramSpec, TContext>
        {
            /// <summary>
            /// The owner provider that receives the subprogram spec hooks.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner; the request goes to the base.
            /// </summary>
            public SubProgramSpecDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit for the subprogram spec.
            /// </summary>
            protected override void Visit(OraSubProgramSpec node, TContext ctx)
            {
                this.owner.VisitSubProgramSpec(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook.
            /// </summary>
            protected override void BeforeChildren(OraSubProgramSpec node, TContext ctx)
            {
                this.owner.BeforeChildrenSubProgramSpec(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook.
            /// </summary>
            protected override void AfterChildren(OraSubProgramSpec node, TContext ctx)
            {
                this.owner.AfterChildrenSubProgramSpec(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook.
            /// </summary>
            protected override void EnterNode(OraSubProgramSpec node, TContext ctx)
            {
                this.owner.EnterNodeSubProgramSpec(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook.
            /// </summary>
            protected override void ExitNode(OraSubProgramSpec node, TContext ctx)
            {
                this.owner.ExitNodeSubProgramSpec(node, ctx);
            }
        }
        #endregion

		#region Delegates for OraCreateTypeArrayOrTableDefinition
        private partial class CreateTypeArrayOrTableDefinitionDelegate : AstDelegate<OraCreateTypeArrayOrTableDefinition, TContext>
        {
            /// <summary>
            /// The owner provider that receives the array-or-table type definition hooks. Readonly,
            /// so it is fixed at construction.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the owner and passes the request to AstDelegate, as the other delegates do.
            /// </summary>
            public CreateTypeArrayOrTableDefinitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit for an OraCreateTypeArrayOrTableDefinition node.
            /// </summary>
            protected override void Visit(OraCreateTypeArrayOrTableDefinition node, TContext ctx)
            {
                this.owner.VisitCreateTypeArrayOrTableDefinition(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook for the array-or-table definition.
            /// </summary>
            protected override void BeforeChildren(OraCreateTypeArrayOrTableDefinition node, TContext ctx)
            {
                this.owner.BeforeChildrenCreateTypeArrayOrTableDefinition(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook for the array-or-table definition.
            /// </summary>
            protected override void AfterChildren(OraCreateTypeArrayOrTableDefinition node, TContext ctx)
            {
                this.owner.AfterChildrenCreateTypeArrayOrTableDefinition(node, ctx);
            }

            /// <summary>
            /// Forwards the enter hook for the array-or-table definition. Of the hooks the other
            /// delegates override, this declaration forwards only Visit, BeforeChildren,
            /// AfterChildren and EnterNode.
            /// </summary>
            protected override void EnterNode(OraCreateTypeArrayOrTableDefinition node, TContext ctx)
            {
                this.owner.EnterNodeCreateTypeArrayOrTableDefinition(node, ctx);
            }
        }
        #endregion
    }
}
