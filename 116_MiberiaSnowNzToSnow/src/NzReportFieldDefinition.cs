/*
 * Netezza report field definition that passes the conversion rate mode selector to the PostgreSQL
 * one, adding nothing else.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.NzToSnow
{
    [Export(typeof(NzReportFieldDefinition))]
    public class NzReportFieldDefinition : PgReportFieldDefinition
    {
        [ImportingConstructor]
        public NzReportFieldDefinition(IConversionRateModeSelector conversionRateModeSelector) : base(
            conversionRateModeSelector)
        {
        }
    }
}
