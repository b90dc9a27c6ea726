namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Prepares embedded SQL text before it is parsed.
/// </summary>
public interface IEtlEmbeddedSqlDialect
{
    /// <summary>
    /// Runs before parsing, so the parser only sees prepared text.
    /// </summary>
    string Prepare(string sqlText);
}
