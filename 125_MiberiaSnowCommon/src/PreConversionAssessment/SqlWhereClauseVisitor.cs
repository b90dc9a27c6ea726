/*
 * Keeps ctx.WhereCounter as the depth of WHERE clauses being visited. It is raised before a
 * clause's children and lowered after them, so nested clauses stack.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.PreConversionAssessment;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class SqlWhereClauseVisitor : BaseAssessmentVisitor<SqlWhereClause, PreConversionAssessmentContext>
{
    protected override void BeforeChildren(SqlWhereClause node, PreConversionAssessmentContext ctx)
    {
        ctx.WhereCounter++;
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(SqlWhereClause node, PreConversionAssessmentContext ctx)
    {
        // This must pair with the increment, or nodes visited after this clause would still count
        // as inside one.
        ctx.WhereCounter--;
        base.AfterChildren(node, ctx);
    }
}
