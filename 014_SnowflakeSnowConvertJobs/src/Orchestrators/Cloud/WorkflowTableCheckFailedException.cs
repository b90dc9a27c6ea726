using System.Collections.Generic;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.Cloud;

/// <summary>
/// Thrown when resolving `<c>DATA_MIGRATION</c>.<c>WORKFLOW</c>` fails with an error rather than
/// having established the table to be absent. Deliberately distinct from the plain
/// <c>InvalidOperationException</c> for "setup not completed" so callers can tell the two apart —
/// the server may reject the setup check (e.g. an expired session), which is unrelated to whether
/// setup has been run.
///
/// Carries the <see cref="Error"/> the existence check produced so the user sees its real reason
/// (expiry, connection, missing warehouse…) with its suggestion.
/// </summary>
public sealed class WorkflowTableCheckFailedException : InvalidOperationException, IClassifiedJobException
{
    /// <summary>
    /// The failure's error code, also published under <see cref="Details"/> so JSON-mode
    /// output preserves it.
    /// </summary>
    public const string ErrorCodeDetailKey = "errorCode";

    /// <summary>The failure's suggestion when it has one — same rationale as <see cref="ErrorCodeDetailKey"/>.</summary>
    public const string SuggestionDetailKey = "suggestion";

    public WorkflowTableCheckFailedException(Error error) : base(error.Message)
    {
        // The code is stored twice, here and in Details, so JSON output that only serializes
        // Details still carries it.
        ErrorCode = error.Code;
        // The error's context is copied first, so an "errorCode" key already in the context is
        // overwritten by the error's own code.
        var details = new Dictionary<string, object?>(error.Context) { [ErrorCodeDetailKey] = error.Code };
        // The suggestion key is added only when there is a suggestion, so readers must treat it as
        // optional.
        if (!string.IsNullOrEmpty(error.Suggestion))
        {
            details[SuggestionDetailKey] = error.Suggestion;
        }
        Details = details;
    }

    /// <summary>
    /// Always classified as a failed job, never as a setup or validation issue.
    /// </summary>
    public JobErrorKind Kind => JobErrorKind.JobFailed;

    public string ErrorCode { get; }

    public IReadOnlyDictionary<string, object?> Details { get; }
}
