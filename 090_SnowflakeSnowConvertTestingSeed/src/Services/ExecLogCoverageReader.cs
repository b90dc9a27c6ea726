using System.IO.Abstractions;
using System.Text.Json;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Models;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

/// <summary>
/// Default implementation of <see cref="IExecLogCoverageReader"/>.
/// </summary>
/// <remarks>
/// Kept apart from <see cref="ExecLogCoverageIndex"/>: the index is the answer this
/// service gives, and a test has to be able to construct it without the file it came
/// from. Here the filesystem is the seam, so the two halves are tested the way this
/// codebase tests every other service.
/// </remarks>
/// <param name="fileSystem">File system, for telling "no file" from "empty file".</param>
/// <param name="logger">Logger, for the warnings a half-written file costs.</param>
internal sealed class ExecLogCoverageReader(IFileSystem fileSystem, IScaiLogger logger) : IExecLogCoverageReader
{
    /// <summary>The sibling artifact the log parsing step writes, one above <c>*/output/</c> (contract §Execlog linkage).</summary>
    internal const string FileName = "exec_log_coverage.json";

    /// <summary>
    /// Reads the sibling <c>exec_log_coverage.json</c>. Its absence, and any read or
    /// parse failure once there is a file to hold, leaves the affected branches to
    /// exist in the inventory but receive no steering: the failure is logged, so a
    /// run that should have been steered is not indistinguishable from one that had
    /// nothing to steer.
    /// </summary>
    /// <param name="executionLogPath">The run's <c>--execution-log</c> path.</param>
    public ExecLogCoverageIndex Load(string executionLogPath)
    {
        // No execution log means no sibling file to look for; the empty index steers nothing.
        if (string.IsNullOrWhiteSpace(executionLogPath))
            return ExecLogCoverageIndex.Empty;

        // A bare file name has an empty directory, so the coverage file is then looked for
        // relative to the current directory.
        var directory = Path.GetDirectoryName(executionLogPath) ?? string.Empty;
        var path = Path.Combine(directory, FileName);
        if (!fileSystem.File.Exists(path))
            return ExecLogCoverageIndex.Empty;

        // Only read and parse failures are caught here; any other exception still propagates to
        // the caller.
        try
        {
            using var document = JsonDocument.Parse(fileSystem.File.ReadAllText(path));
            return Parse(document.RootElement, path);
        }
        catch (Exception exception) when (exception is JsonException or IOException or UnauthorizedAccessException or InvalidOperationException)
        {
            // A half-written file — the run was killed while SCAI was writing it — must
            // not fail the generation it should have steered; the cases were still filed.
            logger.Error($"Could not read {path}; seeded cases carry no branch coverage", exception);
            return ExecLogCoverageIndex.Empty;
        }
    }

    /// <summary>
    /// Tolerant by design: a missing or mistyped field is skipped or defaulted instead of failing
    /// the whole file, so one bad entry costs only itself.
    /// </summary>
    private ExecLogCoverageIndex Parse(JsonElement root, string path)
    {
        var byStatement = new Dictionary<string, CoveredCall>(StringComparer.Ordinal);
        var armsByProcedure = new Dictionary<string, IReadOnlyList<SeedArm>>(StringComparer.Ordinal);

        // A root that is not an object with a "procedures" array is treated as having no coverage,
        // without a warning.
        if (root.ValueKind != JsonValueKind.Object
            || !root.TryGetProperty("procedures", out var procedures)
            || procedures.ValueKind != JsonValueKind.Array)
        {
            return ExecLogCoverageIndex.Empty;
        }

        foreach (var entry in procedures.EnumerateArray())
        {
            // An entry without a string procedure name cannot be keyed, so its arms and cases are
            // dropped.
            var name = StringOf(entry, "procedure");
            if (name is null)
                continue;

            // A repeated procedure name replaces the earlier arms, so the last entry wins. Missing
            // fields default to an empty string, and a line that is absent or not an Int32
            // defaults to 0.
            armsByProcedure[name] = [.. ArrayOf(entry, "arms")
                .Select(arm => new SeedArm(
                    BranchId: StringOf(arm, "branch_id") ?? string.Empty,
                    Line: arm.TryGetProperty("line", out var line) && line.TryGetInt32(out var value) ? value : 0,
                    Predicate: StringOf(arm, "predicate") ?? string.Empty,
                    Arm: StringOf(arm, "arm") ?? string.Empty))];

            foreach (var call in ArrayOf(entry, "cases"))
            {
                // Trimmed so the key matches the trimmed lookup in Find regardless of surrounding
                // whitespace in either source.
                var statement = StringOf(call, "call")?.Trim();
                if (statement is null)
                    continue;

                var kind = ParseKind(StringOf(call, "kind"), path);
                IReadOnlyList<SeedArmRef> reaches = [.. ArrayOf(call, "reaches")
                    .Select(item => new SeedArmRef(
                        BranchId: StringOf(item, "branch_id") ?? string.Empty,
                        Arm: StringOf(item, "arm") ?? string.Empty))];

                // TryAdd keeps the first record for a statement; a later duplicate, even under
                // another procedure, is ignored silently.
                byStatement.TryAdd(statement, new CoveredCall(name, kind, reaches));
            }
        }

        return new ExecLogCoverageIndex(byStatement, armsByProcedure);
    }

    /// <summary>
    /// An unrecognised or missing kind is kept as Unknown and logged, so the case is still indexed
    /// instead of dropped.
    /// </summary>
    private SeedCallKind ParseKind(string? token, string path)
    {
        var kind = SeedCallKindText.Parse(token);
        if (kind is SeedCallKind.Unknown)
        {
            logger.Warning($"Unrecognised call kind '{token}' in {path}; the case is filed as data_driven");
        }

        return kind;
    }

    /// <summary>
    /// Yields null for a non-object element, a missing property or a non-string value, so callers
    /// can fall back with ??.
    /// </summary>
    private static string? StringOf(JsonElement element, string property)
        => element.ValueKind == JsonValueKind.Object
            && element.TryGetProperty(property, out var value)
            && value.ValueKind == JsonValueKind.String
                ? value.GetString()
                : null;

    /// <summary>
    /// Yields an empty sequence for anything that is not an array property, which lets the parse
    /// loops run without null checks.
    /// </summary>
    private static IEnumerable<JsonElement> ArrayOf(JsonElement element, string property)
        => element.ValueKind == JsonValueKind.Object
            && element.TryGetProperty(property, out var value)
            && value.ValueKind == JsonValueKind.Array
                ? value.EnumerateArray()
                : Enumerable.Empty<JsonElement>();
}
