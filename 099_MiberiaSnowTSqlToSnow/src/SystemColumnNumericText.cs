using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Projects the catalog columns START_VALUE and INCREMENT, whose mapped
/// value is held as text, as numbers through TO_NUMBER.
/// </summary>
public static class SystemColumnNumericText
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// The target columns that hold a number as text.
    /// </summary>
    private static readonly HashSet<string> NumericTextTargets = new(StringComparer.OrdinalIgnoreCase)
    {
        "START_VALUE",
        "INCREMENT"
    };

    /// <summary>
    /// Whether the mapping's single target column holds a number as text.
    /// </summary>
    public static bool HoldsNumberAsText(IReadOnlyList<string> targetColumns)
        => targetColumns.Count == 1 && NumericTextTargets.Contains(CommonUtils.StripIdentifierDelimiters(targetColumns[0]));

    /// <summary>
    /// Wraps the catalog-mapped value in TO_NUMBER.
    /// </summary>
    public static SqlExpr AsNumber(SqlExpr mapped)
    {
        SqlArgument[] arguments = { Sql.Argument(mapped) };
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("TO_NUMBER"),
            Sql.ArgumentList(arguments));
    }

    /// <summary>
    /// Projects the catalog-mapped value: a target column held as text goes
    /// through TO_NUMBER, any other is projected as it is.
    /// </summary>
    public static SqlExpr Project(SqlExpr mapped, IReadOnlyList<string> targetColumns, string sourceColumnName, TSqlToSnowContext ctx)
    {
        if (HoldsNumberAsText(targetColumns))
        {
            // START_VALUE and INCREMENT are held as text but read as numbers in SQL Server, so
            // they are converted before projecting.
            return SystemColumnProjectedName.KeepWhenProjected(AsNumber(mapped), sourceColumnName, ctx);
        }

        // Other values keep their type and are only named outward when projected.
        return SystemColumnProjectedName.KeepWhenProjectedOutward(mapped, sourceColumnName, ctx);
    }
}
