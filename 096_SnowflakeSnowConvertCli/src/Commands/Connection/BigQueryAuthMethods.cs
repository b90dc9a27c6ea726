/*
 * Defines the two lowercase auth method identifiers for BigQuery connections.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Connection;

public static class BigQueryAuthMethods
{
    public const string ServiceAccount = "service-account";
    public const string Adc = "adc";
}
