/*
 * Loads, queries, updates and saves an SSIS assessment result that is stored as JSON, using an
 * IFileSystemService for all file access. Load turns a missing file, a null deserialization or any
 * exception into an ASM0016 failure. Save writes to a uniquely named hidden temp file beside the
 * target and then hands that file to ReplaceWithRetry, returning ASM0017 on any failure.
 * UpdatePackageAnalysis and SetAiSummary leave their input alone and return new copies built with
 * `with` expressions, so callers must keep and save the returned value. BuildSummaryText and
 * ComputeStats share CountClassifications, which groups blank classifications under one key.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Assessment.Models.Etl;
using Snowflake.SnowConvert.Assessment.Models.Ssis;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

public sealed partial class SsisPackageTracker : ISsisPackageTracker
{
    /// <summary>
    /// Key used when a classification is null, empty or whitespace, so all such packages are
    /// counted together.
    /// </summary>
    private const string ClassificationUnclassified = "Unclassified";

    private readonly ILogger<SsisPackageTracker> _logger;

    internal const int ReplaceAttempts = 50;
    internal TimeSpan ReplaceRetryDelay { get; init; } = TimeSpan.FromMilliseconds(100);

    /// <summary>
    /// With this constructor, cleanup warnings from TryDelete go to NullLogger and are discarded.
    /// </summary>
    public SsisPackageTracker() : this(NullLogger<SsisPackageTracker>.Instance)
    {
    }

    public SsisPackageTracker(ILogger<SsisPackageTracker> logger)
    {
        ArgumentNullException.ThrowIfNull(logger);
        _logger = logger;
    }

    public Snowflake.SnowConvert.Results.Result<SsisAssessmentResult> Load(
        string jsonPath,
        IFileSystemService fs)
    {
        // Bad arguments throw instead of returning a Result; only file and parse problems become
        // ASM0016 failures.
        ArgumentException.ThrowIfNullOrWhiteSpace(jsonPath);
        ArgumentNullException.ThrowIfNull(fs);

        // A file that disappears between this check and OpenRead still ends up in the catch block
        // as ASM0016.
        if (!fs.FileExists(jsonPath))
        {
            return Snowflake.SnowConvert.Results.Result<SsisAssessmentResult>.Failure(
                "ASM0016",
                "ETL assessment JSON not found at '" + jsonPath + "'.");
        }

        try
        {
            SsisAssessmentResult? result;
            using (var stream = fs.OpenRead(jsonPath))
            {
                result = JsonSerializer.Deserialize<SsisAssessmentResult>(
                    stream,
                    SsisJsonOptions.Default);
            }

            // A JSON document that is just the literal `null` deserializes to null here, which is
            // why this separate check exists.
            if (result is null)
            {
                return Snowflake.SnowConvert.Results.Result<SsisAssessmentResult>.Failure(
                    "ASM0016",
                    "Failed to deserialize ETL assessment JSON at '" + jsonPath + "'.");
            }

            return Snowflake.SnowConvert.Results.Result<SsisAssessmentResult>.Success(result);
        }
        catch (Exception ex)
        {
            // Catches everything, including JsonException and IO errors, and reports only the
            // exception message.
            return Snowflake.SnowConvert.Results.Result<SsisAssessmentResult>.Failure(
                "ASM0016",
                "Failed to load ETL assessment JSON: " + ex.Message);
        }
    }

    public Snowflake.SnowConvert.Results.Result Save(
        SsisAssessmentResult result,
        string jsonPath,
        IFileSystemService fs)
    {
        ArgumentNullException.ThrowIfNull(result);
        ArgumentException.ThrowIfNullOrWhiteSpace(jsonPath);
        ArgumentNullException.ThrowIfNull(fs);

        // GetDirectoryName returns an empty string for a bare file name, so the temp file then
        // goes in "."; for example, "out/etl.json" gives "out/.etl.json.<32 hex digits>.tmp"
        // because the N format drops the hyphens.
        var parentDir = Path.GetDirectoryName(jsonPath);
        var tmpPath = Path.Combine(
            string.IsNullOrEmpty(parentDir) ? "." : parentDir,
            $".{Path.GetFileName(jsonPath)}.{Guid.NewGuid():N}.tmp");

        try
        {
            // Creating the directory inside the try means a failure here is also reported as
            // ASM0017.
            if (!string.IsNullOrEmpty(parentDir) && !fs.DirectoryExists(parentDir))
            {
                fs.CreateDirectory(parentDir);
            }

            // Serializing into the temp file means the existing target is not touched if
            // serialization throws.
            using (var stream = fs.OpenWrite(tmpPath))
            {
                JsonSerializer.Serialize(stream, result, SsisJsonOptions.Default);
            }

            // Runs only after the temp stream has been fully written and disposed.
            ReplaceWithRetry(fs, tmpPath, jsonPath);
            return Snowflake.SnowConvert.Results.Result.Success();
        }
        catch (Exception ex)
        {
            // TryDelete swallows only IO and access errors, so any other exception raised during
            // cleanup propagates out of Save.
            TryDelete(fs, tmpPath);
            return Snowflake.SnowConvert.Results.Result.Failure(
                "ASM0017",
                "Failed to write ETL assessment JSON: " + ex.Message);
        }
    }

    private void TryDelete(IFileSystemService fs, string path)
    {
        // We've already got the exception we want to surface — swallow only the
        // expected filesystem errors during cleanup so we don't mask the
        // original cause. Log at Warning so operators can investigate orphan
        // .tmp files if cleanup fails for transient reasons.
        try
        {
            // The temp file may not exist yet, for example when CreateDirectory throws before
            // OpenWrite runs.
            if (fs.FileExists(path))
            {
                fs.DeleteFile(path);
            }
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            _logger.LogWarning(ex, "Could not delete temporary file {TempPath}", path);
        }
    }

    /// <summary>
    /// Returns the first PENDING package in list order, not sorted order, and reuses ASM0018, the
    /// code GetPackage uses for not found.
    /// </summary>
    public Snowflake.SnowConvert.Results.Result<SsisPackage> GetFirstPending(SsisAssessmentResult result)
    {
        ArgumentNullException.ThrowIfNull(result);

        var pending = result.Packages.FirstOrDefault(p =>
            string.Equals(p.AiAnalysis.Status, "PENDING", StringComparison.OrdinalIgnoreCase));

        return pending is not null
            ? Snowflake.SnowConvert.Results.Result<SsisPackage>.Success(pending)
            : Snowflake.SnowConvert.Results.Result<SsisPackage>.Failure("ASM0018", "No PENDING packages found.");
    }

    /// <summary>
    /// Paths are compared case-insensitively, so when two paths differ only by case, the earlier
    /// one wins.
    /// </summary>
    public Snowflake.SnowConvert.Results.Result<SsisPackage> GetPackage(SsisAssessmentResult result, string packagePath)
    {
        ArgumentNullException.ThrowIfNull(result);
        ArgumentException.ThrowIfNullOrWhiteSpace(packagePath);

        var package = result.Packages.FirstOrDefault(p =>
            string.Equals(p.Path, packagePath, StringComparison.OrdinalIgnoreCase));

        return package is not null
            ? Snowflake.SnowConvert.Results.Result<SsisPackage>.Success(package)
            : Snowflake.SnowConvert.Results.Result<SsisPackage>.Failure(
                "ASM0018",
                "Package '" + packagePath + "' not found in the ETL assessment.");
    }

    /// <summary>
    /// A null argument keeps the existing value, so this method cannot clear a field; an empty
    /// string does overwrite, for example analysis "" replaces the old text.
    /// </summary>
    public Snowflake.SnowConvert.Results.Result<SsisAssessmentResult> UpdatePackageAnalysis(
        SsisAssessmentResult result, string packagePath, string? status, string? analysis, string? classification)
    {
        ArgumentNullException.ThrowIfNull(result);
        ArgumentException.ThrowIfNullOrWhiteSpace(packagePath);

        // Searches by index instead of using FirstOrDefault because the position is needed to
        // replace the entry in the copied list.
        var packageIdx = -1;
        for (var i = 0; i < result.Packages.Count; i++)
        {
            if (string.Equals(result.Packages[i].Path, packagePath, StringComparison.OrdinalIgnoreCase))
            {
                packageIdx = i;
                break;
            }
        }

        if (packageIdx < 0)
        {
            return Snowflake.SnowConvert.Results.Result<SsisAssessmentResult>.Failure(
                "ASM0018",
                $"Package '{packagePath}' not found in the ETL assessment.");
        }

        var package = result.Packages[packageIdx];
        var updatedAi = package.AiAnalysis with
        {
            Status = status ?? package.AiAnalysis.Status,
            Analysis = analysis ?? package.AiAnalysis.Analysis,
            Classification = classification ?? package.AiAnalysis.Classification
        };

        // Copies the list so the caller's original result keeps its old package; only the returned
        // result sees the change.
        var newPackages = result.Packages.ToList();
        newPackages[packageIdx] = package with { AiAnalysis = updatedAi };
        return Snowflake.SnowConvert.Results.Result<SsisAssessmentResult>.Success(result with { Packages = newPackages });
    }

    /// <summary>
    /// Stores the given path as AiSummary without checking that the file exists.
    /// </summary>
    public Snowflake.SnowConvert.Results.Result<SsisAssessmentResult> SetAiSummary(SsisAssessmentResult result, string htmlPath)
    {
        ArgumentNullException.ThrowIfNull(result);
        ArgumentException.ThrowIfNullOrWhiteSpace(htmlPath);

        var newSummary = result.Summary with { AiSummary = htmlPath };
        return Snowflake.SnowConvert.Results.Result<SsisAssessmentResult>.Success(result with { Summary = newSummary });
    }

    public string BuildSummaryText(SsisAssessmentResult result)
    {
        ArgumentNullException.ThrowIfNull(result);

        var sb = new StringBuilder();
        sb.AppendLine("AI Analysis per Package:");
        // Ordinal ordering keeps the output deterministic and case-sensitive, so "B.dtsx" sorts
        // before "a.dtsx".
        foreach (var package in result.Packages.OrderBy(p => p.Path, StringComparer.Ordinal))
        {
            sb.AppendLine($"  {package.Path}: {package.AiAnalysis.Status}");
        }
        sb.AppendLine();

        sb.AppendLine("Classification Counts:");
        // Keys are sorted ordinally, so "Unclassified" takes its place among the other names
        // instead of coming last.
        foreach (var (classification, count) in CountClassifications(result.Packages).OrderBy(kv => kv.Key, StringComparer.Ordinal))
        {
            sb.AppendLine($"  {classification}: {count}");
        }
        sb.AppendLine();

        sb.AppendLine("Summary (Top-Level):");
        sb.AppendLine($"  Total packages: {result.Summary.TotalPackages}");
        sb.AppendLine($"  Total components: {result.Summary.TotalComponents}");
        sb.AppendLine($"  EWIs / FDMs / PRFs: {result.Summary.Ewis} / {result.Summary.Fdms} / {result.Summary.Prfs}");
        sb.AppendLine();
        sb.AppendLine("Connection Managers (name + creationName):");
        foreach (var package in result.Packages.OrderBy(p => p.Path, StringComparer.Ordinal))
        {
            foreach (var cm in package.ConnectionManagers)
            {
                // A null creation name is printed as "?" so each line keeps the same shape.
                sb.AppendLine($"  [{package.Path}] {cm.FullName} ({cm.CreationName ?? "?"})");
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Statuses other than PENDING or DONE are counted in neither bucket but still in
    /// TotalPackages; for PENDING, done and FAILED the result is Pending 1, Done 1, TotalPackages
    /// 3.
    /// </summary>
    public SsisStats ComputeStats(SsisAssessmentResult result)
    {
        ArgumentNullException.ThrowIfNull(result);

        var pending = 0;
        var done = 0;
        var withScript = 0;

        foreach (var package in result.Packages)
        {
            if (string.Equals(package.AiAnalysis.Status, "PENDING", StringComparison.OrdinalIgnoreCase))
            {
                pending++;
            }
            else if (string.Equals(package.AiAnalysis.Status, "DONE", StringComparison.OrdinalIgnoreCase))
            {
                done++;
            }

            // A package with scripts in both control flow and data flows is still counted only
            // once.
            var scriptInCf = package.ControlFlowComponents.Any(IsScript);
            var scriptInDf = package.DataFlows.SelectMany(df => df.Components).Any(IsScript);
            if (scriptInCf || scriptInDf)
            {
                withScript++;
            }
        }

        var classifications = CountClassifications(result.Packages);
        return new SsisStats(
            TotalPackages: result.Packages.Count,
            Pending: pending,
            Done: done,
            WithScripts: withScript,
            Classifications: classifications);

        // Substring match ignoring case, so any SubType containing "script" anywhere counts.
        static bool IsScript(SsisComponent component) =>
            component.SubType.Contains("Script", StringComparison.OrdinalIgnoreCase);
    }

    private static Dictionary<string, int> CountClassifications(IReadOnlyList<SsisPackage> packages)
    {
        var counts = new Dictionary<string, int>(StringComparer.Ordinal);
        foreach (var package in packages)
        {
            // Example: "Simple", null and " " give {"Simple": 1, "Unclassified": 2}; a package
            // literally classified "Unclassified" merges into the same bucket.
            var key = string.IsNullOrWhiteSpace(package.AiAnalysis.Classification) ? ClassificationUnclassified : package.AiAnalysis.Classification!;
            // GetValueOrDefault yields 0 for a key seen for the first time.
            counts[key] = counts.GetValueOrDefault(key) + 1;
        }
        return counts;
    }
}
