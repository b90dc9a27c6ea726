/*
 * Two stages of table generation: value generation and assembly.
 */
namespace Snowflake.SnowConvert.Testbed.Generation;

public enum TableGenerationStage
{
    ValueGeneration = 0,
    Assembly = 1,
}
