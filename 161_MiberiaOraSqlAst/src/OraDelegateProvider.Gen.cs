#pragma warning disable CS8600,CS8602,CS8603

using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {

        /// <summary>
        /// Key 457 belongs to OraNestedTableOfClause, and every handler for it falls through to the
        /// shared Compound handler of the same phase. A subclass that customises only the Compound
        /// handlers therefore also affects nested-table-of clauses. A subclass can instead override
        /// one of these methods to treat this node on its own, and then the Compound handler runs
        /// only if the override calls base.
        /// </summary>
        [DelegateRequest(457, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNestedTableOfClause(OraNestedTableOfClause node, TContext ctx)
        {
            // No cast is written because the call compiles only if the node converts implicitly to
            // the Compound handler's parameter type. The same argument holds for every other
            // uncast forward below.
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(457, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNestedTableOfClause(OraNestedTableOfClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(457, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNestedTableOfClause(OraNestedTableOfClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }




        /// <summary>
        /// Key 458 maps OraSetContainerTriggerEvent onto the general trigger-event handlers, so
        /// code written for any SqlTriggerEvent also sees this Oracle variant in each of the five
        /// phases.
        /// </summary>
        [DelegateRequest(458, VisitorRequest.Visit)]
        protected virtual void VisitSetContainerTriggerEvent(OraSetContainerTriggerEvent node, TContext ctx)
        {
            // The explicit cast to SqlTriggerEvent fixes which VisitTriggerEvent overload the
            // compiler binds. It is a reference conversion only: the same object reaches the base
            // handler, so its runtime type can still be tested there.
            VisitTriggerEvent((SqlTriggerEvent)node, ctx);
        }

        [DelegateRequest(458, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetContainerTriggerEvent(OraSetContainerTriggerEvent node, TContext ctx)
        {
            // The cast does the same job as in the Visit handler. The BeforeChildren,
            // AfterChildren, EnterNode and ExitNode forwards for key 458 each cast in the same
            // way.
            BeforeChildrenTriggerEvent((SqlTriggerEvent)node, ctx);
        }

        [DelegateRequest(458, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetContainerTriggerEvent(OraSetContainerTriggerEvent node, TContext ctx)
        {
            AfterChildrenTriggerEvent((SqlTriggerEvent)node, ctx);
        }

        [DelegateRequest(458, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetContainerTriggerEvent(OraSetContainerTriggerEvent node, TContext ctx)
        {
            EnterNodeTriggerEvent((SqlTriggerEvent)node, ctx);
        }

        [DelegateRequest(458, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetContainerTriggerEvent(OraSetContainerTriggerEvent node, TContext ctx)
        {
            ExitNodeTriggerEvent((SqlTriggerEvent)node, ctx);
        }




        /// <summary>
        /// Key 459 gives OraStatementTimingOption no behaviour of its own. All five phases go to
        /// the Compound handlers, just as for the other plain clause nodes in this class.
        /// </summary>
        [DelegateRequest(459, VisitorRequest.Visit)]
        protected virtual void VisitStatementTimingOption(OraStatementTimingOption node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(459, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStatementTimingOption(OraStatementTimingOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(459, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStatementTimingOption(OraStatementTimingOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(459, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStatementTimingOption(OraStatementTimingOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(459, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStatementTimingOption(OraStatementTimingOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }




        /// <summary>
        /// Key 460 treats OraTimingPoint as a generic compound node. To react to timing points
        /// only, override these methods rather than the Compound handlers, which many other node
        /// types here also reach.
        /// </summary>
        [DelegateRequest(460, VisitorRequest.Visit)]
        protected virtual void VisitTimingPoint(OraTimingPoint node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(460, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimingPoint(OraTimingPoint node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(460, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimingPoint(OraTimingPoint node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(460, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimingPoint(OraTimingPoint node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(460, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimingPoint(OraTimingPoint node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }




        /// <summary>
        /// Key 461 sends OraTimingPointSection to the Compound handlers, each phase to its
        /// counterpart of the same name.
        /// </summary>
        [DelegateRequest(461, VisitorRequest.Visit)]
        protected virtual void VisitTimingPointSection(OraTimingPointSection node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(461, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimingPointSection(OraTimingPointSection node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(461, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimingPointSection(OraTimingPointSection node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(461, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimingPointSection(OraTimingPointSection node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(461, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimingPointSection(OraTimingPointSection node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }




        /// <summary>
        /// Key 462 gives OraTransitionTableOrVariable to the ANSI-level transition table handlers,
        /// which share these methods' names but take the SqlTransitionTableOrVariable base type.
        /// </summary>
        [DelegateRequest(462, VisitorRequest.Visit)]
        protected virtual void VisitTransitionTableOrVariable(OraTransitionTableOrVariable node, TContext ctx)
        {
            // The cast is needed. Without it, overload resolution picks this same method, because
            // the Oracle type is the better match for the argument. The call would then recurse
            // without end until the stack overflows.
            VisitTransitionTableOrVariable((SqlTransitionTableOrVariable)node, ctx);
        }

        /// <summary>
        /// Each handler for key 462 uses the same cast. Removing the cast from any one of them
        /// turns that phase into the self-recursion described for the Visit handler.
        /// </summary>
        [DelegateRequest(462, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTransitionTableOrVariable(OraTransitionTableOrVariable node, TContext ctx)
        {
            BeforeChildrenTransitionTableOrVariable((SqlTransitionTableOrVariable)node, ctx);
        }

        [DelegateRequest(462, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTransitionTableOrVariable(OraTransitionTableOrVariable node, TContext ctx)
        {
            AfterChildrenTransitionTableOrVariable((SqlTransitionTableOrVariable)node, ctx);
        }

        [DelegateRequest(462, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTransitionTableOrVariable(OraTransitionTableOrVariable node, TContext ctx)
        {
            EnterNodeTransitionTableOrVariable((SqlTransitionTableOrVariable)node, ctx);
        }

        [DelegateRequest(462, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTransitionTableOrVariable(OraTransitionTableOrVariable node, TContext ctx)
        {
            ExitNodeTransitionTableOrVariable((SqlTransitionTableOrVariable)node, ctx);
        }




        /// <summary>
        /// Key 463 treats OraTriggerAction as a triggered action. Because the target method has a
        /// different name, overload resolution cannot land back on this method, and no cast is
        /// required.
        /// </summary>
        [DelegateRequest(463, VisitorRequest.Visit)]
        protected virtual void VisitTriggerAction(OraTriggerAction node, TContext ctx)
        {
            VisitTriggeredAction(node, ctx);
        }

        [DelegateRequest(463, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTriggerAction(OraTriggerAction node, TContext ctx)
        {
            BeforeChildrenTriggeredAction(node, ctx);
        }

        [DelegateRequest(463, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTriggerAction(OraTriggerAction node, TContext ctx)
        {
            AfterChildrenTriggeredAction(node, ctx);
        }

        [DelegateRequest(463, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTriggerAction(OraTriggerAction node, TContext ctx)
        {
            EnterNodeTriggeredAction(node, ctx);
        }

        [DelegateRequest(463, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTriggerAction(OraTriggerAction node, TContext ctx)
        {
            ExitNodeTriggeredAction(node, ctx);
        }




        /// <summary>
        /// Key 464 routes OraTriggeredBlockStatement to the triggered-statement handlers, so a
        /// block body is handled like any other triggered statement unless these methods are
        /// overridden.
        /// </summary>
        [DelegateRequest(464, VisitorRequest.Visit)]
        protected virtual void VisitTriggeredBlockStatement(OraTriggeredBlockStatement node, TContext ctx)
        {
            VisitTriggeredStatement(node, ctx);
        }

        [DelegateRequest(464, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTriggeredBlockStatement(OraTriggeredBlockStatement node, TContext ctx)
        {
            BeforeChildrenTriggeredStatement(node, ctx);
        }

        [DelegateRequest(464, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTriggeredBlockStatement(OraTriggeredBlockStatement node, TContext ctx)
        {
            AfterChildrenTriggeredStatement(node, ctx);
        }

        [DelegateRequest(464, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTriggeredBlockStatement(OraTriggeredBlockStatement node, TContext ctx)
        {
            EnterNodeTriggeredStatement(node, ctx);
        }

        [DelegateRequest(464, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTriggeredBlockStatement(OraTriggeredBlockStatement node, TContext ctx)
        {
            ExitNodeTriggeredStatement(node, ctx);
        }




        /// <summary>
        /// Key 465 gives OraTriggerEditionClause to the Compound handlers in all five phases. The
        /// edition clause gets no treatment beyond that of a generic compound node.
        /// </summary>
        [DelegateRequest(465, VisitorRequest.Visit)]
        protected virtual void VisitTriggerEditionClause(OraTriggerEditionClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(465, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTriggerEditionClause(OraTriggerEditionClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(465, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTriggerEditionClause(OraTriggerEditionClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(465, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTriggerEditionClause(OraTriggerEditionClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(465, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTriggerEditionClause(OraTriggerEditionClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }




        /// <summary>
        /// Key 466 handles OraTriggerOnNestedTable as a trigger ON clause that names its target.
        /// That is the TriggerOnNameClause family, not the BaseTriggerOnClause family used by key
        /// 467.
        /// </summary>
        [DelegateRequest(466, VisitorRequest.Visit)]
        protected virtual void VisitTriggerOnNestedTable(OraTriggerOnNestedTable node, TContext ctx)
        {
            VisitTriggerOnNameClause(node, ctx);
        }

        [DelegateRequest(466, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTriggerOnNestedTable(OraTriggerOnNestedTable node, TContext ctx)
        {
            BeforeChildrenTriggerOnNameClause(node, ctx);
        }

        [DelegateRequest(466, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTriggerOnNestedTable(OraTriggerOnNestedTable node, TContext ctx)
        {
            AfterChildrenTriggerOnNameClause(node, ctx);
        }

        [DelegateRequest(466, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTriggerOnNestedTable(OraTriggerOnNestedTable node, TContext ctx)
        {
            EnterNodeTriggerOnNameClause(node, ctx);
        }

        [DelegateRequest(466, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTriggerOnNestedTable(OraTriggerOnNestedTable node, TContext ctx)
        {
            ExitNodeTriggerOnNameClause(node, ctx);
        }




        /// <summary>
        /// Key 467 maps OraTriggerOnPluggableDatabase straight to the BaseTriggerOnClause handlers.
        /// It skips the name-clause level, so handlers of that level never see this node.
        /// </summary>
        [DelegateRequest(467, VisitorRequest.Visit)]
        protected virtual void VisitTriggerOnPluggableDatabase(OraTriggerOnPluggableDatabase node, TContext ctx)
        {
            VisitBaseTriggerOnClause(node, ctx);
        }

        [DelegateRequest(467, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTriggerOnPluggableDatabase(OraTriggerOnPluggableDatabase node, TContext ctx)
        {
            BeforeChildrenBaseTriggerOnClause(node, ctx);
        }

        [DelegateRequest(467, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTriggerOnPluggableDatabase(OraTriggerOnPluggableDatabase node, TContext ctx)
        {
            AfterChildrenBaseTriggerOnClause(node, ctx);
        }

        [DelegateRequest(467, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTriggerOnPluggableDatabase(OraTriggerOnPluggableDatabase node, TContext ctx)
        {
            EnterNodeBaseTriggerOnClause(node, ctx);
        }

        [DelegateRequest(467, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTriggerOnPluggableDatabase(OraTriggerOnPluggableDatabase node, TContext ctx)
        {
            ExitNodeBaseTriggerOnClause(node, ctx);
        }




        /// <summary>
        /// Key 468 forwards OraTriggerOrderingClause in every phase to the Compound handler of the
        /// same phase.
        /// </summary>
        [DelegateRequest(468, VisitorRequest.Visit)]
        protected virtual void VisitTriggerOrderingClause(OraTriggerOrderingClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(468, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTriggerOrderingClause(OraTriggerOrderingClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(468, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTriggerOrderingClause(OraTriggerOrderingClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(468, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTriggerOrderingClause(OraTriggerOrderingClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(468, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTriggerOrderingClause(OraTriggerOrderingClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }




        /// <summary>
        /// Key 469 treats OraConstructorSpec as a CREATE TYPE element spec item. Note that the
        /// target family is CreateTypeElementSpecItem, which is distinct from the
        /// CreateTypeCustomElement family used by key 471.
        /// </summary>
        [DelegateRequest(469, VisitorRequest.Visit)]
        protected virtual void VisitConstructorSpec(OraConstructorSpec node, TContext ctx)
        {
            VisitCreateTypeElementSpecItem(node, ctx);
        }

        [DelegateRequest(469, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConstructorSpec(OraConstructorSpec node, TContext ctx)
        {
            BeforeChildrenCreateTypeElementSpecItem(node, ctx);
        }

        [DelegateRequest(469, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConstructorSpec(OraConstructorSpec node, TContext ctx)
        {
            AfterChildrenCreateTypeElementSpecItem(node, ctx);
        }

        [DelegateRequest(469, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConstructorSpec(OraConstructorSpec node, TContext ctx)
        {
            EnterNodeCreateTypeElementSpecItem(node, ctx);
        }

        [DelegateRequest(469, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConstructorSpec(OraConstructorSpec node, TContext ctx)
        {
            ExitNodeCreateTypeElementSpecItem(node, ctx);
        }




        /// <summary>
        /// Key 470 sends OraConstructorSpecOutDefinition to the Compound handlers, matching each
        /// phase by name.
        /// </summary>
        [DelegateRequest(470, VisitorRequest.Visit)]
        protected virtual void VisitConstructorSpecOutDefinition(OraConstructorSpecOutDefinition node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(470, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConstructorSpecOutDefinition(OraConstructorSpecOutDefinition node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(470, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConstructorSpecOutDefinition(OraConstructorSpecOutDefinition node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(470, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConstructorSpecOutDefinition(OraConstructorSpecOutDefinition node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(470, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConstructorSpecOutDefinition(OraConstructorSpecOutDefinition node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }




        /// <summary>
        /// Key 471 routes OraCreateTypeElementSpec to the CreateTypeCustomElement handlers.
        /// Overriding those handlers therefore also changes how element specs are visited, unless
        /// these methods are overridden in turn.
        /// </summary>
        [DelegateRequest(471, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeElementSpec(OraCreateTypeElementSpec node, TContext ctx)
        {
            VisitCreateTypeCustomElement(node, ctx);
        }

        [DelegateRequest(471, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeElementSpec(OraCreateTypeElementSpec node, TContext ctx)
        {
            BeforeChildrenCreateTypeCustomElement(node, ctx);
        }

        [DelegateRequest(471, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeElementSpec(OraCreateTypeElementSpec node, TContext ctx)
        {
            AfterChildrenCreateTypeCustomElement(node, ctx);
        }

        [DelegateRequest(471, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeElementSpec(OraCreateTypeElementSpec node, TContext ctx)
        {
            EnterNodeCreateTypeCustomElement(node, ctx);
        }

        [DelegateRequest(471, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeElementSpec(OraCreateTypeElementSpec node, TContext ctx)
        {
            ExitNodeCreateTypeCustomElement(node, ctx);
        }




        /// <summary>
        /// Key 472 forwards OraCreateTypeInheritanceClause to the Compound handlers in all five
        /// phases, the same as the other clause nodes in this class.
        /// </summary>
        [DelegateRequest(472, VisitorRequest.Visit)]
        protected virtual void VisitCreateTypeInheritanceClause(OraCreateTypeInheritanceClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(472, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTypeInheritanceClause(OraCreateTypeInheritanceClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(472, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTypeInheritanceClause(OraCreateTypeInheritanceClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(472, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTypeInheritanceClause(OraCreateTypeInheritanceClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(472, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTypeInheritanceClause(OraCreateTypeInheritanceClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }




        /// <summary>
        /// Key 473 treats OraMapOrderFunctionSpec as a subprogram spec. A MAP or ORDER member
        /// function is then handled by the same SubProgramSpec code as other subprogram specs.
        /// </summary>
        [DelegateRequest(473, VisitorRequest.Visit)]
        protected virtual void VisitMapOrderFunctionSpec(OraMapOrderFunctionSpec node, TContext ctx)
        {
            VisitSubProgramSpec(node, ctx);
        }

        /// <summary>
        /// Like the Visit handler above it, this method keeps key 473 and forwards to the
        /// SubProgramSpec handler of the same phase with the node uncast.
        /// </summary>
        [DelegateRequest(473, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMapOrderFunctionSpec(OraMapOrderFunctionSpec node, TContext ctx)
        {
            BeforeChildrenSubProgramSpec(node, ctx);
        }

    }
}
#pragma warning restore CS8600,CS8602,CS8603
