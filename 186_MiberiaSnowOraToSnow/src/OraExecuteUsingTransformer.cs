/*
 * Turns the USING bind list of an EXECUTE IMMEDIATE into a JavaScript array literal, holding each
 * argument's transformed expression in postfix order. The execute transformer later passes this
 * array to EXEC. The default value is an empty array.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using static Miberia.Snow.Common.Delegates.BasePostfixTransformAstDelegate<Miberia.AnsiSql.AST.SqlUsing, Miberia.Snow.OraToSnow.OraToJsContext>;

namespace Miberia.Snow.OraToSnow
{
	[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
	public class OraExecuteUsingTransformer : OraBaseTransformAstDelegate<SqlUsing, OraToJsContext>
	{
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override ICompound DefaultValue => Js.ArrayLiteral();

        protected override bool IsApplicable(SqlUsing delegator, OraToJsContext context)
        {
            // Handles only USING clauses whose parent is an execute body with USING.
            return context.Parent is SqlExecuteBodyUsing;
        }

        protected override bool Transform(SqlUsing node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            // First generate a array to can be used as is
            var actualizedArguments = new List<JSExpr>();
            for (int i = 0; i < postfixResult.Count; i++)
            {
                // Each child result must be a JSExpr, because any other compound type makes this
                // cast throw.
                actualizedArguments.Add((JSExpr)postfixResult[i]);
            }

            result = Js.ArrayLiteral(actualizedArguments);

            return true;
        }
    }
}
