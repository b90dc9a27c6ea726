/*
 * Lists three modes in declaration order. Registry has the underlying value 0, so it is the enum's
 * default value.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Data.Configuration
{
    public enum GenerateConfigMode
    {
        Registry,
        Template,
        Source
    }
}
