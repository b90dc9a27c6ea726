/*
 * Copies a scope validation result's JSON text and pass flag into settable properties, so
 * System.Text.Json can serialize the copy and rebuild it through the parameterless constructor.
 */
using System.Text.Json.Serialization;
using Miberia.Common.Contracts.CodeProcessor;

namespace Snowflake.SnowConvertDesktop.Common.Wrappers;

/// <summary>
/// A scope validation result as plain data, sent over the pipe.
/// </summary>
public class ScopeValidationResultWrapper : IScopeValidationResult
{
    [JsonConstructor]
    public ScopeValidationResultWrapper()
    {
    }

    public ScopeValidationResultWrapper(IScopeValidationResult scopeValidationResult)
    {
        // A null source throws here, unlike the progress wrapper, which keeps its defaults for
        // null.
        ArgumentNullException.ThrowIfNull(scopeValidationResult);
        ScopeValidationResultsAsJson = scopeValidationResult.GetScopeValidationResultsAsJson();
        AllValidationsPassed = scopeValidationResult.AllValidationsPassed;
    }

    public string ScopeValidationResultsAsJson { get; set; } = string.Empty;

    public bool AllValidationsPassed { get; set; }

    /// <summary>
    /// Returns the stored text rather than asking the source again, so it only changes through the
    /// setter.
    /// </summary>
    public string GetScopeValidationResultsAsJson() => ScopeValidationResultsAsJson;
}
