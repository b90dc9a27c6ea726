using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;

/// <summary>
/// Generic result wrapper for all job operations.
/// Provides consistent success/failure handling across all job types.
/// </summary>
/// <typeparam name="TResult">The type of data returned on successful operations</typeparam>
public class JobResult<TResult>
{
    /// <summary>
    /// Gets or sets a value indicating whether the operation succeeded.
    /// </summary>
    [JsonProperty("ok", Required = Required.Always)]
    public bool Ok { get; set; }

    /// <summary>
    /// Gets or sets the result data (only present if Ok = true).
    /// </summary>
    [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
    public TResult? Data { get; set; }

    /// <summary>
    /// Gets or sets the error information (only present if Ok = false).
    /// </summary>
    [JsonProperty("error", NullValueHandling = NullValueHandling.Ignore)]
    public JobError? Error { get; set; }

    /// <summary>
    /// Gets or sets a warning message when a successful operation completed with warnings.
    /// </summary>
    [JsonProperty("warning", NullValueHandling = NullValueHandling.Ignore)]
    public string? Warning { get; set; }

    /// <summary>
    /// Private constructor to enforce use of factory methods.
    /// </summary>
    private JobResult()
    {
    }

    /// <summary>
    /// Creates a successful result with optional warning.
    /// </summary>
    /// <param name="data">The result data</param>
    /// <param name="warning">Optional warning message</param>
    public static JobResult<TResult> Success(TResult data, string? warning = null)
    {
        return new JobResult<TResult>
        {
            Ok = true,
            Data = data,
            Warning = warning,
        };
    }

    /// <summary>
    /// Creates a failed result.
    /// </summary>
    /// <param name="kind">Classification of the error</param>
    /// <param name="message">Human-readable error description</param>
    /// <param name="details">Optional contextual parameters</param>
    /// <returns>A failed JobResult</returns>
    public static JobResult<TResult> Failure(
        JobErrorKind kind,
        string message = "",
        Dictionary<string, object>? details = null)
    {
        var error = new JobError
        {
            Kind = kind,
            Message = message,
            Details = details,
        };

        return new JobResult<TResult>
        {
            Ok = false,
            Error = error,
        };
    }

    /// <summary>
    /// Attempts to retrieve the data if the operation succeeded.
    /// </summary>
    /// <param name="data">The unwrapped data if successful</param>
    /// <returns>True if operation succeeded and data is available</returns>
    public bool TryGetData([NotNullWhen(true)] out TResult? data)
    {
        // A successful result whose Data is null still returns false here, so callers cannot tell
        // it apart from a failure through this method alone.
        if (Ok && Data != null)
        {
            data = Data;
            return true;
        }

        data = default;
        return false;
    }

    /// <summary>
    /// Gets a detailed error message describing the failure of the operation.
    /// </summary>
    /// <param name="operationName">The name of the operation (e.g., "Discovery", "Assessment", "Conversion")</param>
    /// <returns>A detailed error message, or a generic failure message if no error details exist</returns>
    public string GetDetailedErrorMessage(string operationName = "Operation")
    {
        if (Error == null)
        {
            return $"{operationName} failed without error details.";
        }

        // Example: Failure(kind, "bad path") with operationName "Conversion" gives "Conversion
        // failed [<kind>]: bad path".
        var message = $"{operationName} failed [{Error.Kind}]: {Error.Message}";

        // Null and empty dictionaries both skip the Details section.
        if (Error.Details is { Count: > 0 })
        {
            // Each detail goes on its own line indented by two spaces; values are rendered with
            // their ToString.
            var detailsParts = string.Join("\n  ", Error.Details.Select(detail => $"{detail.Key}: {detail.Value}"));
            message += $"\nDetails:\n  {detailsParts}";
        }

        return message;
    }
}
