/*
 * Records each worklet key once in a concurrent dictionary. TryRegisterWorklet returns true only
 * for the first registration of an equal key.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Thread-safe tracker that registers worklets in InfPc Informatica projects.
/// </summary>
[Export(typeof(IInfPcWorkletTracker))]
public class InfPcWorkletTracker : IInfPcWorkletTracker
{
    private readonly ConcurrentDictionary<WorkletKey, bool> registeredWorklets;

    public InfPcWorkletTracker()
    {
        // No comparer is passed, so key equality is WorkletKey's own equality, not the
        // case-insensitive comparison the transformation tracker uses.
        registeredWorklets = new ConcurrentDictionary<WorkletKey, bool>();
    }

    public bool TryRegisterWorklet(WorkletKey key)
    {
        return registeredWorklets.TryAdd(key, true);
    }
}
