using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Stores Teradata-local data-type conversion context for its column definition.
/// </summary>
public struct ColumnDefinitionContext
{
    /// <summary>
    /// Stores whether the column data type should be converted to TIMESTAMP_TZ.
    /// </summary>
    public bool HasToChangeToTimestampTZ { get; set; }

    /// <summary>
    /// Stores the original timestamp precision.
    /// </summary>
    public SqlLiteral OriginalTimestampPrecision { get; set; }

    /// <summary>
    /// Stores the original period type.
    /// </summary>
    public SqlDateTimeType OriginalPeriodSubtype { get; set; }

    /// <summary>
    /// Stores the type of the period or interval.
    /// </summary>
    public string PeriodOrIntervalType { get; set; }

    /// <summary>
    /// Stores the value of the period or interval.
    /// </summary>
    public string PeriodOrIntervalValue { get; set; }
}
