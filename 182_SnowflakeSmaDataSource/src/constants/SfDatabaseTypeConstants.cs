/*
 * The database type name for Snowflake credentials.
 */
namespace Snowflake.SmaDataSource.constants;

public static class SfDatabaseTypeConstants
{
    public const string Snowflake = "Snowflake";
}
