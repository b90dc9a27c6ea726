/*
 * Adds nothing to ReportFieldDefinition. It only exports it under its own type and passes the
 * conversion-rate mode selector on to the base.
 */
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.DrToSnow
{
    [Export(typeof(DrReportFieldDefinition))]
    public class DrReportFieldDefinition : ReportFieldDefinition
    {
        [ImportingConstructor]
        public DrReportFieldDefinition(
            IConversionRateModeSelector conversionRateModeSelector)
            : base(conversionRateModeSelector)
        { }}
}
