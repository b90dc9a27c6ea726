using System;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Default in-memory implementation of <see cref="IDataStageJobOutputTracker"/>.
/// Finished job conversions are recorded here and can be looked up later
/// by the source file's relative path, with no I/O in between.
/// </summary>
[Export(typeof(IDataStageJobOutputTracker))]
public class DataStageJobOutputTracker : IDataStageJobOutputTracker
{
    // Keyed by the source file's relative path (== DataStageJobMetadata.RelativeFilePath).
    // Source file paths are unique within a project, so they are a stable identity for a job.
    private readonly ConcurrentDictionary<string, DataStageJobConversionRecord> records
        = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Records with an empty or null path are silently dropped, since such a key could never be
    /// looked up again. A second record for the same path overwrites the first; paths differing
    /// only in case map to one entry.
    /// </summary>
    public void RecordJob(string relativeFilePath, DataStageJobConversionRecord record)
    {
        if (string.IsNullOrEmpty(relativeFilePath))
        {
            return;
        }

        records[relativeFilePath] = record;
    }

    /// <summary>
    /// Returns null both for an empty path and for a path never recorded, so callers cannot tell
    /// the two apart.
    /// </summary>
    public DataStageJobConversionRecord GetJob(string relativeFilePath)
    {
        if (string.IsNullOrEmpty(relativeFilePath))
        {
            return null;
        }

        return records.TryGetValue(relativeFilePath, out DataStageJobConversionRecord record) ? record : null;
    }
}
