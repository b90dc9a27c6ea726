namespace Snowflake.SnowConvertDesktop.Cli.DynamicSettings;

/// <summary>
/// One argument of the command line: the flag as typed (for example "--input" or "-i"; values
/// given without a flag are grouped under <see cref="CliArgs.NoFlagArgs"/>) and the values that
/// follow it, in order.
/// </summary>
public class CliArgument
{
    public string Name { get; set; } = string.Empty;

    public List<string> Values { get; set; } = new();
}
