namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Describes where an Oracle hierarchical pseudo-operator occurs while converting Oracle
/// <c>CONNECT BY</c>/<c>START WITH</c> queries into Snowflake
/// <c>WITH RECURSIVE ... SELECT</c> queries.
/// </summary>
[System.Flags]
public enum OraHierarchicalLevelFlags
{
    /// <summary>
    /// Flags combine, for example a hierarchical operator inside an aggregate in the select list
    /// gives InProjection | InRowCollapsingAggregate = 3.
    /// </summary>
    None = 0,
    InProjection = 1 << 0,
    InRowCollapsingAggregate = 1 << 1,
    InWindowedExpression = 1 << 2,
    /// <summary>
    /// Within CONNECT BY the operator refers to the recursive step, so it needs different handling
    /// from its use in the projection.
    /// </summary>
    InConnectByCondition = 1 << 3,
    InAdditiveOperand = 1 << 4,
}
