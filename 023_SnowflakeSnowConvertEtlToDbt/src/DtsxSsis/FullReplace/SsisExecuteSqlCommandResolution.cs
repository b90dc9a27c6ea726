namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;

using Snowflake.SnowConvert.EtlToDbt.Variables;

/// <summary>
/// Where an Execute SQL task takes its command from, with the literal text when it is known.
/// </summary>
public sealed record SsisExecuteSqlCommandResolution(
    SsisExecuteSqlSourceKind Kind,
    string? LiteralText,
    EtlVariableDefinition? Variable,
    bool VariableHasExpression);
