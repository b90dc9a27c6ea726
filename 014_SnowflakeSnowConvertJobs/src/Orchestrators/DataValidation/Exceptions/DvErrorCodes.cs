using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Exceptions;

/// <summary>
/// Maps the DV <see cref="Error.Code"/>s onto the universal <see cref="JobErrorKind"/>,
/// so the Infrastructure layer stays DV-agnostic (no DV literals).
/// </summary>
public static class DvErrorCodes
{
    /// <summary>Unreachable host/port, auth, or TLS failure talking to a database.</summary>
    public const string Connection = "ConnectionError";

    /// <summary>A documented schema/configuration issue (unknown table/column/index).</summary>
    public const string Schema = "SchemaError";

    /// <summary>A step exceeded its per-step deadline.</summary>
    public const string Timeout = "TimeoutError";

    /// <summary>Data could not be read/parsed or a query failed.</summary>
    public const string Data = "DataError";

    /// <summary>Missing or invalid DV configuration (not a schema mismatch).</summary>
    public const string Config = "ConfigError";

    /// <summary>An unexpected internal failure (unclassified fallback).</summary>
    public const string Internal = "InternalError";

    /// <summary>
    /// Schema and Data have no case of their own and, like any unknown or null code, fall to
    /// JobFailed.
    /// </summary>
    public static JobErrorKind ToJobErrorKind(string? code) => code switch
    {
        Connection => JobErrorKind.Connection,
        Timeout => JobErrorKind.Timeout,
        Config => JobErrorKind.Configuration,
        Internal => JobErrorKind.Internal,
        _ => JobErrorKind.JobFailed
    };
}
