/*
 * Keeps every DML error-logging clause not marked IsError for the DmlErrorLoggingClauseCount key;
 * all other handling comes from the inherited collector.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraDmlErrorLoggingClauseCountCollector : OraBaseAssessmentCollector<OraErrorLoggingClause>
    {
        protected override string Key => "DmlErrorLoggingClauseCount";

        protected override bool IsApplicable(OraErrorLoggingClause node, OraPreConversionAssessmentContext ctx)
            => !node.IsError;
    }
}
