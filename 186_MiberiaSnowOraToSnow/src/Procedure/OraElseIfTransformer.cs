/*
 * Builds a JavaScript else-if from an ELSIF branch by wrapping an if, with the branch condition
 * and body, inside an else.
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
    public class OraElseIfTransformer : OraBaseTransformAstDelegate<SqlElseIf, OraToJsContext>
    {
        protected override ICompound DefaultValue => Js.Else(Js.If(JSDefaults.DefaultCondition, Js.Block()));

        protected override bool Transform(SqlElseIf node, ref PostfixResult postfixResult, OraToJsContext context,
            out ICompound result)
        {
            // Stays as the placeholder condition if no child result is an expression.
            JSExpr condition = JSDefaults.DefaultCondition;
            
            var statements = new List<JSStat>();
            for (int i = 0; i < postfixResult.Count; ++i)
            {
                var current = postfixResult[i];

                // Child results are split by kind. An expression becomes the condition, and a
                // later one replaces an earlier one. Statements are kept in order for the block,
                // and anything else is dropped.
                if (current is JSExpr expr)
                {
                    condition = expr;
                    continue;
                }
                if (current is JSStat stat)
                {
                    statements.Add(stat);
                }
            }
            
            result = Js.Else(Js.If(condition, Js.Block(statements)));
            return true;
        }
    }
}
