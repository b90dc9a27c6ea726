using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Enums;
using Miberia.Snow.Common.Interfaces.CaseSensitivity;
using Miberia.Snow.T12ToSnow.Utilities.TdSessionModeHelpers.Collate;

namespace Miberia.Snow.T12ToSnow.Utilities.TdSessionModeHelpers;

/// <summary>
/// Rewrites comparison operands for case sensitivity and reports non-COLLATE rewrites to the
/// context.
/// </summary>
[Export]
public class TdCaseSensitivityReplacerHelper : ICaseSensitivityReplacerHelper
{
    private ICaseSensitivityHelper tdCaseSensitivityHelper;

    [ImportingConstructor]
    public TdCaseSensitivityReplacerHelper(TdCaseSensitivityHelper caseSensitivityNoCollateHelper, TdCaseSensitivityCollateHelper caseSensitivityCollateHelper, TdSessionModeConversionService tdSessionModeConversionService)
    {
        // Assigned before the strategy is chosen so the field is never null, even though
        // SetTdCaseSensitivityHelper overwrites it straight away.
        tdCaseSensitivityHelper = caseSensitivityNoCollateHelper;
        SetTdCaseSensitivityHelper(caseSensitivityNoCollateHelper, caseSensitivityCollateHelper, tdSessionModeConversionService);
    }

    /// <summary>
    /// Call this again after UseCollateForCaseSpecification changes, since the strategy is chosen
    /// only when this runs.
    /// </summary>
    public void SetTdCaseSensitivityHelper(TdCaseSensitivityHelper caseSensitivityNoCollateHelper, TdCaseSensitivityCollateHelper caseSensitivityCollateHelper, TdSessionModeConversionService tdSessionModeConversionService)
    {
        tdCaseSensitivityHelper = tdSessionModeConversionService.UseCollateForCaseSpecification
          ? caseSensitivityCollateHelper
          : caseSensitivityNoCollateHelper;
    }

    /// <summary>
    /// Replaces comparison operands with appropriate case sensitivity transformations.
    /// </summary>
    /// <param name="left">Left operand expression</param>
    /// <param name="right">Right operand expression</param>
    /// <param name="caseSensitivity">The case sensitivity to apply</param>
    /// <returns>Tuple of transformed operands</returns>
    public (SqlExpr, SqlExpr) ReplaceComparisonOperands(
        SqlExpr left,
        SqlExpr right,
        CaseSensitivityEnum caseSensitivity)
    {
        return ReplaceComparisonOperands(left, right, caseSensitivity, null);
    }

    /// <summary>
    /// Replaces comparison operands with appropriate case sensitivity transformations and optional query-level COLLATE tracking.
    /// </summary>
    public (SqlExpr left, SqlExpr right) ReplaceComparisonOperands(
        SqlExpr left,
        SqlExpr right,
        CaseSensitivityEnum caseSensitivity,
        T12ToSnowReplacerContext? context)
    {
        // The originals are kept so IsRtrimRewrite can compare by reference after rewriting.
        var leftOriginal = left;
        var rightOriginal = right;

        // Apply case sensitivity to both operands
        left = tdCaseSensitivityHelper.ApplyCaseSensitivityToExpr(left, caseSensitivity);

        // Determine right operand case sensitivity
        var rightCaseSensitivity = GetRightExprCaseSensitivity(caseSensitivity);
        right = tdCaseSensitivityHelper.ApplyCaseSensitivityToExpr(right, rightCaseSensitivity);

        if (IsRtrimRewrite(leftOriginal, left) || IsRtrimRewrite(rightOriginal, right))
        {
            context?.MarkQueryLevelCollationApplied();
        }

        return (left, right);
    }

    /// <summary>
    /// Replaces a single operand with appropriate case sensitivity transformation.
    /// </summary>
    /// <param name="expr">The expression to replace</param>
    /// <param name="caseSensitivity">The case sensitivity to apply</param>
    /// <returns>Transformed expression</returns>
    public SqlExpr ReplaceSingleExpr(SqlExpr expr, CaseSensitivityEnum caseSensitivity)
    {
        return ReplaceSingleExpr(expr, caseSensitivity, null);
    }

    /// <summary>
    /// Replaces a single operand with appropriate case sensitivity transformation and optional query-level COLLATE tracking.
    /// </summary>
    public SqlExpr ReplaceSingleExpr(SqlExpr expr, CaseSensitivityEnum caseSensitivity, T12ToSnowReplacerContext? context)
    {
        var original = expr;
        expr = tdCaseSensitivityHelper.ApplyCaseSensitivityToExpr(expr, caseSensitivity);

        if (IsRtrimRewrite(original, expr))
        {
            context?.MarkQueryLevelCollationApplied();
        }

        return expr;
    }

    /// <summary>
    /// When one side gets a COLLATE case specification, the right side always gets the
    /// not-case-specific, trailing-space-trimmed collation; other values are used on both sides
    /// unchanged.
    /// </summary>
    private CaseSensitivityEnum GetRightExprCaseSensitivity(CaseSensitivityEnum caseSensitivity)
    {
        return caseSensitivity switch
        {
            CaseSensitivityEnum.CollateEnUsaCasespecific =>
                CaseSensitivityEnum.CollateEnUsaNotCasespecificTruncTradSpace,
            CaseSensitivityEnum.CollateEnUsaNotCasespecific =>
                CaseSensitivityEnum.CollateEnUsaNotCasespecificTruncTradSpace,
            _ =>
                caseSensitivity
        };
    }

    /// <summary>
    /// True for any rewrite that is not a COLLATE function call, which covers both RTRIM and UPPER
    /// with RTRIM.
    /// </summary>
    private static bool IsRtrimRewrite(SqlExpr original, SqlExpr rewritten)
    {
        return !ReferenceEquals(original, rewritten)
               && (rewritten is not SqlFunctionExpr { } fn
                   || !fn.GetNodeName().Equals("COLLATE", StringComparison.OrdinalIgnoreCase));
    }
}
