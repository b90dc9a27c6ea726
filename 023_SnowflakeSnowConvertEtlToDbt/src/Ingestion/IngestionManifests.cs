using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Ingestion
{
    /// <summary>
    /// Bucket and stage mapping derived from the manifest for one source.
    /// Object paths are null unless the source selects a single named file
    /// (the prefix itself is then the scan root).
    /// </summary>
    internal sealed record IngestionMapping(
        string ExpectedBucketPrefix,
        string? ExpectedBucketObjectPath,
        string ExpectedStagePrefix,
        string? ExpectedStageObjectPath);

    /// <summary>
    /// Runtime path construction: the source expression, the parameters it
    /// references, the target path template and the normalization to apply.
    /// </summary>
    internal sealed record IngestionRuntimePathBinding(
        string SourceExpression,
        IReadOnlyList<string> Parameters,
        string TargetPathTemplate,
        IngestionRuntimePathNormalization Normalization);

    /// <summary>
    /// Source endpoint/bucket/region parameter names, the credentials-service
    /// name and whether the source requires DCP.
    /// </summary>
    internal sealed record IngestionSourceParameters(
        string EndpointUrlParameter,
        string BucketParameter,
        string RegionParameter,
        string CredentialsServiceName,
        bool RequiresDcp)
    {
        /// <summary>
        /// These four names are the only values the migration defaults use; renaming one changes
        /// every generated source selector.
        /// </summary>
        internal const string EndpointParameterName = "SOURCE_ENDPOINT";
        internal const string BucketParameterName = "SOURCE_BUCKET";
        internal const string RegionParameterName = "SOURCE_REGION";
        internal const string CredentialsService = "SourceBucketCredentials";

        /// <summary>
        /// The migration-owned default source selector shape.
        /// </summary>
        internal static IngestionSourceParameters CreateMigrationDefaults()
        {
            // DCP is off by default, so a source needs it only when its manifest says so
            // explicitly.
            return new IngestionSourceParameters(
                EndpointParameterName,
                BucketParameterName,
                RegionParameterName,
                CredentialsService,
                RequiresDcp: false);
        }
    }

    /// <summary>
    /// Selection shape: the selection kind, an optional file name or file
    /// spec, and whether to recurse.
    /// </summary>
    internal sealed record IngestionSelection(
        IngestionSelectionKind Kind,
        string? FileName,
        string? FileSpec,
        bool Recurse);

    /// <summary>
    /// A consumer, with an optional explicitly declared file format name.
    /// </summary>
    internal sealed record IngestionConsumer(
        string Id,
        string? FileFormatName = null);

    /// <summary>
    /// Retry / idempotency requirements. By default changes are detected by
    /// ETag, then size and modified time, and changed objects are transferred.
    /// </summary>
    internal sealed record IngestionIdempotencyPolicy(
        IngestionIdempotencyMode Mode = IngestionIdempotencyMode.EtagThenSizeAndModifiedTime,
        bool TransferWhenChanged = true);

    /// <summary>
    /// Validators of a source object: ETag, size and modified time.
    /// </summary>
    internal sealed record IngestionSourceObjectMetadata(
        string Etag,
        long Size,
        DateTimeOffset ModifiedTime);
}
