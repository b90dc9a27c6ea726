/*
 * Pairs the valid file paths with the invalid files, each carrying its own reason.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Etl;

public sealed record EtlClassificationResult(
    IReadOnlyList<string> ValidFiles,
    IReadOnlyList<EtlInvalidFile> InvalidFiles
);
