/*
 * Runs the command-line entry point inside the test process and captures its text through the
 * writer callback given to CommandLine. One test checks that a Python run with an input but no
 * output folder exits with code 1 and writes only the missing-output message. The other converts a
 * one-file PySpark folder and checks the converted file.
 */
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

    [Fact]
    public void PySparkFolder_ConvertsThroughTheEngine()
    {
        var root = Directory.CreateTempSubdirectory("sma-cli-").FullName;
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        const string code = "from pyspark.sql import SparkSession\n\nspark = SparkSession.builder.getOrCreate()\n";
        File.WriteAllText(Path.Combine(input, "job.py"), code);
        var output = new StringBuilder();

        var exitCode = new CommandLine(text => output.Append(text)).Run([CliArgs.Platforms.Python, "-i", input, "-o", Path.Combine(root, "out"), "-y"]);

        // If the exit code is not 0, the captured text becomes the failure message.
        Assert.True(exitCode == 0, output.ToString());
        Assert.Contains("spark = Session.builder.getOrCreate()\n", File.ReadAllText(Path.Combine(root, "out", "Output", "job.py")));
        Directory.Delete(root, recursive: true);
    }
}
