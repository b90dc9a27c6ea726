namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>
/// Stable dictionary keys for the result envelopes returned by engine sub-workers
/// and the plugin's convert-time commands.
/// </summary>
public static class EngineResultKeys
{
    /// <summary>Set when the registry-arrange step fails.</summary>
    public const string ArrangeError = "ArrangeError";

    /// <summary>
    /// Pre-Arrange registry-validation failure. The value is the validation message.
    /// </summary>
    public const string RegistryValidationError = "RegistryValidationError";

    /// <summary>
    /// Counts registry duplicates that were skipped, keyed by this name.
    /// </summary>
    public const string RegistryDuplicatesSkipped = "RegistryDuplicatesSkipped";

    /// <summary>
    /// SqlServer-only arrange telemetry: the number of statements without a database
    /// qualifier that were newly qualified.
    /// </summary>
    public const string SqlServerArrangeDatabaseLessObjectsCount = "EngineSqlServerArrangeDatabaseLessObjectsCount";

    /// <summary>The default-database name used for statements without a database qualifier.</summary>
    public const string SqlServerArrangeDatabaseLessObjectsDefaultDatabase = "EngineSqlServerArrangeDatabaseLessObjectsDefaultDatabase";

    /// <summary>
    /// Per-database breakdown of the newly qualified statements.
    /// </summary>
    public const string SqlServerArrangeDatabaseLessObjectsByDatabase = "EngineSqlServerArrangeDatabaseLessObjectsByDatabase";

    /// <summary>
    /// Lowercase error and message keys are distinct from ArrangeError and others, and lookups are
    /// case sensitive.
    /// </summary>
    public const string Error = "error";
    public const string Message = "message";

    /// <summary>
    /// Worker name used to identify SnowConvert results.
    /// </summary>
    public const string SnowConvertWorkerName = "SnowConvert";
    /// <summary>
    /// Keys are dotted "MidwayMapping." names; the whole string is the key, not a nested path.
    /// </summary>
    public const string MidwayMappingAutoResolved = "MidwayMapping.AutoResolved";
    public const string MidwayMappingUnmatchedSource = "MidwayMapping.UnmatchedSource";
    public const string MidwayMappingUnmatchedSnowflake = "MidwayMapping.UnmatchedSnowflake";
    public const string MidwayMappingNoTargetInfo = "MidwayMapping.NoTargetInfo";
    public const string MidwayMappingNeedsAction = "MidwayMapping.NeedsAction";
    public const string MidwayMappingHasRemaining = "MidwayMapping.HasRemaining";
    public const string MidwayMappingCompletePath = "MidwayMapping.CompleteMappingsPath";

    /// <summary>
    /// Re-sync outcome keys for the midway flow, following the same dotted pattern.
    /// </summary>
    public const string MidwayResyncApplied = "MidwayResync.Applied";
    public const string MidwayResyncRemaining = "MidwayResync.Remaining";
    public const string MidwayResyncOrphans = "MidwayResync.Orphans";
    public const string MidwayResyncAllResolved = "MidwayResync.AllResolved";
    public const string MidwayResyncIgnored = "MidwayResync.Ignored";
    public const string MidwayResyncAdopted = "MidwayResync.Adopted";
}
