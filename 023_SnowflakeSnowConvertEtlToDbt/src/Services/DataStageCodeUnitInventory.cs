using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services
{
    /// <summary>
    /// Written from its callers (no file of the first commit holds it): the inventory the DataStage
    /// job collectors register jobs in and DataStageConversionOutputRecorder reads, kept as
    /// SsisCodeUnitInventory keeps packages (keyed by path ignoring case).
    /// </summary>
    [Export(typeof(IDataStageCodeUnitInventory))]
    public class DataStageCodeUnitInventory : IDataStageCodeUnitInventory
    {
        private readonly ConcurrentDictionary<string, DataStageJobMetadata> jobs =
            new(StringComparer.OrdinalIgnoreCase);

        public void RegisterJob(DataStageJobMetadata job)
        {
            if (job is null || string.IsNullOrWhiteSpace(job.RelativeFilePath))
                return;

            jobs[job.RelativeFilePath] = job;
        }

        public IReadOnlyDictionary<string, DataStageJobMetadata> GetAllJobs() =>
            new Dictionary<string, DataStageJobMetadata>(jobs, StringComparer.OrdinalIgnoreCase);
    }
}
