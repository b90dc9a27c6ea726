/*
 * Thread-safe in-memory store of conversion records for mappings, mapplets, worklets and tasks,
 * written and read back by name. Each Record method ignores empty keys and null records, and
 * overwrites any earlier record for the key, so the last write wins. Mapping keys compare
 * case-sensitively, while mapplet and worklet keys ignore case. Tasks are grouped by workflow file
 * path, and both levels of that grouping are case-sensitive. Getters return null for empty or
 * unknown names.
 */
using System;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using System.Collections.Concurrent;
using System.Collections.Generic;


namespace Snowflake.SnowConvert.EtlToDbt.Services;

[System.ComponentModel.Composition.Export(typeof(IInfPcExecutableOutputTracker))]
public class InfPcExecutableOutputTracker : IInfPcExecutableOutputTracker
{
    /// <summary>
    /// Ordinal, so "F.M" and "f.m" are separate entries, and readers must use the same casing the
    /// writer used.
    /// </summary>
    private readonly ConcurrentDictionary<string, InfPcExecutableConversionRecord> mappingRecords =
        new(StringComparer.Ordinal);

    private readonly ConcurrentDictionary<string, InfPcExecutableConversionRecord> mappletRecords =
        new(StringComparer.OrdinalIgnoreCase);

    private readonly ConcurrentDictionary<string, InfPcExecutableConversionRecord> workletRecords =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Outer key is the workflow file path and inner key is the task name, so equal task names in
    /// different workflows do not collide.
    /// </summary>
    private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, InfPcExecutableConversionRecord>> taskRecords =
        new(StringComparer.Ordinal);

    public void RecordMapping(string partName, InfPcExecutableConversionRecord record)
    {
        if (string.IsNullOrEmpty(partName) || record == null)
        {
            return;
        }

        mappingRecords[partName] = record;
    }

    public void RecordMapplet(string partName, InfPcExecutableConversionRecord record)
    {
        if (string.IsNullOrEmpty(partName) || record == null)
        {
            return;
        }

        mappletRecords[partName] = record;
    }

    public void RecordWorklet(string partName, InfPcExecutableConversionRecord record)
    {
        if (string.IsNullOrEmpty(partName) || record == null)
        {
            return;
        }

        workletRecords[partName] = record;
    }

    public void RecordTask(string workflowFilePath, string taskName, InfPcExecutableConversionRecord record)
    {
        if (string.IsNullOrEmpty(workflowFilePath) || string.IsNullOrEmpty(taskName) || record == null)
        {
            return;
        }

        // GetOrAdd stores only one inner dictionary per path, so concurrent first writes for a
        // workflow all land in the same one.
        var tasksInWorkflow = taskRecords.GetOrAdd(
            workflowFilePath,
            _ => new ConcurrentDictionary<string, InfPcExecutableConversionRecord>(StringComparer.Ordinal));
        tasksInWorkflow[taskName] = record;
    }

    public InfPcExecutableConversionRecord GetMapping(string partName)
    {
        if (string.IsNullOrEmpty(partName))
        {
            return null;
        }

        return mappingRecords.TryGetValue(partName, out var record) ? record : null;
    }

    public InfPcExecutableConversionRecord GetMapplet(string partName)
    {
        if (string.IsNullOrEmpty(partName))
        {
            return null;
        }

        return mappletRecords.TryGetValue(partName, out var record) ? record : null;
    }

    public InfPcExecutableConversionRecord GetWorklet(string partName)
    {
        if (string.IsNullOrEmpty(partName))
        {
            return null;
        }

        return workletRecords.TryGetValue(partName, out var record) ? record : null;
    }

    public Dictionary<string, InfPcExecutableConversionRecord> GetTasksForWorkflow(string workflowFilePath)
    {
        if (string.IsNullOrEmpty(workflowFilePath)
            || !taskRecords.TryGetValue(workflowFilePath, out var tasksInWorkflow))
        {
            // An unknown or empty path gives a new empty dictionary, not null.
            return new Dictionary<string, InfPcExecutableConversionRecord>(StringComparer.Ordinal);
        }

        // A snapshot copy, so callers may change it without touching the tracker, and later writes
        // do not show up in it.
        return new Dictionary<string, InfPcExecutableConversionRecord>(tasksInWorkflow, StringComparer.Ordinal);
    }
}
