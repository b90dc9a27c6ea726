/*
 * Finds CLOCK_TIMESTAMP() calls among a SELECT's top-level columns and attaches a decoration to
 * each such column. It reports whether any column was decorated.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow;

[Export(typeof(PgClockTimestamp))]
public class PgClockTimestamp
{
    public bool DecorateClockTimeStampColumns(SqlSelect select, PgToSnowPreProcessContext ctx)
    {
        var hasClockTimestamp = false;

        foreach (var column in select.SelectBody.Columns)
        {
            // Only columns that are themselves function calls are checked, so CLOCK_TIMESTAMP
            // nested inside a larger expression is not decorated.
            if (column is SqlFunctionExpr functionExpr && ValidateFunctionExpr(functionExpr))
            {
                Decorations.SetDecorationClockTimestampOnSelect(column, ctx.ItemInstance);
                hasClockTimestamp = true;
            }
        }

        return hasClockTimestamp;
    }

    public bool ValidateFunctionExpr(SqlFunctionExpr expr)
    {
        // The name match ignores case, so clock_timestamp and CLOCK_TIMESTAMP are both treated the
        // same way.
        return expr.GetFunctionName().Equals("CLOCK_TIMESTAMP", StringComparison.OrdinalIgnoreCase);
    }
}
