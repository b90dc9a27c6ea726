using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Analysis product for scalar functions that read a picked column from ranked rows.
/// </summary>
public sealed class TSqlScalarUdfPickLatestRead
{
    public required SqlSelect RankedSelect { get; init; }

    public required SqlExpr PickedColumn { get; init; }

    public required SqlExpr OrderExpression { get; init; }

    /// <summary>
    /// Empty when no aggregate applies.
    /// </summary>
    public string Aggregate { get; init; } = string.Empty;
}
