/*
 * Registers an assessment collector for CURRENT OF clauses that belong to an UPDATE, reported
 * under "UpdateWhereCurrentOfOccurences".
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.PreConversionAssessment;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql.Parser;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.PreConversionAssessment.Cursors
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdUpdateWhereCurrentOfCollector : TdBaseAssessmentCollector<SqlCurrentOf>
    {
        protected override string Key => "UpdateWhereCurrentOfOccurences";

        protected override bool IsApplicable(SqlCurrentOf node, TdPreConversionAssessmentContext ctx)
        {
            // This ancestor test is the counterpart of the DELETE collector, so one CURRENT OF
            // node is taken by whichever statement type encloses it.
            return ctx.GetParents().HasOfType<SqlUpdateStatement>(ctx);
        }
    }
}
