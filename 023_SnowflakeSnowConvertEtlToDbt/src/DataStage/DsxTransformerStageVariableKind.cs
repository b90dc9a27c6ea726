/*
 * Kinds a Transformer stage variable can be classified as, including an Unclassifiable option.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

public enum DsxTransformerStageVariableKind
{
    CurrentRow,
    Lagger,
    Accumulator,
    Unclassifiable
}
