/*
 * Flags AS clauses inside a Redshift PIVOT/UNPIVOT IN clause with the
 * NonSqlAssignmentInPivotClause issue. IsApplicable decides which nodes qualify by checking their
 * ancestors, and IssueToApply names the issue for the base class.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.RS.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSPivotingInClauseReplacer : BaseCommentOutEwiReplacer<SqlAsClause, RSToSnowContext>
    {
        protected override bool IsApplicable(SqlAsClause node, RSToSnowContext context)
        {
            if (!context.GetParents().HasOfType<RSPivotingInClause>(context))
            {
                return false;
            }

            var columnAlias = context.GetParents().FirstOfType<SqlExprAlias>(context);
            var pivotUnpivotQuery = context.GetParents().FirstOfType<RSPivotUnPivotQuery>(context);
            // A null alias or a non-literal alias expression gives false. The property pattern
            // also matches when there is no RSPivotUnPivotQuery ancestor or its keyword is not
            // Pivot, so only a PIVOT ancestor suppresses the issue.
            return columnAlias?.Expr is SqlLiteralExpr && pivotUnpivotQuery is not {PivotUnpivotkeyword.Kind: Miberia.AnsiSql.AST.Keyword.Pivot};
        }

        protected override IssueName IssueToApply(SqlAsClause node, RSToSnowContext ctx)
        {
            return IssueName.NonSqlAssignmentInPivotClause;
        }
    }
}
