/*
 * Turns a BQ interval expression with a computed value into a Snowflake CAST to an INTERVAL type.
 * It runs only when the migration data service enables the interval datatype. The unit keyword is
 * resolved through the context's interval literal processor into a Snowflake unit and a
 * multiplier, and years and months are folded into days. The context's interval literal generator
 * then supplies the qualifier for the target type.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Sql = Miberia.AnsiSql.AST.SqlEmit;
namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQIntervalExprToSnowflakeReplacer : SingleReplaceAstDelegate<BQIntervalExpr, SqlCastSpecification, BQToSnowContext>
    {
        #region Constructor
        /// <summary>
        /// Imported with AllowDefault = true, so composition supplies null when no export exists.
        /// </summary>
        readonly IMigrationDataService MigrationDataService;
        /// <summary>
        /// Months and years are treated as fixed day counts of 30 and 365.
        /// </summary>
        const int MonthMultiplier = 30;
        const int YearMultiplier = 365;
        [ImportingConstructor]
        public BQIntervalExprToSnowflakeReplacer([Import(AllowDefault = true)] IMigrationDataService migrationDataService) => MigrationDataService = migrationDataService;
        #endregion
        #region Methods
        protected override bool IsApplicable(BQIntervalExpr node, BQToSnowContext context)
            => MigrationDataService.UseIntervalDatatype;
        protected override SqlCastSpecification NewNode(BQIntervalExpr node, BQToSnowContext ctx)
        {

            // The start keyword of the interval qualifier names the unit to convert.
            SqlValueExpressionInterval expr = node.Expr as SqlValueExpressionInterval;
            string inputInterval = expr.IntervalQualifier.Start.Keyword.Value.Text;
            (IntervalField unit, double multiplier) = ctx.IntervalLiteralProcessor.GetEquivalentUnitFromName(inputInterval);
            if (unit == IntervalField.Year || unit == IntervalField.Month)
            {
                // For example, YEAR with multiplier 1 becomes DAY with multiplier 365, and MONTH
                // with multiplier 1 becomes DAY with multiplier 30.
                multiplier *= unit == IntervalField.Year ? YearMultiplier : MonthMultiplier;
                unit = IntervalField.Day;
            }
            // With multiplier 365 and value n, the operand becomes (n) * 365. The format keeps at
            // most six decimals and drops trailing zeros, so 1.5 prints as 1.5 and 30 as 30. A
            // multiplier of exactly 1 leaves the value unwrapped.
            SqlExpr innerExpr = multiplier != 1
                ? Sql.Mult(Sql.ParenthesizedExpr(new List<SqlExpr> { expr.ValueExpressionPrimary }), Sql.LiteralExpr(Sql.Literal(multiplier.ToString("0.######"), LiteralKind.Decimal)))
                : expr.ValueExpressionPrimary;
            var qualifier = ctx.IntervalLiteralGenerator.GetIntervalQualifier(unit);
            var intervalType = Sql.IntervalType(qualifier);
            return Sql.CastSpecification(Sql.CastOperand(innerExpr), Sql.CastTargetType(intervalType));
        }
        #endregion
    }

}
