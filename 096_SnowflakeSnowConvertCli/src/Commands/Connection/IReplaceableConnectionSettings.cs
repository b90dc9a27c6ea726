/*
 * Lets connection settings types expose a read-only Replace flag.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Connection;

public interface IReplaceableConnectionSettings
{
    bool Replace { get; }
}
