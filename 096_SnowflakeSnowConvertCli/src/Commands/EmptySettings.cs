/*
 * A settings type declaring no options, for commands without arguments.
 */
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands;

public class EmptySettings : CommandSettings
{
}
