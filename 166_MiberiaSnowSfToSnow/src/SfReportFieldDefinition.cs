/*
 * Exports the Snowflake report field definition, which SfAssessmentConfig imports; it only
 * forwards the conversion rate mode selector.
 */
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SfToSnow
{
    [Export(typeof(SfReportFieldDefinition))]
    public class SfReportFieldDefinition : ReportFieldDefinition
    {
        [ImportingConstructor]
        public SfReportFieldDefinition(IConversionRateModeSelector conversionRateModeSelector) : base(conversionRateModeSelector) { }
    }
}
