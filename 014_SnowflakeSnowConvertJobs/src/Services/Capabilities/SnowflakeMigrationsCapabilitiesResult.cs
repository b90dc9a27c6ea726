using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jobs.Services.Capabilities;

/// <summary>
/// Capabilities returned by Snowflake for migrations.
/// </summary>
[Serializable]
[ExcludeFromCodeCoverage]
public record SnowflakeMigrationsCapabilitiesResult
{
    /// <summary>
    /// Feature flags reported under the <c>snowconvert_ai</c> key.
    /// </summary>
    public required SnowconvertAiFeatureFlags SnowconvertAiFeatureFlags { get; init; }
}
