namespace Miberia.Snow.TSqlToSnow.AlterTable;

/// <summary>
/// How a table-switch statement is rewritten.
/// </summary>
public enum TSqlSwitchTableRewriteKind
{
    /// <summary>
    /// None means the switch statement is not rewritten.
    /// </summary>
    None,
    Swap,
    Copy
}
