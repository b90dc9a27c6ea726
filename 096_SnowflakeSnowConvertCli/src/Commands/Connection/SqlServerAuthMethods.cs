/*
 * Defines three lowercase auth method identifiers for SqlServer connections.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Connection;

public static class SqlServerAuthMethods
{
    public const string Windows = "windows";
    public const string Standard = "standard";
    public const string ServicePrincipal = "service-principal";
}
