/*
 * Returns quantity as a percentage of total, rounded to decimalsQuantity places.
 */
namespace Snowflake.SnowConvert.SparkCommon.Utils;

public static class CalculatorUtils
{
    public static double CalculatePercentage(double quantity, double total, int decimalsQuantity = 2)
    {
        if (total == 0)
        {
            return 0;
        }

        // E.g. 1 of 3 gives 33.33; a zero total has already returned 0.
        return Math.Round((quantity / total) * 100, decimalsQuantity);
    }
}
