/*
 * Turns an argument list into a JavaScript argument list built from the already-transformed child
 * results, keeping their order. With no children it yields an empty list, the same as the default
 * value.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;

namespace Miberia.Snow.OraToSnow.Procedure
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraArgumentListTransformer : OraBaseTransformAstDelegate<SqlArgumentList, OraToJsContext>
    {
        protected override ICompound DefaultValue => Js.ArgList();

        protected override bool Transform(SqlArgumentList node, ref PostfixResult postfixResult, OraToJsContext context,
            out ICompound result)
        {
            var args = new List<JSExpr>();
            for (int i = 0; i < postfixResult.Count; ++i)
            {
                // Each child result must be a JSExpr; the cast throws otherwise.
                args.Add((JSExpr)postfixResult[i]);
            }
            result = Js.ArgList(args);
            return true;
        }
    }
}
