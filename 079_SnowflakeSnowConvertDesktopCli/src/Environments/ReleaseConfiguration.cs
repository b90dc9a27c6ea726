/*
 * The Redshift and BigQuery switches are parsed from literal strings, which makes both false, and
 * only this class can change them.
 */
namespace Snowflake.SnowConvertDesktop.Cli.Environments;

public static class ReleaseConfiguration
{
    public static bool Redshift { get; private set; } = bool.Parse("false");

    public static bool BigQuery { get; private set; } = bool.Parse("false");
}
