/*
 * Three generation phases: reading state, generating values and writing tables.
 */
namespace Snowflake.SnowConvert.Testbed.Generation;

public enum GeneratePhase
{
    ReadingState = 0,
    GeneratingValues = 1,
    WritingTables = 2,
}
