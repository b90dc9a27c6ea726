/*
 * Validates the Snowflake stage named in migration settings; with no stage configured the check
 * passes at once. Otherwise it runs one Snowflake Scripting block that describes the stage, looks
 * it up in SHOW STAGES, and returns its file format type and stage type as a JSON object. The JSON
 * is read into StageDetailsDto and must report PARQUET plus a stage type that depends on the
 * platform: EXTERNAL for Redshift, INTERNAL for any other value. A missing or unauthorized stage,
 * a wrong format or type, and any other exception each end in Failed with a message.
 */
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.Data.Client;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.DataMigrator.Core.Infrastructure;
using Snowflake.DataMigrator.Core.Infrastructure.Dtos;

namespace Snowflake.DataMigrator.Core.PreMigration.Snowflake;

public class SnowflakeStageValidator : PreMigrationHandler
{
    private readonly IDbExecutor _dbExecutor;
    private readonly MigrationSettings _migrationSettings;
    private readonly ILogger<SnowflakeStageValidator> _logger;

    public SnowflakeStageValidator(MigrationSettings settings, [FromKeyedServices("snowflake")] IDbExecutor dbExecutor, ILogger<SnowflakeStageValidator> logger)
        : base("Snowflake Stage Validator")
    {
        _dbExecutor = dbExecutor;
        _migrationSettings = settings;
        _logger = logger;
    }

    public override async Task RunAsync()
    {
        SnowflakeStageDto? stage = _migrationSettings.SnowflakeSettings.Stage;
        if (stage is null)
        {
            UpdateStatus(PreMigrationHandlerStatus.Successful);
            return;
        }

        // The `!` operators expect Database, Schema and Name to be set whenever Stage is;
        // stageFullName is used only in the not-found message.
        string normalizedDatabase = SnowflakeIdentifierHelper.NormalizeIdentifier(stage.Database!);
        string normalizedSchema = SnowflakeIdentifierHelper.NormalizeIdentifier(stage.Schema!);
        string normalizedName = SnowflakeIdentifierHelper.NormalizeIdentifier(stage.Name!);
        string stageFullName = $"{normalizedDatabase}.{normalizedSchema}.{normalizedName}";
        const string exceptionMessage = "An exception occurred while validating the Snowflake stage";

        try
        {
            // Placeholders 0 to 3 are filled by string.Format, so the script must contain no other
            // braces; adding one would throw FormatException.
            const string describeQuery =
                """
                -- 0 = database
                -- 1 = schema
                -- 2 = stage
                -- 3 = stage as string
                BEGIN
                    LET stageFileFormat STRING;
                    LET stageType STRING;

                    DESCRIBE STAGE {0}.{1}.{2};
                    stageFileFormat := (
                		SELECT "property_value"
                		FROM TABLE(RESULT_SCAN(LAST_QUERY_ID()))
                		WHERE "property" = 'TYPE'
                	);
                
                    SHOW STAGES IN {0}.{1};
                    
                    stageType := (
                        SELECT "type"
                        FROM TABLE(RESULT_SCAN(LAST_QUERY_ID()))
                        WHERE "name" = '{3}'
                    );

                    RETURN OBJECT_CONSTRUCT('fileFormat', stageFileFormat, 'type', stageType);
                END;
                """;
            // Placeholder 3 is compared as a SQL string literal against the name column of SHOW
            // STAGES, so surrounding quotes are trimmed and single quotes doubled, e.g. a'b
            // becomes a''b.
            string sanitizedDescribeQuery = string.Format(describeQuery, normalizedDatabase, normalizedSchema, normalizedName, SnowflakeIdentifierHelper.TrimSurroundingQuotes(normalizedName)?.Replace("'", "''"));

            // The scalar is the object returned by the script; a blank result throws and ends in
            // the generic exception branch.
            string? listMissingValuesQueryResult = await _dbExecutor.ExecuteScalarAsync<string>(sanitizedDescribeQuery);

            if (string.IsNullOrWhiteSpace(listMissingValuesQueryResult))
                throw new InvalidOperationException("Query result is null or empty");

            // Case-insensitive names let the fileFormat and type keys bind to the DTO properties.
            JsonSerializerOptions stageDetailsOptions = new()
            {
                PropertyNameCaseInsensitive = true
            };
            StageDetailsDto? describeObject = JsonSerializer.Deserialize<StageDetailsDto>(listMissingValuesQueryResult, stageDetailsOptions);

            if (!ValidateStageDetails(describeObject!, out string? errorDetails))
            {
                UpdateStatus(PreMigrationHandlerStatus.Failed, errorDetails);
                return;
            }

            UpdateStatus(PreMigrationHandlerStatus.Successful);
        }
        catch (SnowflakeDbException e)
        {
            // SqlState 02000 together with the message text identifies a missing or unauthorized
            // stage and produces a specific message. Other Snowflake errors get a generic status,
            // with the SqlState only in the log.
            if (e.SqlState == "02000" && e.Message.Contains(_missingOrUnauthorizedMessage, StringComparison.OrdinalIgnoreCase))
            {
                string message = $"Stage {stageFullName} does not exist or is not authorized";
                _logger.LogError(e, message);
                UpdateStatus(PreMigrationHandlerStatus.Failed, message);
                return;
            }
            _logger.LogError(e, $"{exceptionMessage}. SqlState: {e.SqlState}");
            UpdateStatus(PreMigrationHandlerStatus.Failed, $"{exceptionMessage}. Check logs for more details");
        }
        catch (Exception e)
        {
            _logger.LogError(e, exceptionMessage);
            UpdateStatus(PreMigrationHandlerStatus.Failed, exceptionMessage);
        }
    }

    /// <summary>
    /// The format is checked first, so a stage wrong in both format and type reports only the
    /// format. Both comparisons are exact and case-sensitive.
    /// </summary>
    private bool ValidateStageDetails(StageDetailsDto stageDetails, out string? errorMessage)
    {
        errorMessage = null;
        if (stageDetails.FileFormat != "PARQUET")
        {
            errorMessage = $"Invalid stage file format: {stageDetails.FileFormat}. Required: PARQUET";
            _logger.LogWarning(errorMessage);
            return false;
        }

        string requiredType = GetRequiredStageType();
        if (stageDetails.Type != requiredType)
        {
            errorMessage = $"Invalid stage type: {stageDetails.Type}. Required: {requiredType}";
            _logger.LogWarning(errorMessage);
            return false;
        }

        return true;
    }

    private string GetRequiredStageType()
        => _migrationSettings.Platform.ToLower() == "redshift" ? "EXTERNAL" : "INTERNAL";
    
    /// <summary>
    /// Searched for in the exception message ignoring case.
    /// </summary>
    private static readonly string _missingOrUnauthorizedMessage = "does not exist or not authorized";
}
