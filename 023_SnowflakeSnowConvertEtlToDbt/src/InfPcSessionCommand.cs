using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
///     One SHELL command keyed by its type discriminator + optional explicit name.
/// </summary>
public sealed record InfPcSessionCommand(
    InfPcSessionCommandKind Kind,
    string CommandTaskName,
    IReadOnlyList<string> Commands);
