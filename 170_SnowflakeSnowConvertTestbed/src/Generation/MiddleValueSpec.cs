using System.Text.Json;

using Snowflake.SnowConvert.Results;

using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation
{
    /// <summary>
    /// A constraint-derived value for a specific position within a fixed-width string,
    /// carrying the minimum context needed to splice it in. <see cref="SliceWidth"/> is a plain
    /// nullable bound.
    /// </summary>
    public sealed record MiddleValueSpec(int Position, string Value, int? SliceWidth = null);
}
