/*
 * Runs one `SYSTEM$GET_MIGRATIONS_CAPABILITIES` query, takes the `capabilities` column of the
 * first row, parses it as JSON and deserializes its `snowconvert_ai` object into feature flags.
 * Every failure (empty result, missing column, malformed JSON, query error) is logged and yields
 * null instead of throwing.
 */
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;

namespace Snowflake.SnowConvert.Jobs.Services.Capabilities;

/// <summary>
/// Service for retrieving capabilities from Snowflake.
/// </summary>
public static class SnowflakeMigrationsCapabilitiesService
{
    /// <summary>
    /// Executes the capabilities query against Snowflake using the provided executor.
    /// </summary>
    /// <param name="executor">The database executor to use for querying.</param>
    /// <param name="logger">The logger instance.</param>
    /// <returns>A task containing the capabilities result, or null if query fails.</returns>
    public static async Task<SnowflakeMigrationsCapabilitiesResult?> GetCapabilitiesAsync(
        IDbExecutor executor,
        ILogger logger)
    {
        try
        {
            var queryResult = await executor.ExecuteQueryAsync(
                "SELECT SYSTEM$GET_MIGRATIONS_CAPABILITIES() as capabilities",
                parameters: null);

            // An empty result set means there is nothing to read, so it returns null.
            if (queryResult.Count == 0)
            {
                logger.LogWarning("No capabilities data returned from Snowflake");
                return null;
            }

            try
            {
                // Only the first row is read, and any further rows are ignored.
                var firstRow = queryResult[0];

                // We do a case-insensitive search for the 'capabilities' key
                var capabilitiesObject = firstRow
                    .FirstOrDefault(kvp => kvp.Key.Equals("capabilities", StringComparison.OrdinalIgnoreCase))
                    .Value?.ToString();

                // When no column matches, `FirstOrDefault` yields a default pair whose `Value` is
                // null, so a missing column and an empty value both end up here.
                if (string.IsNullOrWhiteSpace(capabilitiesObject))
                {
                    logger.LogWarning(
                        "Capabilities column '{ColumnName}' not found or is empty",
                        "capabilities");
                    return null;
                }

                using var capabilitiesJson = JsonDocument.Parse(capabilitiesObject);

                var snowconvertAiFeatureFlags = new SnowconvertAiFeatureFlags();
                // When `snowconvert_ai` is absent or JSON null, default flags are used, so parsed
                // JSON always produces a non-null result.
                if (capabilitiesJson.RootElement.TryGetProperty("snowconvert_ai", out var snowconvert_ai_element))
                {
                    snowconvertAiFeatureFlags = JsonSerializer.Deserialize<SnowconvertAiFeatureFlags>(snowconvert_ai_element) ?? new SnowconvertAiFeatureFlags();
                }

                var result = new SnowflakeMigrationsCapabilitiesResult
                {
                    SnowconvertAiFeatureFlags = snowconvertAiFeatureFlags
                };

                return result;
            }
            catch (JsonException ex)
            {
                // This covers parse and deserialize errors only. Query failures reach the outer
                // catch.
                logger.LogError(ex, "Failed to parse capabilities JSON");
                return null;
            }
        }
        catch (Exception ex)
        {
            // Query and other non-JSON errors are swallowed here, so callers only ever see null.
            logger.LogError(ex, "Error retrieving capabilities from Snowflake");
            return null;
        }
    }
}
