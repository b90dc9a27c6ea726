using System.Text.Json.Serialization;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.Progress;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvertDesktop.Common.Wrappers;

/// <summary>
/// A snapshot of a progress descriptor (and its parts) as plain data, sent over the pipe. A
/// snapshot does not change, so it never raises ProgressChanged.
/// </summary>
public class ProgressDescriptorWrapper : IProgressDescriptor
{
    [JsonConstructor]
    public ProgressDescriptorWrapper()
    {
    }

    public ProgressDescriptorWrapper(IProgressDescriptor progressDescriptor)
    {
        if (progressDescriptor == null)
        {
            return;
        }

        Title = progressDescriptor.Title ?? string.Empty;
        Percentage = progressDescriptor.Percentage;
        Status = progressDescriptor.Status;
        CurrentAction = progressDescriptor.CurrentAction ?? string.Empty;
        SubProgressDescriptors = (progressDescriptor.SubProgressDescriptors ?? [])
            .Select(subProgressDescriptor => new ProgressDescriptorWrapper(subProgressDescriptor))
            .ToList();
    }

    public string Title { get; set; } = string.Empty;

    public float Percentage { get; set; }

    public ProgressStatus Status { get; set; } = ProgressStatus.Initiating;

    public string CurrentAction { get; set; } = string.Empty;

    public List<ProgressDescriptorWrapper> SubProgressDescriptors { get; set; } = [];

    IEnumerable<IProgressDescriptor> IProgressDescriptor.SubProgressDescriptors => SubProgressDescriptors;

#pragma warning disable CS0067
    public event ProgressChangedEventHandler? ProgressChanged;
#pragma warning restore CS0067

    /// <summary>
    /// A copy whose status says how the run ended: success (with or without issues) completes it (100 %),
    /// a failure, crash or termination marks it as error, a cancellation or disconnection as canceled.
    /// </summary>
    public ProgressDescriptorWrapper UpdateWithFinalStatus(FinalResult finalResult)
    {
        var copy = new ProgressDescriptorWrapper(this);
        switch (finalResult)
        {
            case FinalResult.Success:
            case FinalResult.WithIssues:
                copy.Status = ProgressStatus.Completed;
                copy.Percentage = 100;
                break;
            case FinalResult.Failed:
            case FinalResult.Crashed:
            case FinalResult.Fatal:
            case FinalResult.Error:
            case FinalResult.Terminated:
                copy.Status = ProgressStatus.Error;
                break;
            case FinalResult.Cancelled:
            case FinalResult.Disconnected:
                copy.Status = ProgressStatus.Canceled;
                break;
        }

        return copy;
    }

    /// <summary>
    /// Wraps the descriptor in a progress message: the answer to a read request when
    /// <paramref name="isResponse"/>, else a pushed update; for the scope validation progress or
    /// the execution progress. A missing descriptor is sent as an empty one.
    /// </summary>
    public static CodeProcessorMessage CreateProgressDescriptorMessage(IProgressDescriptor? progressDescriptor, bool isResponse, bool isScopeValidation)
    {
        var tag = (isResponse, isScopeValidation) switch
        {
            (true, true) => PipeMessage.CodeProcessorResponse.ScopeValidationProgressDescriptorResponse,
            (true, false) => PipeMessage.CodeProcessorResponse.ProgressDescriptorResponse,
            (false, true) => PipeMessage.CodeProcessorResponse.ScopeValidationProgressDescriptorUpdate,
            (false, false) => PipeMessage.CodeProcessorResponse.ProgressDescriptorUpdate,
        };
        var payload = progressDescriptor == null ? new ProgressDescriptorWrapper() : new ProgressDescriptorWrapper(progressDescriptor);
        return new CodeProcessorMessage(tag, payload);
    }
}
