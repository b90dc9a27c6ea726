using SourceRequest = Snowflake.SnowConvert.Databases.Snowflake.Models.SourceAccessRequest;

namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Sets up the Snowflake objects needed for the data-pipeline service to
/// extract data from the customer's source: a data-humongous listener pool,
/// network rule + VALUE_LIST secret + external access integration for the
/// outbound TLS tunnel, and (for AWS) a token-authed POST egress network
/// rule for the listener's S3 INSERT request.
///
/// Idempotent — safe on every workspace prep, including local-service runs that
/// never go through the cloud SPCS deploy path.
/// </summary>
public interface ISourceAccessSetup : IOperationsContext
{
    /// <summary>
    /// Creates (or verifies) the data-humongous source listener pool and source
    /// extraction objects (network rule + secret + external access integration),
    /// plus — when <c>SourceAccessRequest.ConfigureIngressEgress</c>
    /// is set and <c>SourceAccessRequest.ArtifactsOutputBucket</c> is supplied —
    /// the token-authed POST egress rule for the S3 artifacts bucket.
    /// </summary>
    /// <param name="sourceConfig">Source host + network rule needs. See
    /// <see cref="SourceRequest"/> for the per-platform shape.</param>
    /// <param name="skipEgress">When true, skip the operator-managed
    /// <c>${NETWORK_RULE}_EGRESS</c> NR idempotent verification. Callers
    /// flip this for non-SourceDb execution flavors (object definitions,
    /// code actions, ...) — the service shape is shared across all of
    /// them, but only the SourceDb flavor needs the egress NR.</param>
    Task<global::Snowflake.SnowConvert.Databases.Snowflake.Models.SourceAccessResult> EnsureSourceAccessAsync(
        SourceRequest sourceConfig,
        bool skipEgress,
        CancellationToken cancellationToken = default);
}
