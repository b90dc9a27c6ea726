/*
 * Turns progress events from the pre-migration handler into job state updates. Each event works on
 * a clone of the current job state: it sets the phase and timestamp, stores the raw status text
 * and appends any error message. A Failed status marks the job Failed, uses the event's error as
 * the job message and sets the phase to Failed; any other status sets the phase to Initializing.
 */
using Snowflake.DataMigrator.Core.Infrastructure.Dtos;
using Snowflake.DataMigrator.Core.Infrastructure.Progress;
using Snowflake.DataMigrator.Core.PreMigration;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration;

/// <summary>
/// Reports pre-migration progress events to the job control system
/// </summary>
public class PreMigrationProgressReporter(JobContext<DataMigrationStateData> jobContext) : IProgressReporter<PreMigrationTaskProgressDto>
{
    private readonly JobContext<DataMigrationStateData> jobContext = jobContext;

    /// <summary>
    /// Handles progress updates from PreMigrationHandler
    /// </summary>
    public void ReportProgress(PreMigrationTaskProgressDto progressMetadata)
    {
        jobContext.ReportProgress(jobState =>
        {
            // The update is made on a clone of the supplied state, and that clone is what the
            // callback returns.
            var updatedState = jobState.Clone();
            // The comparison uses the enum member's name and is ordinal and case-sensitive, so
            // "failed" in lower case is not treated as a failure.
            if (string.Equals(progressMetadata.Status, PreMigrationHandlerStatus.Failed.ToString()))
            {
                updatedState.Status = JobStatus.Failed;
                updatedState.Message = progressMetadata.ErrorMessage;
                updatedState.Data.Phase = DataMigrationPhase.Failed;
            }
            else
            {
                updatedState.Data.Phase = DataMigrationPhase.Initializing;
            }
            updatedState.Data.Timestamp = DateTime.UtcNow;

            // Errors accumulate across events. A failed event's message therefore appears both as
            // the job message and in this list.
            if (!string.IsNullOrEmpty(progressMetadata.ErrorMessage))
            {
                updatedState.Data.ErrorMessages.Add(progressMetadata.ErrorMessage);
            }

            // The raw status string is kept as received, even when it is not Failed.
            updatedState.Data.PreMigrationStatus = progressMetadata.Status;
            return updatedState;
        });
    }
}
