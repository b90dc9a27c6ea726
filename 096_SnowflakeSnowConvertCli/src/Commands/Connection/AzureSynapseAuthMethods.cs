/*
 * Defines the lowercase, hyphenated auth method identifiers for AzureSynapse connections.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Connection;

public static class AzureSynapseAuthMethods
{
    public const string Standard = "standard";
    public const string ServicePrincipal = "service-principal";
    public const string Interactive = "interactive";
}
