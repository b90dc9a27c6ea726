using System.Collections.Generic;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Derives Informatica-native table override metadata for each mapping known to
/// <see cref="IInfPcMigrationRegistry"/>. Runs as a post-conversion pass — after every repository
/// has finished conversion and populated the registry — so cross-repo session recordings are
/// always visible.
///
/// The service returns a <see cref="InfPcMappingRecord"/>-keyed map rather than mutating model
/// DTO lists at read time; callers decide how to inject the
/// overrides into the generated dbt models.
/// </summary>
public interface IInfPcMappingSessionOverrideService
{
    /// <summary>
    /// Builds the Informatica override metadata for every mapping recorded under
    /// <paramref name="repositoryName"/>. Only mappings that carry at least one
    /// override-carrying transformation AND at least one recorded session are included; mappings
    /// with no sessions yield <see cref="MappingLocationOverrideMetadata.None"/>.
    /// </summary>
    /// <param name="repositoryName">The repository being post-processed.</param>
    /// <param name="folder">
    /// The <see cref="InfPcFolder"/> object being processed, used as a fallback for reading mapping
    /// attribute overrides when the mapping is not yet physically recorded in the registry (e.g.
    /// call-required mappings that are parsed at the very end of a file scan).
    /// </param>
    /// <param name="allFolders">
    /// Every folder in the repository, passed to the override applier so cross-folder call
    /// resolution can read connections from parent/sibling folders.
    /// </param>
    /// <returns>Map keyed by normalized mapping identity. Empty map when the repository has no
    /// registered mappings.</returns>
    IReadOnlyDictionary<string, MappingLocationOverrideMetadata> BuildOverrideMetadataByMapping(
        string repositoryName,
        InfPcFolder folder,
        IEnumerable<InfPcFolder> allFolders = null
    );

    /// <summary>
    /// Returns the recorded sessions that should be used for deriving table override metadata for a mapping.
    /// </summary>
    IReadOnlyList<InfPcRecordedSession> GetSessionsForMapping(
        string repositoryName,
        InfPcFolder folder,
        string mappingName
    );
}
