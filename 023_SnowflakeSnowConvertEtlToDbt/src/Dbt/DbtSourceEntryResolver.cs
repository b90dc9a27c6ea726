using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Computes the effective set of dbt <c>sources:</c> entries, applying the source-suppression rule.
/// </summary>
/// <remarks>
/// A <see cref="DbtSourceSuppression"/> artifact marks a <see cref="DbtSourceEntry"/> by name as not to
/// be declared. The suppression only applies when no generated model still references the source
/// through a <c>source()</c> call — otherwise dbt would fail to compile the model, so such orphan
/// suppressions degrade to source emission.
/// </remarks>
public static class DbtSourceEntryResolver
{
    /// <summary>
    /// Matches dbt <c>source()</c> calls inside generated model SQL with either single- or
    /// double-quoted literals, capturing the second argument (the source name) as <c>name</c>.
    /// </summary>
    private static readonly Regex SourceCallReferenceRegex = new(
        @"source\(\s*(?:'[^']*'|""[^""]*"")\s*,\s*(?:'(?<name>[^']*)'|""(?<name>[^""]*)"")\s*\)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Returns the source entries to write into the source YAML.
    /// </summary>
    /// <param name="artifacts">
    /// The full generated artifact stream (sources, suppressions, and downstream model
    /// SQL all in one sequence).
    /// </param>
    /// <returns>
    /// All artifacts that are <see cref="DbtSourceEntry"/> instances, without those whose
    /// <see cref="DbtSourceEntry.Name"/> appears in the <see cref="DbtSourceSuppression"/> set,
    /// unless that name is referenced by a <c>source()</c> call inside any <see cref="IDbtModel"/>.
    /// </returns>
    public static IEnumerable<DbtSourceEntry> GetSourceEntries(IEnumerable<IDbtArtifact> artifacts)
    {
        // Materialized once because the artifacts are enumerated up to three times below.
        var artifactList = artifacts.ToList();
        // Case-insensitive to match the comparison used for model references, so "Orders" in a
        // suppression and "orders" in a source() call are treated as the same name.
        var suppressedNames = new HashSet<string>(
            artifactList.OfType<DbtSourceSuppression>().Select(s => s.Name),
            StringComparer.InvariantCultureIgnoreCase);

        // Model SQL is scanned only when at least one suppression exists.
        if (suppressedNames.Count > 0)
        {
            var preservedNames = GetSourceNamesReferencedByModels(artifactList);
            // A suppression whose source is still read by a model is dropped, so the source stays
            // declared and the model compiles.
            suppressedNames.ExceptWith(preservedNames);
        }

        // Deferred query over the materialized list; entries sharing a suppressed name are all
        // removed together.
        return artifactList
            .OfType<DbtSourceEntry>()
            .Where(entry => !suppressedNames.Contains(entry.Name));
    }

    /// <summary>
    /// Returns the set of source names referenced through <c>source()</c> calls by any
    /// <see cref="IDbtModel"/> artifact in <paramref name="artifacts"/>.
    /// </summary>
    private static HashSet<string> GetSourceNamesReferencedByModels(
        IEnumerable<IDbtArtifact> artifacts)
    {
        var names = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
        foreach (var model in artifacts.OfType<IDbtModel>())
        {
            var content = model.GetModelContent();
            // Null or empty model content is skipped rather than passed to the regex.
            if (string.IsNullOrEmpty(content)) continue;
            // Only the second source() argument is captured, so a suppression matches any schema
            // that exposes the same table name.
            foreach (Match match in SourceCallReferenceRegex.Matches(content))
            {
                names.Add(match.Groups["name"].Value);
            }
        }
        return names;
    }
}
