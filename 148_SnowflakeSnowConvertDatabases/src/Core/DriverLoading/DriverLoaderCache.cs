/*
 * Keeps one external driver loader per database type in a thread-safe map. Register validates the
 * path and builds a loader for Teradata or Oracle; any other type throws NotSupportedException.
 * Get returns the loader, or throws if Register was never called for that type.
 */
using System;
using System.Collections.Concurrent;
using Snowflake.DataMigrator.Core.Infrastructure.DriverLoading;
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Databases.Core.DriverLoading;

/// <summary>
/// Holds resolved, ready-to-use <see cref="IExternalDriverLoader"/> instances keyed by <see cref="DbType"/>.
/// </summary>
public class DriverLoaderCache : IDriverLoaderCache
{
    /// <summary>
    /// A concurrent map, so Register and Get can be called from different threads.
    /// </summary>
    private readonly ConcurrentDictionary<DbType, IExternalDriverLoader> _loaders = new();

    public void Register(DbType dbType, string driverPath)
    {
        // Rejects a null, empty or whitespace-only path before any loader is built.
        ArgumentException.ThrowIfNullOrWhiteSpace(driverPath);
        var loader = CreateLoader(dbType, driverPath);
        // Assigning through the indexer replaces an earlier loader for the same type instead of
        // throwing.
        _loaders[dbType] = loader;
    }

    public IExternalDriverLoader Get(DbType dbType)
    {
        if (_loaders.TryGetValue(dbType, out var loader))
        {
            return loader;
        }

        throw new InvalidOperationException(
            $"No database driver has been registered for {dbType}. " +
            $"Ensure the {dbType} driver (.dll or .nupkg) is registered before use.");
    }

    public bool IsRegistered(DbType dbType)
    {
        return _loaders.ContainsKey(dbType);
    }

    private static IExternalDriverLoader CreateLoader(DbType dbType, string driverPath) =>
        dbType switch
        {
            DbType.Teradata => new TeradataDriverLoader(driverPath),
            DbType.Oracle => new OracleDriverLoader(driverPath),
            _ => throw new NotSupportedException(
                $"External driver loading is not supported for {dbType}.")
        };
}
