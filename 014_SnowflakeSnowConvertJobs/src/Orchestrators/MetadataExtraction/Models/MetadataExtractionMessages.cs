namespace Snowflake.SnowConvert.Jobs.Orchestrators.MetadataExtraction.Models;

/// <summary>
/// Step id compared as a string, so it must match the pipeline's id exactly.
/// </summary>
public static class MetadataExtractionMessages
{
    /// Step id emitted by the metadata-extraction pipeline.
    public const string ExtractMetadata = "extractMetadata";
}
