/*
 * Turns an Oracle ELSE branch into a JS else whose block holds every transformed child statement
 * in order. Each child result is cast to JSStat, so a non-statement result throws. An empty branch
 * yields an empty block, and the default value is an else over the default statement.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraElseTransformer : OraBaseTransformAstDelegate<SqlElse, OraToJsContext>
    {
        protected override ICompound DefaultValue => Js.Else(JSDefaults.DefaultStatement);

        protected override bool Transform(SqlElse node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            var blockBldr = new List<JSStat>();
            for (int i = 0; i < postfixResult.Count; i++)
            {
                blockBldr.Add((JSStat)postfixResult[i]);
            }

            var blockResult = Js.Block(blockBldr);

            result = Js.Else(blockResult);

            return true;
        }
    }
}
