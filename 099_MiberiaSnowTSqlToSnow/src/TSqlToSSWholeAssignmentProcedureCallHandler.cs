/*
 * Handles a T-SQL statement recognized as a whole-assignment procedure call shape and admitted for
 * the current context. The statement is replaced with one statement built from a SELECT-form call.
 * When that build yields null, the original statement is kept and decorated above with a
 * calls-inside-queries issue.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlStatHandler))]
    public class TSqlToSSWholeAssignmentProcedureCallHandler : TSqlStatHandler
    {
        public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        {
            if (!TSqlWholeAssignmentCallShape.TryRecognize(node, out var call))
                return false;

            return TSqlWholeAssignmentCallShape.IsAdmitted(call, context);
        }

        protected override SqlStat[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
        {
            var targetExpr = TSqlWholeAssignmentCallShape.TryBuildSelectCall(node, ctx);
            // A null build means no replacement, so the node is returned unchanged; the decoration
            // is skipped if no EWI processor is set.
            if (targetExpr is null)
            {
                ewiProcessor?.AddEwiDecoration(node,
                    ctx,
                    IssueName.CallsInsideQueries,
                    Zenletia.Common.AST.CommentPos.Above,
                    "CALLING PROCEDURES INSIDE QUERIES");
                return [node];
            }

            return [Sf.Stat(targetExpr, true)];
        }
    }
}
