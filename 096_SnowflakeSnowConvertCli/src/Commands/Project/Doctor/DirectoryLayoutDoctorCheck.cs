/*
 * Checks the project folder layout on disk and reports one finding per expected location, seven in
 * all, each with the ID project.layout.<suffix>. RunAsync gets the source, snowflake, artifacts,
 * reports and logs folders from ProjectPaths.GetCurrentProjectPaths, and builds the config folder
 * and project.yml paths directly from the root. Each location goes to a helper that tests whether
 * it exists, shortens the path for display and adds a Pass, Fail or Warn finding to the shared
 * list. The work is synchronous, and the list is returned as an already completed task.
 */
using Snowflake.SnowConvert.Jobs.Services.Project;

namespace Snowflake.SnowConvert.Cli.Commands.Project.Doctor;

/// <summary>
/// Verifies the declarative project folder layout.
/// </summary>
public sealed class DirectoryLayoutDoctorCheck : IDoctorCheck
{
    /// <summary>
    /// Order 20 places these findings after the metadata check (Order 10) once the aggregator sorts
    /// the checks.
    /// </summary>
    public int Order => 20;

    public Task<IReadOnlyList<DoctorFinding>> RunAsync(ProjectDoctorContext context, CancellationToken cancellationToken)
    {
        var root = context.ProjectRoot;
        var findings = new List<DoctorFinding>();
        var paths = ProjectPaths.GetCurrentProjectPaths(root);

        // Only the config, source and snowflake folders are required: a missing one yields Fail,
        // while missing artifacts, reports or logs folders only yield Warn.
        AddDirectoryFinding("scai_config", "Configuration folder (.scai/config)", Path.Combine(root, ProjectPaths.Config), required: true, findings, root);
        AddFileFinding("project_yml", "Project settings file (project.yml)", Path.Combine(root, ProjectPaths.ProjectYaml), findings, root);
        AddDirectoryFinding("source", "Source code folder (where your original SQL lives)", paths.Source, required: true, findings, root);
        AddDirectoryFinding("snowflake", "Converted code folder (Snowflake output)", paths.Snowflake, required: true, findings, root);
        AddDirectoryFinding("artifacts", "Artifacts folder (engine inputs/outputs)", paths.Artifacts, required: false, findings, root);
        AddDirectoryFinding("reports", "Reports folder", paths.Reports, required: false, findings, root);
        AddDirectoryFinding("logs", "Logs folder", paths.Logs, required: false, findings, root);

        return Task.FromResult<IReadOnlyList<DoctorFinding>>(findings);
    }

    /// <summary>
    /// Returns fullPath relative to root for the Detail field, so root /p and /p/source give
    /// "source". If GetRelativePath throws or returns an empty string, the full path is shown
    /// instead, so every finding still has a location.
    /// </summary>
    private static string SafeRelativePath(string root, string fullPath)
    {
        try
        {
            var rel = Path.GetRelativePath(root, fullPath);
            return string.IsNullOrEmpty(rel) ? fullPath : rel;
        }
        catch
        {
            return fullPath;
        }
    }

    private static void AddDirectoryFinding(
        string idSuffix,
        string userLabel,
        string fullPath,
        bool required,
        List<DoctorFinding> findings,
        string root)
    {
        var rel = SafeRelativePath(root, fullPath);
        if (Directory.Exists(fullPath))
        {
            findings.Add(new DoctorFinding(
                $"project.layout.{idSuffix}",
                DoctorSeverity.Pass,
                $"{userLabel} is present.",
                rel));
        }
        else if (required)
        {
            findings.Add(new DoctorFinding(
                $"project.layout.{idSuffix}",
                DoctorSeverity.Fail,
                $"{userLabel} is missing. This folder is required for a valid project.",
                rel));
        }
        else
        {
            findings.Add(new DoctorFinding(
                $"project.layout.{idSuffix}",
                DoctorSeverity.Warn,
                $"{userLabel} is not present yet. It is usually created when you run conversion or reporting.",
                rel));
        }
    }

    private static void AddFileFinding(
        string idSuffix,
        string userLabel,
        string fullPath,
        List<DoctorFinding> findings,
        string root)
    {
        var rel = SafeRelativePath(root, fullPath);
        // A missing project.yml is always a Fail, because files have no required flag.
        if (File.Exists(fullPath))
        {
            findings.Add(new DoctorFinding(
                $"project.layout.{idSuffix}",
                DoctorSeverity.Pass,
                $"{userLabel} is present.",
                rel));
        }
        else
        {
            findings.Add(new DoctorFinding(
                $"project.layout.{idSuffix}",
                DoctorSeverity.Fail,
                $"{userLabel} is missing. Without it the project cannot be read.",
                rel));
        }
    }
}
