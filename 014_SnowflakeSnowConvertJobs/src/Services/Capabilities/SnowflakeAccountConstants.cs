/*
 * Names used to read a Snowflake account's capabilities column and its snowconvert_ai property.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Capabilities;

public static class SnowflakeAccountConstants
{
    public const string CapabilitiesColumnName = "capabilities";
    public const string SnowconvertAiPropertyName = "snowconvert_ai";
}
