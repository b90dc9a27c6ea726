/*
 * Reads the source loader's output line by line and turns it into one success or failure result.
 * Progress, table and migrate lines go to their callbacks the moment they are read. Summary,
 * setup_failed and exit lines are only recorded, and a later line of the same type replaces an
 * earlier one. After the last line, a recorded setup failure outranks any summary, and a missing
 * summary becomes a failure whose code depends on the exit code. The field readers are lenient and
 * turn absent values into empty strings, zero or null rather than errors.
 */
using System.Text.Json;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.Testbed;

/// <summary>
/// Parses the JSON-per-line stdout of the source loader into typed messages.
/// Non-JSON lines are skipped. <c>type == "summary"</c> yields the result;
/// <c>progress</c> lines are forwarded to the optional callback as they are
/// read.
/// </summary>
public static class LoadSourceOutputParser
{
    /// <summary>
    /// Only consulted when no summary arrived and no setup_failed line was seen.
    /// </summary>
    private const int ExitSetupFailed = 2;
    /// <summary>
    /// These keys name fields in the loader's JSON and also serve as context keys on the failure
    /// results built here.
    /// </summary>
    internal const string StepContextKey = "step";
    internal const string ExitCodeContextKey = "exitCode";
    /// <summary>
    /// Both steps map to TBD0024 in SetupFailureCode; the steps in SnowflakeSteps map to TBD0021.
    /// </summary>
    private const string SnowflakeDatabaseStep = "snowflake_database";
    private const string NoTargetDatabaseStep = "no_target_database";

    /// <summary>
    /// Parses the loader's stdout into the run summary; the callbacks receive
    /// progress, per-table and per-view JSON lines as they arrive.
    /// </summary>
    public static Result<SourceLoadSummary> Parse(
        IEnumerable<string> lines,
        Action<SourceLoadProgress>? onProgress = null,
        Action<SourceLoadTableResult>? onTableResult = null,
        Action<SourceMigrateResult>? onMigrateResult = null)
    {
        // Set inside the loop and read only after all lines are consumed, so output order does not
        // matter to the final result.
        SourceLoadSummary? summary = null;
        (string Step, string Reason)? setupFailure = null;
        int? exitCode = null;

        foreach (var line in lines)
        {
            if (string.IsNullOrWhiteSpace(line))
            {
                continue;
            }

            JsonElement root;
            try
            {
                using var document = JsonDocument.Parse(line);
                // The clone keeps the element usable after the using declaration disposes its
                // document at the end of this block.
                root = document.RootElement.Clone();
            }
            catch (JsonException)
            {
                continue;
            }

            // A JSON array, a bare number, or an object without a string "type" is skipped the
            // same way as text that fails to parse.
            if (root.ValueKind != JsonValueKind.Object ||
                !root.TryGetProperty("type", out var type) ||
                type.ValueKind != JsonValueKind.String)
            {
                continue;
            }

            switch (type.GetString())
            {
                // The when guards make a line of these types match no case when its callback is
                // null, so it is dropped without being parsed further.
                case "progress" when onProgress != null:
                    onProgress(ParseProgress(root));
                    break;
                case "table" when onTableResult != null:
                    onTableResult(ParseTableResult(root));
                    break;
                case "migrate" when onMigrateResult != null:
                    onMigrateResult(ParseMigrateResult(root));
                    break;
                case "summary":
                    summary = ParseSummary(root);
                    break;
                case "setup_failed":
                    // A missing step or reason becomes an empty string, which SetupFailureCode
                    // maps to TBD0029.
                    setupFailure = (GetString(root, StepContextKey), GetString(root, "reason"));
                    break;
                case "exit":
                    exitCode = GetInt(root, "code");
                    break;
            }
        }

        // This check runs first, so a setup_failed line wins even when a summary line was also
        // emitted.
        if (setupFailure is var (step, reason))
        {
            return Result<SourceLoadSummary>.Failure(
                SetupFailureCode(step),
                $"Testbed load setup failed at step '{step}': {reason}",
                [(StepContextKey, step), .. ExitCodeContext(exitCode)]);
        }

        if (summary is null)
        {
            // Exit code 2 with no summary yields TBD0029; any other exit code, or none, yields
            // TBD0022, and either way the code is attached as context when present.
            if (exitCode == ExitSetupFailed)
            {
                return Result<SourceLoadSummary>.Failure(
                    "TBD0029",
                    $"The source loader stopped in setup (exit code {ExitSetupFailed}) before loading any table.",
                    ExitCodeContext(exitCode));
            }

            return Result<SourceLoadSummary>.Failure(
                "TBD0022",
                "The source loader produced no summary line; its output could not be interpreted.",
                ExitCodeContext(exitCode));
        }

        return Result<SourceLoadSummary>.Success(summary);
    }

    /// <summary>
    /// The loader's exit code as an <see cref="ExitCodeContextKey"/> context
    /// entry, when present.
    /// </summary>
    private static (string Key, object Value)[] ExitCodeContext(int? exitCode) =>
        exitCode is { } code ? [(ExitCodeContextKey, code)] : [];

    /// <summary>
    /// Maps a setup step to its failure code.
    /// </summary>
    private static string SetupFailureCode(string step) => step switch
    {
        SnowflakeDatabaseStep or NoTargetDatabaseStep => "TBD0024",
        var s when SnowflakeSteps.Contains(s) => "TBD0021",
        _ => "TBD0029",
    };

    /// <summary>
    /// Ordinal, so matching is case-sensitive: "stage_csvs" gives TBD0021, while "Stage_CSVs" falls
    /// through to TBD0029.
    /// </summary>
    private static readonly HashSet<string> SnowflakeSteps = new(StringComparer.Ordinal)
    {
        "prepare_target", "list_targets", "deliver_files",
        "empty_targets", "stage_csvs",
    };

    private static SourceLoadProgress ParseProgress(JsonElement root) =>
        new(GetString(root, "table"), ParsePhase(GetString(root, "phase")),
            GetInt(root, "completed"), GetInt(root, "total"),
            GetInt(root, "rows_loaded"));

    /// <summary>
    /// Loaded is true only for the JSON literal true; a missing field or the string "true" reads as
    /// false.
    /// </summary>
    private static SourceLoadTableResult ParseTableResult(JsonElement root) =>
        new(GetString(root, "table"), root.TryGetProperty("loaded", out var loaded) &&
                loaded.ValueKind == JsonValueKind.True, GetInt(root, "rows"),
            GetNullableString(root, "error"));

    private static SourceMigrateResult ParseMigrateResult(JsonElement root) =>
        new(GetString(root, "table"), ParseMigratePhase(GetString(root, "phase")),
            GetInt(root, "rows_copied"), GetNullableString(root, "error"),
            GetInt(root, "in_flight"));

    private static SourceLoadSummary ParseSummary(JsonElement root)
    {
        var skipped = new List<string>();
        // Entries in skipped_objects that are not strings are dropped silently, and a missing
        // array yields an empty list.
        if (root.TryGetProperty("skipped_objects", out var array) &&
            array.ValueKind == JsonValueKind.Array)
        {
            foreach (var item in array.EnumerateArray())
            {
                if (item.ValueKind == JsonValueKind.String)
                {
                    skipped.Add(item.GetString()!);
                }
            }
        }

        // Every count absent from the summary line reads as 0; row totals are read as long, so
        // they are not capped at the int range.
        return new SourceLoadSummary(
            GetInt(root, "tables_total"), GetInt(root, "tables_loaded"),
            GetInt(root, "tables_failed"), GetInt(root, "tables_skipped"),
            GetLong(root, "rows_loaded"), skipped,
            GetInt(root, "tables_migrated"), GetInt(root, "tables_migrate_failed"),
            GetLong(root, "rows_migrated"))
        {
            FilesDelivered = GetInt(root, "files_delivered"),
            FilesNotDelivered = ParseFilesNotDelivered(root),
            TablesMigratedPartial = GetInt(root, "tables_migrated_partial"),
            RowsRejected = GetLong(root, "rows_rejected"),
        };
    }

    private static List<SourceFileNotDelivered> ParseFilesNotDelivered(JsonElement root)
    {
        var missing = new List<SourceFileNotDelivered>();
        if (root.TryGetProperty("files_not_delivered", out var array) &&
            array.ValueKind == JsonValueKind.Array)
        {
            foreach (var item in array.EnumerateArray())
            {
                // Entries that are not objects are skipped; an object without "object" or "reason"
                // still produces an entry holding empty strings.
                if (item.ValueKind == JsonValueKind.Object)
                {
                    missing.Add(new SourceFileNotDelivered(
                        GetString(item, "object"), GetString(item, "reason")));
                }
            }
        }

        return missing;
    }

    // Unknown phase values fall back to a neutral phase.
    private static SourceLoadPhase ParsePhase(string phase) => phase switch
    {
        "clearing" => SourceLoadPhase.Clearing,
        "emptying" => SourceLoadPhase.Emptying,
        "staging" => SourceLoadPhase.Staging,
        "loading" => SourceLoadPhase.Loading,
        "done" => SourceLoadPhase.Done,
        "skipped" => SourceLoadPhase.Skipped,
        _ => SourceLoadPhase.Loading,
    };

    /// <summary>
    /// An unknown or missing phase reads as Running, the same fallback ParsePhase uses with
    /// Loading.
    /// </summary>
    private static MigratePhase ParseMigratePhase(string phase) => phase switch
    {
        "running" => MigratePhase.Running,
        "loaded" => MigratePhase.Loaded,
        "failed" => MigratePhase.Failed,
        _ => MigratePhase.Running,
    };

    /// <summary>
    /// A missing field, or one holding a number or null, yields an empty string rather than null.
    /// </summary>
    private static string GetString(JsonElement root, string name) =>
        root.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String
            ? value.GetString()!
            : string.Empty;

    private static string? GetNullableString(JsonElement root, string name) =>
        root.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String
            ? value.GetString()
            : null;

    /// <summary>
    /// A missing field reads as 0, and so does a number that has a fraction or lies outside the int
    /// range, such as 3000000000.
    /// </summary>
    private static int GetInt(JsonElement root, string name) =>
        root.TryGetProperty(name, out var value) && value.TryGetInt32(out var number) ? number : 0;

    /// <summary>
    /// Same rules as GetInt, but within the long range, so 3000000000 is kept.
    /// </summary>
    private static long GetLong(JsonElement root, string name) =>
        root.TryGetProperty(name, out var value) && value.TryGetInt64(out var number) ? number : 0;
}
