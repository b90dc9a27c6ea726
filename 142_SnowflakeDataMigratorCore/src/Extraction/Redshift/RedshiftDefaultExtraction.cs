/*
 * Builds one Redshift UNLOAD statement that writes a table's cast columns as Parquet files to the
 * configured stage path under the configured IAM role, runs it through the executor with the
 * unload timeout, and returns an ExtractionResult with the elapsed time. A cancelled token or
 * metadata that is not TableMetadataRedshift throws before the try block, while a table with no
 * Snowflake-compatible columns and any error from the statement come back as Failure results.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Configuration;
using Snowflake.DataMigrator.Core.Infrastructure.Enums;
using Snowflake.DataMigrator.Core.Infrastructure.Extensions;

namespace Snowflake.DataMigrator.Core.Extraction.Redshift;

public class RedshiftDefaultExtraction : RedshiftBaseExtraction
{
    private readonly IDbExecutor _dbExecutor;

    private readonly IColumnCastingProvider _columnCastingProvider;
    private readonly RedshiftMigrationSettings _migrationSettings;
    private readonly ILogger<RedshiftDefaultExtraction> _logger;

    public RedshiftDefaultExtraction([FromKeyedServices("redshift")] IDbExecutor dbExecutor,
        [FromKeyedServices("UNLOAD")] IColumnCastingProvider columnCastingProvider,
        ILogger<RedshiftDefaultExtraction> logger, MigrationSettings migrationSettings,
        TimeoutConfiguration timeoutConfiguration) : base(timeoutConfiguration)
    {
        _dbExecutor = dbExecutor;
        _columnCastingProvider = columnCastingProvider;
        // The injected MigrationSettings must be a RedshiftMigrationSettings instance, or
        // construction throws InvalidCastException.
        _migrationSettings = (RedshiftMigrationSettings)migrationSettings;
        _logger = logger;
    }

    public override string Name => "Default Extraction";

    public override async Task<ExtractionResult> ExtractAsync(TableMetadata tableMetadata,
        CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();

        // Make sure we are dealing with Redshift tables, and not SQL Server
        var redshiftTableMetadata =  (TableMetadataRedshift)tableMetadata;
        var iamRole = _migrationSettings.IamRole;
        var tablePath = _migrationSettings.GetTableStagePath(tableMetadata);

        // We cannot migrate to a Snowflake table that does not have any compatible columns
        if (!redshiftTableMetadata.IsSnowflakeCompatible)
            return new ExtractionResult(tableMetadata, tablePath, ExtractionStatus.Failure, TimeSpan.FromHours(0),
                redshiftTableMetadata.TotalRows, Name,
                $"Table {redshiftTableMetadata} has no Snowflake-compatible columns.");

        // The cast expressions are joined with bare commas and become the SELECT list inside the
        // quoted query text of the UNLOAD.
        var columnList = string.Join(',', _columnCastingProvider.GetCastExpressions(redshiftTableMetadata.Columns));
        // MAXFILESIZE to 100 MB to ensure Snowflake Parallel Download
        var sqlQuery = $"UNLOAD ('SELECT {columnList} FROM {RedshiftIdentifierHelper.NormalizeIdentifier(redshiftTableMetadata.Schema)}.{RedshiftIdentifierHelper.NormalizeIdentifier(redshiftTableMetadata.Name)}')\n" +
                       $"TO '{tablePath?.Replace("'", "''")}'\n" +
                       $"IAM_ROLE '{iamRole?.Replace("'", "''")}'\n" +
                       "FORMAT AS PARQUET\n" +
                       "MAXFILESIZE AS 100 MB\n" +
                       "ALLOWOVERWRITE;";

        // The clock starts after validation and statement building, so the reported duration
        // covers only the UNLOAD call and its failure handling.
        var startTime = DateTime.UtcNow;

        try
        {
            // The executor returns no row count, so both outcomes report TotalRows from the table
            // metadata rather than a counted value.
            await _dbExecutor.ExecuteNonQueryAsync(sqlQuery, parameters: null, timeoutSeconds: _timeoutConfiguration.RedshiftUnloadTimeoutSeconds);
            var endTime = DateTime.UtcNow;
            return new ExtractionResult(tableMetadata, tablePath, ExtractionStatus.Success,
                TimeSpan.FromSeconds((endTime - startTime).TotalSeconds), redshiftTableMetadata.TotalRows, Name);
        }
        catch (Exception ex)
        {
            // The error is logged and turned into a Failure result carrying the exception message
            // instead of being rethrown, so one table's failure does not stop the caller.
            _logger.LogError(ex, $"Failed to extract table {redshiftTableMetadata} from Redshift to stage {tablePath}.");
            var endTime = DateTime.UtcNow;
            return new ExtractionResult(tableMetadata, tablePath, ExtractionStatus.Failure,
                TimeSpan.FromSeconds((endTime - startTime).TotalSeconds), redshiftTableMetadata.TotalRows, Name, ex.Message);
        }
    }
}
