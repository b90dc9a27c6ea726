/*
 * Shared string constant: the lowercase text form of boolean true.
 */
namespace Snowflake.SnowConvert.Cli.Infrastructure.Constants;

public static class ScaiConversionEngineConstants
{
    public const string BooleanTrueValue = "true";
}
