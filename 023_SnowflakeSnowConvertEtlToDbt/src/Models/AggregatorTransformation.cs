/*
 * Adds ordering specifiers, group-by columns and an owning package to Transformation. The two
 * collections start empty, so they can be enumerated without null checks, while OwningPackage
 * stays null until it is set.
 */
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

public class AggregatorTransformation : Transformation
{
    public IReadOnlyList<OrderSpecifier> OrderSpecifiers { get; set; } = Array.Empty<OrderSpecifier>();
    public List<Column> GroupByColumns { get; set; } = new List<Column>();
    public string OwningPackage { get; set; }
}
