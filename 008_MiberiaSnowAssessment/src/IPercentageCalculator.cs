/*
 * Declares rate, rounding and conversion-rate helpers over double values.
 */
namespace Miberia.Snow.Assessment
{
    public interface IPercentageCalculator
    {
        double GetRate(double totalCount, double successCount);
        double GetRate(double rate);
        double Round(double conversionRate);
        /// <summary>
        /// Also takes an assessment field name besides the counts.
        /// </summary>
        double GetConversionRate(double total, double successCount, string assessmentField);
    }
}
