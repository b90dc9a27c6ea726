/*
 * Rewrites << and >> shift operations into Snowflake BITSHIFTLEFT and BITSHIFTRIGHT function calls
 * for the dialect pairs listed in the exports. IsApplicable admits only left-shift and right-shift
 * nodes. NewNode then looks up the function name by operator kind and passes the two operands in
 * their original order. It also marks the new call as migrated for assessment.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlBitwiseShiftReplacer : SingleReplaceAstDelegate<SqlCalculationOperation, SqlFunctionExpr, ToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        /// <summary>
        /// Keyed by operator kind: DoubleGT (&gt;&gt;) maps to BITSHIFTRIGHT and DoubleLT
        /// (&lt;&lt;) maps to BITSHIFTLEFT.
        /// </summary>
        private readonly Dictionary<Operator, string> bitwiseShiftOperators = new()
        {
            { Operator.DoubleGT, "BITSHIFTRIGHT" },
            { Operator.DoubleLT, "BITSHIFTLEFT" },
        };

        protected override bool IsApplicable(SqlCalculationOperation node, ToSnowContext context)
            => (node is SqlLShift || node is SqlRShift);

        protected override SqlFunctionExpr NewNode(SqlCalculationOperation node, ToSnowContext ctx)
        {
            var operatorFuncName = Sql.SingleNameExpr(Sql.Ident(bitwiseShiftOperators[node.Operator.Kind]));
            // Operand order is kept, because shifts are not commutative: a << 3 becomes
            // BITSHIFTLEFT(a, 3), not BITSHIFTLEFT(3, a).
            var operatorFuncArgList = Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(node.Left),
                Sql.Argument(node.Right),
            });

            var operatorFuncExpr = Sql.FunctionExpr(operatorFuncName, operatorFuncArgList);

            // Records the rewrite as Migrated for the assessment report.
            operatorFuncExpr.MarkTransformation(ctx, AssessmentStatus.Migrated);

            return operatorFuncExpr;
        }
    }
}
