using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;

/// <summary>
/// Enumeration of possible table validation statuses.
/// These statuses match the actual values returned by the SnowWatch API.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum TableValidationStatus
{
    /// <summary>
    /// Validation is pending (not yet started or queued).
    /// </summary>
    [EnumMember(Value = "PENDING")]
    Pending = 0,

    /// <summary>
    /// Table validation completed successfully - all rows match.
    /// </summary>
    [EnumMember(Value = "VALID")]
    Valid = 1,

    /// <summary>
    /// Table validation completed but found data mismatches.
    /// </summary>
    [EnumMember(Value = "INVALID")]
    Invalid = 2,

    /// <summary>
    /// Error occurred during validation execution (e.g., query failure).
    /// </summary>
    [EnumMember(Value = "EXECUTION_ERROR")]
    ExecutionError = 3,

    /// <summary>
    /// Validation is currently in progress.
    /// </summary>
    [EnumMember(Value = "IN_PROGRESS")]
    InProgress = 4,

    /// <summary>
    /// Result is committed in the SYNC_SERVICE_RESULTS staging table but the
    /// post-close evaluation has not finished yet. Terminal for waiting purposes.
    /// </summary>
    [EnumMember(Value = "WAITING_EVAL")]
    WaitingEval = 5,

    /// <summary>
    /// Table was excluded from evaluation because the workflow was cancelled
    /// before its enumeration/checksum/compare completed. Terminal.
    /// </summary>
    [EnumMember(Value = "CANCELLED")]
    Cancelled = 6,
}
