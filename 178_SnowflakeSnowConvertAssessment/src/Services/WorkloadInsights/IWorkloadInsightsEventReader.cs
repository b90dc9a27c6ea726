namespace Snowflake.SnowConvert.Assessment.Services.WorkloadInsights;

/// <summary>JSONL reader over one FLIGHT-RECORDER run directory. Tolerant: missing files and
/// bad lines are skipped silently.</summary>
internal interface IWorkloadInsightsEventReader
{
    /// <summary>
    /// Calls visit once per readable event; missing files and bad lines are skipped without any
    /// error.
    /// </summary>
    void Read(string path, Action<WorkloadInsightsEvent> visit);
}
