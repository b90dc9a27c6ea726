/*
 * Checks the code unit registry during a project doctor run, adding findings in a fixed sequence:
 * initialization, then load, then completeness of converted ETL units. An uninitialized registry
 * gives a Warn for a full migration project and an Info otherwise, and the run stops there. A
 * failed load gives one Fail and also stops. Only after a successful load are the Pass with the
 * unit count and the ETL scan added; the scan gathers every incomplete unit into a single Warn.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using JobsProjectType = Snowflake.SnowConvert.Jobs.Services.Project.Models.ProjectType;

namespace Snowflake.SnowConvert.Cli.Commands.Project.Doctor;

/// <summary>
/// Reads the code unit registry to see whether it opens successfully and whether converted ETL code units carry the fields later steps need.
/// </summary>
public sealed class CodeUnitRegistryDoctorCheck : IDoctorCheck
{
    /// <summary>
    /// Position reported through IDoctorCheck.Order; this check returns 30 and the connection check
    /// returns 40.
    /// </summary>
    public int Order => 30;

    /// <summary>
    /// Runs synchronously and wraps the finished list in a completed task; the cancellation token
    /// is not read.
    /// </summary>
    public Task<IReadOnlyList<DoctorFinding>> RunAsync(ProjectDoctorContext context, CancellationToken cancellationToken)
    {
        var findings = new List<DoctorFinding>();
        var root = context.ProjectRoot;
        var provider = context.RegistryProvider;
        // Only the Full project type raises an uninitialized registry from Info to Warn.
        var isFullProject = context.Metadata.EffectiveProjectType == JobsProjectType.Full;

        if (!provider.IsRegistryInitialized(root))
        {
            if (isFullProject)
            {
                findings.Add(new DoctorFinding(
                    "codeUnitRegistry.initialized",
                    DoctorSeverity.Warn,
                    "The code unit registry is not set up yet.",
                    "For a full migration project, run your normal assess or split step so SnowConvert can build it before convert or deploy."));
            }
            else
            {
                findings.Add(new DoctorFinding(
                    "codeUnitRegistry.initialized",
                    DoctorSeverity.Info,
                    "The code unit registry is not set up yet (normal if you just created the project).",
                    "It will appear after you add or convert code."));
            }

            return Task.FromResult<IReadOnlyList<DoctorFinding>>(findings);
        }

        var listResult = provider.FindAll(root);
        // A result that reports Ok but carries null Data is handled the same as a failed load.
        if (!listResult.Ok || listResult.Data is null)
        {
            var message = listResult.Error?.Message;
            // Uses the error text flattened to one line when it has at least one character; a null
            // error or empty message falls back to a generic detail.
            var detail = message is { Length: > 0 }
                ? SanitizeOneLine(message)
                : "Code unit registry failed to load.";
            findings.Add(new DoctorFinding(
                "codeUnitRegistry.load",
                DoctorSeverity.Fail,
                "The code unit registry exists but could not be read (it may be damaged or locked).",
                detail));
            return Task.FromResult<IReadOnlyList<DoctorFinding>>(findings);
        }

        var units = listResult.Data;
        var count = units.Count;
        findings.Add(new DoctorFinding(
            "codeUnitRegistry.load",
            DoctorSeverity.Pass,
            $"Code unit registry loaded successfully ({count} object(s)).",
            null));

        AddEtlCompletenessFindings(findings, units);

        return Task.FromResult<IReadOnlyList<DoctorFinding>>(findings);
    }

    static void AddEtlCompletenessFindings(List<DoctorFinding> findings, IReadOnlyList<CodeUnit> units)
    {
        // Keeps units whose Kind is Etl and whose conversion status is Converted; a null
        // CodeStatus or Conversion makes the comparison false, so the unit is skipped.
        var missingByUnit = units
            .Where(unit => unit.Kind == CodeUnitKind.Etl && unit.CodeStatus?.Conversion?.Status == OperationStatus.Converted)
            .Select(unit =>
            {
                // The label falls back from source name to source file path to id, then "<no id>".
                // For example, a unit with no source name and path "etl/job1.sql" is labeled
                // "etl/job1.sql".
                var label = unit.Source?.Name ?? unit.Files?.Source?.Path ?? unit.Id ?? "<no id>";
                return (Label: label, Missing: MissingCompletenessFields(unit));
            })
            .Where(entry => entry.Missing.Count > 0)
            .ToList();

        if (missingByUnit.Count == 0)
        {
            return;
        }

        // Example: two incomplete units give "A: missing parts[]; B: missing files.converted.path,
        // files.artifacts.path".
        var summary = string.Join(
            "; ",
            missingByUnit.Select(e => $"{e.Label}: missing {string.Join(", ", e.Missing)}"));

        findings.Add(new DoctorFinding(
            "codeUnitRegistry.etlCompleteness",
            DoctorSeverity.Warn,
            $"{missingByUnit.Count} converted ETL code unit(s) are missing fields that deploy, test seeding and the landing commit read.",
            SanitizeOneLine(summary)));
    }

    /// <summary>
    /// Checks three fields in a fixed order. Null or whitespace-only paths count as missing, and a
    /// null or empty Parts list adds "parts[]".
    /// </summary>
    static List<string> MissingCompletenessFields(CodeUnit unit)
    {
        var missing = new List<string>();
        if (string.IsNullOrWhiteSpace(unit.Files?.Converted?.Path))
        {
            missing.Add("files.converted.path");
        }
        if (string.IsNullOrWhiteSpace(unit.Files?.Artifacts?.Path))
        {
            missing.Add("files.artifacts.path");
        }
        if (unit.Parts is not { Count: > 0 })
        {
            missing.Add("parts[]");
        }
        return missing;
    }

    static string SanitizeOneLine(string message)
    {
        // Turns every line ending into a space so a multi-line message fits a one-line detail,
        // then trims the ends.
        return message.ReplaceLineEndings(" ").Trim();
    }
}
