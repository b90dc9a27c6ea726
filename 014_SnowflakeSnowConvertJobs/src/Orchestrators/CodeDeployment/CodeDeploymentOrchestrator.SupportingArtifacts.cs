using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

public partial class CodeDeploymentOrchestrator
{
    /// <summary>
    /// The name, database and source placement an object has once deployed, for the report.
    /// </summary>
    private sealed record DeployedAs(string Name, string Database, DeployedPlacement Placement);

    /// <summary>
    /// Deploys the ETL supporting artifacts (file formats, stages, tables, functions, procedures)
    /// ahead of the packages, into every database a package is placed in (the selected database
    /// when none is placed), in <see cref="SupportingArtifact.InDeployOrder"/> order. File formats
    /// go into each schema the packages run in (<see cref="FileFormatSchemas"/>); the other
    /// artifacts into the session's default schema. Each deploy goes through the same database
    /// binding as the package SQL and is recorded in the result.
    /// </summary>
    private async Task DeploySupportingArtifactsAsync(
        CodeDeploymentOptions options,
        string snowflakeDatabase,
        IReadOnlyList<EtlPackagePlacement> etlPlacements,
        CodeDeploymentResult result,
        CancellationToken cancellationToken)
    {
        if (options.EtlSupportingArtifacts.Count == 0)
        {
            return;
        }

        var ordered = SupportingArtifact.InDeployOrder(
            options.EtlSupportingArtifacts,
            path => fileSystem.File.ReadAllText(path),
            LogCallOrderingArtifactUnavailable);

        var databases = etlPlacements.Select(placement => placement.Database)
            .OfType<string>()
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();
        if (databases.Count == 0)
        {
            databases.Add(snowflakeDatabase);
        }

        var fileFormatSchemas = FileFormatSchemas(options.EtlObjects);
        foreach (var database in databases)
        {
            foreach (var artifact in ordered)
            {
                cancellationToken.ThrowIfCancellationRequested();
                IReadOnlyList<string?> schemas = artifact.Category == SupportingArtifact.Categories.FileFormat
                    ? fileFormatSchemas
                    : [null];
                foreach (var schema in schemas)
                {
                    Logger.LogInformation(
                        "Deploying ETL supporting artifact {Path} ({Category}) into {Database}, schema {Schema}",
                        artifact.Path, artifact.Category, database, schema ?? SessionDefaultSchemaLabel);
                    var deployed = await DeployBoundOrchestrationSqlFilesAsync(
                        options.CredentialsId,
                        database,
                        snowflakeDatabase,
                        schema,
                        [artifact.Path],
                        cancellationToken,
                        options.EtlWarehouse,
                        options.DatabaseBindings,
                        options.IdentityBindings);
                    RecordSupportingArtifactResult(artifact, database, schema, deployed[0], result);
                }
            }
        }
    }
}
