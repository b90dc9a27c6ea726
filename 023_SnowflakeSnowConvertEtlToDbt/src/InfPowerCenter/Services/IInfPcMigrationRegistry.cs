using System.Collections.Generic;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Records the parsed workflow sessions and mapping dependency facts observed under each
/// (repository, folder) pair during PowerCenter conversion. The DirectCopy decision itself stays
/// at the end of the per-file pipeline (see <see cref="IInfPcDirectCopyAnalyzer"/>); the registry
/// exists so the consolidated mapping-overrides service can see every recorded session and
/// recorded mapping across all repositories before the final dbt model is materialized.
/// </summary>
public interface IInfPcMigrationRegistry
{
    /// <summary>
    /// allFolders lets later cross-folder lookups read parent and sibling folders.
    /// </summary>
    void RecordFolder(
        string repositoryName,
        InfPcFolder folder,
        IEnumerable<InfPcFolder> allFolders = null);

    /// <summary>
    /// Tries to retrieve the sessions recorded for every mapping in a given folder, keyed by
    /// mapping name. Returns false if no folder state was recorded — at least one session has to
    /// have been parsed, since mapping ownership is derived from <see cref="InfPcSession.Mapping"/>.
    /// </summary>
    bool TryGetSessionsByMapping(string repositoryName, string folderName, out IReadOnlyDictionary<string, IReadOnlyList<InfPcRecordedSession>> sessionsByMapping);

    /// <summary>Tries to retrieve the recorded analysis for a single mapping. Returns false if not found.</summary>
    bool TryGetMapping(string repositoryName, string folderName, string mappingName, out InfPcMappingRecord mapping);

    /// <summary>Tries to retrieve a DirectCopy plan for a mapping. Returns false if no plan was recorded.</summary>
    bool TryGetDirectCopyPlan(string repositoryName, string folderName, string mappingName, out InfPcDirectCopyPlan plan);

    /// <summary>Tries to retrieve a RelationalInsertSelect plan for a mapping. Returns false if no plan was recorded.</summary>
    bool TryGetRelationalInsertSelectPlan(string repositoryName, string folderName, string mappingName, out InfPcRelationalInsertSelectPlan plan);

    /// <summary>
    /// Resolves a call-required mapping using the given repository and folder context
    /// for registry lookups.
    /// </summary>
    InfPcMappingRecord ResolveMapping(string repositoryName, InfPcFolder folder, string mappingName, IEnumerable<InfPcFolder> allFolders = null);
}
