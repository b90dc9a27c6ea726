/*
 * Registers an assessment collector for CURRENT OF clauses that belong to a DELETE, reported under
 * "DeleteWhereCurrentOfOccurences".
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
    public class TdDeleteWhereCurrentOfCollector : TdBaseAssessmentCollector<SqlCurrentOf>
    {
        protected override string Key => "DeleteWhereCurrentOfOccurences";

        protected override bool IsApplicable(SqlCurrentOf node, TdPreConversionAssessmentContext ctx)
        {
            // The same SqlCurrentOf node type also appears under UPDATE; this ancestor test keeps
            // only DELETE cases, and TdUpdateWhereCurrentOfCollector takes the UPDATE ones.
            return ctx.GetParents().HasOfType<SqlDelete>(ctx);
        }
    }
}
