/*
 * Collects one workflow's tasks and referenced mapping names, which several callers may add to at
 * the same time. Worklet tasks and mapping references are deduplicated by name, ignoring case.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public class InfPcWorkflowMetadata
{
    private readonly ConcurrentBag<InfPcCodeUnitPart> tasks = [];
    private readonly ConcurrentDictionary<string, bool> mappingRefs = new(StringComparer.OrdinalIgnoreCase);
    private readonly ConcurrentDictionary<string, bool> workletPartNames = new(StringComparer.OrdinalIgnoreCase);

    public InfPcWorkflowMetadata(string folderName, string workflowName, string relativeFilePath)
    {
        FolderName = folderName;
        WorkflowName = workflowName;
        RelativeFilePath = relativeFilePath;
    }

    public string FolderName { get; }

    public string WorkflowName { get; }

    public string RelativeFilePath { get; }

    public string SourceName => InfPcNameUtilities.BuildWorkflowSourceName(FolderName, WorkflowName);

    /// <summary>
    /// Each read returns a new snapshot; ConcurrentBag does not keep insertion order, so callers
    /// should not depend on task order.
    /// </summary>
    public IReadOnlyList<InfPcCodeUnitPart> Tasks => tasks.ToArray();

    public int TaskCount => tasks.Count;

    internal void AddTask(InfPcCodeUnitPart task)
    {
        // A worklet whose name was already added is dropped. Other task types are added every
        // time, duplicates included.
        if (string.Equals(task.TaskType, "WORKLET", StringComparison.OrdinalIgnoreCase)
            && !workletPartNames.TryAdd(task.Name, true))
        {
            return;
        }

        tasks.Add(task);
    }

    /// <summary>
    /// Snapshot of distinct mapping names; adding a name twice with different casing keeps only the
    /// first spelling.
    /// </summary>
    public IReadOnlyList<string> MappingRefs => mappingRefs.Keys.ToArray();

    internal void AddMappingRef(string mappingFullName)
    {
        mappingRefs.TryAdd(mappingFullName, true);
    }
}
