using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using static Miberia.Snow.T12ToSnow.TdToSnowTransformationUtilities;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Transforms the CAST from a period(timestamp) type to a string type.
/// </summary>
public static class CastPeriodToString
{
    public static bool IsCastPeriodToString(SqlCast node, SqlType type)
    {
        return type.IsTypePeriod() && node.IsTargetString();
    }

    /// <summary>
    /// Keeps the period operand and pads or trims it to the target string type.
    /// </summary>
    public static SqlExpr TransformCastPeriodToString(SqlCast node, T12ToSnowReplacerContext ctx)
    {
        SqlExpr castof = node.ObtainCastOperandExpr();

        // The period operand is passed through without conversion. Only padding or trimming to the
        // target string type is applied.
        var TOVARCHAR = castof;

        TOVARCHAR = node.GetStringCastToLeftOrRpad(TOVARCHAR, ctx);

        // The format comment check runs after padding so it sees the final expression.
        TOVARCHAR = node.CheckIfFormatCommentIsNeeded(TOVARCHAR, ctx);

        return node.RegisterNodeWithComments(SqlType.Text, ctx, ref TOVARCHAR);
    }
}
