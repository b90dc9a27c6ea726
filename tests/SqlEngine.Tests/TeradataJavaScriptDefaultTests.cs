using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// A procedure converted to JavaScript through the engine, as TeradataConversionTests converts a folder: its variables' defaults.
/// </summary>
public sealed class TeradataJavaScriptDefaultTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-teradata-jsdefault-").FullName;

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
            new Dictionary<string, string> { ["SourceLanguage"] = "Teradata", ["PLTargetLanguage"] = "JavaScript" }));
        return File.ReadAllText(Directory.GetFiles(Path.Combine(output, "Output"), "q.sql", SearchOption.AllDirectories).Single());
    }

    [Fact]
    public async Task FractionalDecDefault_IsAJavaScriptNumber()
    {
        // A DEC default with a fraction is kept as a number (032 TdLocalVariablesDeclarationTransformer's long.Parse threw).
        var converted = await ConvertAsync("REPLACE PROCEDURE p3()\nBEGIN\n  DECLARE v_dec DEC(5,2) DEFAULT 1.5;\n  DECLARE v_total INTEGER;\n  SELECT id INTO v_total FROM orders WHERE id = v_dec;\nEND;\n");
        Assert.Contains("var V_DEC = 1.5;", converted);
        Assert.DoesNotContain("ExceptionThown", converted);
    }
}
