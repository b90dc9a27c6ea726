namespace Snowflake.SnowConvert.Arrange;

/// <summary>
/// The most recently declared database for a file, or the synthetic defaultdb
/// database inferred for database-less T-SQL code.
/// </summary>
public sealed record TSqlDatabaseContext(string Name, string UseStatement, bool IsSynthetic = false)
{
    /// <summary>
    /// The header ends with a batch separator, so the USE statement runs as its own batch before
    /// the code that follows.
    /// </summary>
    public string Header => UseStatement + "\n\nGO\n\n";
}
