using System.ComponentModel.Composition;
using System.IO.Abstractions;
using System.Text.RegularExpressions;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Dbt;
using Microsoft.Extensions.Logging;
using Miberia.Snow.ProcessExtensibilityTasks.Dbt;

namespace Miberia.Snow.ProcessExtensibilityTasks;

/// <summary>
/// Restores the original dbt Jinja text onto every converted dbt output file, using the
/// <c>.jinja-map.json</c> sidecar the preprocessor wrote under <c>.dbt-staging/sidecars/</c>.
/// After the standard file visitor finishes, this task:
/// <list type="number">
///   <item>copies the project's non-<c>.sql</c> files from the input tree into the output,</item>
///   <item>locates each converted file's sidecar by its relative path, or by its basename when
///         the output was moved,</item>
///   <item>removes the DDL stub envelope when the sidecar says the file was wrapped,</item>
///   <item>reconciles the converted text against its tokenized source and counts the repairs
///         and residual failures,</item>
///   <item>restores each placeholder back to its original text,</item>
///   <item>copies and restores models that have a sidecar but were not converted.</item>
/// </list>
/// Files carrying an <c>SSC-EWI-DBT0001</c> annotation are left untouched.
/// </summary>
[Export("Ansi", typeof(IPostProcessTask))]
[Export("AzureSynapse", typeof(IPostProcessTask))]
[Export("BigQuery", typeof(IPostProcessTask))]
[Export("DB2", typeof(IPostProcessTask))]
[Export("Databricks", typeof(IPostProcessTask))]
[Export("Greenplum", typeof(IPostProcessTask))]
[Export("Hive", typeof(IPostProcessTask))]
[Export("Netezza", typeof(IPostProcessTask))]
[Export("Oracle", typeof(IPostProcessTask))]
[Export("PostgreSQL", typeof(IPostProcessTask))]
[Export("RedShift", typeof(IPostProcessTask))]
[Export("Snowflake", typeof(IPostProcessTask))]
[Export("Spark", typeof(IPostProcessTask))]
[Export("Sybase", typeof(IPostProcessTask))]
[Export("Teradata", typeof(IPostProcessTask))]
[Export("Transact", typeof(IPostProcessTask))]
[Export("Vertica", typeof(IPostProcessTask))]
public class DbtPostProcessTask : IPostProcessTask
{
    private readonly ILogger? logger;
    private readonly bool isDbtMode;
    private readonly string parserInputRoot;
    private readonly string outputPath;

    // Reconciliation outcome counters for the whole run. Verified files are those whose tokenized
    // working copy was found and whose invariants were checked; unverified files are converted
    // sidecar files whose tokenized source could not be located, so swallowed refs and unbalanced
    // Jinja tags in them were NOT detected or repaired. Failed files are the subset of verified ones
    // that still violate the invariants after repair, which means the file is not equivalent to its
    // source and must not be treated as converted.
    private int reconcileVerifiedFiles;
    private int reconcileRepairedFiles;
    private int reconcileUnverifiedFiles;
    private int reconcileRescuedReferences;
    private int reconcileRemovedTags;
    private int reconcileReinsertedTags;
    private int reconcileFilesWithUnresolvedPlaceholders;
    private int reconcileUnresolvedPlaceholders;
    private int reconcileFailedFiles;
    private int reconcileResidualReferences;
    private int reconcileResidualTags;

    [ImportingConstructor]
    public DbtPostProcessTask(
        [Import(AllowDefault = true)] ILogger? logger,
        [Import("DbtPreprocessing", AllowDefault = true)] bool dbtPreprocessing,
        [Import(AllowDefault = true)] IMigrationDataService? migrationDataService)
    {
        this.logger = logger;
        this.isDbtMode = dbtPreprocessing;
        this.parserInputRoot = migrationDataService?.InputPath ?? string.Empty;
        // WorkingDirectory takes precedence over OutputPath; when both are null or empty the path
        // stays empty and Execute skips the whole task.
        this.outputPath = string.IsNullOrEmpty(migrationDataService?.WorkingDirectory)
            ? (migrationDataService?.OutputPath ?? string.Empty)
            : migrationDataService.WorkingDirectory;
    }

    public ILogger? Logger => this.logger;

    public string TaskName => "dbt Jinja Post-Process Task";

    public int Order => 100;

    public void Execute(IEnumerable<string> filePaths)
    {
        // Without the dbt preprocessing flag there are no sidecars or placeholders to restore, so
        // the task does nothing and leaves every file untouched.
        if (!this.isDbtMode)
        {
            return;
        }

        if (string.IsNullOrEmpty(this.parserInputRoot) || string.IsNullOrEmpty(this.outputPath))
        {
            this.logger?.LogWarning("dbt post-processing skipped: InputPath or OutputPath is not composed.");
            return;
        }

        // Auxiliary files are copied before the sidecars folder is checked, so a project with no
        // sidecars still gets its non-SQL files in the output.
        this.CopyProjectAuxFilesToOutput();

        var sidecarsRoot = DbtStagingPaths.GetSidecarsRoot(this.parserInputRoot);
        if (!Directory.Exists(sidecarsRoot))
        {
            this.logger?.LogInformation($"dbt post-processing: no sidecars folder at {sidecarsRoot}; nothing to restore.");
            return;
        }

        // Built once per task, not per file: sidecar basename -> full path under sidecars/.
        var basenameLookup = BuildSidecarBasenameLookup(sidecarsRoot);

        // Every output file the converter emitted, used afterwards to find models that still
        // need a straight copy from the parser input.
        var alreadyProcessed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Each converted path is recorded even when RestoreFile skips it or fails, so
        // CopyAndRestoreUnconvertedModels never overwrites a converter output with raw input.
        foreach (var filePath in filePaths)
        {
            this.RestoreFile(filePath, sidecarsRoot, basenameLookup);
            alreadyProcessed.Add(filePath);
        }

        // This runs after every converted file is handled, because it decides what was "not
        // converted" from the full alreadyProcessed set.
        this.CopyAndRestoreUnconvertedModels(sidecarsRoot, alreadyProcessed);
        this.LogReconciliationSummary();
    }

    /// <summary>
    /// Copies every non-<c>.sql</c> file of each dbt project found in the input tree into the
    /// output, skipping staging artifacts.
    /// </summary>
    private void CopyProjectAuxFilesToOutput()
    {
        foreach (var root in DbtProjectDetector.FindProjectRoots(this.parserInputRoot))
        {
            foreach (var filePath in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories))
            {
                var ext = Path.GetExtension(filePath);
                // SQL files come from the converter or from CopyAndRestoreUnconvertedModels;
                // copying them here would put raw tokenized text in the output.
                if (ext.Equals(".sql", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var rel = Path.GetRelativePath(this.parserInputRoot, filePath);
                if (IsStagingArtifact(rel))
                {
                    continue;
                }

                var dest = Path.Combine(this.outputPath, rel);
                var destDir = Path.GetDirectoryName(dest);
                if (!string.IsNullOrEmpty(destDir))
                {
                    Directory.CreateDirectory(destDir);
                }

                // Overwrite is on, so files copied from the input replace any same-named files
                // already in the output.
                File.Copy(filePath, dest, overwrite: true);
            }
        }
    }

    private static bool IsStagingArtifact(string relativePath)
    {
        if (relativePath.EndsWith(".wsp", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        // Match a ".dbt-staging" path segment.
        return DbtPathUtils.ContainsPathSegment(relativePath, ".dbt-staging");
    }

    /// <summary>
    /// Basename (the sidecar file name without <c>.jinja-map.json</c>) → full path under
    /// <c>.dbt-staging/sidecars/</c>. Used when the converter emits a file under a different
    /// relative directory than the input, so the exact relative-path lookup misses its sidecar.
    /// </summary>
    private static Dictionary<string, string> BuildSidecarBasenameLookup(string sidecarsRoot)
    {
        var lookup = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var ambiguous = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var sidecarPath in Directory.GetFiles(sidecarsRoot, "*.jinja-map.json", SearchOption.AllDirectories))
        {
            // For example, "orders.sql.jinja-map.json" becomes the key "orders.sql", the name of
            // the converted file.
            var key = StripJinjaMapExtension(Path.GetFileName(sidecarPath));
            // A basename mapping to conflicting sidecars is ambiguous and excluded.
            if (!lookup.TryAdd(key, sidecarPath))
            {
                ambiguous.Add(key);
            }
        }

        // Ambiguous keys are removed only after every sidecar has been scanned, so a third
        // duplicate cannot re-add a key that was already dropped.
        foreach (var key in ambiguous)
        {
            lookup.Remove(key);
        }

        return lookup;
    }

    /// <summary>
    /// Removes the trailing <c>.jinja-map.json</c> from a sidecar file name, leaving the converted
    /// file's name.
    /// </summary>
    private static string StripJinjaMapExtension(string sidecarFileName)
    {
        return sidecarFileName.EndsWith(".jinja-map.json", StringComparison.OrdinalIgnoreCase)
            ? sidecarFileName[..^".jinja-map.json".Length]
            : sidecarFileName;
    }

    private static bool TryResolveByBasename(
        string filePath,
        Dictionary<string, string> lookup,
        out string sidecarPath)
    {
        var fileName = Path.GetFileName(filePath);
        if (lookup.TryGetValue(fileName, out sidecarPath!))
        {
            return true;
        }

        // The output stem can carry a numeric suffix; retry without it.
        var stripped = StripTrailingDigitsFromStem(fileName);
        // The stripped name is tried only when it differs from the original, so a stem made up
        // only of digits is never looked up as an empty stem.
        if (stripped != fileName && lookup.TryGetValue(stripped, out sidecarPath!))
        {
            return true;
        }

        sidecarPath = string.Empty;
        return false;
    }

    private static string StripTrailingDigitsFromStem(string fileName)
    {
        var ext = Path.GetExtension(fileName);
        var stem = Path.GetFileNameWithoutExtension(fileName);
        // For example, "orders12.sql" becomes "orders.sql". "2024.sql" is kept as it is, because
        // trimming it would leave an empty stem.
        var trimmed = stem.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
        if (trimmed.Length == stem.Length || trimmed.Length == 0)
        {
            return fileName;
        }

        return trimmed + ext;
    }

    /// <summary>
    /// Restores the original Jinja text onto a single converted output file, if it has a sidecar
    /// (found by relative path or, failing that, by basename).
    /// </summary>
    private void RestoreFile(
        string filePath,
        string sidecarsRoot,
        Dictionary<string, string> basenameLookup)
    {
        try
        {
            if (!File.Exists(filePath))
            {
                return;
            }

            var relative = Path.GetRelativePath(this.outputPath, filePath);
            // A file outside the output root has no matching relative sidecar path, and any
            // rewrite would land outside the project.
            if (relative.StartsWith("..", StringComparison.Ordinal))
            {
                // Outside output (shouldn't happen, but defensive).
                return;
            }

            var text = File.ReadAllText(filePath);

            // A file marked with this annotation is left exactly as converted, with no restore and
            // no placeholder count.
            if (ContainsEwiDbtAnnotation(text))
            {
                return;
            }

            var sidecarPath = DbtStagingPaths.GetSidecarPath(sidecarsRoot, relative);
            if (!File.Exists(sidecarPath))
            {
                if (!TryResolveByBasename(filePath, basenameLookup, out var byBasename))
                {
                    return;
                }

                sidecarPath = byBasename;
            }

            var map = DbtJinjaMap.ReadFromFile(sidecarPath);

            // The envelope is removed before reconciliation and detokenizing, because the
            // tokenized source has no CREATE VIEW wrapper to align against.
            var input = map.WasDdlWrapped == true ? UnwrapDdlStub(text) : text;

            // Reconcile the converted text against its tokenized source before any restore.
            input = this.ReconcilePlaceholders(input, map, sidecarsRoot, relative);

            var restored = DbtJinjaDetokenizer.Detokenize(input, map.Entries);
            restored = DbtPostProcessCleaner.StripTrailingSemicolon(restored);

            // The file is written only when the text changed, which avoids touching files that had
            // nothing to restore.
            if (text != restored)
            {
                File.WriteAllText(filePath, restored);
                this.logger?.LogInformation($"dbt: restored Jinja in {relative}{(map.WasDdlWrapped == true ? " (DDL stub removed)" : string.Empty)}");
            }

            // This count uses the restored text even when nothing was written, so leftover
            // placeholders are always reported.
            var remaining = DbtJinjaDetokenizer.CountRemainingPlaceholders(restored);
            if (remaining > 0)
            {
                this.reconcileFilesWithUnresolvedPlaceholders++;
                this.reconcileUnresolvedPlaceholders += remaining;
                this.logger?.LogWarning(
                    $"dbt: {remaining} placeholder(s) remain in {relative}; " +
                    $"the Snowflake parser may have transformed them unexpectedly.");
            }
        }
        catch (Exception ex)
        {
            // A failure in one file is logged and the loop continues, so one bad sidecar does not
            // stop the rest of the run.
            this.logger?.LogError(ex, $"dbt post-processing error in '{filePath}'");
        }
    }

    /// <summary>
    /// Verifies (and, for safe cases, repairs) the converted file's placeholders against its
    /// tokenized source, logging what was done and any invariants that still did not hold.
    /// Repair policy lives in <see cref="DbtJinjaReconciler"/>. Counters are per-run and reported
    /// once at the end of <see cref="Execute"/>.
    /// </summary>
    private string ReconcilePlaceholders(string text, DbtJinjaMap map, string sidecarsRoot, string relative)
    {
        var source = this.ResolveTokenizedSourcePath(map, sidecarsRoot, relative);
        // When no tokenized copy exists, the text is returned unchanged and the file is counted as
        // unverified, not as verified or failed.
        if (string.IsNullOrEmpty(source) || !File.Exists(source))
        {
            this.reconcileUnverifiedFiles++;
            this.logger?.LogWarning(
                $"dbt: could not reconcile {relative}; tokenized working copy not found " +
                "(expected via sidecar source_relative_path or the output-relative path). " +
                "Swallowed refs and unbalanced Jinja tags in this file were NOT repaired or detected.");
            return text;
        }

        var tokenizedSource = File.ReadAllText(source);

        var aligned = DbtJinjaReconciler.Reconcile(
            text,
            tokenizedSource,
            map.Entries,
            out var stats);

        // A file counts as verified whenever a source was compared, even if it also lands in the
        // failed count below.
        this.reconcileVerifiedFiles++;
        if (stats.HasRepairs)
        {
            this.reconcileRepairedFiles++;
            this.reconcileRescuedReferences += stats.RescuedReferences;
            this.reconcileRemovedTags += stats.RemovedDuplicateTags;
            this.reconcileReinsertedTags += stats.ReinsertedTags;

            this.logger?.LogInformation($"dbt: reconciled {relative}: {stats}");
        }

        if (stats.HasResidualFailures)
        {
            this.reconcileFailedFiles++;
            this.reconcileResidualReferences += stats.ResidualSwallowedReferences;
            this.reconcileResidualTags += stats.ResidualTagImbalances;

            this.logger?.LogWarning(
                $"dbt: RECONCILIATION INCOMPLETE for {relative}: {stats.ResidualSwallowedReferences} dependency(ies) still commented out, " +
                $"{stats.ResidualTagImbalances} statement tag(s) still not matching the source. " +
                $"This file's converted output is NOT equivalent to its source.");
        }

        return aligned;
    }

    /// <summary>
    /// Logs a per-run reconciliation summary. Warns instead of claiming success whenever a file
    /// could not be verified (missing tokenized working copy) or still violates the invariants
    /// after repair.
    /// </summary>
    private void LogReconciliationSummary()
    {
        var totalRepairs = this.reconcileRescuedReferences + this.reconcileRemovedTags + this.reconcileReinsertedTags;

        this.logger?.LogInformation(
            $"dbt reconciliation summary: {this.reconcileVerifiedFiles} file(s) verified, " +
            $"{this.reconcileRepairedFiles} repaired ({totalRepairs} repair(s): {this.reconcileRescuedReferences} ref(s) un-commented, " +
            $"{this.reconcileRemovedTags} duplicate tag(s) removed, {this.reconcileReinsertedTags} dropped tag(s) reinserted), " +
            $"{this.reconcileFailedFiles} still failing, {this.reconcileUnverifiedFiles} unverified.");

        // The success line appears only when no file failed and none went unverified, so a run
        // with missing sources never claims the invariants hold.
        if (this.reconcileFailedFiles == 0 && this.reconcileUnverifiedFiles == 0)
        {
            this.logger?.LogInformation(
                $"dbt reconciliation invariants HOLD across all {this.reconcileVerifiedFiles} verified file(s): " +
                "every dependency live in the source is live in the output, and every Jinja statement tag occurs as often as in the source.");
        }

        if (this.reconcileFailedFiles > 0)
        {
            this.logger?.LogWarning(
                $"dbt: {this.reconcileFailedFiles} file(s) FAILED reconciliation " +
                $"({this.reconcileResidualReferences} dependency(ies) still commented out, {this.reconcileResidualTags} statement tag(s) still mismatched). " +
                "Repairs were attempted on these files and did not fully succeed; their output is not equivalent to their source and must not be treated as converted.");
        }

        if (this.reconcileUnverifiedFiles > 0)
        {
            this.logger?.LogWarning(
                $"dbt: {this.reconcileUnverifiedFiles} file(s) could not be reconciled because the " +
                "tokenized working copy was missing. These files are unverified: converter-introduced ref loss or Jinja imbalance in them would not have been detected.");
        }

        if (this.reconcileFilesWithUnresolvedPlaceholders > 0)
        {
            this.logger?.LogWarning(
                $"dbt: {this.reconcileUnresolvedPlaceholders} placeholder(s) remain unresolved across {this.reconcileFilesWithUnresolvedPlaceholders} file(s) after restoration. The " +
                "Snowflake parser transformed them beyond what the detokenizer recognises.");
        }
    }

    /// <summary>
    /// Resolves the tokenized working copy for a sidecar, in order of preference:
    /// <list type="number">
    ///   <item>The sidecar's <c>source_relative_path</c>, joined with the parser input root, when
    ///         that file exists.</item>
    ///   <item>The output-relative path joined with the parser input root, when that file exists.</item>
    /// </list>
    /// Returns an empty string when neither exists.
    /// </summary>
    private string ResolveTokenizedSourcePath(DbtJinjaMap map, string sidecarsRoot, string relative)
    {
        if (string.IsNullOrEmpty(this.parserInputRoot))
        {
            return string.Empty;
        }

        // The sidecar's recorded source path is tried first, because the converter may have
        // emitted the file under a different relative path than its input.
        if (!string.IsNullOrEmpty(map.SourceRelativePath))
        {
            var bySource = Path.Combine(this.parserInputRoot, map.SourceRelativePath);
            if (File.Exists(bySource))
            {
                return bySource;
            }
        }

        var byRelative = Path.Combine(this.parserInputRoot, relative);
        return File.Exists(byRelative) ? byRelative : string.Empty;
    }

    private static bool ContainsEwiDbtAnnotation(string text)
        => !string.IsNullOrEmpty(text) && text.Contains("SSC-EWI-DBT0001", StringComparison.Ordinal);

    // Removes the __dbt_stub__ line and un-wraps the CREATE VIEW envelope: the content starts after
    // the AS keyword that follows the stub, or otherwise after the line holding the stub. A trailing
    // `;` is dropped.
    private static string UnwrapDdlStub(string text)
    {
        var stubIndex = text.IndexOf("__dbt_stub__", StringComparison.OrdinalIgnoreCase);
        if (stubIndex < 0)
        {
            return text;
        }

        var asKeyword = new Regex(@"\bAS\s*\n", RegexOptions.IgnoreCase);
        // The search starts at the stub, so an AS keyword earlier in the file is ignored. The
        // regex requires a newline after AS, so "AS x" on a single line does not match.
        var match = asKeyword.Match(text, stubIndex);

        string body;
        if (match.Success)
        {
            body = text.Substring(match.Index + match.Length).TrimEnd();
        }
        else
        {
            var lineEnd = text.IndexOf('\n', stubIndex);
            if (lineEnd < 0)
            {
                // If the stub is on the last line there is no body after it, so the text is
                // returned unchanged rather than emptied.
                return text;
            }

            body = text.Substring(lineEnd + 1).TrimEnd();
        }

        // Only one trailing semicolon is removed, together with the whitespace before it.
        return body.EndsWith(';') ? body[..^1].TrimEnd() : body;
    }

    /// <summary>For models that have a sidecar but were not emitted by the converter.</summary>
    private void CopyAndRestoreUnconvertedModels(string sidecarsRoot, HashSet<string> alreadyProcessedOutputPaths)
    {
        // Sidecars matched by basename to a converted file emitted under another directory.
        var basenameLookup = BuildSidecarBasenameLookup(sidecarsRoot);
        var claimedByBasename = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var processed in alreadyProcessedOutputPaths)
        {
            if (TryResolveByBasename(processed, basenameLookup, out var claimed))
            {
                claimedByBasename.Add(claimed);
            }
        }

        foreach (var sidecarPath in Directory.GetFiles(sidecarsRoot, "*.jinja-map.json", SearchOption.AllDirectories))
        {
            try
            {
                var sidecarRelative = Path.GetRelativePath(sidecarsRoot, sidecarPath);
                // The sidecar's relative path minus its suffix gives the model's path, for example
                // "models/a.sql.jinja-map.json" becomes "models/a.sql".
                var relative = sidecarRelative[..^".jinja-map.json".Length];
                var dest = Path.Combine(this.outputPath, relative);

                // Either already restored by RestoreFile or present on disk; both must be skipped or
                // we would over-write the output with raw input text.
                if (alreadyProcessedOutputPaths.Contains(dest) || File.Exists(dest) || claimedByBasename.Contains(sidecarPath))
                {
                    continue;
                }

                var inputFile = Path.Combine(this.parserInputRoot, relative);
                if (!File.Exists(inputFile))
                {
                    continue;
                }

                var destDir = Path.GetDirectoryName(dest);
                if (!string.IsNullOrEmpty(destDir))
                {
                    Directory.CreateDirectory(destDir);
                }

                // The annotation is checked only after the copy, so a model carrying the
                // annotation is still copied raw to the output, just not restored.
                File.Copy(inputFile, dest, overwrite: true);

                var text = File.ReadAllText(dest);
                if (ContainsEwiDbtAnnotation(text))
                {
                    continue;
                }

                var map = DbtJinjaMap.ReadFromFile(sidecarPath);
                // Unlike RestoreFile, this path skips reconciliation and placeholder counting,
                // because there is no converted text to compare against a source.
                var restored = DbtJinjaDetokenizer.Detokenize(map.WasDdlWrapped == true ? UnwrapDdlStub(text) : text, map.Entries);
                restored = DbtPostProcessCleaner.StripTrailingSemicolon(restored);
                File.WriteAllText(dest, restored);

                this.logger?.LogInformation($"dbt: copied and restored unconverted model {relative}");
            }
            catch (Exception ex)
            {
                this.logger?.LogError(ex, $"dbt post-processing error copying unconverted model for sidecar '{sidecarPath}'");
            }
        }
    }
}
