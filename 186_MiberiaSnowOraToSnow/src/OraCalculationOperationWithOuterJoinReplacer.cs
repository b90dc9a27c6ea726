/*
 * Rewrites comparison-style binary operations that have an outer-join child through the shared
 * outer-join condition transform, at VeryLow priority.
 */
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraCalculationOperationWithOuterJoinReplacer : OraSingleReplaceAstDelegate<SqlBinaryOperation, SqlExpr, OraToSnowContext>
    {
        const string And = "AND";

        public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

        protected override bool IsApplicable(SqlBinaryOperation node, OraToSnowContext context)
        {
            return SelectOuterJoinTransformationUtils.ChildIsOuterJoin(node, context.ItemInstance) && IsComparisonCondition(node);
        }

        protected override SqlExpr NewNode(SqlBinaryOperation node, OraToSnowContext ctx)
        {
            return SelectOuterJoinTransformationUtils.TransformOuterJoinCondition(node, ctx);
        }

        bool IsComparisonCondition(SqlBinaryOperation node)
        {
            // The && binds tighter than ||, so this accepts LIKE, or an evaluation operation that
            // is not AND; AND nodes are seen by OraOuterJoinAndReplacer instead.
            return node is SqlLikeExpression || node is SqlEvaluationOperation && !(node is SqlAnd);
        }
    }
}
