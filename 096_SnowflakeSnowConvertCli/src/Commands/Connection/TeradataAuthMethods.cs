/*
 * Defines the two auth method identifiers for Teradata connections: "standard" and "ldap".
 */
namespace Snowflake.SnowConvert.Cli.Commands.Connection;

public static class TeradataAuthMethods
{
    public const string Standard = "standard";
    public const string Ldap = "ldap";
}
