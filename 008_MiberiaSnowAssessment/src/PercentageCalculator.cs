/*
 * Converts counts or ratios into percentages rounded to two decimals. GetRate(total, success)
 * divides, scales by 100 and rounds. GetConversionRate also caps the result at 100 and, when it
 * has to cap, reports a PercentageOutOfRange issue through the EWI processor, tagged with the
 * assessment field name.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment;

[Export(typeof(IPercentageCalculator))]
public class PercentageCalculator : IPercentageCalculator
{
    private const double CloseToHundredPercent = 99.99;
    private readonly IEwiProcessor ewiProcessor;
    private const int Precision = 2;
    private const int HundredPercent = 100;

    [ImportingConstructor]
    public PercentageCalculator(IEwiProcessor ewiProcessor)
    {
        this.ewiProcessor = ewiProcessor;
    }

    public double GetRate(double totalCount, double successCount)
    {
        // A total of zero or less gives 0 instead of dividing. A negative ratio is raised to 0.
        // For example, 3 successes out of 4 gives 0.75, and then 75.
        var rate = totalCount > 0 ? Math.Max(successCount / totalCount, 0) : 0;
        return GetRate(rate);
    }

    public double GetRate(double rate)
    {
        return Round(rate * 100);
    }

    public double Round(double conversionRate)
    {
        // For example, 99.996 rounds to 100.00, but the input is below 100, so 99.99 is returned.
        // A result shows as 100 only when the input was at least 100.
        var roundedResult = Math.Round(conversionRate, Precision);
        //If value is rounded floor to 99.99 if is different from current value
        return roundedResult == HundredPercent && conversionRate < HundredPercent
                ? CloseToHundredPercent : roundedResult;
    }

    public double GetConversionRate(double total, double successCount, string assessmentField)
    {
        double conversionRate = GetRate(total, successCount);

        // Happens when the success count exceeds the total: 5 out of 4 gives 125, which is capped
        // to 100 and reported against assessmentField.
        if (conversionRate > HundredPercent)
        {
            conversionRate = HundredPercent;
            ewiProcessor.ProcessEWI(IssueName.PercentageOutOfRange, "-", assessmentField);
        }
        else if (conversionRate < 0)
        {
            conversionRate = 0;
            ewiProcessor.ProcessEWI(IssueName.PercentageOutOfRange, "-", assessmentField);
        }

        return conversionRate;
    }


}
