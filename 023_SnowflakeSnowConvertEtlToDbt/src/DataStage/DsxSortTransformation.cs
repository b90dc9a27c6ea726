namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// The `Sort` stage.
/// <see cref="SortKeys"/> is an ordered list: an earlier key has higher precedence in the ORDER BY.
/// </summary>
public class DsxSortTransformation : Models.Transformation
{
    /// <summary>true si las claves de ordenación deben ser únicas.</summary>
    public bool Unique { get; set; }
    /// <summary>
    /// An empty list means no ordering keys. Earlier entries sort first, so reordering the list
    /// changes the generated ORDER BY.
    /// </summary>
    public System.Collections.Generic.IReadOnlyList<Models.Order.OrderSpecifier> SortKeys { get; set; } = System.Array.Empty<Models.Order.OrderSpecifier>();
}
