using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// A Teradata TO_CHAR with more than a value and a format through the engine, as TeradataConversionTests converts a folder.
/// </summary>
public sealed class TeradataToCharExtraArgumentTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-teradata-tochar-").FullName;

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
    public async Task ToChar_WithAThirdArgument_KeepsTheFormatWarning()
    {
        // Only a two-argument call whose format is Snowflake's default timestamp text omits the warning (032
        // TdToCharFunctionReplacer omitted it on the second argument while converting the third as the format).
        Assert.Contains("Norvevex2181_ToCharFormatVarargsDoesNotMatchVariableType",
            await ConvertAsync("CREATE TABLE tc (created TIMESTAMP(0));\nSELECT TO_CHAR(created, 'YYYY-MM-DD HH24:MI:SS', 'x') FROM tc;\n"));
    }
}
