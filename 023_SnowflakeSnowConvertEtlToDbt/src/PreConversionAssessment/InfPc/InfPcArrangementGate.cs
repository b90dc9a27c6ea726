/*
 * Maps the number of primary units to a collection decision: zero is skipped silently, exactly one
 * is collected, and any other count is skipped as unarranged.
 */
namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.InfPc;

public static class InfPcArrangementGate
{
    public enum InfPcCollectionDecision
    {
        Collect,
        SkipSilently,
        SkipUnarranged
    }

    public static InfPcArrangementGate.InfPcCollectionDecision Evaluate(int primaryCount) => primaryCount switch
    {
        0 => InfPcCollectionDecision.SkipSilently,
        1 => InfPcCollectionDecision.Collect,
        _ => InfPcCollectionDecision.SkipUnarranged,
    };
}
