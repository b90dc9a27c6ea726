using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// Teradata's RANK(expr DESC) through controller, engine process and the Teradata converter (032), as
/// TeradataConversionTests does: Teradata sorts NULLs lowest, so the descending key gets NULLS LAST.
/// </summary>
public sealed class TeradataRankNullOrderTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-tdrank-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task Teradata_RankDescendingPutsNullsLast()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "orders.sql"), "CREATE TABLE orders (id INTEGER, amount DECIMAL(10,2));\n");
        File.WriteAllText(Path.Combine(input, "ranked.sql"), "SELECT id, RANK(amount DESC) FROM orders;\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Teradata).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Teradata" }));
        Assert.True(result.Ok, result.Error?.Message);

        // 032 TdDirectionPostArgumentReplacer (it gave NULLS FIRST).
        var converted = File.ReadAllText(Directory.GetFiles(Path.Combine(output, "Output"), "ranked.sql", SearchOption.AllDirectories).Single());
        Assert.Contains("SELECT id, RANK() OVER(ORDER BY amount DESC NULLS LAST) FROM orders;", converted);
    }
}
