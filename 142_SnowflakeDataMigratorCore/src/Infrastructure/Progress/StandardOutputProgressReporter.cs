/*
 * Writes each progress report as one line through the injected output service. The text format is
 * left to subclasses.
 */
using Snowflake.DataMigrator.Core.Infrastructure.IO;

namespace Snowflake.DataMigrator.Core.Infrastructure.Progress;

public abstract class StandardOutputProgressReporter<TProgressMetadata>
    (IStandardInputOutputService standardInputOutputService) : ProgressReporter<TProgressMetadata>
{
    private readonly IStandardInputOutputService _standardInputOutputService = standardInputOutputService;

    protected override void HandleProgressReport(TProgressMetadata progressMetadata)
    {
        // Runs inside the base class lock, so one report is serialized and written before the next
        // one begins.
        var serializedMetadata = SerializeProgressMetadata(progressMetadata);
        _standardInputOutputService.WriteLine(serializedMetadata);
    }

    protected abstract string SerializeProgressMetadata(TProgressMetadata progressMetadata);
}
