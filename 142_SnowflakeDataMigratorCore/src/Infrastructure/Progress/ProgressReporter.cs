/*
 * Runs every report through one lock per instance, so HandleProgressReport calls on the same
 * reporter never overlap, even when several threads report at once.
 */
namespace Snowflake.DataMigrator.Core.Infrastructure.Progress;

public abstract class ProgressReporter<TProgressMetadata> : IProgressReporter<TProgressMetadata>
{
    protected abstract string MessageCode { get; }

    public void ReportProgress(TProgressMetadata progressMetadata)
    {
        lock (reporterLock)
        {
            HandleProgressReport(progressMetadata);
        }
    }

    protected abstract void HandleProgressReport(TProgressMetadata progressMetadata);
    private readonly object reporterLock = new();
}
