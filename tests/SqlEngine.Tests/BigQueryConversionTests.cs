using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// A folder of BigQuery SQL through controller, engine process, TaskManager, the BigQuery script parser and
/// the BigQuery converter (199), as DialectConversionTests does for Redshift.
/// </summary>
public sealed class BigQueryConversionTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-bigquery-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task BigQuery_FolderConverts()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dataset1.customers (id INT64, name STRING);\n");
        File.WriteAllText(Path.Combine(input, "customer_names.sql"), "CREATE VIEW dataset1.customer_names AS SELECT c.name FROM dataset1.customers c WHERE c.id > 1;\n");
        File.WriteAllText(Path.Combine(input, "broken.sql"), "CREATE TABLE dataset1.broken (id INT64,, name STRING;\n");
        var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        var activated = engine.ActivateCodeProcessor(SourceDialect.BigQuery);
        Assert.True(activated.Ok, activated.Error?.Message);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "BigQuery" }));
        Assert.True(result.Ok, result.Error?.Message);

        string Converted(string name) => File.ReadAllText(Directory.GetFiles(output, name + ".sql", SearchOption.AllDirectories).Single());
        Assert.StartsWith("CREATE TABLE dataset1.customers(id INTEGER, name STRING) COMMENT = '", Converted("customers"));
        Assert.Contains("\"component\": \"bigquery\"", Converted("customers"));
        Assert.Contains("SELECT c.name FROM dataset1.customers c WHERE c.id > 1;", Converted("customer_names"));
        Assert.StartsWith("!!!RESOLVE EWI!!!", Converted("broken"));
        var issues = File.ReadAllLines(Directory.GetFiles(output, "Issues.*.csv", SearchOption.AllDirectories).Single());
        Assert.Contains(issues, line => line.Contains(",SSC-EWI-0001,ParsingError,") && line.Contains(",broken.sql,"));
    }
}
