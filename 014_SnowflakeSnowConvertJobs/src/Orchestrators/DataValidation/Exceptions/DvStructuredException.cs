/*
 * Turns a CSnakes error sentinel into a DataValidationException that also carries a classified
 * code, a trace id and a details dictionary for IClassifiedJobException consumers. Both
 * constructors derive the same three values from the sentinel and differ only in passing an inner
 * exception. The user message embeds the code and the failure message resolved by JobMessages.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Exceptions;

/// <summary>
/// A data-validation failure carrying the DV <c>Error.Code</c> and its diagnostic context in
/// memory, so the classifier reads typed details instead of parsing the flattened message.
/// </summary>
public class DvStructuredException : DataValidationException, IClassifiedJobException
{
    /// <summary>
    /// These reserved keys are written after the sentinel's own details, so they overwrite any
    /// sentinel entry with the same name.
    /// </summary>
    public const string ErrorCodeDetailKey = "errorCode";
    public const string TraceIdDetailKey = "traceId";

    public DvStructuredException(CSnakesErrorSentinel sentinel)
        : base(FormatUserMessage(sentinel))
    {
        ErrorCode = CodeOf(sentinel);
        TraceId = sentinel.TraceId;
        Details = BuildDetails(sentinel, ErrorCode);
    }

    public DvStructuredException(CSnakesErrorSentinel sentinel, System.Exception innerException)
        : base(FormatUserMessage(sentinel), innerException)
    {
        ErrorCode = CodeOf(sentinel);
        TraceId = sentinel.TraceId;
        Details = BuildDetails(sentinel, ErrorCode);
    }

    /// <summary>The DV <c>Error.Code</c> (e.g. ConnectionError) the matcher buckets on.</summary>
    public string ErrorCode { get; }

    public string? TraceId { get; }

    /// <summary>
    /// Kind is recomputed from ErrorCode on each read. SchemaError, DataError and any unknown code
    /// map to JobFailed.
    /// </summary>
    public JobErrorKind Kind => DvErrorCodes.ToJobErrorKind(ErrorCode);

    public IReadOnlyDictionary<string, object?> Details { get; }

    public static string FormatUserMessage(CSnakesErrorSentinel sentinel) =>
        $"Data Validation failed ({CodeOf(sentinel)}): {JobMessages.ResolveFailureMessage(sentinel.Message)}";

    /// <summary>
    /// A null or whitespace code falls back to InternalError. For example, a Code of "  " yields
    /// "Data Validation failed (InternalError): …".
    /// </summary>
    private static string CodeOf(CSnakesErrorSentinel sentinel) =>
        string.IsNullOrWhiteSpace(sentinel.Code) ? DvErrorCodes.Internal : sentinel.Code!;

    private static IReadOnlyDictionary<string, object?> BuildDetails(CSnakesErrorSentinel sentinel, string code)
    {
        var d = new Dictionary<string, object?>();
        if (sentinel.Details is not null)
        {
            foreach (var (k, v) in sentinel.Details)
            {
                d[k] = v;
            }
        }

        // The trace id is added only when it is non-empty. The TraceId property still keeps the
        // sentinel's raw value, even an empty string.
        d[ErrorCodeDetailKey] = code;
        if (!string.IsNullOrEmpty(sentinel.TraceId))
        {
            d[TraceIdDetailKey] = sentinel.TraceId;
        }

        return d;
    }
}
