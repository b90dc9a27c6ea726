/*
 * Three score colour indices; by declared order, Green is 0, Yellow 1, Red 2.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Enums
{
    public enum ScoreColorIndex
    {
        GreenScoreIndex,
        YellowScoreIndex,
        RedScoreScoreIndex
    }
}
