/*
 * Report field definition for Greenplum, identical to the Pg one. It is exported under its
 * concrete type so GPAssessmentConfig can import it.
 */
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.GPToSnow
{
    [Export(typeof(GPReportFieldDefinition))]
    public class GPReportFieldDefinition : PgReportFieldDefinition
    {
        [ImportingConstructor]
        public GPReportFieldDefinition(IConversionRateModeSelector conversionRateModeSelector) : base(conversionRateModeSelector) { }
    }
}
