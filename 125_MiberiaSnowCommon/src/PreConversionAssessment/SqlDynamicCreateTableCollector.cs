/*
 * Adds one to DynamicTotalTables for each CREATE TABLE found while the context reports being
 * inside a dynamic SQL block, as tracked by the branch scope visitor.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class SqlDynamicCreateTableCollector : BaseAssessmentCollector<SqlCreateTable, PreConversionAssessmentContext>
    {
        protected override string Key => "DynamicTotalTables";

        protected override bool IsApplicable(SqlCreateTable node, PreConversionAssessmentContext ctx)
        {
            return ctx.IsInsideDynamicSqlBranch;
        }
    }
}
