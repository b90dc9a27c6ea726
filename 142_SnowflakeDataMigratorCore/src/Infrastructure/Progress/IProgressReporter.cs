/*
 * Contract for receiving progress updates of a metadata type chosen by the caller.
 */
namespace Snowflake.DataMigrator.Core.Infrastructure.Progress;

public interface IProgressReporter<TProgressMetadata>
{
    public void ReportProgress(TProgressMetadata progressMetadata);
}
