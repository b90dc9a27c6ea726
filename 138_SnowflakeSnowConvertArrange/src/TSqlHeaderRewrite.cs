namespace Snowflake.SnowConvert.Arrange;

/// <summary>
/// Rewrite applied to a file after its primary object is extracted.
/// </summary>
public enum TSqlHeaderRewrite
{
    /// <summary>
    /// Default; the file is left unchanged.
    /// </summary>
    None,
    /// <summary>
    /// Create a procedure statement into the a property header alter statement.
    /// </summary>
    AlterProcedure
}
