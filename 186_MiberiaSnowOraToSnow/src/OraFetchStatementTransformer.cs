/*
 * Rewrites an Oracle FETCH cursor INTO targets statement as a JavaScript expression statement on
 * the cursor object. It applies when the fetch action is a SqlFetchStatementInto. It takes the
 * cursor access and the target argument list from the postfix results and keeps the fetch node's
 * comments on the emitted statement.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraFetchStatementTransformer : OraBaseTransformAstDelegate<SqlFetchStatement, OraToJsContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;
        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;
        protected override bool IsApplicable(SqlFetchStatement delegator, OraToJsContext context)
        {
            return delegator.Action.Value is SqlFetchStatementInto;
        }
        protected override bool Transform(SqlFetchStatement node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            var comments = CommentUtils.CopyNodeComments(node, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);
            JSSingleAccess cursorName = null;
            JSArgList fetchTargets = null;
            // A later JSSingleAccess or JSArgList replaces an earlier one, so the last of each
            // kind wins.
            for (int i = 0; i < postfixResult.Count; i++)
            {
                var res = postfixResult[i];
                if(res is JSSingleAccess memberAccess)
                {
                    cursorName = memberAccess;
                }
                else if(res is JSArgList argList)
                {
                    fetchTargets = argList;
                }
            }

            // For cursor C and targets a, b, the steps below build C.FETCH(a, b) && ([a, b] =
            // C.INTO()); the And makes the destructuring from INTO() run only when FETCH returns a
            // truthy value.
            var intoExpr = Js.Call(Js.ExprMemberAccess(cursorName, "INTO"), Js.ArgList());
            var fetchExpr = Js.Call(Js.ExprMemberAccess(cursorName, "FETCH"), fetchTargets);
            var assignExpr = Js.Assign(Js.ArrayLiteral(fetchTargets.Arguments), AsgOperator.Assign, intoExpr);
            var mergedExpr = Js.And(fetchExpr, assignExpr);

            result = Js.ExpressionStat(mergedExpr, semicolon: true).AddOriginalComments(comments);
            return true;
        }
    }
}
