namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>Reason a unit was skipped by the seed.</summary>
internal enum SeedSkipReason
{
    /// <summary>
    /// Members have implicit ordinal values, so inserting a member above others shifts their
    /// numbers. Add new members at the end.
    /// </summary>
    NoEligibleParts,
    NoArtifactsPath,
    MixedFormat,
    PendingFormat,
    UnknownFormat,
    MissingDependency,
    NoWriteDependencies,
    MissingCanonicalName,
    UnsupportedPlatform,
    NoExecutableEntryPoint,
    UnresolvableDbtProject,
    UnmigratableUserEditsPreserved,
}
