namespace Snowflake.SnowConvertDesktop;

/// <summary>
/// The desktop back end that the user interface starts: args[0] is the JSON of the startup
/// options; requests arrive on standard input until it closes.
/// </summary>
public static class Program
{
    public static void Main(string[] args) => SnowConvertDesktopRunner.Run(args);
}
