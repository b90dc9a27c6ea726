/*
 * Immutable identity of one stage within a DataStage job.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Services;

public sealed record DataStageCodeUnitPart(
    string StageId,
    string Name,
    string PartType
);
