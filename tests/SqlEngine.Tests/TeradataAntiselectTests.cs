using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// ANTISELECT through the Teradata converter (032 TdAntiselectReplacer): its EXCLUDE tokens become one
/// SELECT * EXCLUDE list.
/// </summary>
public sealed class TeradataAntiselectTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-teradata-antiselect-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task Antiselect_ColumnExcludedAgainAfterNegation_IsListedOnce()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "anti.sql"), "SELECT * FROM ANTISELECT(ON orders USING EXCLUDE('id', '-id', 'id')) AS t;\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Teradata).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Teradata" }));
        Assert.True(result.Ok, result.Error?.Message);

        // The columns of orders are unknown, so the token order is kept; a column named twice in EXCLUDE is an error in Snowflake.
        Assert.Contains("SELECT * EXCLUDE(id) FROM orders t;", File.ReadAllText(Directory.GetFiles(Path.Combine(output, "Output"), "anti.sql", SearchOption.AllDirectories).Single()));
    }
}
