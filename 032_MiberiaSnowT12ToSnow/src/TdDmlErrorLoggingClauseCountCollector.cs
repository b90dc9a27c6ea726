/*
 * Counts DML error-logging clauses, the TdLoggingErrors nodes, under "DmlErrorLoggingClauseCount",
 * leaving out nodes flagged IsError.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdDmlErrorLoggingClauseCountCollector : TdBaseAssessmentCollector<TdLoggingErrors>
    {
        protected override string Key => "DmlErrorLoggingClauseCount";

        protected override bool IsApplicable(TdLoggingErrors node, TdPreConversionAssessmentContext ctx)
        {
            // base.IsApplicable is not consulted, so any clause that is not an error node
            // qualifies.
            return !node.IsError;
        }
    }
}
