namespace Snowflake.SnowConvert.Cli.Infrastructure;

/// <summary>
/// Centralized utility to check if features are protected/enabled based on environment variables.
/// </summary>
public static class FeatureProtection
{
    /// <summary>
    /// Value from environment variable used for indicating the protected flag is disabled.
    /// Anything besides this value will enable the flag.
    /// </summary>
    private const string DefaultValueForIndicatingDisabledFlag = "0";
    
    /// <summary>
    /// Environment variable for Feature.CloudDataMigration.
    /// </summary>
    private const string CloudDataMigrationEnvironmentVariable = "ENABLE_CLOUD_DATA_MIGRATION";
    
    
    /// <summary>
    /// Environment variable for Feature.CloudDataValidation.
    /// </summary>
    private const string CloudDataValidationEnvironmentVariable = "ENABLE_CLOUD_DATA_VALIDATION";

    public enum Feature
    {
        CloudDataMigration,
        CloudDataValidation,
    }
    
    
    /// <summary>
    /// Features which will have the flag enabled without the environment variable being set.
    /// </summary>
    private static readonly List<Feature> FeaturesEnabledByDefault =
    [
        Feature.CloudDataMigration,
        Feature.CloudDataValidation,
    ];
    
    /// <summary>
    /// Checks if a given feature is enabled.
    /// </summary>
    /// <param name="feature">The feature to check.</param>
    /// <returns>
    /// True if the feature flag is enabled, false otherwise.
    /// </returns>
    public static bool IsEnabled(Feature feature)
    {
        // A blank or whitespace value counts as unset, so default-enabled features stay on.
        var envValue = Environment.GetEnvironmentVariable(GetEnvironmentVariableForFeature(feature))?.Trim();
        // In the case of not passing through the environment variables, we still want the features that are supposed
        // to be by default true to be enabled, and vice versa,
        if (string.IsNullOrWhiteSpace(envValue))
        {
            return FeaturesEnabledByDefault.Contains(feature);
        }
        
        // Only the exact string "0" disables the flag. "false", "off" or "no" all enable it.
        var isEnabled = envValue != DefaultValueForIndicatingDisabledFlag;
        return isEnabled;
    }
    
    /// <summary>
    /// Gets the environment variable associated with a given feature.
    /// </summary>
    /// <exception cref="System.ArgumentOutOfRangeException"> Thrown when an unknown enum value for feature is provided.
    /// </exception>
    private static string GetEnvironmentVariableForFeature(Feature feature)
    {
        // A new Feature value must get a case here, or IsEnabled throws for it.
        return feature switch
        {
            Feature.CloudDataMigration => CloudDataMigrationEnvironmentVariable,
            Feature.CloudDataValidation => CloudDataValidationEnvironmentVariable,
            _ => throw new ArgumentOutOfRangeException(nameof(feature))
        };
    }
}
