/*
 * Vertica report field definition that appends its own CSV fields to the list it is given. It
 * passes the conversion rate mode selector to the base and is exported as its own type so
 * VtAssessmentConfig can import it.
 */
using Miberia.Snow.Assessment;
using System.Collections.Generic;  
using System.ComponentModel.Composition; 

namespace Miberia.Snow.VtToSnow
{
    [Export(typeof(VtReportFieldDefinition))]
    public class VtReportFieldDefinition : ReportFieldDefinition
    {
        [ImportingConstructor]
        public VtReportFieldDefinition(IConversionRateModeSelector conversionRateModeSelector)
          : base(conversionRateModeSelector)
        {
        }

        /// <summary>
        /// Appends twelve keys: ten for external tables and two complexity counters, each starting
        /// at the string "0". They land in the list in call order, so reordering these calls
        /// reorders the fields.
        /// </summary>
        protected override void InitializeFields(List<IAssessmentKey> csvFields)
        {
            // Vt External Table Fields
            csvFields.Add(new AssessmentKey("ExternalTableObjectConversionRate", "0"));
            csvFields.Add(new AssessmentKey("ExternalTableCharacterConversionRate", "0"));
            csvFields.Add(new AssessmentKey("ExternalTableLoCConversionRate", "0"));
            csvFields.Add(new AssessmentKey("ExternalTableFullyConvertedOccurrences", "0"));
            csvFields.Add(new AssessmentKey("ExternalTableTotalOccurrences", "0"));
            csvFields.Add(new AssessmentKey("ExternalTableTotalParsingErrors", "0"));
            csvFields.Add(new AssessmentKey("ExternalTableTotalConversionErrors", "0"));
            csvFields.Add(new AssessmentKey("ExternalTableTotalWarnings", "0"));
            csvFields.Add(new AssessmentKey("ExternalTableTotalCharacters", "0"));
            csvFields.Add(new AssessmentKey("ExternalTableTotalLinesOfCode", "0"));
            
            // Vt Complexity cells
            csvFields.Add(new AssessmentKey("CC_UNSUPPORTED_EXPR_UDF_COUNT", "0"));
            csvFields.Add(new AssessmentKey("CC_UNSUPPORTED_EXPR_NONDET_COUNT", "0"));
        }
    }
}
