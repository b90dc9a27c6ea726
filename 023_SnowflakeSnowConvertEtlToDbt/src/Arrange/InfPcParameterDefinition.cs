#nullable enable

namespace Snowflake.SnowConvert.EtlToDbt.Arrange;

/// <summary>
/// A single <c>NAME=VALUE</c> assignment discovered in an Informatica project, together with where it
/// came from. <paramref name="Section"/> records the precedence the value was declared under and
/// <paramref name="Line"/> and <paramref name="Source"/> carry the location used to report conflicts.
/// </summary>
public sealed record InfPcParameterDefinition(
    string Name,
    string Value,
    InfPcParameterSectionKind Section,
    int Line,
    string Source);
