/*
 * Gathers the connectors' job-parameter operations behind one class, with most members forwarding
 * to the default resolver, the token scanner, the Jinja builder or the parameter-set registry. Its
 * own logic substitutes literal defaults for #name# tokens and reports the tokens it cannot
 * resolve. It also turns dotted set.field keys into project variable definitions whose values come
 * from ResolveSetFieldValue.
 */
using Snowflake.SnowConvert.Dsx.AST;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

/// <summary>Resolves DataStage job/parameter-set tokens (#name#) to literal values or SCPLACEHOLDER expressions.</summary>
public static class DsxJobParameterResolver
{
    public static bool IsSentinel(string? value) => DsxJobParameterDefaultResolver.IsSentinel(value);

    public static string? ExtractWholeToken(string? value) => DsxJobParameterTokenScanner.ExtractWholeToken(value);

    public static IReadOnlyDictionary<string, DsxParameterSet> BuildParameterSetRegistry(IEnumerable<DsxJob> jobs) => DsxParameterSetRegistry.Build(jobs);

    public static IReadOnlyDictionary<string, DsxParameterSet> BuildParameterSetRegistry(IEnumerable<DsxTopLevelElement> topLevelElements) => DsxParameterSetRegistry.Build(topLevelElements);

    public static string? ResolveDefault(string tokenName, DsxJob job, IReadOnlyDictionary<string, DsxParameterSet> parameterSets) => DsxJobParameterDefaultResolver.ResolveDefault(tokenName, job, parameterSets);

    /// <summary>
    /// Returns the substituted text plus the distinct unresolved token names in first-seen order.
    /// Unresolved tokens stay in the text as #name#, which callers rely on to find them again.
    /// </summary>
    public static (string Value, IReadOnlyList<string> UnresolvedTokens) SubstituteDefaults(
        string? value,
        DsxJob job,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets)
    {
        // Text without a '#' cannot hold a token, so it is returned as given with no unresolved
        // names.
        if (string.IsNullOrEmpty(value) || !value!.Contains('#'))
        {
            return (value!, Array.Empty<string>());
        }

        var result = value!;
        var unresolved = new List<string>();
        var replacements = new Dictionary<string, string>(StringComparer.Ordinal);
        // Each distinct name is resolved once, however often it occurs.
        foreach (var tokenName in ExtractTokenNames(value!).Distinct(StringComparer.Ordinal))
        {
            var resolved = ResolveDefault(tokenName, job, parameterSets);
            if (resolved is null)
            {
                unresolved.Add(tokenName);
                continue;
            }

            replacements["#" + tokenName + "#"] = resolved;
        }

        if (replacements.Count > 0)
        {
            // All resolved tokens are replaced in one regex pass over the original text, so a
            // default that itself contains #...# is not expanded again. Example: "#SCH#.#TBL#"
            // with SCH defaulting to STG and TBL unresolved gives ("STG.#TBL#", [TBL]).
            var pattern = string.Join("|", replacements.Keys.Select(Regex.Escape));
            result = Regex.Replace(value!, pattern, m => replacements[m.Value]);
        }

        return (result, unresolved);
    }

    public static string BuildPartKey(string part) => DsxJobParameterJinjaBuilder.BuildPartKey(part);

    public static string BuildIdentifierExpression(string part) => DsxJobParameterJinjaBuilder.BuildIdentifierExpression(part);

    public static (string Value, IReadOnlyList<string> UnresolvedTokens) SubstituteTokens(string value) => DsxJobParameterJinjaBuilder.SubstituteTokens(value);

    public static IReadOnlyDictionary<string, (string BaseName, string Expression)> FindParameterizedSchemaGroups(string rawQuery) => DsxJobParameterJinjaBuilder.FindParameterizedSchemaGroups(rawQuery);

    public static IReadOnlyList<string> ExtractTokenNames(string? value) => DsxJobParameterTokenScanner.ExtractTokenNames(value);

    /// <summary>
    /// Publishes every <c>&lt;set&gt;.&lt;field&gt;</c> token key in
    /// <paramref name="usedKeys"/> as a project-scoped parameter variable whose
    /// value is the key's resolved set value, or empty when it has none.
    /// </summary>
    public static IReadOnlyList<Variables.EtlVariableDefinition> ExtractParameterSetVariableDefinitions(
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets,
        IEnumerable<string> usedKeys,
        string jobName)
    {
        var definitions = new List<Variables.EtlVariableDefinition>();
        // Keys are not deduplicated; each one given produces its own definition.
        foreach (var key in usedKeys)
        {
            var value = ResolveSetFieldValue(parameterSets, key);
            // A key with no resolvable value still gets a definition, with an empty string as its
            // value.
            definitions.Add(new Variables.EtlVariableDefinition
            {
                Id = key,
                Name = key,
                DataType = "STRING",
                Scope = jobName,
                ScopeHierarchy = new ListExtensions.AppendOnlyCollection<string>(jobName),
                Value = value ?? string.Empty,
                IsProjectVariable = true,
                IsParameter = true,
                KeyShape = Variables.EtlVariableKeyShape.NamespaceName,
            });
        }

        return definitions;
    }

    /// <summary>
    /// Resolves a <c>&lt;Set&gt;.&lt;Field&gt;</c> token key to its concrete value,
    /// the instantiation's <c>ParamValue</c> override winning and otherwise the set's
    /// own field default, or <c>null</c> when no registered set declares the field
    /// with a usable value.
    /// </summary>
    public static string? ResolveSetFieldValue(IReadOnlyDictionary<string, DsxParameterSet> parameterSets, string key)
    {
        // The key splits at its first dot, so "Set.A.B" looks up field "A.B" in set Set; an
        // undotted key or an unknown set yields null.
        var dotIndex = key.IndexOf('.');
        if (dotIndex < 0 || !parameterSets.TryGetValue(key[..dotIndex], out var set))
        {
            return null;
        }

        var fieldName = key[(dotIndex + 1)..];
        string? value = null;
        if (set.ParamValueOverrides.TryGetValue(fieldName, out var overridden))
        {
            value = NormalizeResolvedValue(overridden);
        }

        // An override that normalizes to null, being blank or a sentinel, falls back to the set's
        // field default instead of ending the lookup.
        if (value is null && set.FieldDefaults.TryGetValue(fieldName, out var fieldDefault))
        {
            value = NormalizeResolvedValue(fieldDefault);
        }

        return value;
    }

    /// <summary>
    /// Shared literal-value normalization (trim, reject blank values and sentinels).
    /// </summary>
    public static string? NormalizeResolvedValue(string? value) => DsxJobParameterDefaultResolver.NormalizeResolvedValue(value);
}
