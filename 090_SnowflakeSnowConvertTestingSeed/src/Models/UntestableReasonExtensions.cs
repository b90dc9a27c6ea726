using System.Text.Json;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>Conversion helpers for <see cref="UntestableReason"/>.</summary>
internal static class UntestableReasonExtensions
{
    /// <summary>
    /// snake_case wire code (e.g. <c>IsolationExternalCatalog</c> → <c>"isolation_external_catalog"</c>),
    /// computed from the id at each boundary — never stored as a second copy of the vocabulary.
    /// </summary>
    internal static string ToReasonCode(this UntestableReason reason) =>
        JsonNamingPolicy.SnakeCaseLower.ConvertName(reason.ToString());
}
