/*
 * Hv report field definition for Spark, exported for SparkAssessmentConfig to import.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.HvToSnow;

namespace Miberia.Snow.SparkToSnow;

[Export(typeof(SparkReportFieldDefinition))]
public class SparkReportFieldDefinition : HvReportFieldDefinition
{
    [ImportingConstructor]
    public SparkReportFieldDefinition(IConversionRateModeSelector conversionRateModeSelector) : base(conversionRateModeSelector)
    {
    }

    /// <summary>
    /// Names the conversion-rate field the report reads.
    /// </summary>
    protected override string ConversionRate => "LoCConversionRate";
}
