/*
 * Sorts database objects into exclusion categories by regex, finds objects whose names differ only
 * by a version suffix, and flags deprecated objects that many normal objects depend on. The
 * constructor fetches each category's compiled regex array from the registry once. MatchPatterns
 * and HasMatch then pick one of those arrays by category, and a separate exclusion set can veto
 * deprecated matches. AnalyzeVersions strips suffixes to build schema.base.type keys and ranks
 * each group's members by a priority score, where the lowest score wins.
 * FindPotentiallyMisclassifiedObjects checks dependents against the names of objects left in
 * category None.
 */
namespace Snowflake.SnowConvert.Assessment.Services.ObjectExclusion;

using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Assessment.Core.Models;
using Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;

public sealed partial class ObjectClassificationService : IObjectClassificationService
{
    private readonly PatternRegistry _registry;
    /// <summary>
    /// MatchPatterns pairs index i of each of these arrays with index i of the registry's pattern
    /// strings for the same category, so the two must stay aligned.
    /// </summary>
    private readonly Regex[] _tempStagingRegexes;
    private readonly Regex[] _deprecatedLegacyRegexes;
    private readonly Regex[] _testingRegexes;
    private readonly Regex[] _deprecatedExclusionRegexes;
    private readonly Regex[] _versionSuffixRegexes;
    /// <summary>
    /// Read in parallel with _versionSuffixRegexes: GetVersionPriority uses the definition at the
    /// index of the first suffix regex that matches.
    /// </summary>
    private readonly IReadOnlyList<PatternDefinition> _versionSuffixDefinitions;

    /// <summary>
    /// Captures the digits after a trailing _v, so "orders_v3" and "ORDERS_V3" both yield "3".
    /// </summary>
    [GeneratedRegex(@"_v(\d+)$", RegexOptions.Compiled | RegexOptions.IgnoreCase)]
    private static partial Regex VersionNumberExtract();

    /// <summary>
    /// Captures a trailing run of 6 to 8 digits after an underscore, e.g. "orders_12345678" yields
    /// "12345678"; five or nine digits do not match.
    /// </summary>
    [GeneratedRegex(@"_(\d{6,8})$", RegexOptions.Compiled | RegexOptions.IgnoreCase)]
    private static partial Regex DateExtract();

    public ObjectClassificationService(PatternRegistry registry)
    {
        _registry = registry ?? throw new ArgumentNullException(nameof(registry));
        _tempStagingRegexes = _registry.GetCompiledRegexes(PatternCategory.TempStaging);
        _deprecatedLegacyRegexes = _registry.GetCompiledRegexes(PatternCategory.DeprecatedLegacy);
        _testingRegexes = _registry.GetCompiledRegexes(PatternCategory.Testing);
        _deprecatedExclusionRegexes = _registry.GetCompiledRegexes(PatternCategory.DeprecatedExclusion);
        _versionSuffixRegexes = _registry.GetVersionSuffixRegexes();
        _versionSuffixDefinitions = _registry.GetVersionSuffixDefinitions();
    }

    public IReadOnlyList<string> MatchPatterns(string objectName, ExclusionCategory category)
    {
        // Blank names match nothing, and a DeprecatedLegacy name that hits any exclusion pattern
        // returns empty before any category regex runs.
        if (string.IsNullOrWhiteSpace(objectName) ||
            (category == ExclusionCategory.DeprecatedLegacy && IsExcludedFromDeprecated(objectName)))
        {
            return Array.Empty<string>();
        }

        var regexes = GetRegexes(category);
        // MapCategory throws ArgumentOutOfRangeException for any category other than the three
        // handled ones, so those categories throw here, whereas GetRegexes alone would give an
        // empty array.
        var patterns = _registry.GetPatternStrings(MapCategory(category));
        var matchedPatterns = new List<string>();
        for (var i = 0; i < regexes.Length; i++)
        {
            if (regexes[i].IsMatch(objectName))
            {
                matchedPatterns.Add(patterns[i]);
            }
        }

        return matchedPatterns;
    }

    public bool HasMatch(string objectName, ExclusionCategory category)
    {
        if (string.IsNullOrWhiteSpace(objectName))
        {
            return false;
        }

        // Same veto as MatchPatterns, but MapCategory is never called here, so unhandled
        // categories return false instead of throwing.
        if (category == ExclusionCategory.DeprecatedLegacy && IsExcludedFromDeprecated(objectName))
        {
            return false;
        }

        var regexes = GetRegexes(category);
        return regexes.Any(regex => regex.IsMatch(objectName));
    }

    private bool IsExcludedFromDeprecated(string objectName) =>
        !string.IsNullOrWhiteSpace(objectName) &&
        _deprecatedExclusionRegexes.Any(regex => regex.IsMatch(objectName));

    private Regex[] GetRegexes(ExclusionCategory category) => category switch
    {
        ExclusionCategory.TempStaging => _tempStagingRegexes,
        ExclusionCategory.DeprecatedLegacy => _deprecatedLegacyRegexes,
        ExclusionCategory.Testing => _testingRegexes,
        _ => Array.Empty<Regex>()
    };

    private static PatternCategory MapCategory(ExclusionCategory category) => category switch
    {
        ExclusionCategory.TempStaging => PatternCategory.TempStaging,
        ExclusionCategory.DeprecatedLegacy => PatternCategory.DeprecatedLegacy,
        ExclusionCategory.Testing => PatternCategory.Testing,
        _ => throw new ArgumentOutOfRangeException(nameof(category))
    };

    public VersionAnalysisResult AnalyzeVersions(IReadOnlyList<DatabaseObject> objects)
    {
        if (objects.Count == 0)
        {
            return new VersionAnalysisResult
            {
                VersionGroups = Array.Empty<VersionGroup>(),
                TotalVersionConflicts = 0
            };
        }

        var groupResults = GroupByBaseName(objects);
        var versionGroups = new List<VersionGroup>();

        foreach (var (baseName, groupObjects) in groupResults)
        {
            if (groupObjects.Count > 1)
            {
                // Members that share a name ignoring case are duplicates rather than versions, so
                // such a group is not reported.
                var uniqueNames = groupObjects.Select(v => v.Name).Distinct(StringComparer.OrdinalIgnoreCase).Count();
                if (uniqueNames == 1)
                {
                    continue;
                }

                // The lowest score wins; OrderBy is stable, so on a tie the earliest object in
                // input order is chosen.
                var productionVersion = groupObjects.OrderBy(GetVersionPriority).First();
                // ProductionVersion is filled only when the winner carries no suffix; for a group
                // holding just orders_v1 and orders_v2 it stays null.
                DatabaseObject? bareVersion = HasVersionSuffix(productionVersion.Name) ? null : productionVersion;

                versionGroups.Add(new VersionGroup
                {
                    BaseName = GetBaseObjectName(groupObjects[0].Name),
                    ProductionVersion = bareVersion,
                    AllVersions = groupObjects,
                    HasConflict = true
                });
            }
        }

        return new VersionAnalysisResult
        {
            VersionGroups = versionGroups,
            TotalVersionConflicts = versionGroups.Count
        };
    }

    private string GetBaseObjectName(string objectName)
    {
        if (string.IsNullOrWhiteSpace(objectName))
        {
            return string.Empty;
        }

        // The first suffix regex that matches wins, and Replace removes every match of that
        // pattern, not just the final one.
        foreach (var pattern in _versionSuffixRegexes)
        {
            if (pattern.IsMatch(objectName))
            {
                return pattern.Replace(objectName, string.Empty);
            }
        }

        return objectName;
    }

    private bool HasVersionSuffix(string objectName)
    {
        if (string.IsNullOrWhiteSpace(objectName))
        {
            return false;
        }

        foreach (var pattern in _versionSuffixRegexes)
        {
            if (pattern.IsMatch(objectName))
            {
                return true;
            }
        }

        return false;
    }

    private IReadOnlyDictionary<string, IReadOnlyList<DatabaseObject>> GroupByBaseName(IReadOnlyList<DatabaseObject> objects)
    {
        // Groups with a single member are dropped here, so every returned list has at least two
        // objects.
        var groupsByBaseName = objects
            .GroupBy(GetGroupingKey, StringComparer.OrdinalIgnoreCase)
            .Where(g => g.Count() > 1)
            .ToDictionary(
                group => group.Key,
                group => (IReadOnlyList<DatabaseObject>)group.ToList(),
                StringComparer.OrdinalIgnoreCase);

        return groupsByBaseName;
    }

    private string GetGroupingKey(DatabaseObject obj)
    {
        var baseName = GetBaseObjectName(obj.Name);
        // Schema and type are part of the key, so equal base names in different schemas or of
        // different types never group together; keys compare ignoring case.
        return $"{obj.Schema}.{baseName}.{obj.Type}";
    }

    private int GetVersionPriority(DatabaseObject obj)
    {
        var name = obj.Name;
        var baseName = GetBaseObjectName(name);

        // A name that no suffix regex shortens counts as the production object and scores 0.
        if (name.Equals(baseName, StringComparison.OrdinalIgnoreCase))
        {
            return PriorityScores.Production;
        }

        for (var i = 0; i < _versionSuffixRegexes.Length; i++)
        {
            if (_versionSuffixRegexes[i].IsMatch(name))
            {
                var definition = _versionSuffixDefinitions[i];

                // The number and date extractions run on the whole name whatever suffix regex
                // matched; definition.Priority is used only when neither extraction succeeds.
                var versionNumberMatch = VersionNumberExtract().Match(name);
                if (versionNumberMatch.Success && int.TryParse(versionNumberMatch.Groups[1].Value, out var versionNumber))
                {
                    // "orders_v3" scores 100 - 3 = 97; "orders_v150" gives -50, which is clamped
                    // to 0 and so ties with the bare name.
                    return Math.Max(PriorityScores.Production, PriorityScores.VersionNumberBase - versionNumber);
                }

                var dateMatch = DateExtract().Match(name);
                if (dateMatch.Success && long.TryParse(dateMatch.Groups[1].Value, out var dateValue))
                {
                    // For "orders_12345678" this is 200 - 0.12345678, which the int cast truncates
                    // to 199.
                    return (int)(PriorityScores.DateBase - dateValue / 1e8);
                }

                return definition.Priority;
            }
        }

        return PriorityScores.Default;
    }

    private static class PriorityScores
    {
        public const int Production = 0;
        public const int BareVersion = 50;
        public const int VersionNumberBase = 100;
        public const int DateBase = 200;
        public const int Default = 500;
    }

    public IReadOnlyDictionary<string, MisclassificationImpact> FindPotentiallyMisclassifiedObjects(
        IReadOnlyList<ExcludableDatabaseObject> objects,
        int threshold = 3)
    {
        if (objects.Count == 0)
        {
            return new Dictionary<string, MisclassificationImpact>();
        }

        // Holds the full names of objects left in category None; lookups ignore case.
        var normalObjectNames = new HashSet<string>(
            objects.Where(o => o.Category == ExclusionCategory.None).Select(o => o.FullName),
            StringComparer.OrdinalIgnoreCase);

        var result = new Dictionary<string, MisclassificationImpact>(StringComparer.OrdinalIgnoreCase);

        // Only DeprecatedLegacy objects are checked; objects in other categories are never
        // reported.
        foreach (var excludedObject in objects.Where(o => o.Category == ExclusionCategory.DeprecatedLegacy))
        {
            if (excludedObject.Dependencies is null || excludedObject.Dependencies.DependedByCount == 0)
            {
                continue;
            }

            // Dependents are matched by full name, and an entry repeated in DependedBy is counted
            // each time it appears.
            var normalDependents = excludedObject.Dependencies.DependedBy
                .Where(dep => normalObjectNames.Contains(dep))
                .ToList();

            // With the default threshold of 3, exactly three normal dependents is enough to report
            // the object under its full name.
            if (normalDependents.Count >= threshold)
            {
                result[excludedObject.FullName] = new MisclassificationImpact
                {
                    NormalDependentCount = normalDependents.Count,
                    NormalDependentNames = normalDependents
                };
            }
        }

        return result;
    }
}
