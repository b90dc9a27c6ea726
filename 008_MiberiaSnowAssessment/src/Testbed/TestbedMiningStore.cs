using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
///     The single shared, thread-safe mining-record store. Walkers write and publish to it from the
///     parallel assessment loop.
/// </summary>
[Export(typeof(ITestbedMiningStore))]
public sealed class TestbedMiningStore : ITestbedMiningStore
{
    /// <summary>
    /// Keys compare without regard to case, so names differing only in case share one record; a
    /// null key is stored under the empty string.
    /// </summary>
    private ConcurrentDictionary<string, MiningObjectRecord> store = new(StringComparer.OrdinalIgnoreCase);
    /// <inheritdoc />
    public MiningObjectRecord GetOrAdd(string objectKey)
        => store.GetOrAdd(objectKey ?? string.Empty, _ => new MiningObjectRecord());

    /// <inheritdoc />
    public bool TryGet(string objectKey, [MaybeNullWhen(false)] out MiningObjectRecord record)
        => store.TryGetValue(objectKey ?? string.Empty, out record);

    /// <inheritdoc />
    public IReadOnlyDictionary<string, MiningObjectRecord> Snapshot() => store;

    /// <summary>Discards every record.</summary>
    public void Clear() => store = new ConcurrentDictionary<string, MiningObjectRecord>(StringComparer.OrdinalIgnoreCase);
}
