/*
 * Counts CREATE TRIGGER statements as out-of-scope code units in the pre-conversion assessment,
 * supplying the keys under which the base collector records their number and line count.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class SqlCreateTriggerCollector : SqlOutOfScopeCodeUnitCollector<SqlCreateTrigger, PreConversionAssessmentContext>
    {
        /// <summary>
        /// Every trigger uses the same fixed keys, whatever the node or context.
        /// </summary>
        protected override string GetNumberOfCodeUnitsKey(SqlCreateTrigger node, PreConversionAssessmentContext context)
        {
            return "Triggers";
        }

        protected override string GetLinesOfCodeKey(SqlCreateTrigger node, PreConversionAssessmentContext context)
        {
            return "TriggerLinesOfCode";
        }
    }
}
