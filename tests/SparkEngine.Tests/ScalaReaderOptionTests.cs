/*
 * Runs a full conversion of one Scala file through the controller and inspects the I/O inventory
 * report it writes. The reader chain sets the header option twice with different values. The test
 * expects the CSV read to still be listed as a read of /data/sales.csv from Job.scala.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;

namespace SparkEngine.Tests;

public sealed class ScalaReaderOptionTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary root, which Dispose removes recursively after the
    /// test.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("sparkengine-reader-options-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public void ScalaReaderWithARepeatedOptionKeyIsInTheIoInventory()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        File.WriteAllText(Path.Combine(input, "Job.scala"), """
            import org.apache.spark.sql.SparkSession

            object Job {
              def main(args: Array[String]): Unit = {
                val spark = SparkSession.builder.appName("job").getOrCreate()
                val sales = spark.read.option("header", "true").option("header", "false").csv("/data/sales.csv")
              }
            }
            """);
        var output = Path.Combine(root, "out");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        // Activation, validation and execution are each asserted in turn, so a failure is reported
        // at the step that broke rather than as a missing inventory line.
        Assert.True(controller.ChangeActiveCodeProcessor(IsolatedCodeProcessorType.Python.ToString(), ExecutionMode.Conversion, false));
        var parameters = new ProductExecutionParameters(input, output, ExecutionMode.Conversion, new Dictionary<string, string>());
        Assert.Null(controller.ValidateAndGetCodeDescriptor(parameters).status.Error?.Message);
        Assert.All(controller.Execute(parameters).CodeProcessorExecutionsResult,
            result => Assert.Equal(FinalResult.Success, result.ExecutionStatus.FinalResult));

        // The same option key twice no longer stops the reader's collection, so its read is inventoried.
        Assert.Contains(File.ReadAllLines(Path.Combine(output, "Reports", "IOFilesInventory.csv")),
            line => line.StartsWith("/data/sales.csv,in,Job.scala,1,True,") && line.Contains(",Read,"));
    }
}
