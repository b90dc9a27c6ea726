using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Abstractions;

/// <summary>
/// Reads the registry entries of a project, returning the entries and their read status together.
/// </summary>
internal interface IRegistryReader
{
    /// <summary>
    /// Takes the project root that entry paths are resolved against, and the ids of procedures the run
    /// names (a --where pinning them by id), which are read even when out of scope.
    /// </summary>
    RegistryReadResult ReadEntries(string projectRoot, IReadOnlyCollection<string>? pinnedIds = null);
}
