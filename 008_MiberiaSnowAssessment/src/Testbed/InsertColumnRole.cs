namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Role of a column in an insert.
/// </summary>
public enum InsertColumnRole
{
    /// <summary>
    /// Marks whether an inserted column takes a constant or a group-by value.
    /// </summary>
    StatementConstant,
    GroupBy,
}
