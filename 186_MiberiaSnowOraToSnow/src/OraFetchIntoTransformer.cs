/*
 * Turns the INTO part of an Oracle FETCH into a JavaScript argument list of the target
 * expressions, the JSArgList that OraFetchStatementTransformer picks out of its postfix results as
 * fetch targets.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraFetchIntoTransformer : OraBaseTransformAstDelegate<SqlFetchStatementInto, OraToJsContext>
    {
        protected override ICompound DefaultValue => Js.ArgList();

        protected override void BeforeChildren(SqlFetchStatementInto node, OraToJsContext ctx)
        {
            // Every INTO target is decorated with the current item instance before its children
            // are transformed.
            foreach (var arg in node.Into.Arguments)
            {
                Decorations.SetDecorationIgnoreUnusableObject(arg, ctx.ItemInstance);
            }
        }

        protected override bool Transform(SqlFetchStatementInto node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            List<JSExpr> args = new List<JSExpr>();
            // Child results keep their source order; each is cast to JSExpr, so a non-expression
            // child throws InvalidCastException.
            for(int i = 0; i < postfixResult.Count; i++)
            {
                args.Add((JSExpr)postfixResult[i]);
            }
            result = Js.ArgList(args);
            return true;
        }
    }
}
