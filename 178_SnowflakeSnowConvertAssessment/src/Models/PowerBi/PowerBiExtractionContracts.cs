/*
 * Immutable records framing an extraction run: the input names a project root and a timestamp, and
 * the output pairs a path with the artifact of reports and catalog entries.
 */
namespace Snowflake.SnowConvert.Assessment.Models.PowerBi;

public sealed record PowerBiExtractionInput
{
    public required string ProjectRoot { get; init; }

    public required DateTime GeneratedAtUtc { get; init; }
}

public sealed record PowerBiExtractionOutput
{
    public required string OutputPath { get; init; }

    public required PowerBiExtractionArtifact Artifact { get; init; }
}

public sealed record PowerBiExtractionArtifact
{
    /// <summary>
    /// The schema version defaults to 1 unless set at initialization.
    /// </summary>
    public int SchemaVersion { get; init; } = 1;

    /// <summary>
    /// This timestamp is not required, unlike the one on the input, so it stays default(DateTime)
    /// unless initialized.
    /// </summary>
    public DateTime GeneratedAtUtc { get; init; }

    public IReadOnlyList<PowerBiExtractedReport> Reports { get; init; } =
        Array.Empty<PowerBiExtractedReport>();

    public IReadOnlyList<PowerBiCurCatalogEntry> CurCatalog { get; init; } =
        Array.Empty<PowerBiCurCatalogEntry>();
}
