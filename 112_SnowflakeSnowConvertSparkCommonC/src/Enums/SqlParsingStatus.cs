namespace Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

/// <summary>
/// Success is the default value, so an unset field reads as a successful parse.
/// </summary>
public enum SqlParsingStatus
{
    Success,
    Failed,
    Partial,
    // The SQL literal went through the SQL converters (111 SqlEmbeddedCollector: a PyLiteralSql argument).
    Custom
}
