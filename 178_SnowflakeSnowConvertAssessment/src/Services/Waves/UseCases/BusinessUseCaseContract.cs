/*
 * Checks a deserialized business use cases document and collects every rule it breaks as a
 * readable message, without stopping at the first one. Validate checks the schema version and the
 * use case count, then runs ValidateOne over each draft. All drafts share one ordinal set of ids
 * already seen, so a duplicate id is caught across the whole document. All helpers append to one
 * problems list, and an empty list means the document passed.
 */
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.UseCases;

/// <summary>
/// The rules behind a business use cases document.
/// </summary>
internal static class BusinessUseCaseContract
{
    /// <summary>Use cases per document.</summary>
    public const int MaxUseCases = 100;

    /// <summary>Longest accepted use case id, in characters.</summary>
    public const int MaxIdLength = 64;

    /// <summary>Longest accepted use case name, in characters.</summary>
    public const int MaxNameLength = 80;

    /// <summary>Shortest accepted purpose line, in characters.</summary>
    public const int MinPurposeLength = 120;

    /// <summary>Longest accepted purpose line, in characters.</summary>
    public const int MaxPurposeLength = 320;

    /// <summary>Shortest accepted narrative, in characters.</summary>
    public const int MinNarrativeLength = 240;

    /// <summary>Longest accepted narrative, in characters.</summary>
    public const int MaxNarrativeLength = 700;

    /// <summary>Most seeds per use case.</summary>
    public const int MaxSeeds = 50;

    /// <summary>Most members per use case.</summary>
    public const int MaxMembers = 2000;

    /// <summary>Most evidence items per use case.</summary>
    public const int MaxListItems = 5;

    /// <summary>Longest accepted list item, in characters.</summary>
    public const int MaxListItemLength = 240;

    /// <summary>
    /// One or more runs of lowercase letters and digits joined by single hyphens: "order-entry-2"
    /// matches, while "Order", "-a", "a--b" and "a-" do not.
    /// </summary>
    private static readonly Regex Slug = new("^[a-z0-9]+(?:-[a-z0-9]+)*$", RegexOptions.Compiled);

    /// <summary>
    /// Every problem in a document, one message per problem.
    /// </summary>
    public static IReadOnlyList<string> Validate(
        BusinessUseCasesFile? file,
        IReadOnlySet<string> registryIds)
    {
        // A null file returns this single message, and none of the other checks run.
        if (file is null)
        {
            return ["the file is empty"];
        }

        var problems = new List<string>();
        // A wrong version is reported, but validation goes on so the caller sees every other
        // problem too.
        if (file.SchemaVersion != 1)
        {
            problems.Add("schemaVersion must be 1");
        }

        // A null list counts as empty, so a document with no use cases passes once its version is
        // right.
        var useCases = file.UseCases ?? [];
        // Going over the cap is reported, but every draft is still checked.
        if (useCases.Count > MaxUseCases)
        {
            problems.Add($"useCases: at most {MaxUseCases} are allowed");
        }

        var seenIds = new HashSet<string>(StringComparer.Ordinal);
        for (var index = 0; index < useCases.Count; index++)
        {
            // The "useCases[3]" style prefix makes each message point at the draft it concerns.
            ValidateOne(useCases[index], $"useCases[{index}]", registryIds, seenIds, problems);
        }

        return problems;
    }

    private static void ValidateOne(
        BusinessUseCaseDraft draft,
        string at,
        IReadOnlySet<string> registryIds,
        HashSet<string> seen,
        List<string> problems)
    {
        // A malformed id is never added to the seen set. The first well-formed occurrence claims
        // the id, and each later draft with the same id gets the duplicate message.
        if (string.IsNullOrEmpty(draft.Id) || draft.Id.Length > MaxIdLength || !Slug.IsMatch(draft.Id))
        {
            problems.Add($"{at}.id: a lowercase hyphenated slug of 1-{MaxIdLength} characters");
        }
        else if (!seen.Add(draft.Id))
        {
            problems.Add($"{at}.id '{draft.Id}' is used by another use case");
        }

        // A name needs at least one non-blank character, since Text measures the trimmed value.
        Text(draft.Name, 1, MaxNameLength, $"{at}.name", problems);
        Text(draft.Purpose, MinPurposeLength, MaxPurposeLength, $"{at}.purpose", problems);
        Text(draft.WhyFound, MinNarrativeLength, MaxNarrativeLength, $"{at}.whyFound", problems);
        Text(draft.HowFound, MinNarrativeLength, MaxNarrativeLength, $"{at}.howFound", problems);
        Text(draft.EnablesOnSnowflake, MinNarrativeLength, MaxNarrativeLength, $"{at}.enablesOnSnowflake", problems);
        OneOf(draft.Status, BusinessUseCaseVocabulary.Statuses, $"{at}.status", problems);
        OneOf(draft.Confidence, BusinessUseCaseVocabulary.Confidences, $"{at}.confidence", problems);
        OneOf(draft.Origin, BusinessUseCaseVocabulary.Origins, $"{at}.origin", problems);
        // Evidence and open questions each need 1 to MaxListItems items.
        Items(draft.Evidence, min: 1, $"{at}.evidence", problems);
        Items(draft.OpenQuestions, min: 1, $"{at}.openQuestions", problems);
        MissingEvidence(draft.Origin, draft.MissingEvidence, at, problems);

        var seedIds = draft.SeedIds ?? [];
        // A null seed list counts as zero seeds, so it is reported here as out of range.
        if (seedIds.Count is < 1 or > MaxSeeds)
        {
            problems.Add($"{at}.seedIds: 1-{MaxSeeds} code unit ids");
        }

        var memberIds = draft.MemberIds ?? [];
        foreach (var (field, ids) in new[] { ("seedIds", seedIds), ("memberIds", memberIds) })
        {
            // Blank ids and ids missing from registryIds are each reported once per field, because
            // Distinct drops repeats. If one id appears three times in memberIds, it gives one
            // message.
            foreach (var id in ids.Where(id => string.IsNullOrWhiteSpace(id) || !registryIds.Contains(id)).Distinct(StringComparer.Ordinal))
            {
                problems.Add($"{at}.{field}: '{id}' is not a code unit id; copy ids from the waves tools");
            }
        }
    }

    /// <summary>
    /// The missing-evidence contract: the kinds must be known and distinct,
    /// and an ``aiAnalysis`` use case names at least one kind that would
    /// confirm it.
    /// </summary>
    internal static void MissingEvidence(
        string? origin,
        IReadOnlyList<string>? kinds,
        string at,
        List<string> problems)
    {
        // A null list is treated as empty, which passes unless the origin is aiAnalysis.
        var items = kinds ?? [];
        var allowed = BusinessUseCaseVocabulary.MissingEvidenceKinds;
        // Unknown kinds and repeated kinds share one message. For example, ["x","x"] fails on
        // repetition even if "x" is allowed.
        if (items.Any(kind => !allowed.Contains(kind))
            || items.Distinct(StringComparer.Ordinal).Count() != items.Count)
        {
            problems.Add(
                $"{at}.missingEvidence: distinct items, each one of " + string.Join(", ", allowed));
        }
        else if (origin == "aiAnalysis" && items.Count == 0)
        {
            // This is reached only when the listed kinds are valid. An origin of exactly
            // "aiAnalysis" (case-sensitive) with an empty list is refused.
            problems.Add(
                $"{at}.missingEvidence: an aiAnalysis use case names what would confirm it, "
                    + "one or more of " + string.Join(", ", allowed));
        }
    }

    private static void Text(string value, int min, int max, string at, List<string> problems)
    {
        // Length is measured after trimming, and null counts as 0. A purpose of 100 characters
        // padded with spaces gives "120-320 characters (has 100)".
        var length = value?.Trim().Length ?? 0;
        if (length < min || length > max)
        {
            problems.Add($"{at}: {min}-{max} characters (has {length})");
        }
    }

    private static void OneOf(string? value, IReadOnlyList<string> allowed, string at, List<string> problems)
    {
        // Comparison is exact and case-sensitive, and a null value always fails.
        if (value is null || !allowed.Contains(value))
        {
            problems.Add($"{at}: one of " + string.Join(", ", allowed));
        }
    }

    private static void Items(IReadOnlyList<string>? items, int min, string at, List<string> problems)
    {
        var values = items ?? [];
        // Item length is measured untrimmed, while whitespace-only items are refused outright.
        if (values.Count < min || values.Count > MaxListItems
            || values.Any(item => string.IsNullOrWhiteSpace(item) || item.Length > MaxListItemLength))
        {
            problems.Add($"{at}: {min}-{MaxListItems} items of 1-{MaxListItemLength} characters");
        }
    }
}
