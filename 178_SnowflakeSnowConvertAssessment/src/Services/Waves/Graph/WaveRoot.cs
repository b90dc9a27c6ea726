/*
 * Pairs a wave root's unit id with its isolation flag.
 */
namespace Snowflake.SnowConvert.Assessment.Services.Waves.Graph
{
    internal sealed record WaveRoot(string Id, bool IsIsolated);
}
