using Snowflake.SnowConvert.Dsx.AST;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

/// <summary>
/// Resolves a job-parameter token name to its default value. A blank or sentinel default counts as
/// unresolved.
/// </summary>
public static class DsxJobParameterDefaultResolver
{
    /// <summary>
    /// DataStage "resolve me elsewhere" sentinels in a parameter default. Such a
    /// value is treated as unresolved rather than substituted.
    /// </summary>
    public static bool IsSentinel(string? value) =>
        value == "$PROJDEF" || value == "$UNSET" || value == "$ENV" || value == "$ENVVAR";

    /// <summary>
    /// Resolves a token's token-name to a literal value, or null when the token
    /// matches no parameter (so no substitution is made).
    /// </summary>
    /// <remarks>
    /// An undotted name is looked up among the parameters of the job's
    /// <c>ROOT</c> record. A dotted <c>&lt;set&gt;.&lt;field&gt;</c> name is looked
    /// up in the parameter-set registry, where the instantiation's override wins
    /// over the set's own field default.
    /// </remarks>
    public static string? ResolveDefault(string tokenName, DsxJob job, IReadOnlyDictionary<string, DsxParameterSet> parameterSets)
    {
        var dotIndex = tokenName.IndexOf('.');
        if (dotIndex < 0)
        {
            // Uses the first record whose Identifier is exactly "ROOT". A job without one resolves
            // no undotted token.
            var parameters = job.Content
                .OfType<DsxRecord>()
                .FirstOrDefault(r => r.Property("Identifier")?.Equals("ROOT") == true)
                ?.Section("Parameters", "CParameters");
            // Parameter names match case-sensitively.
            var param = parameters?.FirstOrDefault(p => p.Property("Name") == tokenName);
            return NormalizeResolvedValue(param?.Property("Default"));
        }

        // Splits at the first dot, so "SET.A.B" looks up field "A.B" in set "SET".
        var setIdentifier = tokenName[..dotIndex];
        var fieldName = tokenName[(dotIndex + 1)..];
        if (!parameterSets.TryGetValue(setIdentifier, out var set))
        {
            return null;
        }

        // An override that is blank or a sentinel yields null here; the set's field default is not
        // consulted.
        if (set.ParamValueOverrides.TryGetValue(fieldName, out var overridden))
        {
            return NormalizeResolvedValue(overridden);
        }

        return set.FieldDefaults.TryGetValue(fieldName, out var fieldDefault) ? NormalizeResolvedValue(fieldDefault) : null;
    }

    /// <summary>
    /// Trims a resolved value, or returns null for a blank value or a sentinel.
    /// </summary>
    public static string? NormalizeResolvedValue(string? value) =>
        string.IsNullOrWhiteSpace(value) || IsSentinel(value.Trim())
            ? null
            : value.Trim();
}
