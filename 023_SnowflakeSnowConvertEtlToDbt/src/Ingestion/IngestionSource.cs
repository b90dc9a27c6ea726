/*
 * Immutable description of one ingestion source: its package and connection, what it selects, how
 * destination keys are chosen, and who consumes it.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Ingestion;

/// <summary>
/// When the optional trailing parameters are omitted, a source counts as Resolved and has no
/// idempotency policy, mapping or runtime path binding.
/// </summary>
internal sealed record IngestionSource(
    string Id,
    IngestionTechnology Technology,
    IngestionIdentityScope IdentityScope,
    string PackageName,
    string ConnectionName,
    string BoundPrefix,
    IReadOnlyList<string> OriginalLocations,
    IngestionSelection Selection,
    IngestionDestinationKeyPolicy DestinationKeyPolicy,
    IngestionSourceParameters SourceParameters,
    IReadOnlyList<IngestionConsumer> Consumers,
    IngestionResolutionState ResolutionState = IngestionResolutionState.Resolved,
    IngestionIdempotencyPolicy? Idempotency = null,
    IngestionMapping? Mapping = null,
    IngestionRuntimePathBinding? RuntimePathBinding = null
);
