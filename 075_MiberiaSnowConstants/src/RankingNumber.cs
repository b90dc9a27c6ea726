/*
 * Holds a 1-to-100 scale and a minimum of 70, stored as double.
 */
namespace Miberia.Snow.Constants;

public static class RankingNumber
{
    public const double EndOfScale = 1;
    public const double TopOfScale = 100;
    public const double MinimumScorePercentage = 70;
}
