/*
 * Converts the INTO target list of a SELECT body into a JavaScript array literal of the
 * transformed targets. Each target is decorated before it is visited.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.JavaScript.AST;
using System.Collections.Generic;

using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.Delegates;
using Miberia.Snow.Common;

using System.ComponentModel.Composition;
using static Miberia.Snow.Common.JSDefaults;

namespace Miberia.Snow.OraToSnow.Procedure.SqlStatements;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraIntoTransformer : OraBaseTransformAstDelegate<SqlInto, OraToJsContext>
{
    /// <summary>
    /// The fallback is an array literal built from null rather than from a list.
    /// </summary>
    protected override ICompound DefaultValue => Js.ArrayLiteral(null);

    /// <summary>
    /// Applies only when the INTO list belongs directly to a SELECT body.
    /// </summary>
    protected override bool IsApplicable(SqlInto delegator, OraToJsContext context)
        => context.Parent is SqlSelectBody;

    /// <summary>
    /// This runs before the arguments are transformed, so each argument already carries the
    /// decoration tied to ctx.ItemInstance when it is visited.
    /// </summary>
    protected override void BeforeChildren(SqlInto node, OraToJsContext ctx)
    {
        foreach(var arg in node.Arguments)
            Decorations.SetDecorationIgnoreUnusableObject(arg, ctx.ItemInstance);
    }

    protected override bool Transform(SqlInto node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
    {
        // Entries are cast to JSExpr in order, so an array index matches the target's position in
        // the INTO list.
        List<JSExpr> exprs = new();
        for (int i = 0; i < postfixResult.Count; i++)
            exprs.Add((JSExpr)postfixResult[i]);

        result = Js.ArrayLiteral(exprs);
        return true;
    }
}
