namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Captures a post-session-success variable assignment.
/// </summary>
public record InfPcPostSessionVariableAssignment(
    string TargetVariableName,
    string SourceVariableName);
