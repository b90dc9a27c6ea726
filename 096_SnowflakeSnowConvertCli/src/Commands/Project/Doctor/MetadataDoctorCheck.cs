/*
 * Reports on the project metadata already loaded into the context. It always emits one Pass
 * finding that names the project and its ID, and adds a Warn when the source dialect is Unknown.
 * Both IDs start with project.metadata, so the display groups them under Project, and Order 10
 * runs this check before the layout check.
 */
using Snowflake.SnowConvert.Jobs.Services.Project.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Project.Doctor;

/// <summary>
/// Verifies project.yml is readable and contains required metadata.
/// </summary>
public sealed class MetadataDoctorCheck : IDoctorCheck
{
    public int Order => 10;

    public Task<IReadOnlyList<DoctorFinding>> RunAsync(ProjectDoctorContext context, CancellationToken cancellationToken)
    {
        var metadata = context.Metadata;
        var findings = new List<DoctorFinding>
        {
            new(
                "project.metadata",
                DoctorSeverity.Pass,
                $"Project '{metadata.Name}' is readable.",
                $"Project ID: {metadata.ProjectId}")
        };

        // Only the Unknown value is flagged; any recognized dialect adds no finding.
        if (metadata.SourceDialect == Databases.Abstractions.SourceDialect.Unknown)
        {
            findings.Add(new DoctorFinding(
                "project.metadata.sourceDialect",
                DoctorSeverity.Warn,
                "Source language in project.yml is missing or not recognized.",
                "Open .scai/config/project.yml and set source_language (for example Oracle, Teradata, SqlServer)."));
        }

        return Task.FromResult<IReadOnlyList<DoctorFinding>>(findings);
    }
}
