/*
 * Turns an Oracle BULK COLLECT INTO clause into a JavaScript array literal of its target
 * expressions, keeping child order; an empty array literal serves as DefaultValue.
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
    public class OraPlBulkCollectIntoClauseTransformer : OraBaseTransformAstDelegate<OraPlBulkCollectIntoClause, OraToJsContext>
    {
        protected override ICompound DefaultValue => Js.ArrayLiteral();
        protected override bool Transform(OraPlBulkCollectIntoClause node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            List<JSExpr> args = new List<JSExpr>();
            // Each child result is cast to JSExpr, so a non-expression child throws
            // InvalidCastException.
            for(int i = 0; i < postfixResult.Count; i++)
            {
                args.Add((JSExpr)postfixResult[i]);
            }
            result = Js.ArrayLiteral(args);
            return true;
        }
    }
}
