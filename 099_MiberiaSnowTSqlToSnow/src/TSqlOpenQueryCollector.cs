/*
 * Flags OPENQUERY calls for the pre-conversion assessment. The base collector visits each
 * table-valued function call node and asks IsApplicable whether it is an OPENQUERY call. Matching
 * calls are recorded under the critical-statement label that CriticalStatementToCollect returns.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.PreConversionAssessment.BaseCollectors;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlOpenQueryCollector : BaseCriticalStatementForReviewingCollector<SqlTableValuedFunctionCall>
    {
        [ImportingConstructor]
        public TSqlOpenQueryCollector([Import(typeof(ICriticalStatementsForReviewingCalculator))] ICriticalStatementsForReviewingCalculator calculator)
            : base(calculator)
        {
        }

        protected override string CriticalStatementToCollect(PreConversionAssessmentContext context)
        {
            return "OPENQUERY";
        }

        protected override bool IsApplicable(SqlTableValuedFunctionCall node, PreConversionAssessmentContext ctx)
        {
            // The name is compared in its InvariantAlphaOnly form with case ignored, so a call
            // written as openquery or OpenQuery matches as well.
            return string.Equals(
                node.Name.GetName(NameFormat.InvariantAlphaOnly),
                "OPENQUERY",
                StringComparison.OrdinalIgnoreCase);
        }
    }
}
