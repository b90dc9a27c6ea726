/*
 * Holds string constants naming the two JSON modes for listing connections.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Connection.List;

public static class ListConnectionJsonModes
{
    public const string Summary = "summary";
    public const string Detailed = "detailed";
}
