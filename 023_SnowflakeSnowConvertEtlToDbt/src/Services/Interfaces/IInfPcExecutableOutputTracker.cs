/*
 * Contract for recording and reading back conversion records for mappings, mapplets, worklets and
 * workflow tasks. Tasks are addressed by workflow file path plus task name, and the others by a
 * single part name.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Thread-safe tracker for INFCM executable conversion outcomes.
/// </summary>
public interface IInfPcExecutableOutputTracker
{
    void RecordMapping(string partName, InfPcExecutableConversionRecord record);

    void RecordMapplet(string partName, InfPcExecutableConversionRecord record);

    void RecordWorklet(string partName, InfPcExecutableConversionRecord record);

    void RecordTask(string workflowFilePath, string taskName, InfPcExecutableConversionRecord record);

    InfPcExecutableConversionRecord GetMapping(string partName);

    InfPcExecutableConversionRecord GetMapplet(string partName);

    InfPcExecutableConversionRecord GetWorklet(string partName);

    /// <summary>
    /// Returns the recorded records for one workflow keyed by task name; the shown implementation
    /// returns a copy, and an empty dictionary for an unknown path.
    /// </summary>
    Dictionary<string, InfPcExecutableConversionRecord> GetTasksForWorkflow(string workflowFilePath);
}
