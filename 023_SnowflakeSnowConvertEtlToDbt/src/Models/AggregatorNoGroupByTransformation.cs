using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// An aggregate with no GROUP BY. Output columns named in ConstantPassthroughColumnNames are
/// selected outside the aggregate.
/// </summary>
public class AggregatorNoGroupByTransformation : AggregatorTransformation
{
    /// <summary>
    /// Names of <see cref="AggregatorTransformation.OutputColumns"/> entries that originate
    /// from a DT_EXPR cast wrapping a source column — i.e. the value never passes through
    /// an aggregate function in the SSIS dataflow, so the transformation must select them as
    /// regular columns, not inside the GROUP BY-less aggregate.
    /// </summary>
    public IReadOnlySet<string> ConstantPassthroughColumnNames { get; set; } =
        new HashSet<string>();
}
