using System.Text.Json;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Generation;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// Writes the provenance manifest (<c>manifest.json</c>): the generation's record, indented, with the snake_case
/// names its records declare.
/// </summary>
internal static class ProvenanceManifestWriter
{
    private static readonly JsonSerializerOptions Options = new() { WriteIndented = true };

    /// <summary>The manifest's JSON text, ending with a line feed.</summary>
    internal static string Write(GenerationManifest manifest) =>
        JsonSerializer.Serialize(manifest, Options).ReplaceLineEndings("\n") + "\n";
}

/// <summary>
/// Reads the provenance manifest back: a document of this schema version, with its tables, or the reason it is not
/// one; and checks that the credits a run carries over for the CSVs it keeps can be merged.
/// </summary>
internal static class ProvenanceManifestReader
{
    private static readonly JsonSerializerOptions Options = new();

    /// <summary>Parses the manifest, failing with <c>TBD0027</c> when it is not a manifest this build reads.</summary>
    internal static Result<GenerationManifest> Read(string raw, string manifestPath) =>
        TryParse(raw, out var manifest, out var reason)
            ? Result<GenerationManifest>.Success(manifest!)
            : Result<GenerationManifest>.Failure(
                "TBD0027",
                $"The existing testbed manifest '{manifestPath}' could not be parsed ({reason}). Existing CSVs were not " +
                "rewritten; run a whole-project 'scai testbed generate' to rewrite it.");

    /// <summary>Parses the manifest; false with the reason when the text is not a manifest of this schema version.</summary>
    internal static bool TryParse(string json, out GenerationManifest? manifest, out string? reason)
    {
        manifest = null;
        try
        {
            var parsed = JsonSerializer.Deserialize<GenerationManifest>(json, Options);
            if (parsed is null)
            {
                reason = "the document is null";
                return false;
            }

            if (parsed.JsonSchemaVersion != TestbedGenerator.ManifestSchemaVersion)
            {
                reason = $"json_schema_version {parsed.JsonSchemaVersion}, where this build reads {TestbedGenerator.ManifestSchemaVersion}";
                return false;
            }

            if (parsed.Tables is null)
            {
                reason = "it has no tables";
                return false;
            }

            // Entries are materialised once, so every later reader walks the same list.
            manifest = parsed with { Tables = parsed.Tables.ToList() };
            reason = null;
            return true;
        }
        catch (JsonException exception)
        {
            reason = exception.Message;
            return false;
        }
    }

    /// <summary>
    /// Checks that the previous manifest's credits for the kept CSVs can be carried into this run: each kept CSV is
    /// listed at most once, and every credited row lies within the rows its entry records.
    /// </summary>
    internal static Result CheckMergedCredits(
        GenerationManifest manifest,
        IReadOnlyCollection<string> mergedCsvPaths,
        string manifestPath)
    {
        foreach (var path in mergedCsvPaths.Distinct(StringComparer.Ordinal))
        {
            var entries = manifest.Tables.Where(entry => string.Equals(entry.CsvPath, path, StringComparison.Ordinal)).ToList();
            if (entries.Count > 1)
            {
                return Result.Failure(
                    "TBD0027",
                    $"The testbed manifest '{manifestPath}' lists '{path}' {entries.Count} times, so the branch credits " +
                    "its rows carry cannot be merged. Existing CSVs were not rewritten; run a whole-project " +
                    "'scai testbed generate'.");
            }

            if (entries.Count == 1
                && entries[0].BranchRows.FirstOrDefault(row => row.Row < 1 || row.Row > entries[0].RowCount) is { } stray)
            {
                return Result.Failure(
                    "TBD0027",
                    $"The testbed manifest '{manifestPath}' credits row {stray.Row} of '{path}', which records " +
                    $"{entries[0].RowCount} row(s), so its branch credits cannot be merged. Existing CSVs were not " +
                    "rewritten; run a whole-project 'scai testbed generate'.");
            }
        }

        return Result.Success();
    }
}
