/*
 * Turns the selected units' converted text into the Conversion Issues report model. Each unit's
 * converted text is scanned for markers, and only codes listed in that unit's expected counts are
 * kept. Per-unit marker tallies are compared with those expected counts to list mismatches. The
 * kept occurrences feed a summary panel and one panel per object type, ordered by
 * ConversionIssuePanelOrder (Table, View, Function, Procedure, then other types alphabetically,
 * then script types, then ETL types). Each panel ranks code/description pairs and attaches a
 * sample unit to each.
 */
using Snowflake.SnowConvert.Assessment.Models.ConversionIssues;
using Snowflake.SnowConvert.Results;


namespace Snowflake.SnowConvert.Assessment.Services.ConversionIssues;

public static class ConversionIssueAggregator
{
    public static ConversionIssuesModel Build(
        IReadOnlyList<SelectedUnit> units,
        IIssueCatalog catalog)
    {
        ArgumentNullException.ThrowIfNull(units);
        ArgumentNullException.ThrowIfNull(catalog);

        var all = new List<Occurrence>();
        // Marker tallies per unit id and code, built during the scan and compared against
        // expectedByUnit afterwards.
        var registryByUnit = new Dictionary<string, Dictionary<string, int>>(StringComparer.Ordinal);
        var expectedByUnit = new Dictionary<string, IReadOnlyDictionary<string, int>>(StringComparer.Ordinal);

        foreach (var unit in units)
        {
            // With duplicate unit ids, the first unit's expected counts win, while both units'
            // markers add into the same registry tally below.
            expectedByUnit.TryAdd(unit.Id, unit.ExpectedCountByCode);
            if (!registryByUnit.TryGetValue(unit.Id, out var counts))
            {
                counts = new Dictionary<string, int>(StringComparer.Ordinal);
                registryByUnit[unit.Id] = counts;
            }

            foreach (var hit in ConvertedMarkerParser.Parse(unit.ConvertedText))
            {
                // A marker whose code is absent from the unit's expected counts is dropped
                // entirely: it is neither tallied nor shown in any panel.
                if (!unit.ExpectedCountByCode.ContainsKey(hit.Code))
                {
                    continue;
                }

                counts[hit.Code] = counts.GetValueOrDefault(hit.Code) + 1;
                all.Add(new Occurrence(hit.Code, hit.Description, unit));
            }
        }

        // A mismatch is reported when the count a scan recorded in the registry disagrees
        // with the markers present in the converted artifact for the same unit and code.
        var mismatches = new List<MarkerCountMismatch>();
        foreach (var (unitId, expected) in expectedByUnit)
        {
            var actual = registryByUnit.GetValueOrDefault(unitId)
                         ?? new Dictionary<string, int>();
            foreach (var (code, registryCount) in expected)
            {
                // A code expected twice but seen once yields markerCount 1 against registryCount
                // 2, so a mismatch is recorded; an expected code with no markers reads as 0.
                var markerCount = actual.GetValueOrDefault(code);
                if (markerCount != registryCount)
                {
                    mismatches.Add(new MarkerCountMismatch
                    {
                        CodeUnitId = unitId,
                        Code = code,
                        RegistryCount = registryCount,
                        MarkerCount = markerCount
                    });
                }
            }
        }

        // Computed once over all occurrences and shared by every panel, so a per-type panel's
        // object columns still reflect objects of every type.
        var objectsByCode = ObjectCountsByCode(all);
        var summary = BuildPanel("summary", "Summary", all, catalog, objectsByCode);
        var panels = new List<ConversionIssuePanel> { summary };

        // One panel per object type that actually carries EWIs. Tables, then
        // Views, then Functions, then Procedures come first; everything else
        // follows alphabetically; the script and ETL panels land last.
        foreach (var type in ConversionIssuePanelOrder.Sort(
                     all.Select(o => o.Unit.ObjectType).Distinct(StringComparer.Ordinal)))
        {
            // Type matching here is ordinal and case-sensitive, the same as the Distinct that
            // produced the panel types.
            var occurrences = all.Where(o => o.Unit.ObjectType == type).ToList();
            panels.Add(BuildPanel(type, type, occurrences, catalog, objectsByCode));
        }

        return new ConversionIssuesModel
        {
            TotalInstances = all.Count,
            DistinctPairs = summary.Rows.Count == 0 && all.Count == 0 ? 0 : DistinctPairCount(all),
            CountMismatches = mismatches,
            Panels = panels
        };
    }

    /// <summary>
    /// Pairs are compared by value; the same code with two different descriptions counts twice.
    /// </summary>
    private static int DistinctPairCount(IReadOnlyList<Occurrence> occurrences)
    {
        return occurrences
            .Select(o => (o.Code, o.Description))
            .Distinct()
            .Count();
    }

    /// <summary>
    ///     Per-code breakdown used for the "Only this EWI" / "Partially supported"
    ///     columns. A converted object counts once per code even when the same
    ///     code appears several times inside it; it counts as only-this-EWI
    ///     when that single code is the only EWI the object carries at all.
    /// </summary>
    private static Dictionary<string, (int OnlyThisEwi, int Partial)> ObjectCountsByCode(
        IReadOnlyList<Occurrence> occurrences)
    {
        // Unit A with codes X, X, Y has distinct codes [X, Y], so X and Y each get (0, 1). Unit B
        // with only X then raises X to (1, 2).
        var result = new Dictionary<string, (int OnlyThisEwi, int Partial)>(StringComparer.Ordinal);
        foreach (var byUnit in occurrences.GroupBy(o => o.Unit.Id, StringComparer.Ordinal))
        {
            var codes = byUnit.Select(o => o.Code).Distinct(StringComparer.Ordinal).ToList();
            foreach (var code in codes)
            {
                var (only, partial) = result.GetValueOrDefault(code);
                result[code] = (only + (codes.Count == 1 ? 1 : 0), partial + 1);
            }
        }

        return result;
    }

    private static ConversionIssuePanel BuildPanel(
        string id,
        string label,
        IReadOnlyList<Occurrence> occurrences,
        IIssueCatalog catalog,
        IReadOnlyDictionary<string, (int OnlyThisEwi, int Partial)> objectsByCode)
    {
        // Rows rank by occurrence count descending, with ordinal code then description as
        // tie-breakers. For example, X:5, Y:5 and A:2 rank as X=1, Y=2, A=3.
        var grouped = occurrences
            .GroupBy(o => (o.Code, o.Description))
            .OrderByDescending(g => g.Count())
            .ThenBy(g => g.Key.Code, StringComparer.Ordinal)
            .ThenBy(g => g.Key.Description, StringComparer.Ordinal)
            .ToList();

        var instanceCount = occurrences.Count;
        var rows = new List<ConversionIssueRow>(grouped.Count);

        for (var index = 0; index < grouped.Count; index++)
        {
            var group = grouped[index];
            // The sample is the unit with the fewest source lines, then the shortest source path,
            // then ordinal source and converted paths. This keeps the choice stable across runs
            // for the same input.
            var sample = group
                .Select(o => o.Unit)
                .DistinctBy(u => (u.Id, u.ConvertedPath))
                .OrderBy(u => SourceLineCount(u.SourceText))
                .ThenBy(u => u.SourcePath.Length)
                .ThenBy(u => u.SourcePath, StringComparer.Ordinal)
                .ThenBy(u => u.ConvertedPath, StringComparer.Ordinal)
                .First();

            var code = group.Key.Code;
            var description = group.Key.Description;
            var count = group.Count();
            var found = catalog.Find(code);
            // Only code SSC-EWI-0001 is labelled a parsing issue; every other code is an EWI.
            var issueType = code == "SSC-EWI-0001" ? "Parsing Issue" : "EWI";
            var name = DisplayName(found, code, description);

            rows.Add(new ConversionIssueRow
            {
                Rank = index + 1,
                Code = code,
                Name = name,
                IssueType = issueType,
                Description = description,
                Count = count,
                Percent = instanceCount == 0 ? 0 : Math.Round(count * 100.0 / instanceCount, 1, MidpointRounding.AwayFromZero),
                ObjectTypes = group.Select(o => o.Unit.ObjectType)
                    .Distinct(StringComparer.Ordinal)
                    .OrderBy(t => t, StringComparer.Ordinal)
                    .ToList(),
                ObjectsWithOnlyThisEwi = objectsByCode.GetValueOrDefault(code).OnlyThisEwi,
                TotalPartialObjects = objectsByCode.GetValueOrDefault(code).Partial,
                ProblemDescription = "",
                Sample = SampleFor(sample, description),
            });
        }

        return new ConversionIssuePanel
        {
            Id = id,
            Label = label,
            InstanceCount = instanceCount,
            DistinctPairs = grouped.Count,
            Rows = rows
        };
    }

    /// <summary>
    /// Prefers the catalog's friendly name unless the lookup failed, the name is blank, or it
    /// merely repeats the code ignoring case. Otherwise it falls back to the description's first
    /// sentence, and to the code when that is empty.
    /// </summary>
    private static string DisplayName(Result<IssueCatalogEntry> found, string code, string description)
    {
        var friendly = found.Ok ? found.Data?.FriendlyName : null;
        if (!string.IsNullOrWhiteSpace(friendly) && !string.Equals(friendly, code, StringComparison.OrdinalIgnoreCase))
        {
            return friendly;
        }

        var fromMarker = FirstSentence(description);
        return fromMarker.Length > 0 ? fromMarker : code;
    }

    /// <summary>
    ///     Up to the first sentence terminator. A period counts only when it is
    ///     followed by whitespace or ends the text, so dots inside file names
    ///     are skipped.
    /// </summary>
    private static string FirstSentence(string description)
    {
        var text = description.Trim();
        // For "Unsupported file a.sql found. Review.", the dot in a.sql is followed by a letter
        // and skipped. The dot after found is followed by a space, giving "Unsupported file a.sql
        // found" without its period.
        var end = SentenceEnd(text);
        // A result of -1 (no terminator) keeps the whole text. A terminator at index 0 also leaves
        // the text untouched.
        if (end > 0)
        {
            text = text[..end];
        }

        return text.Trim();
    }

    private static int SentenceEnd(string text)
    {
        for (var dot = text.IndexOf('.'); dot >= 0; dot = text.IndexOf('.', dot + 1))
        {
            if (dot == text.Length - 1 || char.IsWhiteSpace(text[dot + 1]))
            {
                return dot;
            }
        }

        return -1;
    }

    private static ConversionIssueSample SampleFor(SelectedUnit sample, string description)
    {
        // The converted excerpt is cut from the converted text around the description for package
        // and non-package samples alike.
        var excerpt = CodeExcerpt.ConvertedWindow(sample.ConvertedText, description);

        // Package sources take the source code and component name from EtlPackageSample.Extract.
        // Other units show their full source text and no component.
        if (sample.PackageSource)
        {
            var (component, code) = EtlPackageSample.Extract(
                sample.ConvertedText, sample.SourceText, description);
            return new ConversionIssueSample
            {
                SourcePath = sample.SourcePath,
                ConvertedPath = sample.ConvertedPath,
                SourceCode = code,
                ConvertedExcerpt = excerpt,
                Component = component,
            };
        }

        return new ConversionIssueSample
        {
            SourcePath = sample.SourcePath,
            ConvertedPath = sample.ConvertedPath,
            SourceCode = sample.SourceText,
            ConvertedExcerpt = excerpt
        };
    }

    private static int SourceLineCount(string text)
    {
        // Counts pieces split on line feeds, so "a\nb" and "a\n" both give 2, and a null or empty
        // text gives 0.
        return string.IsNullOrEmpty(text) ? 0 : text.Split('\n').Length;
    }

    /// <summary>
    /// One kept marker hit, tied to the unit whose converted text contained it.
    /// </summary>
    private sealed record Occurrence(string Code, string Description, SelectedUnit Unit);
}
