namespace Miberia.Snow.Assessment.Testbed;

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Store of the records mined per object.
/// </summary>
public interface ITestbedMiningStore
{
    /// <summary>
    /// Creates the record on first access, so repeated calls return the same record.
    /// </summary>
    MiningObjectRecord GetOrAdd(string objectKey);

    bool TryGet(string objectKey, [MaybeNullWhen(false)] out MiningObjectRecord record);

    /// <summary>
    /// Returns a read-only view of all mined records.
    /// </summary>
    IReadOnlyDictionary<string, MiningObjectRecord> Snapshot();

    void Clear();
}
