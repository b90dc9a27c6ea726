/*
 * Stores, per worklet, a list of issues with their format arguments in a concurrent dictionary, so
 * registering and reading can happen from parallel callers. Registering again under the same key
 * replaces the earlier list, and a null list is stored as empty. Unknown keys read as an empty
 * list instead of failing.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

[Export(typeof(IWorkletIssueRegistry))]
public class WorkletIssueRegistry : IWorkletIssueRegistry
{
    /// <summary>
    /// WorkletKey compares by value, so two keys built from equal folder and worklet name strings
    /// reach the same entry; string equality here is case-sensitive.
    /// </summary>
    private readonly ConcurrentDictionary<WorkletKey, IReadOnlyList<(IssueName Issue, object[] Args)>> issuesByWorklet = new();

    public void RegisterWorkletIssues(WorkletKey key, IReadOnlyList<(IssueName Issue, object[] Args)> issues)
    {
        issuesByWorklet[key] = issues ?? System.Array.Empty<(IssueName, object[])>();
    }

    public IReadOnlyList<(IssueName Issue, object[] Args)> GetWorkletIssues(WorkletKey key)
    {
        return issuesByWorklet.TryGetValue(key, out var issues)
            ? issues
            : System.Array.Empty<(IssueName, object[])>();
    }

    public bool HasIssues(WorkletKey key)
    {
        // False both for a key never registered and for one registered with an empty or null list.
        return issuesByWorklet.TryGetValue(key, out var issues) && issues.Count > 0;
    }
}

// Using a record struct (C# 10+) gives you value-based equality
// and a readable ToString() for free.
public readonly record struct WorkletKey(string FolderName, string WorkletName);
