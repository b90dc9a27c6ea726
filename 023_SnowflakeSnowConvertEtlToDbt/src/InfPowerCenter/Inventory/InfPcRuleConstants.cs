// Written from its callers (no file of the first commit holds it): InfPcTransformationCollector,
// InfPcWorkflowCollector and InfPcWorkletCollector import it with `using static` and call none of its members.
namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Inventory;

public static class InfPcRuleConstants
{
}
