namespace Snowflake.SnowConvert.Assessment.Services.ObjectExclusion;

/// <summary>
/// Pattern categories for classifying database objects that should be excluded from conversion.
/// </summary>
/// <remarks>
/// These categories mirror the ExclusionType enum from the ML analysis module:
/// core/ml_models/core/config.py
/// </remarks>
public enum PatternCategory
{
    TempStaging,        // Temporary/staging tables and views (tmp_, stg_, staging, _old, migration, etc.)
    DeprecatedLegacy,   // Deprecated/legacy objects (deprecated, legacy, archive, _vtmp, etc.)
    Testing,            // Test objects (_test, dev_, backup, debug, etc.)
    /// <summary>
    /// The last two members have no ExclusionCategory counterpart, so pattern categories do not map
    /// one-to-one onto exclusion categories.
    /// </summary>
    DeprecatedExclusion, // Packages/reports with explicit deprecated/exclusion markers
    VersionSuffixOnly,   // Only contains date/version-like tokens without descriptive context
}
