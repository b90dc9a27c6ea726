using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;

/// <summary>
/// Holds the schemas a run's testbed extraction derived from the job files, per source
/// relative path. Every move of a schema records its own copy with its origin; the consumers
/// read either every recorded copy or one merged table per schema, the copies collapsed
/// into their union.
/// </summary>
[Export(typeof(ITestbedSchemaStore))]
public sealed class TestbedSchemaStore : ITestbedSchemaStore
{
    /// <summary>
    /// Paths are keyed without case, so two spellings of one path share a single evidence list.
    /// </summary>
    private readonly ConcurrentDictionary<string, List<TestbedSchemaEvidence>> store = new(StringComparer.OrdinalIgnoreCase);

    public void Add(string sourceRelativePath, TestbedTable table)
    {
        // Plain adds are recorded with the Source origin.
        Merge(sourceRelativePath, table, TestbedSchemaOrigin.Source);
    }

    public void Merge(string sourceRelativePath, TestbedTable table, TestbedSchemaOrigin origin)
    {
        var evidence = store.GetOrAdd(sourceRelativePath, _ => new List<TestbedSchemaEvidence>());
        // GetOrAdd makes the list without locking it, so each list is locked as its own monitor
        // for every add and every read.
        lock (evidence)
        {
            evidence.Add(new TestbedSchemaEvidence(table, origin));
        }
    }

    /// <summary>
    /// Every recorded move behind its schema, in the order they were added.
    /// </summary>
    public IReadOnlyDictionary<string, IReadOnlyList<TestbedSchemaEvidence>> Evidence()
    {
        // Each list is copied under its lock, so readers get a snapshot that later adds cannot
        // change.
        return store.ToDictionary(
            entry => entry.Key,
            entry =>
            {
                lock (entry.Value)
                {
                    return (IReadOnlyList<TestbedSchemaEvidence>)entry.Value.ToList();
                }
            },
            StringComparer.OrdinalIgnoreCase);
    }

    public IReadOnlyDictionary<string, TestbedTable> Snapshot()
    {
        var merger = new TestbedSchemaMerger();
        // Paths whose evidence is still empty are skipped, as the merger needs a move to choose a base.
        return Evidence().Where(entry => entry.Value.Count > 0).ToDictionary(
            entry => entry.Key,
            entry => merger.Merge(entry.Value).Table,
            StringComparer.OrdinalIgnoreCase);
    }

    public void Clear()
    {
        // Clears only the path map; a list already taken by a concurrent Merge can still be added
        // to but is no longer reachable.
        store.Clear();
    }
}
