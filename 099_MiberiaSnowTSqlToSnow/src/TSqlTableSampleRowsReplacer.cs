/*
 * Converts a T-SQL TABLESAMPLE ... ROWS clause into a Snowflake sample clause that holds a row
 * count. Only integer or decimal literals from 0 through 1,000,000 are accepted as sizes, and
 * other sizes are paired with this class's unsupported-size message.
 */
using System.ComponentModel.Composition;
using System.Globalization;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlTableSampleRowsReplacer : TSqlBaseTableSampleReplacer
    {
        private const long MaxSnowflakeSampleRows = 1_000_000;

        protected override string UnsupportedSampleSize => "TABLESAMPLE ROWS SIZE OTHER THAN A NUMERIC LITERAL FROM 0 TO 1000000";

        protected override bool IsApplicable(TSqlTableSampleClause node, TSqlToSnowContext ctx) => IsRowsSample(node);

        /// <summary>
        /// Unlike the percent form, no seed is built here, so a REPEATABLE clause is not carried
        /// into the result.
        /// </summary>
        protected override ISqlTableFactorOption NewNode(TSqlTableSampleClause node, TSqlToSnowContext ctx) =>
            WithSampleIssue(Sf.SampleClause(
                sampleValue: SampleSize(node, true)), node, ctx);

        protected override bool IsSnowflakeSampleSize(SqlLiteralExpr literal)
        {
            if (literal.Literal.Kind != LiteralKind.Integer && literal.Literal.Kind != LiteralKind.Decimal)
            {
                return false;
            }

            // `NumberStyles.Number` allows a leading sign and thousands separators, so "-1" parses
            // and is then rejected by the lower-bound test. By the same test "1000000" passes and
            // "1000001" fails.
            if (!decimal.TryParse(literal.Literal.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out var value))
            {
                return false;
            }

            return value >= 0 && value <= MaxSnowflakeSampleRows;
        }
    }
}
