/*
 * Holds a support contact constant shared by the results library.
 */
namespace Snowflake.SnowConvert.Results;

public static class SupportConstants
{
    public const string SupportEmail = "product-support@vendor.example";
}
