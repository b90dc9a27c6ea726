namespace Snowflake.SnowConvert.Jobs.Services.CodeRegistry;

/// Constants for top-level registry update field keys used across plugin code.
internal static class RegistryUpdateFields
{
    /// <summary>
    /// Dotted keys address nested fields, e.g. "dependencies.dependsOn".
    /// </summary>
    public const string Parts = "parts";
    public const string DependenciesDependsOn = "dependencies.dependsOn";
}
