/*
 * Gives settings types a settable, nullable Connection value through a common contract.
 */
namespace Snowflake.SnowConvert.Cli.Commands
{
    public interface ISnowflakeConnectionSettings
    {
        string? Connection { get; set; }
    }
}
