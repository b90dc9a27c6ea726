using System.Collections.Concurrent;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;

/// <summary>The ETL <see cref="IEtlMiningObjectRegistry"/> — a keyed store of
/// <see cref="EtlMinedObject"/>. First-registration-wins by store key (compared case-insensitively):
/// a later registration under an existing key does not overwrite the earlier one.</summary>
[Export(typeof(IEtlMiningObjectRegistry))]
public sealed class EtlMiningObjectRegistry : IEtlMiningObjectRegistry
{
    private readonly ConcurrentDictionary<string, EtlMinedObject> objects = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// TryAdd keeps the first object for a key and drops later ones silently, so a re-mined element
    /// never replaces what was registered first.
    /// </summary>
    public void Register(EtlMinedObject minedObject) => objects.TryAdd(minedObject.StoreKey, minedObject);

    /// <summary>
    /// Copies the values so callers can enumerate while other threads keep registering.
    /// </summary>
    public IReadOnlyCollection<EtlMinedObject> Snapshot() => objects.Values.ToArray();

    public void Clear() => objects.Clear();
}
