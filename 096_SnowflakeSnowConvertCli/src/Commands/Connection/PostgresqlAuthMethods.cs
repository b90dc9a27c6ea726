/*
 * Defines the only auth method identifier declared for Postgresql, "standard".
 */
namespace Snowflake.SnowConvert.Cli.Commands.Connection;

public static class PostgresqlAuthMethods
{
    public const string Standard = "standard";
}
