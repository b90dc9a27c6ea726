using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Replacer to manage tranformations related to calculating DATE and TIMESTAMP differences.
/// This replacer only manges scenarios where the right side of the subtruction is an interval. The other scnearios are managed by <see cref="TdValueExpressionPrimaryIntervalReplacer"/>
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdMinusValueExpressionIntervalReplacer
    : TdSingleReplaceAstDelegate<SqlMinus, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    private const string TIMESTAMPDIFFERENCEUDF = "TIMESTAMP_DIFFERENCE_UDF";

    /// <summary>
    /// Literal intervals are excluded here and left to another replacer. Only non-literal interval
    /// expressions on the right-hand side take this route.
    /// </summary>
    protected override bool IsApplicable(SqlMinus node, T12ToSnowReplacerContext context)
    {
        // only applicable to when right is an interval
        return node.Right is SqlValueExpressionInterval sqlValueExpressionInterval
            && sqlValueExpressionInterval.ValueExpressionPrimary is not SqlLiteralExpr;
    }

    protected override SqlFunctionExpr NewNode(SqlMinus node, T12ToSnowReplacerContext ctx)
    {
        // The interval qualifier is mapped to a date-time part name that is passed to the
        // difference function.
        string intervalQualifier = TdToSnowTransformationUtilities.GetIntervalQualifierForDateTime(((SqlValueExpressionInterval)node.Right).IntervalQualifier);
        var result = TdToSnowTransformationUtilities.GetTimestampDiffernceFunctionExpr(node.Left, ((SqlValueExpressionInterval)node.Right).ValueExpressionPrimary, intervalQualifier);
        // The UDF is registered after the call is built, and only when a UdfManager is present.
        ctx.UdfManager?.AddUDF(TIMESTAMPDIFFERENCEUDF, ctx);
        return result;
    }
}
