using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// A Teradata LOCATE with a start position through the engine, as TeradataConversionTests converts a folder.
/// </summary>
public sealed class TeradataLocateStartTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-teradata-locate-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    private async Task<string> ConvertAsync(string sql)
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "q.sql"), sql);
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        engine.ActivateCodeProcessor(SourceDialect.Teradata);
        await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Teradata" }));
        return File.ReadAllText(Directory.GetFiles(Path.Combine(output, "Output"), "q.sql", SearchOption.AllDirectories).Single());
    }

    [Fact]
    public async Task Locate_WithStartPosition_CountsFromTheWholeString()
    {
        // CHARINDEX takes the start itself, so the position is the one in name (032 TdLocateThreeArgumentFunctionReplacer
        // searched SUBSTR(name, 3), giving a position 2 less).
        Assert.Contains("SELECT CHARINDEX('b', name, GREATEST(3, 1)) FROM customers;", await ConvertAsync("SELECT LOCATE('b', name, 3) FROM customers;\n"));
    }
}
