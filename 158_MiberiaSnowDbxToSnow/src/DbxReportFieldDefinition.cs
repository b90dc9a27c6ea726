/*
 * Spark report field definition exported by concrete type for DbxAssessmentConfig, with the
 * conversion rate mode selector passed to the base.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.SparkToSnow;

namespace Miberia.Snow.DbxToSnow
{
    [Export(typeof(DbxReportFieldDefinition))]
    public class DbxReportFieldDefinition : SparkReportFieldDefinition
    {
        [ImportingConstructor]
        public DbxReportFieldDefinition(IConversionRateModeSelector conversionRateModeSelector)
            : base(conversionRateModeSelector)
        {
        }

        /// <summary>
        /// The report's conversion rate field is the LoC one.
        /// </summary>
        protected override string ConversionRate => "LoCConversionRate";
    }
}
