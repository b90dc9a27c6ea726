/*
 * Converts an Oracle FETCH ... BULK COLLECT INTO statement into one JavaScript call on the cursor
 * object. IsApplicable takes only fetches whose action is a bulk collect, and BeforeChildren lets
 * that action's children be transformed. Transform then reads the cursor access and target list
 * from the postfix results. For a cursor C with targets x, it emits C.FETCH_BULK_COLLECT_INTO(x);
 * with the fetch node's comments attached.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraFetchBulkCollectTransformer : OraBaseTransformAstDelegate<SqlFetchStatement, OraToJsContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        protected override bool IsApplicable(SqlFetchStatement delegator, OraToJsContext context)
        {
            return delegator.Action.Value is OraFetchBulkCollect;
        }

        protected override void BeforeChildren(SqlFetchStatement node, OraToJsContext ctx)
        {
            if (node.Action.HasValue && !(node.Action.Value is OraFetchBulkCollect))
            {
                // Children are skipped only for actions other than bulk collect, so the cursor and
                // targets of a bulk collect reach the postfix results.
                ctx.Visitor.SkipChildren();
            }
        }

        protected override bool Transform(SqlFetchStatement node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            var comments = CommentUtils.CopyNodeComments(node, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);
            JSSingleAccess cursorName = null;
            JSArgList fetchTargets = null;
            // Results are scanned in order and a later match overwrites an earlier one, so the
            // last JSSingleAccess becomes the cursor and the last JSArgList becomes the fetch
            // targets; other result kinds are ignored.
            for (int i = 0; i < postfixResult.Count; i++)
            {
                var res = postfixResult[i];
                if (res is JSSingleAccess memberAccess)
                {
                    cursorName = memberAccess;
                }
                else if (res is JSArgList argList)
                {
                    fetchTargets = argList;
                }
            }

            var intoExpr = Js.ExprMemberAccess(cursorName, "FETCH_BULK_COLLECT_INTO");
            var query = Js.Call(intoExpr, fetchTargets);

            result = Js.ExpressionStat(query, semicolon: true).AddOriginalComments(comments);
            return true;
        }
    }
}
