using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Only columns listed per source object are rewritten; any other column is left as it is.
/// </summary>
public static class SystemCatalogFlagColumn
{
    // The mapped catalog holds these flags as YES or NO text.
    private const string TrueValue = "YES";

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    // Keyed by source object, and not the column name alone.
    private static readonly Dictionary<string, HashSet<string>> YesNoFlagColumns = new(StringComparer.OrdinalIgnoreCase)
    {
        ["SYS.INDEXES"] = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "IS_UNIQUE",
        },
    };

    // Compared with a bit on SQL Server; the target holds YES or NO.
    public static bool IsYesNoFlag(string sourceObjectName, string sourceColumnName) =>
        !string.IsNullOrEmpty(sourceObjectName)
        && YesNoFlagColumns.TryGetValue(sourceObjectName, out var columns)
        && columns.Contains(CommonUtils.StripIdentifierDelimiters(sourceColumnName));

    /// <summary>
    /// The result is a boolean test of the mapped column, not the column itself.
    /// </summary>
    public static SqlExpr Build(SqlExpr targetColumn, string sourceColumnName, TSqlToSnowContext ctx)
    {
        // The parentheses keep the comparison one operand wherever the reference sits, so a flag
        // used inside a larger expression keeps its grouping.
        var value = Sql.ParenthesizedExpr(new List<SqlExpr> { Sql.Eql(targetColumn, Sql.LiteralExpr(TrueValue)) });
        return SystemColumnProjectedName.KeepWhenProjected(value, sourceColumnName, ctx);
    }
}
