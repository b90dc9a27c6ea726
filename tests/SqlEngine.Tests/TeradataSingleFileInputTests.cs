using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// A Teradata conversion whose input is a single file rather than a folder.
/// </summary>
public sealed class TeradataSingleFileInputTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-teradata-single-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    // Converts the input file and returns the converted q.sql.
    private async Task<string> ConvertAsync(string input)
    {
        var output = Path.Combine(root, "out");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Teradata).Ok);
        var settings = new Dictionary<string, string> { ["SourceLanguage"] = "Teradata" };
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, settings));
        Assert.True(result.Ok, result.Error?.Message);
        return File.ReadAllText(Directory.GetFiles(Path.Combine(output, "Output"), "q.sql", SearchOption.AllDirectories).Single());
    }

    [Fact]
    public async Task SingleSqlFile_IsAcceptedAsInput()
    {
        // An existing file of a supported extension is valid input (033 SnowCodeProcessor refused it and took
        // only ignored or unsupported files).
        var file = Path.Combine(root, "q.sql");
        File.WriteAllText(file, "CREATE TABLE customers (id INTEGER, name VARCHAR(100));\n");
        Assert.Contains("CREATE OR REPLACE TABLE customers(id INTEGER", await ConvertAsync(file));
    }
}
