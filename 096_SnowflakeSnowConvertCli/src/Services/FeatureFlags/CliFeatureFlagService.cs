/*
 * Decides whether a CLI feature is available. It first looks for the feature's display name among
 * the custom flags in the license. Only if that fails, and a Snowflake connection id was given,
 * does it load that connection's credentials, query the account's migration capabilities and read
 * the matching field. The capabilities result is kept in an instance field, so later checks reuse
 * it instead of querying Snowflake again. Failures during the capability lookup are logged and
 * count as "not enabled".
 */
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Capabilities;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Licensing;

namespace Snowflake.SnowConvert.Cli.Services.FeatureFlags;

/// <summary>
/// Checks feature availability from two sources in order:
/// 1. License — custom feature flags configured in the license
/// 2. Snowflake capabilities — flags returned for the user's Snowflake connection
/// </summary>
public class CliFeatureFlagService : ICliFeatureFlagService
{
    /// <summary>
    /// Maps flags to the exact names that must appear in the license's custom feature flags. Flags
    /// missing from this map can never be enabled by the license.
    /// </summary>
    private static readonly Dictionary<CliFeatureFlag, string> LicenseFlagNames = new()
    {
        [CliFeatureFlag.EstimationReport] = "Estimation Report",
        [CliFeatureFlag.OfflineMode] = "Offline Mode",
        [CliFeatureFlag.AiAgent] = "Ai Agent",
        [CliFeatureFlag.AiMigrator] = "AI Agent Migrator",
        [CliFeatureFlag.AiMigratorAdditionalOptions] = "AI Agent Migrator Additional Options",
        [CliFeatureFlag.MigrationProjectContext] = "Migration Project Context",
        [CliFeatureFlag.Etl] = "ETL",
        [CliFeatureFlag.Seldavex] = "Seldavex",
    };

    private readonly ILicensingService _licensingService;
    private readonly ITomlCredentialsManager _credentialsManager;
    private readonly IExecutorProvider _executorProvider;
    private readonly ILogger _logger;
    /// <summary>
    /// Holds the first non-null capabilities result. Checks made later with a different connection
    /// id still read this stored result.
    /// </summary>
    private SnowflakeMigrationsCapabilitiesResult? _cachedCapabilities;

    public CliFeatureFlagService(
        ILicensingService licensingService,
        ITomlCredentialsManager credentialsManager,
        IExecutorProvider executorProvider,
        ILogger logger)
    {
        _licensingService = licensingService;
        _credentialsManager = credentialsManager;
        _executorProvider = executorProvider;
        _logger = logger;
    }

    public bool IsLicenseFeatureEnabled(CliFeatureFlag flag)
    {
        if (!LicenseFlagNames.TryGetValue(flag, out var name))
        {
            return false;
        }

        // Flattens every group of custom flags into one sequence and looks for an exact string
        // match of the display name.
        return _licensingService.GetCustomFeatureFlags().Values
            .SelectMany(v => v)
            .Contains(name);
    }

    public async Task<bool> IsFeatureEnabledAsync(CliFeatureFlag flag, string? snowflakeConnectionId = null)
    {
        if (IsLicenseFeatureEnabled(flag))
        {
            return true;
        }

        // Without a connection id this returns false and makes no connection. Because the license
        // check runs first, a licensed feature never triggers the capability fetch.
        return snowflakeConnectionId != null && await IsCapabilityEnabledAsync(flag, snowflakeConnectionId);
    }

    public async Task<bool> IsCapabilityEnabledAsync(CliFeatureFlag flag, string snowflakeConnectionId)
    {
        // A null fetch result leaves the field null, so the next call tries the fetch again.
        _cachedCapabilities ??= await FetchCapabilitiesAsync(snowflakeConnectionId);

        var capabilities = _cachedCapabilities?.SnowconvertAiFeatureFlags;
        if (capabilities is null)
        {
            return false;
        }

        // Only these two flags map to capability fields. Every other flag is treated as disabled
        // by capabilities.
        return flag switch
        {
            CliFeatureFlag.EstimationReports => capabilities.EstimationReports,
            CliFeatureFlag.CloudDataMigration => capabilities.CloudDataMigration,
            _ => false
        };
    }

    private async Task<SnowflakeMigrationsCapabilitiesResult?> FetchCapabilitiesAsync(string connectionId)
    {
        try
        {
            var credentialsId = new QualifiedCredentialsId(DbType.Snowflake, connectionId);
            var connectionString = await _credentialsManager.LoadConnectionStringAsync(credentialsId);

            // A connection with no stored connection string returns null instead of throwing.
            if (string.IsNullOrEmpty(connectionString))
            {
                return null;
            }

            var executor = _executorProvider.GetOrCreateExecutorAsync(connectionString);
            return await SnowflakeMigrationsCapabilitiesService.GetCapabilitiesAsync(executor, _logger);
        }
        catch (Exception ex)
        {
            // Any error in loading the credentials or querying the capabilities ends here.
            // Returning null makes the caller treat the capability as disabled.
            _logger.LogWarning(ex, "Failed to fetch Snowflake capabilities for connection '{ConnectionId}'", connectionId);
            return null;
        }
    }
}
