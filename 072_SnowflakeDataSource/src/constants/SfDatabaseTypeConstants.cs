/*
 * Names the single supported database type as a string constant.
 */
namespace Snowflake.DataSource.constants;

public static class SfDatabaseTypeConstants
{
    public const string Snowflake = @"Snowflake";
}
