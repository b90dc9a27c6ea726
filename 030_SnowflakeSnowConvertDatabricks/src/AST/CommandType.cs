namespace Snowflake.SnowConvert.Databricks.AST;

/// <summary>
/// Specifies the language or type of a notebook command.
/// </summary>
public enum CommandType
{
    Python,
    Scala,
    Sql,
    Other,
    /// <summary>
    /// Marks a cell that has no language of its own.
    /// </summary>
    None
}
