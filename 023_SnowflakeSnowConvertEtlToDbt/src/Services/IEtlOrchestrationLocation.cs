/*
 * Exposes the schema and warehouse names used for orchestration tasks.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Services;

public interface IEtlOrchestrationLocation
{
    string TaskSchema { get; }

    string TaskWarehouse { get; }
}
