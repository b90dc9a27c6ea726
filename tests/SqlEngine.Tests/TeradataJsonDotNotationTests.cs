using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

public sealed class TeradataJsonDotNotationTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-TeradataJsonDotNotationTests-").FullName;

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
    public async Task IndexListSelectsTheListedElements()
    {
        // j.a[1,3] lists two elements; the path keeps the list, not the range 1:3 (032 JsonDotNotationHelper joined indexes with ':').
        var sql = await ConvertAsync("json_list.sql", "CREATE TABLE jt (id INTEGER, j JSON(1000));\nSELECT j.a[1,3] FROM jt;\nSELECT j.a[1:3] FROM jt;\n");
        Assert.Contains("JSON_EXTRACT_DOT_NOTATION_UDF(j, '$.a[1,3]') FROM jt;", sql);
        Assert.Contains("JSON_EXTRACT_DOT_NOTATION_UDF(j, '$.a[1:3]') FROM jt;", sql);
    }
}
