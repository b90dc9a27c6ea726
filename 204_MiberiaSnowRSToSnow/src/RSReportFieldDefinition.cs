/*
 * Reuses the PostgreSQL report field definition for RedShift. It is exported under its own type
 * and passes the composed conversion-rate mode selector to the base.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.RSToSnow
{
    [Export(typeof(RSReportFieldDefinition))]
    public class RSReportFieldDefinition : PgReportFieldDefinition
    {
        #region Constructors

        [ImportingConstructor]
        public RSReportFieldDefinition(IConversionRateModeSelector conversionRateModeSelector)
            : base(conversionRateModeSelector)
        {
        }

        #endregion Constructors
    }
}
