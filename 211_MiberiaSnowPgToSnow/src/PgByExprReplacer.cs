/*
 * Applies BaseCommentOutEwiReplacer to BY expressions only when they lie under a PgForRangeBody,
 * for the GP, Nz, Pg and RS to Snow contracts. A matching node gets ByExpressionNotSupported with
 * the single argument "BY EXPR".
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using static Miberia.AnsiSql.AST.SqlEmit;
using static Miberia.Pg.Sql.Ast.PgEmit;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgByExprReplacer : BaseCommentOutEwiReplacer<SqlByExpr, PgToSnowContext>
    {
        protected override bool IsApplicable(SqlByExpr node, PgToSnowContext context)
        {
            // Searches all ancestors, not just the parent, so a BY nested deeper inside the range
            // body also qualifies.
            return context.GetParents().HasOfType<PgForRangeBody>(context);
        }

        protected override Snow.Issues.IssueName IssueToApply(SqlByExpr node, PgToSnowContext ctx)
        {
            return IssueName.ByExpressionNotSupported;
        }

        protected override string[] EwiArguments(SqlByExpr node, PgToSnowContext ctx)
        {
            return new string[] { "BY EXPR" };
        }
    }
}
