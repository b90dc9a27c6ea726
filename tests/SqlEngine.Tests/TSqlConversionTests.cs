using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// A SQL Server folder through controller, engine process, TaskManager and the T-SQL converter (099), as
/// DialectConversionTests does for the other dialects.
/// </summary>
public sealed class TSqlConversionTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-tsql-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task SqlServer_FolderConverts()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.customers (id INT, name VARCHAR(100));\n");
        File.WriteAllText(Path.Combine(input, "customer_names.sql"), "CREATE VIEW dbo.customer_names AS SELECT c.name FROM dbo.customers c WHERE c.id > 1;\n");
        File.WriteAllText(Path.Combine(input, "top_customers.sql"),
            "CREATE PROCEDURE dbo.top_customers @n INT AS\nBEGIN\n    DECLARE @limit INT = @n;\n    SELECT TOP (@limit) name FROM dbo.customers;\nEND\n");
        File.WriteAllText(Path.Combine(input, "broken.sql"), "CREATE TABLE broken (id int,, name varchar(10);\n");
        var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        var activated = engine.ActivateCodeProcessor(SourceDialect.SqlServer);
        Assert.True(activated.Ok, activated.Error?.Message);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "SqlServer" }));
        Assert.True(result.Ok, result.Error?.Message);
        foreach (var name in new[] { "customers.sql", "customer_names.sql", "top_customers.sql" })
            Assert.Single(Directory.GetFiles(output, name, SearchOption.AllDirectories));
        var issues = File.ReadAllLines(Directory.GetFiles(output, "Issues.*.csv", SearchOption.AllDirectories).Single());
        Assert.Contains(issues, line => line.Contains(",SSC-EWI-0001,ParsingError,") && line.Contains(",broken."));
    }
}
