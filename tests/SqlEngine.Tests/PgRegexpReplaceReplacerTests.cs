using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

public sealed class PgRegexpReplaceReplacerTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-tests-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task Controller_PassesTheFourthArgumentFlagsAsParameters()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "q.sql"),
            "CREATE TABLE parts (c text);\nSELECT REGEXP_REPLACE(c, 'x', 'y', 'g') FROM parts;\n");

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Postgresql).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Postgresql" }));
        Assert.True(result.Ok, result.Error?.Message);

        var converted = File.ReadAllText(Directory.GetFiles(output, "q.sql", SearchOption.AllDirectories).Single());
        // A string fourth argument holds the flags: position and occurrence come first, the flags last.
        Assert.Contains("SELECT REGEXP_REPLACE(c, 'x', 'y', 1, 0, 'g') FROM parts;", converted);
    }
}
