/*
 * Holds one contract name, "Spark->Snow", in source-arrow-target form.
 */
namespace Miberia.Snow.Constants.Contracts;

public static class SparkContractNames
{
    public const string SparkToSnow = "Spark->Snow";
}
