using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.DataMigrator.Core.Extraction;
using Snowflake.DataMigrator.Core.Infrastructure;

namespace Snowflake.DataMigrator.Core.CopyIntoService;

/// <summary>
/// Loads the Parquet files Redshift unloaded under the migration URL through the configured
/// external stage, which points at that URL. Tables with binary or spatial columns are decoded on
/// the way in with the LOAD casting expressions.
/// </summary>
public class RedshiftCopyIntoService(
    [FromKeyedServices("snowflake")] IDbExecutor snowflakeDbExecutor,
    [FromKeyedServices("LOAD")] IColumnCastingProvider loadColumnCastingProvider,
    MigrationSettings migrationSettings,
    ILogger<RedshiftCopyIntoService> logger)
    : CopyIntoServiceBase(snowflakeDbExecutor, logger)
{
    private readonly RedshiftMigrationSettings _migrationSettings = (RedshiftMigrationSettings)migrationSettings;

    protected override string GetStageLocation(CopyIntoSettings settings)
    {
        var stage = _migrationSettings.SnowflakeSettings.Stage
                    ?? throw new InvalidOperationException("A Snowflake external stage is required to load data unloaded from Redshift.");

        // The stage path is the full URL the table was unloaded to; the stage itself points at the
        // migration URL, so only the part after it is appended to the stage name.
        var url = _migrationSettings.Url ?? string.Empty;
        if (!settings.StagePath.StartsWith(url, StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidOperationException(
                $"The stage path '{settings.StagePath}' is not under the migration URL '{url}'.");
        }

        var relativePath = settings.StagePath[url.Length..].TrimStart('/');
        var stageName = $"{SnowflakeIdentifierHelper.NormalizeIdentifier(stage.Database)}." +
                        $"{SnowflakeIdentifierHelper.NormalizeIdentifier(stage.Schema)}." +
                        $"{SnowflakeIdentifierHelper.NormalizeIdentifier(stage.Name)}";
        return QuoteStageLocation($"@{stageName}/{relativePath}");
    }

    protected override IReadOnlyList<string>? GetTransformationExpressions(CopyIntoSettings settings)
        => settings.TableMetadata is TableMetadataRedshift { RequiresLoadTransformation: true } table
            ? loadColumnCastingProvider.GetCastExpressions(table.Columns)
            : null;
}
