/*
 * Routes base-16 STRTOL calls whose value is a '0x'-prefixed literal to STRTOL_UDF with their
 * arguments untouched. IsApplicable makes the checks in order: exactly two arguments, then a
 * literal base that parses as 16 once quotes are removed, then a literal value carrying the
 * prefix. This delegate shares the STRTOL key with RSStrtolFunctionReplacer and registers at
 * Lowest priority.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Detects RS <c>STRTOL('0xABC', 16)</c> calls with hex-prefixed literal input and base 16 and
/// reroutes them through the UDF path.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSStrtolHexPrefixedLiteralReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
{
    private const int BaseHexadecimal = 16;

    protected override object SelectionKey => "STRTOL";

    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext ctx)
    {
        var arguments = node.ArgumentList?.Arguments;
        // A null argument sequence, or any count other than two, is rejected before First and Last
        // are read.
        if (arguments is null || arguments.Count != 2)
        {
            return false;
        }
        // The base must be a literal; a quoted '16' and a bare 16 both pass. Non-literal bases and
        // unparsable text end the check with false.
        if (arguments.Last is not SqlArgument baseArgument
            || baseArgument.Expr is not SqlLiteralExpr baseLiteral
            || LiteralEmitterUtils.RemoveQuotes(baseLiteral.Literal?.Text) is not { } baseText
            || !int.TryParse(baseText, out int baseValue)
            || baseValue != BaseHexadecimal)
        {
            return false;
        }
        // A non-literal value, such as a column, is not applicable here even with base 16.
        return (arguments.First as SqlArgument)?.Expr is SqlLiteralExpr valueLiteral && IsHexPrefixed(valueLiteral);
    }

    /// <summary>
    /// The original argument list is passed through, so STRTOL('0xABC', 16) becomes
    /// STRTOL_UDF('0xABC', 16).
    /// </summary>
    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx) =>
        ctx.UdfManager.GetDeploymentLocalUdfInvocation(node, "STRTOL_UDF", node.ArgumentList, ctx);

    private static bool IsHexPrefixed(SqlLiteralExpr literal)
    {
        var text = LiteralEmitterUtils.RemoveQuotes(literal.Literal?.Text);
        // The comparison ignores case, so '0X1f' matches as well as '0x1f'. Null literal text
        // returns false.
        return text is not null && text.StartsWith("0x", StringComparison.OrdinalIgnoreCase);
    }
}
