namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Structured assignment recognized from a Script pipeline OutputBuffer column line.
/// </summary>
public sealed record SsisScriptColumnAssignment(
    string ColumnName,
    SsisScriptColumnAssignmentKind Kind,
    string? LiteralValue,
    string? SourceColumn,
    string UntranslatedSnippet);
