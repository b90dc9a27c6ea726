using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow;
using System.ComponentModel.Composition;
namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Keeps the T-SQL FETCH FIRST/NEXT n ROWS ONLY row-limiting clause
    /// when its row count converts to a Snowflake row count.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlFetchFirstClauseReplacer : TSqlSingleReplaceAstDelegate<SqlFetchFirstClause, SqlFetchFirstClause, TSqlToSnowContext>
    {
        /// <summary>
        /// The clause is kept as-is only for ROWS ONLY with a plain row count. A PERCENT quantity,
        /// WITH TIES, or a non-convertible count falls to other handling.
        /// </summary>
        protected override bool IsApplicable(SqlFetchFirstClause node, TSqlToSnowContext context)
            => TSqlRowLimitQualifyBuilder.IsConvertibleFetchForm(node)
            && node.Only is { HasValue1: true }
            && !node.Quantity.Value.Percent.HasValue
                && TSqlRowLimitQualifyBuilder.IsSnowflakeRowCount(node.Quantity.Value.RowCount);

        protected override SqlFetchFirstClause NewNode(SqlFetchFirstClause node, TSqlToSnowContext ctx)
            => node;
    }
}
