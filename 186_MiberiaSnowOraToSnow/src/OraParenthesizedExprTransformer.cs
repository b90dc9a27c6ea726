/*
 * Passes a parenthesized SQL expression through as its first transformed child, so the parentheses
 * add no JavaScript node of their own. The pairing of node and result is then recorded on the
 * context as an interpolated expression decoration.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Js", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class OraParenthesizedExprTransformer : OraBaseTransformAstDelegate<SqlParenthesizedExpr, OraToJsContext>
{
    protected override ICompound DefaultValue => JSDefaults.DefaultExpression;
    public override Miberia.Snow.Common.PriorityLevel SCPriority => PriorityLevel.Medium;
    protected override bool Transform(SqlParenthesizedExpr node,
        ref Zenletia.Common.Tools.Composition.PostfixResult postfixResult, OraToJsContext context,
        out ICompound result)
    {
        // Assumes at least one child result exists; a parenthesized expression with no transformed
        // child would fail on this index.
        result = postfixResult[0];
        context.SaveInterpolatedExpressionDecoration(node, result);

        return true;
    }
}
