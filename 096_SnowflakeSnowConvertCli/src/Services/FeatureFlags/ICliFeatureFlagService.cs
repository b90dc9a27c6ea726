/*
 * Checks CLI feature flags synchronously from the license, or asynchronously with a required or
 * optional Snowflake connection id.
 */
namespace Snowflake.SnowConvert.Cli.Services.FeatureFlags;

public interface ICliFeatureFlagService
{
    bool IsLicenseFeatureEnabled(CliFeatureFlag flag);

    Task<bool> IsCapabilityEnabledAsync(CliFeatureFlag flag, string snowflakeConnectionId);

    Task<bool> IsFeatureEnabledAsync(CliFeatureFlag flag, string? snowflakeConnectionId = null);
}
