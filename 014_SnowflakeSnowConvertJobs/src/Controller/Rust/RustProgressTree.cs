/*
 * Converts the messages of a Rust run into the state of one progress descriptor: Apply is called
 * for each parsed message, Finish once with the run's result. The scope-validation descriptor is
 * exposed but never updated.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.Progress;

namespace Snowflake.SnowConvert.Jobs.Controller.Rust;

/// <summary>
/// Turns the progress messages of a Rust run into the progress descriptors the controller reads.
/// </summary>
internal sealed class RustProgressTree
{
    private readonly SingleProgressDescriptor progress = new("SnowConvert");
    private readonly SingleProgressDescriptor scopeValidation = new("Scope validation");

    public IProgressDescriptor Progress => progress;

    /// <summary>The Rust engine validates no scope; this descriptor never moves.</summary>
    public IProgressDescriptor ScopeValidation => scopeValidation;

    public void Apply(RustMessage message)
    {
        // Notes, summaries and errors match no case and leave the progress as it is.
        switch (message)
        {
            // A new phase restarts the bar at 0, with the phase name as its text.
            case RustPhaseStarted started:
                progress.UpdateState(ProgressStatus.Running);
                progress.UpdateState(0f, started.Phase);
                break;
            // Percent is Done over Total scaled to 100: 3 of 12 files gives 25. The guard keeps a
            // zero Total out of the division.
            case RustFileFinished file when file.Total > 0:
                progress.UpdateState(100f * file.Done / file.Total, $"{file.Phase}: {file.File}");
                break;
            // Without a total, only the text moves.
            case RustFileFinished file:
                progress.UpdateState($"{file.Phase}: {file.File}");
                break;
            case RustPhaseFinished finished:
                progress.UpdateState(100f, finished.Phase);
                break;
            case RustCancelled:
                progress.UpdateState(ProgressStatus.Canceled);
                break;
        }
    }

    /// <summary>
    /// Ends the progress with the run's result.
    /// </summary>
    public void Finish(FinalResult result)
    {
        switch (result)
        {
            case FinalResult.Success:
            case FinalResult.WithIssues:
                progress.UpdateState(100f);
                progress.UpdateState(ProgressStatus.Finished);
                break;
            case FinalResult.Cancelled:
            case FinalResult.Terminated:
            case FinalResult.Disconnected:
                progress.UpdateState(ProgressStatus.Canceled);
                break;
            // Any result not listed above ends the progress as an error.
            default:
                progress.UpdateState(ProgressStatus.Error);
                break;
        }
    }
}
