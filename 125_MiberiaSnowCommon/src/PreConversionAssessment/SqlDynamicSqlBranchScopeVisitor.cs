/*
 * Brackets every dynamic SQL block with EnterDynamicSqlBranch and ExitDynamicSqlBranch calls on
 * the shared context, marking where dynamic SQL begins and ends.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class SqlDynamicSqlBranchScopeVisitor
        : BaseAssessmentVisitor<SqlDynamicSqlBlockExpr, PreConversionAssessmentContext>
    {
        protected override void AlwaysOnEnter(SqlDynamicSqlBlockExpr node, PreConversionAssessmentContext ctx)
        {
            ctx.EnterDynamicSqlBranch();
        }
        /// <summary>
        /// AlwaysOnExit runs whether or not IsApplicable holds, so the exit call is not skipped.
        /// </summary>
        protected override void AlwaysOnExit(SqlDynamicSqlBlockExpr node, PreConversionAssessmentContext ctx)
        {
            ctx.ExitDynamicSqlBranch();
        }
    }
}
