using System.Linq;
using System.Text.Json;

using Snowflake.SnowConvert.Results;

using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation
{
    /// <summary>
    /// The unbounded counterpart to <see cref="MiddleValueSpec"/>: a segment measured from the
    /// END of a value, for when the string's end is known but its length is not (e.g. from
    /// <c>RIGHT(col, k) = seg</c>). <see cref="ValueDomain"/> optionally carries the column's
    /// known value domain.
    /// </summary>
    public sealed record StringSegmentSpec(int OffsetFromEnd, int Width, string? ValueDomain = null);
}
