using System.Text.Json.Serialization;
using Miberia.Common.Contracts.CodeProcessor;

namespace Snowflake.SnowConvertDesktop.Common.Responses;

/// <summary>
/// Answer to an execute request: either the execution result (worker name, final result, the
/// exception the run reported, custom details) or the exception that stopped the request. Plain
/// data, so it crosses the pipe as JSON.
/// </summary>
public class ExecuteCodeProcessorResponsePayload
{
    [JsonConstructor]
    public ExecuteCodeProcessorResponsePayload()
    {
    }

    public ExecuteCodeProcessorResponsePayload(CodeProcessorExecutionResult executionResult)
    {
        ArgumentNullException.ThrowIfNull(executionResult);
        CodeProcessorWorkerName = executionResult.CodeProcessorWorkerName;
        FinalResult = executionResult.ExecutionStatus?.FinalResult;
        ExecutionException = executionResult.ExecutionStatus?.exceptionReport == null
            ? null
            : SerializableException.FromException(executionResult.ExecutionStatus.exceptionReport);
        CustomResultDetails = executionResult.CustomResultDetails;
    }

    public ExecuteCodeProcessorResponsePayload(Exception exception)
    {
        ArgumentNullException.ThrowIfNull(exception);
        Error = SerializableException.FromException(exception);
    }

    public string? CodeProcessorWorkerName { get; set; }

    public FinalResult? FinalResult { get; set; }

    public SerializableException? ExecutionException { get; set; }

    public Dictionary<string, string>? CustomResultDetails { get; set; }

    public SerializableException? Error { get; set; }

    /// <summary>
    /// Rebuilds the result; false (with the exception to throw) when the request failed.
    /// </summary>
    public bool TryReadResult(out CodeProcessorExecutionResult? result, out Exception? exception)
    {
        if (Error != null || FinalResult == null)
        {
            result = null;
            exception = Error?.ToException() ?? new InvalidOperationException("The code processor sent no execution result.");
            return false;
        }

        var status = new ExecutionStatus(FinalResult.Value, ExecutionException?.ToException());
        result = new CodeProcessorExecutionResult(CodeProcessorWorkerName ?? string.Empty, status, CustomResultDetails);
        exception = null;
        return true;
    }
}
