/*
 * Adds one to DynamicTotalViews for each CREATE VIEW found while the context reports being inside
 * a dynamic SQL block, as tracked by the branch scope visitor.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class SqlDynamicCreateViewCollector : BaseAssessmentCollector<SqlCreateView, PreConversionAssessmentContext>
    {
        protected override string Key => "DynamicTotalViews";

        protected override bool IsApplicable(SqlCreateView node, PreConversionAssessmentContext ctx)
        {
            return ctx.IsInsideDynamicSqlBranch;
        }
    }
}
