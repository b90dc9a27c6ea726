namespace Snowflake.SnowConvertDesktop.Cli;

/// <summary>
/// The Snowpark Migration Accelerator command line:
/// <c>[python|scala|dummy] -i &lt;input&gt; -o &lt;output&gt; [-a] [-y] [settings]</c>, or one of
/// -h, -v, -t, install-access-code, show-access-code.
/// </summary>
public static class Program
{
    public static int Main(string[] args) => new CommandLine().Run(args);
}
