/*
 * Converts a T-SQL TABLESAMPLE clause that is not a ROWS sample, meaning a percentage, into a
 * Snowflake BERNOULLI sample clause. The base class supplies `IsRowsSample`, `SampleSize` and
 * `WithSampleIssue`. This class adds the test for which literal percentages are accepted, the
 * message describing unsupported sizes, and a seed taken from REPEATABLE.
 */
using System.ComponentModel.Composition;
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
    public class TSqlTableSamplePercentReplacer : TSqlBaseTableSampleReplacer
    {
        /// <summary>
        /// Only an upper bound is checked. Because `AllowDecimalPoint` and `AllowExponent` do not
        /// include `AllowLeadingSign`, text such as "-5" fails to parse and is rejected that way.
        /// </summary>
        private static readonly decimal MaxSnowflakeSamplePercent = 100m;

        protected override string UnsupportedSampleSize => "TABLESAMPLE PERCENT SIZE OTHER THAN A NUMERIC LITERAL FROM 0 TO 100";

        protected override bool IsApplicable(TSqlTableSampleClause node, TSqlToSnowContext ctx) => !IsRowsSample(node);

        protected override ISqlTableFactorOption NewNode(TSqlTableSampleClause node, TSqlToSnowContext ctx) =>
            WithSampleIssue(Sf.SampleClause(
                BernoulliSystemKeyword.Bernoulli,
                sampleValue: SampleSize(node, false),
                seed: SnowflakeSeed(node)), node, ctx);

        protected override bool IsSnowflakeSampleSize(SqlLiteralExpr literal)
        {
            // Examples: "50" and "12.5" pass, "150" parses but exceeds 100, and "1E2" parses to
            // 100 and passes.
            return (literal.Literal.Kind == LiteralKind.Integer || literal.Literal.Kind == LiteralKind.Decimal)
                && decimal.TryParse(literal.Literal.Text, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowExponent, System.Globalization.CultureInfo.InvariantCulture, out var sampleSize)
                && sampleSize <= MaxSnowflakeSamplePercent;
        }

        private static SfSampleSeed? SnowflakeSeed(TSqlTableSampleClause node)
        {
            // A seed is kept only for an unsigned integer literal that fits an int, because
            // `NumberStyles.None` rejects signs, decimal points and spaces. So "42" becomes a
            // seed, while "3000000000" or a signed literal yields null and the clause is built
            // without a seed.
            if (node.RepeatableClause.HasValue
                && node.RepeatableClause.Value.Argument is SqlLiteralExpr { Literal: { Kind: LiteralKind.LongLong or LiteralKind.Integer or LiteralKind.UnsignedInteger, Text: var seedValue } } literal
                && literal is not SqlSignedNumericLiteral { Sign: { HasValue: true } }
                && int.TryParse(seedValue, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out _))
            {
                return Sf.SampleSeed(literal);
            }
            return null;
        }
    }
}
