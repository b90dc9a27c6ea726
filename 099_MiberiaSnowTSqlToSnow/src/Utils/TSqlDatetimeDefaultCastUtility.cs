using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Decides whether a date/time column rule, rather than the cast rule, owns a cast's text.
/// </summary>
public static class TSqlDatetimeDefaultCastUtility
{
    /// <summary>
    /// True when the cast being visited sits inside a <see cref="SqlDefaultOption"/> whose column
    /// has a date/time type, so the column-level rule owns the cast's text.
    /// </summary>
    public static bool IsColumnDefaultCastOwnedByColumnRule(TSqlToSnowContext ctx)
    {
        // Only the nearest enclosing default option is checked; a cast outside any default is
        // never owned by the column rule.
        var defaultOption = ctx.GetParents().FirstOfType<SqlDefaultOption>(ctx);

        if (defaultOption is null)
        {
            return false;
        }

        // Only a default of a date/time column is owned by the column rule.
        return defaultOption.GetDatetimeType(ctx.ItemInstance) is not null;
    }
}
