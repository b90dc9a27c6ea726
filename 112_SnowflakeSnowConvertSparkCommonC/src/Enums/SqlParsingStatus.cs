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
    Custom,
    // An embedded literal whose SQL is not parsed where it is collected (022 SqlEmbeddedCodeCollector).
    EL
}
