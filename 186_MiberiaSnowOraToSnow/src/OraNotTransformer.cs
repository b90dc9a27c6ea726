/*
 * Emits the logical negation of the single transformed operand, so NOT x becomes !x, and records
 * it as the node's interpolated-expression decoration.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Script.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraNotTransformer : OraBaseTransformAstDelegate<SqlNot, OraToJsContext>
{
    protected override ICompound DefaultValue => JSDefaults.DefaultExpression;

    protected override bool Transform(SqlNot node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
    {
        // The only child must be a JSExpr, or the cast throws.
        var expression = (JSExpr)postfixResult[0];
        result = Js.Not(expression);
        context.SaveInterpolatedExpressionDecoration(node, result);
        return true;
    }
}
