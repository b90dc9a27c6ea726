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
    public void ScalaFolder_ConvertsThroughTheEngine()
    {
        var root = Directory.CreateTempSubdirectory("sma-cli-").FullName;
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        File.WriteAllText(Path.Combine(input, "Job.scala"),
            "import org.apache.spark.sql.SparkSession\nobject Job { val spark = SparkSession.builder.getOrCreate() }\n");
        var output = new StringBuilder();

        var exitCode = new CommandLine(text => output.Append(text)).Run([CliArgs.Platforms.Scala, "-i", input, "-o", Path.Combine(root, "out"), "-y"]);

        Assert.True(exitCode == 0, output.ToString());
        Assert.Contains("import com.snowflake.snowpark", File.ReadAllText(Path.Combine(root, "out", "Output", "Job.scala")));
        Directory.Delete(root, recursive: true);
    }
}
