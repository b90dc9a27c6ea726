using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Single correlation discovered inside the WHERE condition of an OUTER APPLY's
/// inner SELECT. Bundles, for downstream code generation, the qualified inner
/// column (e.g. <c>SRC.POLICY_ID</c>), the resulting unqualified column name
/// (e.g. <c>POLICY_ID</c>) and the outer expression it points to.
/// </summary>
internal readonly struct ApplyCorrelation
{
    /// <summary>
    /// No validation is done. The classifier only builds this after checking that the inner
    /// expression is an inner-alias column and the outer expression has no inner-alias qualifier.
    /// </summary>
    public ApplyCorrelation(SqlExpr innerColExpr, string innerColName, SqlExpr outerExpr)
    {
        InnerColExpr = innerColExpr;
        InnerColName = innerColName;
        OuterExpr = outerExpr;
    }

    /// <summary>The left-hand expression of the equality, e.g. <c>SRC.POLICY_ID</c>.</summary>
    public SqlExpr InnerColExpr { get; }

    /// <summary>The column name without qualifier, e.g. <c>POLICY_ID</c>.</summary>
    public string InnerColName { get; }

    /// <summary>The right-hand expression of the equality, e.g. <c>B.PolicyID</c>.</summary>
    public SqlExpr OuterExpr { get; }
}
