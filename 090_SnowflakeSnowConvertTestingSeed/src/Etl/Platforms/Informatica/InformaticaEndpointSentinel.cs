using System;

namespace Snowflake.SnowConvert.Testing.Seed.Etl.Platforms.Informatica;

/// <summary>
/// The <c>TODO_INFA_*</c> placeholder convention for Informatica endpoints the CUR cannot supply.
/// A sentinel means "undecided", not "wrong".
/// </summary>
internal static class InformaticaEndpointSentinel
{
    internal const string TodoPrefix = "TODO_INFA_";

    /// <summary>True when the value is a re-seed endpoint placeholder rather than a real coordinate.</summary>
    internal static bool IsSeedPlaceholder(string value) =>
        value != null && value.StartsWith(TodoPrefix, StringComparison.Ordinal);

    /// <summary>
    /// The order matters: HeaderNotes reads index 0 and index 1 of this array.
    /// </summary>
    internal static readonly string[] EndpointKeys =
    [
        "service",
        "domain",
    ];
}
