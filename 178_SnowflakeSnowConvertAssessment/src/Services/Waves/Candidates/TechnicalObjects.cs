namespace Snowflake.SnowConvert.Assessment.Services.Waves.Candidates;

using Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.Assessment.Services.ObjectExclusion;
using Snowflake.SnowConvert.CodeUnitRegistry;
using ExclusionCategory = Snowflake.SnowConvert.Assessment.Models.ObjectExclusion.ExclusionCategory;
using FindingCategory = Snowflake.SnowConvert.CodeUnitRegistry.ExclusionCategory;

/// <summary>
/// Classifies units that no `pipeline` should target. Prefers the assessment's own
/// verdicts (temporary/testing/deprecated/duplicate/older-version copies) over name patterns.
/// Falls back to <see cref="ObjectClassificationService" /> when exclusion assessment never ran.
/// </summary>
internal sealed class TechnicalObjects
{
    /// <summary>Pattern-based classifier used when no exclusion assessment is available.</summary>
    private static readonly ObjectClassificationService Classifier = new(
        new PatternRegistry());

    /// <summary>
    /// Pattern categories checked in order; the first match decides the kind.
    /// </summary>
    private static readonly (ExclusionCategory Category, string Kind)[] PatternCategories =
    [
        (ExclusionCategory.TempStaging, "temporary"),
        (ExclusionCategory.Testing, "testing"),
        (ExclusionCategory.DeprecatedLegacy, "deprecated"),
    ];

    /// <summary>
    /// Every kind Kind can return needs an entry here, or Reason throws on lookup.
    /// </summary>
    private static readonly Dictionary<string, string> Reasons = new(StringComparer.Ordinal)
    {
        ["temporary"] = "temporary or staging object",
        ["testing"] = "test object",
        ["deprecated"] = "deprecated or legacy object",
        ["duplicate"] = "duplicate of another object",
        ["olderVersion"] = "older version of another object",
    };

    private readonly bool _exclusionAssessed;

    public TechnicalObjects(IEnumerable<CodeUnit> units)
    {
        // Exclusion assessment counts as run when any unit carries exclusion findings.
        _exclusionAssessed = units.Any(unit => unit.CodeStatus?.Assessment?.Exclusion is { Count: > 0 });
    }

    /// <summary>Reason when the unit is technical, null when it is a real migration target.</summary>
    public string? Reason(CodeUnit unit)
    {
        string? kind = Kind(unit);
        return kind is null ? null : Reasons[kind];
    }

    /// <summary>
    /// Kind when the unit is technical (temporary, testing, deprecated, duplicate, olderVersion):
    /// taken from the exclusion findings when assessment ran, else from name and schema patterns; null otherwise.
    /// </summary>
    public string? Kind(CodeUnit unit)
    {
        // Once any unit has findings, pattern matching is skipped for every unit, so a unit
        // without findings is never technical.
        if (_exclusionAssessed)
        {
            // Only findings that map to a kind count; other categories yield null.
            return unit.CodeStatus?.Assessment?.Exclusion
                    ?.Select(FindingKind)
                    .FirstOrDefault(kind => kind is not null);
        }

        // Without exclusion assessment, fall back to name and schema patterns.
        string name = CandidateNames.BareName(WaveUnitFacts.DisplayName(unit));
        string? schema = WaveUnitFacts.Schema(unit);

        // Order matters: a name matching both temporary and testing patterns is reported as
        // temporary.
        foreach ((ExclusionCategory category, string kind) in PatternCategories)
        {
            // The schema is checked as well, so a testing schema marks all of its objects.
            if (Classifier.HasMatch(name, category)
                || (schema is not null && Classifier.HasMatch(schema, category)))
            {
                return kind;
            }
        }

        return null;
    }

    /// <summary>The duplicate or older-version kind the assessment found for the unit, else null.</summary>
    public static string? AssessedCopyKind(CodeUnit unit)
        => (unit.CodeStatus?.Assessment?.Exclusion ?? new List<ExclusionFinding>())
            .Select(FindingKind)
            .FirstOrDefault(kind => kind is "duplicate" or "olderVersion");

    /// <summary>Kind of a single exclusion finding, null when it does not mark the unit as technical.</summary>
    private static string? FindingKind(ExclusionFinding finding) => finding.Category switch
    {
        FindingCategory.TempStaging => "temporary",
        FindingCategory.Testing => "testing",
        FindingCategory.DeprecatedLegacy => "deprecated",
        FindingCategory.Duplicate when finding.IsPrimary == false => "duplicate",
        FindingCategory.MultipleVersions when finding.IsRecommendedVersion == false => "olderVersion",
        _ => null,
    };
}
