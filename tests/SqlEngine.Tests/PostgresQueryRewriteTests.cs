using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// Small PostgreSQL queries through controller, engine and the PostgreSQL converter (211), as
/// PostgresConversionTests does: integer division, REGEXP_REPLACE's flags and DISTINCT ON.
/// </summary>
public sealed class PostgresQueryRewriteTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-tests-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task Controller_TruncatesIntegerDivisionTowardZero()
    {
        var converted = await Convert("CREATE TABLE parts (a integer, b integer);\nSELECT a / b AS q FROM parts;\n");
        // Integer division truncates toward zero as in PostgreSQL (-7 / 2 is -3); FLOOR would give -4.
        Assert.Contains("SELECT TRUNC(a / b) AS q FROM parts;", converted);
    }

    [Fact]
    public async Task Controller_PassesTheFourthArgumentFlagsAsParameters()
    {
        var converted = await Convert("CREATE TABLE parts (c text);\nSELECT REGEXP_REPLACE(c, 'x', 'y', 'g') FROM parts;\n");
        // A string fourth argument holds the flags: position and occurrence come first, the flags last.
        Assert.Contains("SELECT REGEXP_REPLACE(c, 'x', 'y', 1, 0, 'g') FROM parts;", converted);
    }

    [Fact]
    public async Task Controller_KeepsTheFirstRowByTheOrderByOfDistinctOn()
    {
        var converted = await Convert("CREATE TABLE parts (a integer, b integer);\nSELECT DISTINCT ON (a) a, b FROM parts ORDER BY a, b DESC;\n");
        // The row kept per key is the first by the query's ORDER BY, so the window is ordered by it;
        // Snowflake reads QUALIFY before ORDER BY.
        Assert.Contains("SELECT a, b FROM parts QUALIFY row_number() OVER(PARTITION BY a ORDER BY a, b DESC) = 1 ORDER BY a, b DESC;", converted);
    }

    private async Task<string> Convert(string sql)
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "q.sql"), sql);
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Postgresql).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Postgresql" }));
        Assert.True(result.Ok, result.Error?.Message);
        return File.ReadAllText(Directory.GetFiles(output, "q.sql", SearchOption.AllDirectories).Single());
    }
}
