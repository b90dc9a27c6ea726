/*
 * Processes one DataStage job from its shared processing context into a result.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataFlowStrategy;

public interface IDsxDataFlowStrategy
{
    DsxJobProcessingResult ProcessJob(IDsxJobProcessingContext context);
}
