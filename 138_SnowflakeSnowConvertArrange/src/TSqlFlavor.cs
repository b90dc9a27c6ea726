/*
 * Supported T-SQL dialects; explicit numbers pin each case's integer value regardless of order.
 */
namespace Snowflake.SnowConvert.Arrange;

public enum TSqlFlavor
{
    SqlServer = 0,
    AzureSynapse = 1,
}
