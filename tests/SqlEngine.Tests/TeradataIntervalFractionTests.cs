using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// A ranged Teradata interval literal with fractional seconds through controller, engine process and the
/// Teradata converter (032), as TeradataConversionTests does.
/// </summary>
public sealed class TeradataIntervalFractionTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-tdinterval-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task Teradata_DayToSecondLiteralKeepsFractionalSeconds()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "orders.sql"), "CREATE TABLE orders (id INTEGER);\n");
        File.WriteAllText(Path.Combine(input, "spans.sql"), "SELECT INTERVAL '1 10:20:30.5' DAY TO SECOND FROM orders;\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Teradata).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Teradata" }));
        Assert.True(result.Ok, result.Error?.Message);

        // 032 TdIntervalLiteralStartToEndReplacer through TdIntervalLiteralGenerationUtils (int.Parse threw on
        // 30.5, so the Teradata literal was left as written).
        var converted = File.ReadAllText(Directory.GetFiles(Path.Combine(output, "Output"), "spans.sql", SearchOption.AllDirectories).Single());
        Assert.Contains("SELECT '1 10:20:30.5' FROM orders;", converted);
    }
}
