using System.Text;
using Snowflake.SnowConvertDesktop.Cli;

namespace Desktop.Tests;

public class SmaCommandLineTests
{
    [Fact]
    public void MissingOutput_StopsWithItsMessage()
    {
        var output = new StringBuilder();
        var exitCode = new CommandLine(text => output.Append(text)).Run([CliArgs.Platforms.Python, "-i", AppContext.BaseDirectory]);

        Assert.Equal(1, exitCode);
        Assert.Equal(Snowflake.SnowConvertDesktop.Cli.Messages.MissingOutputError, output.ToString().Trim());
    }
}
