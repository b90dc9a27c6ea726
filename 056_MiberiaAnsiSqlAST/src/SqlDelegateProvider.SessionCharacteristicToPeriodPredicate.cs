/*
 * Routes each traversal phase for a group of SQL syntax-tree node kinds to the handler of a more
 * general node kind. The node kinds cover session characteristics, transaction modes, merge parts,
 * names, binary and unary operations, and null and period predicates. Every method is a protected
 * virtual hook tagged with DelegateRequest and a VisitorRequest phase (Visit, BeforeChildren,
 * AfterChildren, EnterNode or ExitNode). No handler here does work of its own: each passes the
 * same node and context one step up a chain that ends in the Compound, Expr, ExprName or Predicate
 * handlers, and the phase stays the same at every step. A subclass can therefore change one node
 * kind by overriding its handler, or a whole family by overriding a shared handler further up.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.AnsiSql.AST
{
    #nullable enable
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        
        #region SqlSessionCharacteristic

        /// <summary>
        /// Session characteristic nodes get handlers here for three phases only: after-children,
        /// enter and exit. Each one hands the node to the matching Compound handler, so an override
        /// of AfterChildrenCompound also runs for these nodes unless this method is itself
        /// overridden without calling the base.
        /// </summary>
        [DelegateRequest(0, 1086, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSessionCharacteristic(SqlSessionCharacteristic node, TContext ctx)
        {
            // The node is passed as the same object, so the Compound handler still receives the
            // concrete session characteristic and can test its runtime type if it needs to.
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Enter for a session characteristic goes straight to EnterNodeCompound, with no
        /// intermediate family handler in between.
        /// </summary>
        [DelegateRequest(0, 1086, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSessionCharacteristic(SqlSessionCharacteristic node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Exit mirrors enter. Keeping both on Compound means anything the Compound handlers open
        /// on enter and close on exit stays balanced for these nodes.
        /// </summary>
        [DelegateRequest(0, 1086, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSessionCharacteristic(SqlSessionCharacteristic node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
         
        #endregion

        #region SqlSetSessionAbstract

        /// <summary>
        /// Unlike the session characteristic section, all five phases are handled here. Each goes
        /// directly to the Compound handler of the same phase.
        /// </summary>
        [DelegateRequest(0, 1087, VisitorRequest.Visit)]
        protected virtual void VisitSetSessionAbstract(SqlSetSessionAbstract node, TContext ctx)
        {
            // Visit is forwarded rather than left empty, so default Compound visiting still
            // applies to set-session nodes.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// The before-children and after-children pair bracket the traversal of the node's
        /// children. Both go to Compound, so a subclass that overrides only one of them must keep
        /// the other consistent itself.
        /// </summary>
        [DelegateRequest(0, 1087, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetSessionAbstract(SqlSetSessionAbstract node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1087, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetSessionAbstract(SqlSetSessionAbstract node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1087, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetSessionAbstract(SqlSetSessionAbstract node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1087, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetSessionAbstract(SqlSetSessionAbstract node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
         
        #endregion

        #region SqlTransactionMode

        /// <summary>
        /// Transaction mode handlers forward to Compound. They are also the target of the
        /// transaction mode access handlers below, so an override placed here affects both node
        /// kinds.
        /// </summary>
        [DelegateRequest(0, 1088, VisitorRequest.Visit)]
        protected virtual void VisitTransactionMode(SqlTransactionMode node, TContext ctx)
        {
            // Calling the base from an override of this method keeps Compound visiting in effect;
            // leaving it out stops the chain for transaction modes and for access modes alike.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1088, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTransactionMode(SqlTransactionMode node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1088, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTransactionMode(SqlTransactionMode node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1088, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTransactionMode(SqlTransactionMode node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1088, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTransactionMode(SqlTransactionMode node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
         
        #endregion

        #region SqlTransactionModeAccess

        /// <summary>
        /// Access nodes go through the transaction mode handlers rather than to Compound directly.
        /// For example, visiting an access node runs VisitTransactionModeAccess, then
        /// VisitTransactionMode, then VisitCompound.
        /// </summary>
        [DelegateRequest(0, 1089, VisitorRequest.Visit)]
        protected virtual void VisitTransactionModeAccess(SqlTransactionModeAccess node, TContext ctx)
        {
            // Forwarding to VisitTransactionMode instead of VisitCompound keeps any override on
            // the transaction mode handler in effect for access nodes. A direct call to
            // VisitCompound would bypass that override.
            VisitTransactionMode(node, ctx);
        }

        /// <summary>
        /// The same two-step routing holds for every phase in this section, so the five access
        /// handlers stay in step with the five transaction mode handlers.
        /// </summary>
        [DelegateRequest(0, 1089, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTransactionModeAccess(SqlTransactionModeAccess node, TContext ctx)
        {
            BeforeChildrenTransactionMode(node, ctx);
        }

        [DelegateRequest(0, 1089, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTransactionModeAccess(SqlTransactionModeAccess node, TContext ctx)
        {
            AfterChildrenTransactionMode(node, ctx);
        }

        [DelegateRequest(0, 1089, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTransactionModeAccess(SqlTransactionModeAccess node, TContext ctx)
        {
            EnterNodeTransactionMode(node, ctx);
        }

        [DelegateRequest(0, 1089, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTransactionModeAccess(SqlTransactionModeAccess node, TContext ctx)
        {
            ExitNodeTransactionMode(node, ctx);
        }
         
        #endregion

        #region SqlMergeInsertBaseBody

        /// <summary>
        /// The merge insert body forwards all five phases to Compound. No merge-specific shared
        /// handler sits between them, so a change meant for every merge part has to be made in each
        /// merge section or in Compound.
        /// </summary>
        [DelegateRequest(0, 1090, VisitorRequest.Visit)]
        protected virtual void VisitMergeInsertBaseBody(SqlMergeInsertBaseBody node, TContext ctx)
        {
            // Visit passes the body on unchanged; overriding it without the base call stops
            // Compound visiting for this node only.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1090, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeInsertBaseBody(SqlMergeInsertBaseBody node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1090, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeInsertBaseBody(SqlMergeInsertBaseBody node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1090, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeInsertBaseBody(SqlMergeInsertBaseBody node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1090, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeInsertBaseBody(SqlMergeInsertBaseBody node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
         
        #endregion

        #region SqlMergeQuerySpecification

        /// <summary>
        /// The merge query specification is treated like any other compound node. Each phase goes
        /// straight to the Compound handler of the same name.
        /// </summary>
        [DelegateRequest(0, 1091, VisitorRequest.Visit)]
        protected virtual void VisitMergeQuerySpecification(SqlMergeQuerySpecification node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1091, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeQuerySpecification(SqlMergeQuerySpecification node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// After-children runs once the children have been traversed, and here it simply continues
        /// the after-children work of Compound.
        /// </summary>
        [DelegateRequest(0, 1091, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeQuerySpecification(SqlMergeQuerySpecification node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1091, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeQuerySpecification(SqlMergeQuerySpecification node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1091, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeQuerySpecification(SqlMergeQuerySpecification node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
         
        #endregion

        #region SqlMergeTarget

        /// <summary>
        /// The merge target forwards each phase to Compound, in the same pattern as the other merge
        /// sections in this group.
        /// </summary>
        [DelegateRequest(0, 1092, VisitorRequest.Visit)]
        protected virtual void VisitMergeTarget(SqlMergeTarget node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1092, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeTarget(SqlMergeTarget node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Keeping after-children on Compound means bookkeeping done there after a target's
        /// children have been traversed also covers merge targets.
        /// </summary>
        [DelegateRequest(0, 1092, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeTarget(SqlMergeTarget node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1092, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeTarget(SqlMergeTarget node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1092, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeTarget(SqlMergeTarget node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
         
        #endregion

        #region SqlMergeUsing

        /// <summary>
        /// The merge USING part forwards each phase to Compound, like the other merge sections.
        /// </summary>
        [DelegateRequest(0, 1093, VisitorRequest.Visit)]
        protected virtual void VisitMergeUsing(SqlMergeUsing node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1093, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMergeUsing(SqlMergeUsing node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1093, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMergeUsing(SqlMergeUsing node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Enter and exit both forward, so paired Compound logic keyed on enter and exit stays
        /// matched for this node.
        /// </summary>
        [DelegateRequest(0, 1093, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMergeUsing(SqlMergeUsing node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1093, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMergeUsing(SqlMergeUsing node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
         
        #endregion

        #region SqlName

        /// <summary>
        /// A plain name node goes to the Compound handlers, not to the ExprName handlers that the
        /// qualified name base uses. An override of VisitExprName therefore does not see SqlName
        /// nodes through this path.
        /// </summary>
        [DelegateRequest(0, 1094, VisitorRequest.Visit)]
        protected virtual void VisitName(SqlName node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1094, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenName(SqlName node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1094, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenName(SqlName node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1094, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeName(SqlName node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1094, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeName(SqlName node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
         
        #endregion

        #region SqlQualifiedNameExprBase

        /// <summary>
        /// A qualified name base goes to the ExprName handlers, so it takes whatever shared
        /// handling names in expression position receive, rather than the plain Compound route that
        /// SqlName takes.
        /// </summary>
        [DelegateRequest(0, 1095, VisitorRequest.Visit)]
        protected virtual void VisitQualifiedNameExprBase(SqlQualifiedNameExprBase node, TContext ctx)
        {
            // Forwarding to VisitExprName, not VisitCompound, is what places qualified names in
            // that family. Changing this call moves them out of it for the Visit phase only,
            // unless the other four phases are changed too.
            VisitExprName(node, ctx);
        }

        [DelegateRequest(0, 1095, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenQualifiedNameExprBase(SqlQualifiedNameExprBase node, TContext ctx)
        {
            BeforeChildrenExprName(node, ctx);
        }

        [DelegateRequest(0, 1095, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenQualifiedNameExprBase(SqlQualifiedNameExprBase node, TContext ctx)
        {
            AfterChildrenExprName(node, ctx);
        }

        [DelegateRequest(0, 1095, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeQualifiedNameExprBase(SqlQualifiedNameExprBase node, TContext ctx)
        {
            EnterNodeExprName(node, ctx);
        }

        [DelegateRequest(0, 1095, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeQualifiedNameExprBase(SqlQualifiedNameExprBase node, TContext ctx)
        {
            ExitNodeExprName(node, ctx);
        }
         
        #endregion

        #region SqlCalculationOperation

        /// <summary>
        /// Calculation operations go to the binary operation handlers. Period expressions are
        /// routed through here as well, so an override of a calculation handler also runs for
        /// period expressions.
        /// </summary>
        [DelegateRequest(0, 1096, VisitorRequest.Visit)]
        protected virtual void VisitCalculationOperation(SqlCalculationOperation node, TContext ctx)
        {
            // For example, visiting a calculation runs VisitCalculationOperation, then
            // VisitBinaryOperation, then VisitExpr.
            VisitBinaryOperation(node, ctx);
        }

        [DelegateRequest(0, 1096, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCalculationOperation(SqlCalculationOperation node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }

        [DelegateRequest(0, 1096, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCalculationOperation(SqlCalculationOperation node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }

        [DelegateRequest(0, 1096, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCalculationOperation(SqlCalculationOperation node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }

        [DelegateRequest(0, 1096, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCalculationOperation(SqlCalculationOperation node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }
         
        #endregion

        #region SqlBooleanOperation

        /// <summary>
        /// Boolean operations share the evaluation operation handlers with comparison operations,
        /// so an override placed on an evaluation handler applies to both.
        /// </summary>
        [DelegateRequest(0, 1097, VisitorRequest.Visit)]
        protected virtual void VisitBooleanOperation(SqlBooleanOperation node, TContext ctx)
        {
            VisitEvaluationOperation(node, ctx);
        }

        [DelegateRequest(0, 1097, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBooleanOperation(SqlBooleanOperation node, TContext ctx)
        {
            BeforeChildrenEvaluationOperation(node, ctx);
        }

        /// <summary>
        /// After-children forwards along the same chain as every other phase: evaluation, then
        /// binary, then Expr.
        /// </summary>
        [DelegateRequest(0, 1097, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBooleanOperation(SqlBooleanOperation node, TContext ctx)
        {
            AfterChildrenEvaluationOperation(node, ctx);
        }

        [DelegateRequest(0, 1097, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBooleanOperation(SqlBooleanOperation node, TContext ctx)
        {
            EnterNodeEvaluationOperation(node, ctx);
        }

        [DelegateRequest(0, 1097, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBooleanOperation(SqlBooleanOperation node, TContext ctx)
        {
            ExitNodeEvaluationOperation(node, ctx);
        }
         
        #endregion

        #region SqlComparisonOperation

        /// <summary>
        /// Comparison operations also go through evaluation. For example, exit on a comparison runs
        /// ExitNodeComparisonOperation, then ExitNodeEvaluationOperation, then
        /// ExitNodeBinaryOperation, then ExitNodeExpr: four calls, each with the same node.
        /// </summary>
        [DelegateRequest(0, 1098, VisitorRequest.Visit)]
        protected virtual void VisitComparisonOperation(SqlComparisonOperation node, TContext ctx)
        {
            VisitEvaluationOperation(node, ctx);
        }

        [DelegateRequest(0, 1098, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComparisonOperation(SqlComparisonOperation node, TContext ctx)
        {
            BeforeChildrenEvaluationOperation(node, ctx);
        }

        /// <summary>
        /// Overriding only this handler changes comparisons but leaves boolean operations on the
        /// shared evaluation path.
        /// </summary>
        [DelegateRequest(0, 1098, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComparisonOperation(SqlComparisonOperation node, TContext ctx)
        {
            AfterChildrenEvaluationOperation(node, ctx);
        }

        [DelegateRequest(0, 1098, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComparisonOperation(SqlComparisonOperation node, TContext ctx)
        {
            EnterNodeEvaluationOperation(node, ctx);
        }

        [DelegateRequest(0, 1098, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComparisonOperation(SqlComparisonOperation node, TContext ctx)
        {
            ExitNodeEvaluationOperation(node, ctx);
        }
         
        #endregion

        #region SqlEvaluationOperation

        /// <summary>
        /// The evaluation operation is the shared step for boolean and comparison operations. It
        /// forwards to the binary operation handlers, so anything changed here affects three node
        /// kinds.
        /// </summary>
        [DelegateRequest(0, 1099, VisitorRequest.Visit)]
        protected virtual void VisitEvaluationOperation(SqlEvaluationOperation node, TContext ctx)
        {
            // Dropping the base call here would stop both boolean and comparison visits from
            // reaching the binary and Expr handlers.
            VisitBinaryOperation(node, ctx);
        }

        [DelegateRequest(0, 1099, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEvaluationOperation(SqlEvaluationOperation node, TContext ctx)
        {
            BeforeChildrenBinaryOperation(node, ctx);
        }

        [DelegateRequest(0, 1099, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEvaluationOperation(SqlEvaluationOperation node, TContext ctx)
        {
            AfterChildrenBinaryOperation(node, ctx);
        }

        [DelegateRequest(0, 1099, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEvaluationOperation(SqlEvaluationOperation node, TContext ctx)
        {
            EnterNodeBinaryOperation(node, ctx);
        }

        [DelegateRequest(0, 1099, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEvaluationOperation(SqlEvaluationOperation node, TContext ctx)
        {
            ExitNodeBinaryOperation(node, ctx);
        }
         
        #endregion

        #region SqlBinaryOperation

        /// <summary>
        /// The binary operation is the junction of the operation chains in this group. Calculation,
        /// evaluation, boolean, comparison and period expression nodes all reach these handlers, so
        /// together with binary nodes themselves six node kinds pass through here.
        /// </summary>
        [DelegateRequest(0, 1100, VisitorRequest.Visit)]
        protected virtual void VisitBinaryOperation(SqlBinaryOperation node, TContext ctx)
        {
            // Binary handlers end at the Expr handlers, which is where all binary-derived chains
            // shown here converge with the unary expression path.
            VisitExpr(node, ctx);
        }

        [DelegateRequest(0, 1100, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBinaryOperation(SqlBinaryOperation node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(0, 1100, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBinaryOperation(SqlBinaryOperation node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(0, 1100, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBinaryOperation(SqlBinaryOperation node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(0, 1100, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBinaryOperation(SqlBinaryOperation node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }
         
        #endregion

        #region SqlUnaryExpr

        /// <summary>
        /// Unary expressions go straight to the Expr handlers and never pass through the binary
        /// operation handlers. An override on a binary handler therefore never affects them.
        /// </summary>
        [DelegateRequest(0, 1101, VisitorRequest.Visit)]
        protected virtual void VisitUnaryExpr(SqlUnaryExpr node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }

        [DelegateRequest(0, 1101, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUnaryExpr(SqlUnaryExpr node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        /// <summary>
        /// After-children forwards directly to AfterChildrenExpr, making the unary chain one step
        /// long.
        /// </summary>
        [DelegateRequest(0, 1101, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUnaryExpr(SqlUnaryExpr node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(0, 1101, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUnaryExpr(SqlUnaryExpr node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(0, 1101, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUnaryExpr(SqlUnaryExpr node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }
         
        #endregion

        #region SqlNullPredicateOption

        /// <summary>
        /// Null predicate options go to the Compound handlers, not to the Predicate handlers that
        /// period predicates use, so a Predicate override does not see these nodes.
        /// </summary>
        [DelegateRequest(0, 1102, VisitorRequest.Visit)]
        protected virtual void VisitNullPredicateOption(SqlNullPredicateOption node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(0, 1102, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNullPredicateOption(SqlNullPredicateOption node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// All five phases follow the same Compound route, so the option is treated uniformly
        /// however the traversal reaches it.
        /// </summary>
        [DelegateRequest(0, 1102, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNullPredicateOption(SqlNullPredicateOption node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(0, 1102, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNullPredicateOption(SqlNullPredicateOption node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(0, 1102, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNullPredicateOption(SqlNullPredicateOption node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }
         
        #endregion

        #region SqlPeriodExpression

        /// <summary>
        /// The period expression has the longest chain in this group. For example, visiting one
        /// runs VisitPeriodExpression, VisitCalculationOperation, VisitBinaryOperation and then
        /// VisitExpr, so overrides at any of the three earlier steps affect it.
        /// </summary>
        [DelegateRequest(0, 1103, VisitorRequest.Visit)]
        protected virtual void VisitPeriodExpression(SqlPeriodExpression node, TContext ctx)
        {
            // Forwarding to the calculation handler, not straight to the binary one, keeps
            // overrides on the calculation step in effect for period expressions.
            VisitCalculationOperation(node, ctx);
        }

        [DelegateRequest(0, 1103, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPeriodExpression(SqlPeriodExpression node, TContext ctx)
        {
            BeforeChildrenCalculationOperation(node, ctx);
        }

        [DelegateRequest(0, 1103, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPeriodExpression(SqlPeriodExpression node, TContext ctx)
        {
            AfterChildrenCalculationOperation(node, ctx);
        }

        [DelegateRequest(0, 1103, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePeriodExpression(SqlPeriodExpression node, TContext ctx)
        {
            EnterNodeCalculationOperation(node, ctx);
        }

        [DelegateRequest(0, 1103, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePeriodExpression(SqlPeriodExpression node, TContext ctx)
        {
            ExitNodeCalculationOperation(node, ctx);
        }
         
        #endregion

        #region SqlPeriodPredicate

        /// <summary>
        /// Period predicates go to the Predicate handlers and do not share the period expression
        /// chain, so an override on a calculation or binary handler does not reach them.
        /// </summary>
        [DelegateRequest(0, 1104, VisitorRequest.Visit)]
        protected virtual void VisitPeriodPredicate(SqlPeriodPredicate node, TContext ctx)
        {
            // Visit passes the predicate on unchanged; the Predicate handler then continues
            // whatever general handling applies.
            VisitPredicate(node, ctx);
        }

        [DelegateRequest(0, 1104, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPeriodPredicate(SqlPeriodPredicate node, TContext ctx)
        {
            BeforeChildrenPredicate(node, ctx);
        }

        [DelegateRequest(0, 1104, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPeriodPredicate(SqlPeriodPredicate node, TContext ctx)
        {
            AfterChildrenPredicate(node, ctx);
        }

        [DelegateRequest(0, 1104, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePeriodPredicate(SqlPeriodPredicate node, TContext ctx)
        {
            EnterNodePredicate(node, ctx);
        }

        [DelegateRequest(0, 1104, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePeriodPredicate(SqlPeriodPredicate node, TContext ctx)
        {
            // Exit closes the predicate along the same Predicate route that enter used, which
            // keeps the enter and exit handling for this node paired.
            ExitNodePredicate(node, ctx);
        }
         
        #endregion

    }
}
