using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

public sealed class PgSelectDistinctReplacerTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-tests-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task Controller_KeepsTheFirstRowByTheOrderByOfDistinctOn()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "q.sql"),
            "CREATE TABLE parts (a integer, b integer);\nSELECT DISTINCT ON (a) a, b FROM parts ORDER BY a, b DESC;\n");

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Postgresql).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Postgresql" }));
        Assert.True(result.Ok, result.Error?.Message);

        var converted = File.ReadAllText(Directory.GetFiles(output, "q.sql", SearchOption.AllDirectories).Single());
        // The row kept per key is the first by the query's ORDER BY, so the window is ordered by it;
        // Snowflake reads QUALIFY before ORDER BY.
        Assert.Contains("SELECT a, b FROM parts QUALIFY row_number() OVER(PARTITION BY a ORDER BY a, b DESC) = 1 ORDER BY a, b DESC;", converted);
    }
}
