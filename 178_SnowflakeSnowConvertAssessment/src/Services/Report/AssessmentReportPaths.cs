using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;

namespace Snowflake.SnowConvert.Assessment.Services.Report;

/// <summary>
/// File layout of the assessment report: the HTML at
/// <c>&lt;projectRoot&gt;/assessment/report/index.html</c>, and beside it its print variant, its PDF
/// and the completion file.
/// </summary>
public static partial class AssessmentReportPaths
{
    public const string ReportDirectoryName = "report";
    public const string IndexFileName = "index.html";
    public const string PrintHtmlExtension = ".print.html";
    public const string PdfExtension = ".pdf";
    public const string ResultExtension = ".result.json";
    private const string ProjectFileName = "project.yml";

    /// <summary>
    /// The default HTML path, <c>index.html</c> under <c>assessment/report</c> as the report command
    /// documents it; the customer name and the time stamp do not change it.
    /// </summary>
    public static string DefaultHtmlPath(string projectRoot, string customerDisplayName, DateTime generatedAtUtc)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(projectRoot);
        return Path.Combine(projectRoot, ProjectPaths.Assessment, ReportDirectoryName, IndexFileName);
    }

    /// <summary>
    /// The customer name shown on the report: the project's <c>name</c> in
    /// <c>.scai/config/project.yml</c>, else the project folder's name.
    /// </summary>
    public static string ResolveCustomerDisplayName(IFileSystemService fileSystem, string projectRoot)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentException.ThrowIfNullOrWhiteSpace(projectRoot);

        var projectFile = Path.Combine(projectRoot, ProjectPaths.Config, ProjectFileName);
        if (fileSystem.FileExists(projectFile))
        {
            foreach (var line in fileSystem.ReadAllLines(projectFile))
            {
                var match = TopLevelName().Match(line);
                if (match.Success)
                {
                    var name = match.Groups["name"].Value.Trim().Trim('"', '\'').Trim();
                    if (name.Length > 0)
                    {
                        return name;
                    }
                }
            }
        }

        return Path.GetFileName(Path.TrimEndingDirectorySeparator(projectRoot));
    }

    /// <summary><c>index.html</c> gives <c>index.print.html</c>: the single-page variant printed to PDF.</summary>
    public static string ToPrintHtmlPath(string htmlPath) => WithSuffix(htmlPath, PrintHtmlExtension);

    /// <summary><c>index.html</c> gives <c>index.pdf</c>, beside the HTML.</summary>
    public static string ToPdfPath(string htmlPath) => WithSuffix(htmlPath, PdfExtension);

    /// <summary><c>index.html</c> gives <c>index.result.json</c>, the completion file beside the HTML.</summary>
    public static string ToResultPath(string htmlPath) => WithSuffix(htmlPath, ResultExtension);

    private static string WithSuffix(string htmlPath, string suffix)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(htmlPath);
        var directory = Path.GetDirectoryName(htmlPath) ?? string.Empty;
        return Path.Combine(directory, Path.GetFileNameWithoutExtension(htmlPath) + suffix);
    }

    [GeneratedRegex(@"^name:\s*(?<name>.*?)\s*(#.*)?$")]
    private static partial Regex TopLevelName();
}
