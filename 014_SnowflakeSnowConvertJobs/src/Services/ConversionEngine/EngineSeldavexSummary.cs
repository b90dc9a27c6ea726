/*
 * Holds output file entries; the processed count is the list length, so Empty reports no processed
 * items.
 */
namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

public sealed record EngineSeldavexSummary(IReadOnlyList<string> OutputFiles)
{
    public static EngineSeldavexSummary Empty { get; } = new([]);

    public int ProcessedFiles => OutputFiles.Count;

    public bool HasProcessedItems => ProcessedFiles > 0;
}
