/*
 * Registers a high-priority binding-ignore delegate for T12 evaluation operations. The decision
 * whether the delegate applies is handed to a shared helper that gets the operation's left and
 * right operands. That helper also fills in the table columns it found, and that list is passed
 * back through the out parameter.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Binding;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Binding
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdEvaluationOperationBindingIgnore : EvaluationOperationBindingIgnore<TdEvaluationOperation, T12PreProcessContext>
    {
        /// <summary>
        /// Supplied once by composition through the importing constructor, and used only by
        /// IsApplicable.
        /// </summary>
        private readonly EvaluationOperationBindingHelper evaluationOperationBindingHelper;

        public override PriorityLevel SCPriority => PriorityLevel.High;

        [ImportingConstructor]
        public TdEvaluationOperationBindingIgnore(EvaluationOperationBindingHelper evaluationOperationBindingHelper)
        {
            this.evaluationOperationBindingHelper = evaluationOperationBindingHelper;
        }

        protected override bool IsApplicable(
            TdEvaluationOperation node,
            T12PreProcessContext ctx,
            out List<SqlSingleNameExpr> columnsInTable)
        {
            SqlExpr leftSqlExpr = node.Left;
            SqlExpr rightSqlExpr = node.Right;

            // Only the two operands and the context are forwarded. The node itself is not passed,
            // so the helper's answer cannot depend on anything else in the operation.
            return evaluationOperationBindingHelper.IsApplicable(
                leftSqlExpr,
                rightSqlExpr,
                ctx,
                out columnsInTable);
        }

    }
}
