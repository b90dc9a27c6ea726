/*
 * Finds window and aggregate calls whose OVER clause holds an inline window specification without
 * ORDER BY, and decorates that specification with an expression to order by. Ranking and value
 * functions qualify whenever ORDER BY is missing; the statistical aggregates, COUNT and AVG
 * qualify only when a frame clause is present. FIRST_VALUE and LAST_VALUE order by their own first
 * argument, every other qualifying function by the literal 1.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.Collections.Generic;

namespace Miberia.Snow.Common;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class SqlCompositeFunctionPreProcess : BaseSearchAstDelegate<SqlCompositeFunction, PreProcessContext>
{
    /// <summary>
    /// Keys list the supported functions; the value says whether a missing ORDER BY alone is enough
    /// (true) or a frame clause is also required (false).
    /// </summary>
    private static readonly Dictionary<string, bool> ValidFunctionName = new(StringComparer.OrdinalIgnoreCase)
    {
        {"NTH_VALUE", true},
        {"RANK", true},
        {"DENSE_RANK", true},
        {"ROW_NUMBER", true},
        {"NTILE", true},
        {"PERCENT_RANK", true},
        {"FIRST_VALUE", true},
        {"LAST_VALUE", true},
        {"STDDEV", false},
        {"STDDEV_POP", false},
        {"STDDEV_SAMP", false},
        {"VARIANCE", false},
        {"VAR_SAMP", false},
        {"VAR_POP", false},
        {"COUNT", false},
        {"AVG", false}
    };

    protected override void Visit(SqlCompositeFunction node, PreProcessContext ctx)
    {
        var windowSpecification = TryToGetWindowSpecification(node);
        var functionName = GetFunctionName(node);

        // Unlisted functions, calls without OVER, named windows and specifications that already
        // order rows are left alone.
        if (!IsValidFunction(node) || windowSpecification is null || windowSpecification.OrderByClause.HasValue)
            return;

        var parameterExpr = SqlEmit.Instance.LiteralExpr(
            SqlEmit.Instance.Literal((LiteralValue)1)
        );

        // For example AVG(x) OVER (PARTITION BY y) returns here, AVG(x) OVER (ROWS BETWEEN ...)
        // continues, and RANK() OVER (PARTITION BY y) continues because its flag is true.
        if (!ValidFunctionName.GetValueOrDefault(functionName)
            && !windowSpecification.FrameClause.HasValue)
            return;

        var actualParameterExpr = IsFirstOrLastValue(functionName)
            ? GetFirstParameterExpression(node)
            : parameterExpr;

        Decorations.SetDecorationFunctionRequiresOrderBy(
            windowSpecification,
            ctx.ItemInstance,
            actualParameterExpr
        );
    }

    private static bool IsValidFunction(SqlCompositeFunction node)
        => ValidFunctionName.ContainsKey(GetFunctionName(node));

    private static SqlWindowSpecification? TryToGetWindowSpecification(SqlCompositeFunction node)
    {
        // Only the first OVER post-function is considered.
        var overValue = node.PostFunctions.FirstOrDefault(arg => arg is SqlOverExpression) as SqlOverExpression;

        return overValue?.Expr is SqlWindowNameOrSpecification window 
            && window.NameOrSpec.Value is SqlWindowSpecification spec ? spec : null;
    }

    /// <summary>
    /// Quotes are stripped so a quoted name still matches the case-insensitive dictionary keys.
    /// </summary>
    private static string GetFunctionName(SqlCompositeFunction node)
        => node.GetFunctionName(NameFormat.SimpleQualified).RemoveQuotes();

    /// <summary>
    /// Used only for FIRST_VALUE and LAST_VALUE; a composite argument wrapper is unwrapped so the
    /// decoration holds the bare value expression.
    /// </summary>
    private static SqlExpr GetFirstParameterExpression(SqlCompositeFunction node)
    {
        var functionParameterExpression =
            node
            .GetParameterExpressions().First().GetExpr();

        return functionParameterExpression is SqlCompositeArgument compositeArgument
           ? compositeArgument.Argument.Value
           : functionParameterExpression;
    }
    private static bool IsFirstOrLastValue(string functionName)
        => functionName.Equals("FIRST_VALUE", StringComparison.OrdinalIgnoreCase)
        || functionName.Equals("LAST_VALUE", StringComparison.OrdinalIgnoreCase);

}
