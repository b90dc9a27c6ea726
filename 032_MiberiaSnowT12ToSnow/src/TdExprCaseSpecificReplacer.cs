/*
 * Drops a CASESPECIFIC or NOT CASESPECIFIC attribute from an expression and returns the inner
 * expression. A PartialDdlFunctionality EWI on its right names which attribute was removed.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdExprCaseSpecificReplacer : TdSingleReplaceAstDelegate<TdExprCaseSpecific, SqlExpr, T12ToSnowReplacerContext>
    {
        protected override SqlExpr NewNode(TdExprCaseSpecific node, T12ToSnowReplacerContext ctx)
        {
            // A present Not marks NOT CASESPECIFIC; its absence means plain CASESPECIFIC.
            var caseSpecificString = node.CaseSpecific.Not.HasValue
                ? "NOT CASESPECIFIC"
                : "CASESPECIFIC";

            base.EwiProcessor.AddEwiDecoration(
                node.Expr, ctx,
                IssueName.PartialDdlFunctionality,
                CommentPos.Right,
                caseSpecificString);

            return node.Expr;
        }
    }
}
