using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.FeatureFlags;

public static class FeatureFlagGuard
{
    /// <summary>
    /// Returns a failure result when the feature flag is not available,
    /// or a success result when the feature is enabled and execution should proceed.
    /// </summary>
    public static async Task<Result> RequireFeatureAsync(
        this ICliFeatureFlagService service,
        CliFeatureFlag flag,
        string? snowflakeConnectionId = null)
    {
        // The flag's enum name is passed as FeatureName for the FFG0001 message.
        if (!await service.IsFeatureEnabledAsync(flag, snowflakeConnectionId))
        {
            return Result.Failure("FFG0001", ("FeatureName", flag.ToString()));
        }

        return Result.Success();
    }
}
