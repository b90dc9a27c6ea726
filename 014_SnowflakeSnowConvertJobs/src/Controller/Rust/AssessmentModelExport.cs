/*
 * Copies selected CSV reports from a reports directory into a model directory, adds a second copy
 * of the Assessment report under the properties file name, and copies the run log beside them.
 * Reports are first filtered by an allow-list and CSV extension, then by a plain-file-name check;
 * the model directory is created only when at least one report passes. Each copy is tried on its
 * own, so one failed file is reported and the rest still go. Every problem goes to the warn
 * callback and no exception leaves Export; a throwing callback is ignored.
 */
using System.IO.Abstractions;

namespace Snowflake.SnowConvert.Jobs.Controller.Rust;

internal static class AssessmentModelExport
{
    /// <summary>
    /// Matched ordinally against report names; the report with this name is copied twice, under its
    /// own file name and as PropertiesFileName.
    /// </summary>
    internal const string AssessmentReportName = "Assessment";

    /// <summary>
    /// Case-sensitive allow-list: a report named "issues" instead of "Issues" is not copied.
    /// </summary>
    internal static readonly IReadOnlyList<string> UploadedReports =
    [
        AssessmentReportName,
        "Elements",
        "EmbeddedCodeUnits",
        "Exceptions",
        "Issues",
        "IssuesEstimation",
        "Renaming",
        "SQLTableProperties",
        "TopLevelCodeUnits",
        "TypeMappings",
        "ETL.Elements",
        "ETL.Issues",
        "ETLAndBiRepointing",
    ];

    /// <summary>
    /// Target name for the second copy of the Assessment report, not a file of its own.
    /// </summary>
    internal const string PropertiesFileName = "custom_properties.pam";

    private const string ReportExtension = ".csv";

    internal static void Export(
        IReadOnlyList<RustReportFile> reports,
        string reportsDirectory,
        string modelDirectory,
        Action<string> warn,
        string? logFile = null)
    {
        // Binds the real file system; the other overload takes an IFileSystem so a fake can be
        // used.
        Export(reports, reportsDirectory, modelDirectory, warn, new FileSystem(), logFile);
    }

    internal static void Export(
        IReadOnlyList<RustReportFile> reports,
        string reportsDirectory,
        string modelDirectory,
        Action<string> warn,
        IFileSystem fileSystem,
        string? logFile = null)
    {
        try
        {
            // An empty list returns silently, without even the missing-Assessment warning.
            if (reports.Count == 0)
            {
                return;
            }

            // A missing reports directory is also a silent return, not a warning.
            if (string.IsNullOrEmpty(reportsDirectory) ||
                string.IsNullOrEmpty(modelDirectory) ||
                !fileSystem.Directory.Exists(reportsDirectory))
            {
                return;
            }

            // ToList runs the filter once, so each name rejected by IsPlainFileName warns once
            // rather than on every later enumeration.
            var copyable = reports
                .Where(report => IsUploaded(report) && IsPlainFileName(report, fileSystem, warn))
                .ToList();

            if (copyable.Count > 0)
            {
                fileSystem.Directory.CreateDirectory(modelDirectory);
            }

            foreach (var report in copyable)
            {
                TryCopy(fileSystem, reportsDirectory, modelDirectory,
                    report.File, report.File, warn);
            }

            // If several reports share the Assessment name, only the first one feeds the
            // properties file.
            var assessment = copyable.FirstOrDefault(
                report => report.Name == AssessmentReportName);
            if (assessment == null)
            {
                Warn(warn,
                    "The run succeeded but wrote no Assessment report (.csv file), " +
                    $"so the properties file '{PropertiesFileName}' is not written.");
            }
            else
            {
                TryCopy(fileSystem, reportsDirectory, modelDirectory,
                    assessment.File, PropertiesFileName, warn, "report file");
            }

            // The verbose run log is included with the reports. Skipped when no report
            // was copied, so a failed run's directory stays empty.
            if (copyable.Count > 0 &&
                !string.IsNullOrEmpty(logFile) &&
                fileSystem.File.Exists(logFile))
            {
                // The log is copied from its own directory, not from reportsDirectory; a null
                // directory becomes empty so Combine leaves the bare file name.
                var logName = fileSystem.Path.GetFileName(logFile);
                var logDirectory = fileSystem.Path.GetDirectoryName(logFile) ?? string.Empty;
                TryCopy(fileSystem, logDirectory, modelDirectory, logName, logName,
                    warn, "log file");
            }
        }
        catch (Exception exception)
        {
            // Catches anything the steps above throw, such as a failed CreateDirectory, and turns
            // it into one warning.
            Warn(warn, "The assessment export failed, so the model folder may " +
                       $"lack the report files: {exception.Message}");
        }
    }

    /// <summary>
    /// Both tests must pass: Name "Issues" with File "Issues.CSV" is copied because the extension
    /// check ignores case, while "Issues.txt" is not.
    /// </summary>
    private static bool IsUploaded(RustReportFile report) =>
        UploadedReports.Contains(report.Name, StringComparer.Ordinal) &&
        report.File.EndsWith(ReportExtension, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Rejects separators, invalid file name characters and any "..", so "a..b.csv" is refused too;
    /// this keeps copies inside the two directories.
    /// </summary>
    private static bool IsPlainFileName(
        RustReportFile report,
        IFileSystem fileSystem,
        Action<string> warn)
    {
        var file = report.File;
        var plain = file.IndexOfAny(['/', '\\']) < 0 &&
                    file.IndexOfAny(fileSystem.Path.GetInvalidFileNameChars()) < 0 &&
                    !file.Contains("..", StringComparison.Ordinal);
        if (!plain)
        {
            Warn(warn, $"The report file '{file}' was not copied: its name is not a plain file name.");
        }
        return plain;
    }

    private static void TryCopy(
        IFileSystem fileSystem,
        string sourceDirectory,
        string modelDirectory,
        string sourceFile,
        string targetFile,
        Action<string> warn,
        string what = "report file")
    {
        try
        {
            // Overwrite replaces a file left in the model directory by an earlier run.
            fileSystem.File.Copy(
                fileSystem.Path.Combine(sourceDirectory, sourceFile),
                fileSystem.Path.Combine(modelDirectory, targetFile),
                overwrite: true);
        }
        catch (Exception exception)
        {
            Warn(warn,
                $"The {what} '{sourceFile}' was not copied to '{targetFile}' in the model folder: {exception.Message}");
        }
    }

    /// <summary>
    /// A null callback is allowed, and exceptions from the callback are swallowed so warning can
    /// never break the export.
    /// </summary>
    private static void Warn(Action<string> warn, string message)
    {
        try
        {
            warn?.Invoke(message);
        }
        catch (Exception)
        {
        }
    }
}
