/*
 * Routes visitor callbacks for a run of Snowflake-specific syntax tree nodes to handlers that
 * already exist, either the base provider's handler of the same name or the handler of a broader
 * node category such as table elements, case options, names, compounds, exception conditions,
 * execute bodies, statements or expressions. Each method carries a DelegateRequest attribute with
 * a node number and one visitor phase (Visit, BeforeChildren, AfterChildren, EnterNode or
 * ExitNode), and the methods sharing a number all take the same node type. No fields are involved
 * and the context object is passed along unchanged. Because every handler is protected virtual, a
 * derived provider can override one phase for one node type and leave the rest of the routing in
 * place.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public abstract partial class SfDelegateProvider<TContext> 
        : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// The drop-procedure handlers must call through base. The target has the same name as the
        /// caller, and C# overload resolution prefers an applicable method declared in the more
        /// derived class. An unqualified call with an SfDropProcedure argument would therefore
        /// select this same method again and recurse until the stack overflows.
        /// </summary>
        [DelegateRequest(1, 263, VisitorRequest.Visit)]
        protected virtual void VisitDropProcedure(SfDropProcedure node, TContext ctx)
        {
            // A base-qualified call is non-virtual, so the base class's implementation runs
            // directly, and an override of that base overload in a subclass is not reached from
            // here.
            base.VisitDropProcedure(node, ctx);
        }

        [DelegateRequest(1, 263, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropProcedure(SfDropProcedure node, TContext ctx)
        {
            base.BeforeChildrenDropProcedure(node, ctx);
        }

        [DelegateRequest(1, 263, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropProcedure(SfDropProcedure node, TContext ctx)
        {
            base.AfterChildrenDropProcedure(node, ctx);
        }

        [DelegateRequest(1, 263, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropProcedure(SfDropProcedure node, TContext ctx)
        {
            base.EnterNodeDropProcedure(node, ctx);
        }

        [DelegateRequest(1, 263, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropProcedure(SfDropProcedure node, TContext ctx)
        {
            base.ExitNodeDropProcedure(node, ctx);
        }

        /// <summary>
        /// A dummy column definition is treated as an ordinary table element in all five phases, so
        /// any behaviour attached to the table-element handlers applies to these nodes too.
        /// </summary>
        [DelegateRequest(1, 264, VisitorRequest.Visit)]
        protected virtual void VisitDummyColumnDefinition(SfDummyColumnDefinition node, TContext ctx)
        {
            // The call is unqualified, and its name differs from the enclosing method, so it
            // cannot resolve back to this method. It uses normal virtual dispatch, so if a derived
            // provider overrides VisitTableElement, that override is what runs for dummy columns.
            VisitTableElement(node, ctx);
        }

        [DelegateRequest(1, 264, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDummyColumnDefinition(SfDummyColumnDefinition node, TContext ctx)
        {
            BeforeChildrenTableElement(node, ctx);
        }

        [DelegateRequest(1, 264, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDummyColumnDefinition(SfDummyColumnDefinition node, TContext ctx)
        {
            AfterChildrenTableElement(node, ctx);
        }

        [DelegateRequest(1, 264, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDummyColumnDefinition(SfDummyColumnDefinition node, TContext ctx)
        {
            EnterNodeTableElement(node, ctx);
        }

        [DelegateRequest(1, 264, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDummyColumnDefinition(SfDummyColumnDefinition node, TContext ctx)
        {
            ExitNodeTableElement(node, ctx);
        }

        /// <summary>
        /// This group has the same shape as the drop-procedure group. Each phase delegates to the
        /// base handler of the same name, and the base qualifier is what prevents the call from
        /// binding to the method it sits in.
        /// </summary>
        [DelegateRequest(1, 265, VisitorRequest.Visit)]
        protected virtual void VisitElseIf(SfElseIf node, TContext ctx)
        {
            base.VisitElseIf(node, ctx);
        }

        [DelegateRequest(1, 265, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenElseIf(SfElseIf node, TContext ctx)
        {
            base.BeforeChildrenElseIf(node, ctx);
        }

        [DelegateRequest(1, 265, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenElseIf(SfElseIf node, TContext ctx)
        {
            base.AfterChildrenElseIf(node, ctx);
        }

        [DelegateRequest(1, 265, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeElseIf(SfElseIf node, TContext ctx)
        {
            base.EnterNodeElseIf(node, ctx);
        }

        [DelegateRequest(1, 265, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeElseIf(SfElseIf node, TContext ctx)
        {
            base.ExitNodeElseIf(node, ctx);
        }

        /// <summary>
        /// Else-into statements reuse the case-option handlers in every phase. The calls are not
        /// qualified with base, so whichever case-option handler is most derived for the running
        /// provider receives the node.
        /// </summary>
        [DelegateRequest(1, 266, VisitorRequest.Visit)]
        protected virtual void VisitElseIntoStatement(SfElseIntoStatement node, TContext ctx)
        {
            VisitCaseOption(node, ctx);
        }

        [DelegateRequest(1, 266, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenElseIntoStatement(SfElseIntoStatement node, TContext ctx)
        {
            BeforeChildrenCaseOption(node, ctx);
        }

        [DelegateRequest(1, 266, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenElseIntoStatement(SfElseIntoStatement node, TContext ctx)
        {
            AfterChildrenCaseOption(node, ctx);
        }

        [DelegateRequest(1, 266, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeElseIntoStatement(SfElseIntoStatement node, TContext ctx)
        {
            EnterNodeCaseOption(node, ctx);
        }

        [DelegateRequest(1, 266, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeElseIntoStatement(SfElseIntoStatement node, TContext ctx)
        {
            ExitNodeCaseOption(node, ctx);
        }

        /// <summary>
        /// Error-state conditions have same-named handlers in the base class. Each phase here
        /// passes straight through to them with base, for the same overload reason given for drop
        /// procedures.
        /// </summary>
        [DelegateRequest(1, 267, VisitorRequest.Visit)]
        protected virtual void VisitErrorStateCondition(SfErrorStateCondition node, TContext ctx)
        {
            base.VisitErrorStateCondition(node, ctx);
        }

        [DelegateRequest(1, 267, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenErrorStateCondition(SfErrorStateCondition node, TContext ctx)
        {
            base.BeforeChildrenErrorStateCondition(node, ctx);
        }

        [DelegateRequest(1, 267, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenErrorStateCondition(SfErrorStateCondition node, TContext ctx)
        {
            base.AfterChildrenErrorStateCondition(node, ctx);
        }

        [DelegateRequest(1, 267, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeErrorStateCondition(SfErrorStateCondition node, TContext ctx)
        {
            base.EnterNodeErrorStateCondition(node, ctx);
        }

        [DelegateRequest(1, 267, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeErrorStateCondition(SfErrorStateCondition node, TContext ctx)
        {
            base.ExitNodeErrorStateCondition(node, ctx);
        }

        /// <summary>
        /// An error table name is processed as a plain name, so renaming, quoting or collection
        /// logic placed in the name handlers also covers error table names.
        /// </summary>
        [DelegateRequest(1, 268, VisitorRequest.Visit)]
        protected virtual void VisitErrorTableName(SfErrorTableName node, TContext ctx)
        {
            VisitName(node, ctx);
        }

        [DelegateRequest(1, 268, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenErrorTableName(SfErrorTableName node, TContext ctx)
        {
            BeforeChildrenName(node, ctx);
        }

        [DelegateRequest(1, 268, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenErrorTableName(SfErrorTableName node, TContext ctx)
        {
            AfterChildrenName(node, ctx);
        }

        [DelegateRequest(1, 268, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeErrorTableName(SfErrorTableName node, TContext ctx)
        {
            EnterNodeName(node, ctx);
        }

        [DelegateRequest(1, 268, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeErrorTableName(SfErrorTableName node, TContext ctx)
        {
            ExitNodeName(node, ctx);
        }

        /// <summary>
        /// Exception data is routed to the compound handlers through ordinary calls. An override of
        /// VisitCompound or one of its phase siblings in this class or a subclass therefore runs
        /// for these nodes.
        /// </summary>
        [DelegateRequest(1, 269, VisitorRequest.Visit)]
        protected virtual void VisitExceptionData(SfExceptionData node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 269, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExceptionData(SfExceptionData node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 269, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExceptionData(SfExceptionData node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 269, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExceptionData(SfExceptionData node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 269, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExceptionData(SfExceptionData node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Exception declarations go to the compound handlers too, but through base. Unlike the
        /// exception-data group above, this runs the base class's compound implementation directly
        /// and bypasses any override of the compound handlers. Adding or removing the qualifier
        /// changes which code handles these nodes.
        /// </summary>
        [DelegateRequest(1, 270, VisitorRequest.Visit)]
        protected virtual void VisitExceptionDeclaration(SfExceptionDeclaration node, TContext ctx)
        {
            // With an SfExceptionDeclaration argument, the VisitCompound overload is chosen from
            // the base class's declarations only, because the base qualifier limits lookup to that
            // class.
            base.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 270, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExceptionDeclaration(SfExceptionDeclaration node, TContext ctx)
        {
            base.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 270, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExceptionDeclaration(SfExceptionDeclaration node, TContext ctx)
        {
            base.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 270, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExceptionDeclaration(SfExceptionDeclaration node, TContext ctx)
        {
            base.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 270, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExceptionDeclaration(SfExceptionDeclaration node, TContext ctx)
        {
            base.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Exception handlers pass each phase to the base class's same-named handler. The base
        /// qualifier keeps the call from binding back to the overload declared here.
        /// </summary>
        [DelegateRequest(1, 271, VisitorRequest.Visit)]
        protected virtual void VisitExceptionHandler(SfExceptionHandler node, TContext ctx)
        {
            base.VisitExceptionHandler(node, ctx);
        }

        [DelegateRequest(1, 271, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExceptionHandler(SfExceptionHandler node, TContext ctx)
        {
            base.BeforeChildrenExceptionHandler(node, ctx);
        }

        [DelegateRequest(1, 271, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExceptionHandler(SfExceptionHandler node, TContext ctx)
        {
            base.AfterChildrenExceptionHandler(node, ctx);
        }

        [DelegateRequest(1, 271, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExceptionHandler(SfExceptionHandler node, TContext ctx)
        {
            base.EnterNodeExceptionHandler(node, ctx);
        }

        [DelegateRequest(1, 271, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExceptionHandler(SfExceptionHandler node, TContext ctx)
        {
            base.ExitNodeExceptionHandler(node, ctx);
        }

        /// <summary>
        /// The catch-all exception case is processed as an exception condition in every phase. The
        /// unqualified calls let an override of the exception-condition handlers take effect for it
        /// as well.
        /// </summary>
        [DelegateRequest(1, 272, VisitorRequest.Visit)]
        protected virtual void VisitExceptionOther(SfExceptionOther node, TContext ctx)
        {
            VisitExceptionCondition(node, ctx);
        }

        [DelegateRequest(1, 272, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExceptionOther(SfExceptionOther node, TContext ctx)
        {
            BeforeChildrenExceptionCondition(node, ctx);
        }

        [DelegateRequest(1, 272, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExceptionOther(SfExceptionOther node, TContext ctx)
        {
            AfterChildrenExceptionCondition(node, ctx);
        }

        [DelegateRequest(1, 272, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExceptionOther(SfExceptionOther node, TContext ctx)
        {
            EnterNodeExceptionCondition(node, ctx);
        }

        [DelegateRequest(1, 272, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExceptionOther(SfExceptionOther node, TContext ctx)
        {
            ExitNodeExceptionCondition(node, ctx);
        }

        /// <summary>
        /// Running a dbt project is handled as a generic statement. The calls use base, so the base
        /// class's statement handlers run directly and an override of VisitStat or its siblings
        /// elsewhere in the hierarchy is skipped for this node.
        /// </summary>
        [DelegateRequest(1, 273, VisitorRequest.Visit)]
        protected virtual void VisitExecuteDbtProjectStat(SfExecuteDbtProjectStat node, TContext ctx)
        {
            base.VisitStat(node, ctx);
        }

        [DelegateRequest(1, 273, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteDbtProjectStat(SfExecuteDbtProjectStat node, TContext ctx)
        {
            base.BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(1, 273, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteDbtProjectStat(SfExecuteDbtProjectStat node, TContext ctx)
        {
            base.AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(1, 273, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteDbtProjectStat(SfExecuteDbtProjectStat node, TContext ctx)
        {
            base.EnterNodeStat(node, ctx);
        }

        [DelegateRequest(1, 273, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteDbtProjectStat(SfExecuteDbtProjectStat node, TContext ctx)
        {
            base.ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// Dollar-sign execute bodies and execute-immediate-from bodies both forward to the
        /// execute-body handlers. A single override of those handlers therefore affects both node
        /// kinds.
        /// </summary>
        [DelegateRequest(1, 274, VisitorRequest.Visit)]
        protected virtual void VisitExecuteDollarSignBody(SfExecuteDollarSignBody node, TContext ctx)
        {
            // This is an unqualified call with a different name from the caller, so it dispatches
            // virtually and cannot recurse into this method.
            VisitExecuteBody(node, ctx);
        }

        [DelegateRequest(1, 274, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteDollarSignBody(SfExecuteDollarSignBody node, TContext ctx)
        {
            BeforeChildrenExecuteBody(node, ctx);
        }

        [DelegateRequest(1, 274, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteDollarSignBody(SfExecuteDollarSignBody node, TContext ctx)
        {
            AfterChildrenExecuteBody(node, ctx);
        }

        [DelegateRequest(1, 274, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteDollarSignBody(SfExecuteDollarSignBody node, TContext ctx)
        {
            EnterNodeExecuteBody(node, ctx);
        }

        [DelegateRequest(1, 274, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteDollarSignBody(SfExecuteDollarSignBody node, TContext ctx)
        {
            ExitNodeExecuteBody(node, ctx);
        }

        /// <summary>
        /// This group mirrors the dollar-sign body group phase for phase. The two node kinds end up
        /// in the same execute-body handlers.
        /// </summary>
        [DelegateRequest(1, 275, VisitorRequest.Visit)]
        protected virtual void VisitExecuteImmediateFromBody(SfExecuteImmediateFromBody node, TContext ctx)
        {
            VisitExecuteBody(node, ctx);
        }

        [DelegateRequest(1, 275, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteImmediateFromBody(SfExecuteImmediateFromBody node, TContext ctx)
        {
            BeforeChildrenExecuteBody(node, ctx);
        }

        [DelegateRequest(1, 275, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteImmediateFromBody(SfExecuteImmediateFromBody node, TContext ctx)
        {
            AfterChildrenExecuteBody(node, ctx);
        }

        [DelegateRequest(1, 275, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteImmediateFromBody(SfExecuteImmediateFromBody node, TContext ctx)
        {
            EnterNodeExecuteBody(node, ctx);
        }

        [DelegateRequest(1, 275, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteImmediateFromBody(SfExecuteImmediateFromBody node, TContext ctx)
        {
            ExitNodeExecuteBody(node, ctx);
        }

        /// <summary>
        /// Execute-task statements, like dbt project execution, go to the base class's statement
        /// handlers through base. As a result, statement-level overrides declared outside the base
        /// class do not see them.
        /// </summary>
        [DelegateRequest(1, 276, VisitorRequest.Visit)]
        protected virtual void VisitExecuteTaskStatement(SfExecuteTaskStatement node, TContext ctx)
        {
            base.VisitStat(node, ctx);
        }

        [DelegateRequest(1, 276, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteTaskStatement(SfExecuteTaskStatement node, TContext ctx)
        {
            base.BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(1, 276, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteTaskStatement(SfExecuteTaskStatement node, TContext ctx)
        {
            base.AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(1, 276, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteTaskStatement(SfExecuteTaskStatement node, TContext ctx)
        {
            base.EnterNodeStat(node, ctx);
        }

        [DelegateRequest(1, 276, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteTaskStatement(SfExecuteTaskStatement node, TContext ctx)
        {
            base.ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// An outer-join expression is treated as a plain expression. Overload resolution picks the
        /// expression-handler overload whose parameter type accepts an SfExprOuterJoin, and because
        /// the call is unqualified, a derived override of that handler runs.
        /// </summary>
        [DelegateRequest(1, 277, VisitorRequest.Visit)]
        protected virtual void VisitExprOuterJoin(SfExprOuterJoin node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }

        /// <summary>
        /// The BeforeChildren phase also forwards to the generic expression handler, so logic run
        /// before an expression's children are visited applies unchanged to outer-join expressions.
        /// </summary>
        [DelegateRequest(1, 277, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprOuterJoin(SfExprOuterJoin node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }
    }
}
