/*
 * Turns T-SQL calculation operations into JavaScript expressions through a lazily created
 * singleton that builds on CalculationOperationTransformer. Only the modulus operator is mapped,
 * to a JS mod node whose left and right slots receive the translated operands. Every other
 * operator adds an unsupported-expression warning instead. Both operands are still passed on to
 * the shared target processing.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    public class TSqlCalculationOperationTransformerUtils : CalculationOperationTransformer
    {
        private static TSqlCalculationOperationTransformerUtils instance;
        public static TSqlCalculationOperationTransformerUtils Instance => 
            instance ?? (instance = new TSqlCalculationOperationTransformerUtils());

        public override void ProcessExpression(SqlExpr node, IBuilderSlot target, ToJsContext ctx)
            => ProcessTSqlCalculationOperation((TSqlCalculationOperation)node, target, ctx);

        /// <summary>
        /// These overrides cast without checking, so callers must pass TSqlCalculationOperation
        /// nodes only.
        /// </summary>
        protected override SqlExpr ObtainLeft(SqlExpr node) => ((TSqlCalculationOperation)node).Left;
        protected override SqlExpr ObtainRight(SqlExpr node) => ((TSqlCalculationOperation)node).Right;

        private void ProcessTSqlCalculationOperation(TSqlCalculationOperation node, IBuilderSlot target, ToJsContext ctx)
        {
            IBuilderSlot<JSExpr> leftJsSlot = null;
            IBuilderSlot<JSExpr> rightJsSlot = null;

            var operatorKind = node.Operator.Kind;
            if (operatorKind == Miberia.Transact.Sql.Ast.Operator.Modulus)
            {
                var mod = TargetUtils.AddWithFactory(target, JSMod.Factory);
                leftJsSlot = mod.GetLeftSlot();
                rightJsSlot = mod.GetRightSlot();
            }
            else
            {
                // Both slots stay null here when they are passed to the operand processing below.
                AddWarningExpressionNotSupported(node, target, ctx);
            }

            ProcessTargetsForCalculationOperation(node, ctx, leftJsSlot, rightJsSlot);
        }
    }
}
