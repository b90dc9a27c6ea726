/*
 * Transforms an Oracle SQL argument in the Ora->Js pass by passing its already transformed
 * expression straight through, after carrying the ignore-unusable-object marking down to that
 * expression.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;
[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraArgumentTransformer : OraBaseTransformAstDelegate<SqlArgument, OraToJsContext>
{
    protected override ICompound DefaultValue => JSDefaults.DefaultExpression;

    /// <summary>
    /// Runs before the children are transformed, so the inner expression already carries the
    /// marking when it is processed.
    /// </summary>
    protected override void BeforeChildren(SqlArgument node, OraToJsContext ctx)
    {
        if (Decorations.GetDecorationIgnoreUnusableObject(node, ctx.ItemInstance))
            Decorations.SetDecorationIgnoreUnusableObject(node.Expr, ctx.ItemInstance);
    }

    protected override bool Transform(SqlArgument node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
    {
        result = postfixResult[0];
        return true;
    }
}
