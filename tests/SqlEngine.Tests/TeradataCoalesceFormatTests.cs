using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// COALESCE over a number and a TIME through the Teradata converter (032 TdCoalesceFunctionReplacer): a numeric
/// cast argument is read as text through TO_VARCHAR with the cast's FORMAT.
/// </summary>
public sealed class TeradataCoalesceFormatTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-teradata-coalesce-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task Coalesce_NumericCastOfColumn_KeepsItsFormatOnlyWhenItHasOne()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "coalesce.sql"), "CREATE TABLE ct (n INTEGER, t TIME);\nSELECT COALESCE(CAST(n AS INTEGER FORMAT '999'), t) FROM ct;\nSELECT COALESCE(CAST(n AS INTEGER), t) FROM ct;\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Teradata).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Teradata" }));
        Assert.True(result.Ok, result.Error?.Message);

        var converted = File.ReadAllText(Directory.GetFiles(Path.Combine(output, "Output"), "coalesce.sql", SearchOption.AllDirectories).Single());
        // The format was passed only for a literal operand, so a column lost it; a cast without FORMAT gets no empty format.
        Assert.Contains("SELECT COALESCE(TO_VARCHAR(n, '000'), t) FROM ct;", converted);
        Assert.Contains("SELECT COALESCE(TO_VARCHAR(n), t) FROM ct;", converted);
    }
}
