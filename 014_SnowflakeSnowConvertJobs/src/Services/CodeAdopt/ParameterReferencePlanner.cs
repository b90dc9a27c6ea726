/*
 * Resolves catalog units of kind parameterizedReference by substituting parameter values into
 * their database, schema and name, then matching the result against an index of Database-kind
 * units. Propose builds a ParamRefProposal and does not change the catalog. Apply takes that
 * proposal plus optional per-entry decisions and edits the catalog through Rewire, SetInScope or
 * Delete. GapLines turns the same proposal into report lines. Units with equal coordinates are
 * ordered by Rank, which puts non-missing units first and then follows PreferredTypes.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdopt;

internal sealed class ParamRefProposal
{
    public Dictionary<string, int> Summary { get; set; } = new();
    public List<ParamRefEntry> Entries { get; set; } = new();
}

internal sealed class ParamRefEntry
{
    public string Id { get; set; } = "";
    public string? Pattern { get; set; }
    public Dictionary<string, string?> Resolved { get; set; } = new();
    /// <summary>
    /// Propose sets Outcome to one of missing_param, no_target, ambiguous or resolved. Missing is
    /// filled only for missing_param, Candidates only for no_target and ambiguous, and the Target
    /// fields only for resolved.
    /// </summary>
    public string Outcome { get; set; } = "";
    public int Referrers { get; set; }
    public List<string>? Missing { get; set; }
    public string? TargetId { get; set; }
    public string? TargetCanonicalName { get; set; }
    public string? TargetObjectType { get; set; }
    public bool TargetIsMissing { get; set; }
    public List<ParamRefCandidate>? Candidates { get; set; }
}

internal sealed class ParamRefCandidate
{
    public string? Id { get; set; }
    public string? CanonicalName { get; set; }
    public string? ObjectType { get; set; }
}

// Resolves parameterizedReference units whose pattern still carries #{param}
// tokens: the parameter values are substituted into the database, schema and
// name, and the table/view the resolved coordinates denote is looked up in the
// catalog.
internal static class ParameterReferencePlanner
{
    public static ParamRefProposal Propose(
        AdoptCatalog catalog,
        IReadOnlyDictionary<string, string> values)
    {
        // Param names match case-insensitively.
        values = AdoptNames.IgnoreCase(values);
        var bySelector = Index(catalog);
        var entries = new List<ParamRefEntry>();
        // Sorting by Id with an ordinal comparison keeps the order of entries, and so of reporting
        // and applying, the same from run to run.
        foreach (var unit in catalog.ByKind("parameterizedReference").OrderBy(unit => unit.Id, StringComparer.Ordinal))
        {
            var substituted = new Dictionary<string, string?>();
            var unresolved = new List<string>();
            // Each of the three source parts is substituted separately, and the names of
            // parameters with no value are collected across all three.
            foreach (var (area, raw) in new[] { ("database", unit.Source?.Database), ("schema", unit.Source?.Schema), ("name", unit.Source?.Name) })
            {
                var (value, missing) = AdoptNames.Substitute(raw, values);
                // Double quotes around a substituted value are stripped before it is normalised
                // for lookup.
                substituted[area] = value?.Trim('"');
                unresolved.AddRange(missing);
            }

            var entry = new ParamRefEntry
            {
                Id = unit.Id,
                Pattern = unit.Source?.CanonicalName,
                Resolved = substituted,
                Referrers = catalog.Referrers(unit.Id).Count(),
            };

            if (unresolved.Count > 0)
            {
                entry.Outcome = "missing_param";
                // A parameter missing from several parts is listed only once, in sorted order.
                entry.Missing = unresolved.Distinct().Order().ToList();
            }
            else
            {
                var key = (AdoptNames.Norm(substituted["database"]), AdoptNames.Norm(substituted["schema"]),
                    AdoptNames.Norm(substituted["name"]));
                var matches = bySelector.GetValueOrDefault(key) ?? new List<CodeUnit>();
                // For example, a pattern that resolves to DB1.S.T with no unit at DB1 still
                // matches a unit indexed as (empty, S, T), whose database is unknown.
                if (matches.Count == 0 && key.Item1.Length > 0)   // database unknown: ignore it
                    matches = bySelector.GetValueOrDefault(("", key.Item2, key.Item3)) ?? new List<CodeUnit>();
                // Sorting by the Rank tuple puts units whose IsMissing is not true first, then
                // orders them table, view, materializedView, externalTable, then any other type.
                matches = matches.OrderBy(Rank).ToList();

                if (matches.Count == 0)
                {
                    // When no coordinates match, every indexed unit with the same name in any
                    // database or schema is offered as a ranked candidate.
                    var fallback = bySelector.Where(pair => pair.Key.Item3 == key.Item3)
                        .SelectMany(pair => pair.Value).OrderBy(Rank).ToList();
                    entry.Outcome = "no_target";
                    entry.Candidates = fallback.Select(Candidate).ToList();
                }
                else if (matches.Count > 1 && Rank(matches[0]) == Rank(matches[1]))
                {
                    entry.Outcome = "ambiguous";
                    entry.Candidates = matches.Select(Candidate).ToList();
                }
                else
                {
                    var target = matches[0];
                    entry.Outcome = "resolved";
                    entry.TargetId = target.Id;
                    entry.TargetCanonicalName = target.Source?.CanonicalName;
                    entry.TargetObjectType = AdoptCatalog.SourceType(target);
                    entry.TargetIsMissing = target.IsMissing == true;
                }
            }

            entries.Add(entry);
        }

        return new ParamRefProposal
        {
            Summary = entries.GroupBy(entry => entry.Outcome).ToDictionary(group => group.Key, group => group.Count()),
            Entries = entries,
        };
    }

    public static Dictionary<string, int> Apply(
        AdoptCatalog catalog,
        ParamRefProposal proposal,
        bool keepUnits,
        IReadOnlyDictionary<string, string>? decisions)
    {
        decisions ??= new Dictionary<string, string>();
        var summary = new Dictionary<string, int>();
        foreach (var entry in proposal.Entries)
        {
            // With no decision for an entry, decision stays null, so only resolved entries go
            // ahead, using their TargetId.
            decisions.TryGetValue(entry.Id, out var decision);
            string? target = entry.Outcome == "resolved" ? entry.TargetId : null;
            if (decision == "skip") target = null;
            else if (decision?.StartsWith("unit:", StringComparison.Ordinal) == true) target = decision[5..];
            // Entries whose own unit or target is no longer in the catalog are counted as skipped.
            if (string.IsNullOrEmpty(target) || !catalog.Units.ContainsKey(entry.Id) || !catalog.Units.ContainsKey(target))
            {
                AdoptNames.Bump(summary, "skipped");
                continue;
            }
            AdoptNames.Bump(summary, "edges", catalog.Rewire(entry.Id, target));
            // The parameterized unit is deleted or taken out of scope only when no referrer
            // remains after rewiring. Otherwise it stays and is counted as still_referenced.
            if (catalog.Referrers(entry.Id).Any()) { AdoptNames.Bump(summary, "still_referenced"); continue; }
            if (keepUnits) catalog.SetInScope(catalog.Units[entry.Id], false);
            else catalog.Delete(entry.Id);
            AdoptNames.Bump(summary, "resolved");
        }
        return summary;
    }

    public static IReadOnlyList<string> GapLines(ParamRefProposal proposal)
    {
        var gap = proposal.Entries.Where(entry => entry.Outcome != "resolved").ToList();
        var@missing = proposal.Entries.Where(entry => entry.Outcome == "resolved" && entry.TargetIsMissing).ToList();
        var lines = new List<string> { $"UNRESOLVED parameterizedReference: {gap.Count}" };
        foreach (var entry in gap)
        {
            // When an entry has missing parameter names, they are shown instead of the candidate
            // count.
            var note = entry.Missing is { Count: > 0 } ? $" missing={string.Join(',', entry.Missing)}"
                : entry.Candidates != null ? $" candidates={entry.Candidates.Count}"
                : "";
            // The outcome is left-aligned in a 14-character column.
            lines.Add($"  {entry.Outcome,-14} {entry.Id}  {entry.Pattern}{note}");
        }
        lines.Add($"MISSING references (resolved onto an isMissing unit): {@missing.Count}");
        lines.AddRange(@missing.Select(entry => $"  {entry.Id}  {entry.Pattern} -> {entry.TargetCanonicalName} ({entry.TargetId})"));
        return lines;
    }

    /// <summary>
    /// A type's position in this array is its preference in Rank. Types not listed get 99 and rank
    /// after all of them.
    /// </summary>
    private static readonly string[] PreferredTypes = ["table", "view", "materializedView", "externalTable"];

    private static Dictionary<(string, string, string), List<CodeUnit>> Index(AdoptCatalog catalog)
    {
        var index = new Dictionary<(string Database, string Schema, string Name), List<CodeUnit>>();
        // Only Database-kind units are indexed, keyed by normalised database, schema and name,
        // with units sharing a key kept in one list.
        foreach (var unit in catalog.Units.Values.Where(unit => unit.Kind == CodeUnitKind.Database))
        {
            var key = (AdoptNames.Norm(unit.Source?.Database), AdoptNames.Norm(unit.Source?.Schema), AdoptNames.Norm(unit.Source?.Name));
            if (!index.TryGetValue(key, out var list)) index[key] = list = new List<CodeUnit>();
            list.Add(unit);
        }
        return index;
    }

    private static (bool IsMissing, int Preferred) Rank(CodeUnit unit)
        => (unit.IsMissing == true, Array.IndexOf(PreferredTypes, AdoptCatalog.SourceType(unit)) is var index && index >= 0 ? index : 99);

    private static ParamRefCandidate Candidate(CodeUnit unit)
        => new() { Id = unit.Id, CanonicalName = unit.Source?.CanonicalName, ObjectType = AdoptCatalog.SourceType(unit) };
}
