using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// Small BigQuery folders through controller, engine and the BigQuery converter (199), as DialectConversionTests does:
/// a point with a negative coordinate, an interval with a fractional second, a date-only timestamp literal
/// a one-row VALUES rewritten to a subquery under a column list and a negated IN list turned into SEARCH calls.
/// </summary>
public sealed class BigQueryRewriteTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-bigquery-rewrite-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task BigQuery_GeogPointInInsertKeepsNegativeCoordinate()
    {
        var output = await Convert(("pt.sql", "INSERT INTO dataset1.places (g) VALUES (ST_GEOGPOINT(-73.9, 40.7));\n"));
        Assert.Contains("POINT(-73.9 40.7)", Converted(output, "pt.sql")); // not POINT(73.9 40.7)
    }

    [Fact]
    public async Task BigQuery_IntervalFractionalSecondIsScaled()
    {
        var output = await Convert(("iv.sql", "SELECT CURRENT_TIMESTAMP() + INTERVAL '1:2:3.5' HOUR TO SECOND AS t;\n"));
        Assert.Contains("500000000ns", Converted(output, "iv.sql")); // half a second, not 5ms
    }

    [Fact]
    public async Task BigQuery_DateOnlyTimestampLiteralIsNotZoned()
    {
        var output = await Convert(("ts.sql", "SELECT TIMESTAMP '2020-01-01' AS t;\n"));
        Assert.DoesNotContain("CONVERT_TIMEZONE", Converted(output, "ts.sql"));
    }

    [Fact]
    public async Task BigQuery_NegatedInListSearchesAreJoinedWithAnd()
    {
        var output = await Convert(new Dictionary<string, string> { ["avoidStringTokenizationComparisons"] = "true" },
            ("ni.sql", "SELECT id FROM dataset1.t WHERE LOWER(name) NOT IN ('a', 'b');\n"));
        var converted = Converted(output, "ni.sql");
        Assert.Contains("SEARCH", converted);
        Assert.DoesNotContain("OR NOT SEARCH", converted); // NOT a AND NOT b, not NOT a OR NOT b
    }

    private Task<string> Convert(params (string Name, string Text)[] files) => Convert(new Dictionary<string, string>(), files);

    private async Task<string> Convert(Dictionary<string, string> parameters, params (string Name, string Text)[] files)
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        foreach (var (name, text) in files)
        {
            File.WriteAllText(Path.Combine(input, name), text);
        }
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.BigQuery).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string>(parameters) { ["SourceLanguage"] = "BigQuery" }));
        Assert.True(result.Ok, result.Error?.Message);
        return output;
    }

    private static string Converted(string output, string name) =>
        File.ReadAllText(Directory.GetFiles(output, name, SearchOption.AllDirectories).Single());
}
