using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

public sealed class TeradataStGeometryTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-TeradataStGeometryTests-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    private async Task<string> ConvertAsync(string name, string sql)
    {
        var input = Directory.CreateDirectory(Path.Combine(root, name, "in")).FullName;
        var output = Path.Combine(root, name, "out");
        File.WriteAllText(Path.Combine(input, name), sql);
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Teradata).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Teradata" }));
        Assert.True(result.Ok, result.Error?.Message);
        return File.ReadAllText(Directory.GetFiles(Path.Combine(output, "Output"), name, SearchOption.AllDirectories).Single());
    }

    [Fact]
    public async Task PointWithoutBothCoordinatesIsLeftAsWritten()
    {
        // NEW ST_GEOMETRY('ST_POINT', x, y) becomes ST_POINT(x, y); with one coordinate it is kept, not read past its
        // arguments (032 TdStGeometryReplacer threw ArgumentOutOfRange).
        Assert.Contains("SELECT ST_POINT(1, 2);", await ConvertAsync("point.sql", "SELECT NEW ST_GEOMETRY('ST_POINT', 1, 2);\n"));
        Assert.Contains("SELECT NEW ST_GEOMETRY('ST_POINT', 1);", await ConvertAsync("point1.sql", "SELECT NEW ST_GEOMETRY('ST_POINT', 1);\n"));
    }
}
