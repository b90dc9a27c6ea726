using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Provides access to PowerCenter mapping metadata that must be derived from the surrounding
/// workflow and session context rather than from the mapping body alone, together with the
/// sessions instantiating each mapping.
/// </summary>
public interface IInfPcMappingSessionOverrideService
{
    /// <summary>
    /// Indexes the effective location overrides for all mappings encountered in a folder.
    /// </summary>
    IReadOnlyDictionary<string, MappingLocationOverrideMetadata> BuildOverrideMetadataByMapping(
        string repositoryName,
        InfPcFolder folder,
        IEnumerable<InfPcFolder>? allFolders = null);

    /// <summary>
    /// Retrieves the sessions that instantiate the specified mapping.
    /// </summary>
    IReadOnlyList<InfPcRecordedSession> GetSessionsForMapping(
        string repositoryName,
        InfPcFolder folder,
        string mappingName);
}
