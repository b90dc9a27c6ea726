using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// Druid function rewrites of the 087 converter through controller and engine, as DialectConversionTests converts a
/// Druid folder.
/// </summary>
public sealed class DruidFunctionConversionTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-druid-functions-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    // Converts one Druid file and returns its converted text.
    private async Task<string> ConvertAsync(string sql)
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "q.sql"), sql);
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Druid).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Druid" }));
        Assert.True(result.Ok, result.Error?.Message);
        return File.ReadAllText(Directory.GetFiles(output, "q.sql", SearchOption.AllDirectories).Single());
    }

    [Fact]
    public async Task EarliestAndLatestBy_InLowerCase_BecomeMinByAndMaxByOnTheirTimeArgument()
    {
        // The function name keeps its source case (087 DrEarliestLatestReplacer matched upper case only, so earliest
        // became MAX_BY on "__time" and latest_by lost its time argument).
        var converted = await ConvertAsync("SELECT earliest(price) AS first_price, latest_by(price, created) AS last_price FROM orders;\n");
        Assert.Contains("MIN_BY(price, \"__time\") AS first_price", converted);
        Assert.Contains("MAX_BY(price, created) AS last_price", converted);
    }
}
