using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// NUMBER column defaults through controller, engine and the Oracle converter (186), as OracleConversionTests does.
/// </summary>
public sealed class OracleColumnDefaultNumericTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-oracle-default-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task Oracle_NumberDefaultKeepsEveryDigit()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "defs.sql"),
            "CREATE TABLE defs (a NUMBER DEFAULT 12345678901234567890123, b NUMBER DEFAULT 1.50, c NUMBER(38) DEFAULT 3.14159265358979323846);\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Oracle).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Oracle" }));
        Assert.True(result.Ok, result.Error?.Message);
        var converted = File.ReadAllText(Directory.GetFiles(output, "defs.sql", SearchOption.AllDirectories).Single());
        // Values a double cannot hold exactly stay as written; one it holds is still normalized (1.50 gives 1.5).
        Assert.Contains("DEFAULT 12345678901234567890123, b DECFLOAT", converted);
        Assert.Contains("DEFAULT 1.5, c NUMBER(38) DEFAULT 3.14159265358979323846)", converted);
    }
}
