/*
 * Gives settings types a settable, nullable SourceConnection value through a common contract.
 */
namespace Snowflake.SnowConvert.Cli.Commands
{
    public interface ISourceConnectionSettings
    {
        public string? SourceConnection { get; set; }
    }
}
