/*
 * Immutable manifest record pairing a schema version and one landing stage with the list of
 * ingestion sources to load.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Ingestion;

internal sealed record IngestionManifest(
    string SchemaVersion,
    IngestionStage Stage,
    IReadOnlyList<IngestionSource> Sources
)
{
    internal const string CurrentSchemaVersion = "1.0";
    internal const string DefaultFileName = "ingestion-manifest.json";
    internal const string ArtifactsFolderName = "ingestion";

    /// <summary>
    /// Owner key for sources that cannot be attributed to a single consuming member.
    /// </summary>
    internal const string SharedOwnerName = "Shared";

    /// <summary>
    /// Stamps CurrentSchemaVersion and the fixed stage name public.landing_stage onto the given
    /// source list, which is stored as passed.
    /// </summary>
    internal static IngestionManifest Create(IReadOnlyList<IngestionSource> sources) =>
        new(
            CurrentSchemaVersion,
            Stage: new IngestionStage("public.landing_stage"),
            Sources: sources
        );
}
