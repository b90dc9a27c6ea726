/*
 * Record pairing a cell identifier with a line, both held as strings.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.ArtifactsDependency
{
    public record Location
    {
        public string CellId { get; init; }

        public string Line { get; init; }
    }
}
