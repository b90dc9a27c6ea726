/*
 * Lets a settings type expose an optional DriverPath, which may be null.
 */
namespace Snowflake.SnowConvert.Cli.Commands
{
    public interface IDriverPathSettings
    {
        string? DriverPath { get; }
    }
}
