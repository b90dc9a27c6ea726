namespace Snowflake.SnowConvert.Assessment.Models.PowerBi;

/// <summary>
/// Represents the normalized extraction result for one PBIX artifact.
/// </summary>
public sealed record PowerBiExtractedReport
{
    /// <summary>
    /// Gets the path used as a stable join key for downstream inventory and graph output.
    /// </summary>
    public required string ReportKey { get; init; }

    /// <summary>
    /// Gets the file name of the source PBIX artifact.
    /// </summary>
    public required string Name { get; init; }

    /// <summary>
    /// Gets the normalized path of the source PBIX artifact.
    /// </summary>
    public required string SourcePath { get; init; }

    /// <summary>
    /// Gets the SHA-256 hash of the extracted archive bytes.
    /// </summary>
    public string? ArchiveSha256 { get; init; }

    /// <summary>
    /// Gets the extraction status for the report.
    /// </summary>
    public required PowerBiExtractionStatus Status { get; init; }

    /// <summary>
    /// Gets the stable machine-readable error code, when available.
    /// </summary>
    public string? ErrorCode { get; init; }

    /// <summary>
    /// Gets errors emitted while extracting the report.
    /// </summary>
    public IReadOnlyList<string> Errors { get; init; } = [];

    /// <summary>
    /// Gets warnings emitted while extracting the report.
    /// </summary>
    public IReadOnlyList<string> Warnings { get; init; } = [];

    /// <summary>
    /// Gets the raw archive path for the report.
    /// </summary>
    public string? RawPath { get; init; }

    /// <summary>
    /// Gets the normalized archive path within the output root.
    /// </summary>
    public string? NormalizedPath { get; init; }

    /// <summary>
    /// Gets normalized archive members included with the report.
    /// </summary>
    public IReadOnlyList<PowerBiArchiveMember> Members { get; init; } = [];

    /// <summary>
    /// Gets structured metadata extracted from the report.
    /// </summary>
    public PowerBiStructuredMetadata Metadata { get; init; } = new();
}

/// <summary>
/// Represents one normalized archive member from a PBIX file.
/// </summary>
public sealed record PowerBiArchiveMember
{
    /// <summary>
    /// Gets the raw archive member path.
    /// </summary>
    public required string Path { get; init; }

    /// <summary>
    /// Gets the raw archive member path as recorded in the ZIP table of contents.
    /// </summary>
    public required string RawPath { get; init; }

    /// <summary>
    /// Gets the normalized output-relative path when the member was materialized.
    /// </summary>
    public string? NormalizedPath { get; init; }

    /// <summary>
    /// Gets the error emitted when the member could not be path-normalized.
    /// </summary>
    public string? NormalizationError { get; init; }

    /// <summary>
    /// Gets the compressed size in bytes.
    /// </summary>
    public long CompressedBytes { get; init; }

    /// <summary>
    /// Gets the uncompressed size in bytes.
    /// </summary>
    public long UncompressedBytes { get; init; }
}

/// <summary>
/// Represents metadata extracted from the embedded Power BI model.
/// </summary>
public sealed record PowerBiStructuredMetadata
{
    /// <summary>
    /// Gets extracted model tables.
    /// </summary>
    public IReadOnlyList<PowerBiModelTable> Tables { get; init; } = [];

    /// <summary>
    /// Gets connection hints discovered in the model metadata.
    /// </summary>
    public IReadOnlyList<string> ConnectionHints { get; init; } = [];
}

/// <summary>
/// Represents a table extracted from a Power BI semantic model.
/// </summary>
public sealed record PowerBiModelTable
{
    /// <summary>
    /// Gets the table name.
    /// </summary>
    public required string Name { get; init; }

    /// <summary>
    /// Gets table columns.
    /// </summary>
    public IReadOnlyList<PowerBiNamedItem> Columns { get; init; } = [];

    /// <summary>
    /// Gets table measures.
    /// </summary>
    public IReadOnlyList<PowerBiExpressionItem> Measures { get; init; } = [];

    /// <summary>
    /// Gets table partitions.
    /// </summary>
    public IReadOnlyList<PowerBiExpressionItem> Partitions { get; init; } = [];
}

/// <summary>
/// Represents a named model item.
/// </summary>
public sealed record PowerBiNamedItem
{
    /// <summary>
    /// Gets the item name.
    /// </summary>
    public required string Name { get; init; }
}

/// <summary>
/// Represents a named item with an expression payload.
/// </summary>
public sealed record PowerBiExpressionItem
{
    /// <summary>
    /// Gets the item name.
    /// </summary>
    public required string Name { get; init; }

    /// <summary>
    /// Gets the serialized expression payload.
    /// </summary>
    public string? Expression { get; init; }
}
