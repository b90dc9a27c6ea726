/*
 * Converts a SQL IN predicate into a JavaScript array includes call. The first transformed child
 * is the value being searched for; every later expression child becomes an array member. For NOT
 * IN, the call is wrapped in a logical not. An interpolated-expression decoration is saved for the
 * node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using static Zenletia.JavaScript.AST.JSEmitExt;
using static Miberia.AnsiSql.AST.SqlEmit;


namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]

    public class OraInPredicateTransformer : OraBaseTransformAstDelegate<SqlInPredicate, OraToJsContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override ICompound DefaultValue => JSDefaults.DefaultExpression;

        protected override bool Transform(SqlInPredicate node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            // Assumes the searched value is the first child; the cast throws if it is not an
            // expression.
            var searchedValue = (JSExpr)postfixResult[0];
            var members = new List<JSExpr>();
            for (int i = 1; i < postfixResult.Count; i++)
            {
                // Children that are not JSExpr are skipped. An empty list yields [].includes(x),
                // which is always false.
                if (postfixResult[i] is JSExpr jSExpr)
                    members.Add(jSExpr);
            }

            var jsArray = Js.ArrayLiteral(members);

            var jsIncludes = Js.ExprMemberAccess(jsArray, "includes");
            var jsArgumentList = Js.ArgList(searchedValue);
            var jsCall = Js.Call(jsIncludes, jsArgumentList);

            // Example: x IN (1, 2) becomes [1, 2].includes(x), and x NOT IN (1, 2) becomes ![1,
            // 2].includes(x).
            result = node.Not.HasValue ? Js.Not(jsCall) : jsCall;

            context.SaveInterpolatedExpressionDecoration(node, result);

            return true;
        }
    }
}
