/*
 * Rewrites interval literals that have both a start and an end field in their qualifier when they
 * sit directly under a binary operation that is not a comparison. Each such literal becomes a
 * Snowflake interval literal built by BQIntervalLiteralUtils.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.BQToSnow.Utils;
using Miberia.Snow.Common;
using Sql = Miberia.AnsiSql.AST.SqlEmit;
namespace Miberia.Snow.BQToSnow{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQIntervalInsideBinaryExpReplacer : SingleReplaceAstDelegate<SqlIntervalLiteral, SqlIntervalLiteral, BQToSnowContext>
    {
        #region Methods

        /// <summary>
        /// Single-field intervals and comparison parents are excluded. BQIntervalComparisonReplacer
        /// rewrites comparisons as a whole.
        /// </summary>
        protected override bool IsApplicable(SqlIntervalLiteral node, BQToSnowContext context)
            => node.IntervalQualifier.Value is { To.HasValue: true }
            && context.Parent is SqlBinaryOperation and not SqlComparisonOperation;

        protected override SqlIntervalLiteral NewNode(SqlIntervalLiteral node, BQToSnowContext ctx)
        {
            string literalValue = BQIntervalLiteralUtils.GenerateSfIntervalLiteral(node);
            return Sql.IntervalLiteral(literalValue);
        }

        #endregion
    }
}
