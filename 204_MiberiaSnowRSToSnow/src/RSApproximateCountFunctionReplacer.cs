/*
 * Rewrites an approximate count expression into an APPROX_COUNT_DISTINCT call that reuses the
 * original argument list. The expression can arrive as an RSApproximateCountFunction node or as a
 * generic function call named APPROXIMATE COUNT.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.RSToSnow;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Converts RS APPROXIMATE COUNT(DISTINCT ...) aggregates into the Snowflake equivalent
/// without reporting function-migration issues.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSApproximateCountFunctionReplacer : SingleReplaceAstDelegate<SqlExpr, SqlExpr, RSToSnowContext>
{
    /// <summary>
    /// Quotes are stripped from the function name and the match ignores case, so a quoted,
    /// lower-case "approximate count" still qualifies.
    /// </summary>
    protected override bool IsApplicable(SqlExpr node, RSToSnowContext context)
        => node is RSApproximateCountFunction
            || (node is SqlFunctionExpr functionExpr && LiteralEmitterUtils
                .RemoveQuotes(FunctionArgumentUtils.GetFunctionName(functionExpr))
                .Equals("APPROXIMATE COUNT", StringComparison.OrdinalIgnoreCase));

    protected override SqlExpr NewNode(SqlExpr node, RSToSnowContext ctx)
        => Sql.FunctionExpr(
            Sql.SingleNameExpr("APPROX_COUNT_DISTINCT"),
            GetArgumentList(node));

    /// <summary>
    /// Both node shapes accepted by IsApplicable carry their own ArgumentList, so the null branch
    /// is reached only for other node types.
    /// </summary>
    private static SqlArgumentList? GetArgumentList(SqlExpr node) => node switch
    {
        SqlFunctionExpr functionExpr => functionExpr.ArgumentList,
        RSApproximateCountFunction count => count.ArgumentList,
        _ => null,
    };
}
