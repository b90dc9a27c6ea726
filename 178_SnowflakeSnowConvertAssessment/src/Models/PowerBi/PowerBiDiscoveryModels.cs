namespace Snowflake.SnowConvert.Assessment.Models.PowerBi;

/// <summary>
/// Serialized or compared by name elsewhere, so member names should be kept stable.
/// </summary>
public enum PowerBiUnitAction
{
    Created,
    Updated
}

/// <summary>
/// Error means the file could not be read but metadata and counts are still filled. Unsupported
/// means the report format is too old and is resolved by re-saving it, not by retrying.
/// </summary>
public enum PowerBiExtractionStatus
{
    /// <summary>
    /// Report wiring (relationships, visuals) was successfully read from a .pbit file.
    /// </summary>
    Extracted,

    /// <summary>
    /// A file-level error prevented extraction. Extraction results are empty/null but
    /// basic file metadata and counts are always populated.
    /// </summary>
    Error,

    /// <summary>
    /// This report's format predates the layout the extractor can read. Upgrade the
    /// report in Power BI Desktop (File → Save As) and re-run.
    /// </summary>
    Unsupported
}

/// <summary>
/// Outcome of the flat-semantic-model enrichment stage (<c>powerbi-enrich</c>) for one
/// unit (ADR-027). Written under the <c>enrichment</c> key of
/// <c>modelExtraction.json</c> and as top-level columns of <c>modelExtraction.csv</c>.
/// </summary>
public enum PowerBiEnrichmentStatus
{
    /// <summary>
    /// The resulting semantic model is flat (zero or one relationship) and carries
    /// no unsupported DAX features — the layout the rest of the pipeline supports.
    /// </summary>
    Succeeded,

    /// <summary>
    /// Enrichment could not make the model flat (the object count exceeds the
    /// relationship cap), failed, or the unit could no longer be extracted from the
    /// source file.
    /// </summary>
    Failed
}
