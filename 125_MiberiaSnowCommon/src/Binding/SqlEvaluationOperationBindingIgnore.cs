/*
 * Supplies the applicability test for evaluation-operation nodes to its binding-ignore base, at
 * low priority. The left and right operands go to a helper injected through the MEF importing
 * constructor.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Binding
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    [method: ImportingConstructor]
    public class SqlEvaluationOperationBindingIgnore(EvaluationOperationBindingHelper evaluationOperationBindingHelper)
        : EvaluationOperationBindingIgnore<SqlEvaluationOperation, PreProcessContext>()
    {
        private readonly EvaluationOperationBindingHelper evaluationOperationBindingHelper = evaluationOperationBindingHelper;

        public override PriorityLevel SCPriority => PriorityLevel.Low;

        /// <summary>
        /// The helper's answer and its columnsInTable output are returned to the base unchanged.
        /// </summary>
        protected override bool IsApplicable(SqlEvaluationOperation node, PreProcessContext ctx, out List<SqlSingleNameExpr> columnsInTable)
        {
            SqlExpr left = node.Left;
            SqlExpr right = node.Right;
            return this.evaluationOperationBindingHelper.IsApplicable(left, right, ctx, out columnsInTable);
        }
    }
}
