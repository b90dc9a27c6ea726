/*
 * Names four Snowflake resolution policies with explicit values 0 to 3; each assessment command
 * here picks MetadataPreferred.
 */
namespace Snowflake.SnowConvert.Cli.Commands
{
    public enum SnowflakeResolutionPolicy
    {
        Required = 0,
        MetadataPreferred = 1,
        LocalMetadataOptional = 2,
        None = 3,
    }
}
