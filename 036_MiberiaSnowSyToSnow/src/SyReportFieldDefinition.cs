/*
 * Sybase report field definition. It only forwards the conversion-rate mode selector to the
 * inherited T-SQL definition.
 */
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment;
using Miberia.Snow.TSqlToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SyToSnow
{
    [Export(typeof(SyReportFieldDefinition))]
    public class SyReportFieldDefinition : TSqlReportFieldDefinition
    {
        [ImportingConstructor]
        public SyReportFieldDefinition(IConversionRateModeSelector conversionRateModeSelector) : base(conversionRateModeSelector) {}
    }
}
