using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// Hive function rewrites of the 064 converter through controller and engine, as DialectConversionTests converts a
/// Hive folder.
/// </summary>
public sealed class HiveFunctionConversionTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-hive-functions-").FullName;
    private int runs;

    public void Dispose() => Directory.Delete(root, recursive: true);

    // Converts one Hive file and returns its converted text.
    private async Task<string> ConvertAsync(string sql)
    {
        var run = Path.Combine(root, (++runs).ToString());
        var input = Directory.CreateDirectory(Path.Combine(run, "in")).FullName;
        var output = Path.Combine(run, "out");
        File.WriteAllText(Path.Combine(input, "q.hql"), sql);
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Hive).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Hive" }));
        Assert.True(result.Ok, result.Error?.Message);
        return File.ReadAllText(Directory.GetFiles(output, "q.sql", SearchOption.AllDirectories).Single());
    }

    [Fact]
    public async Task DateFormat_WithAnOffsetPattern_KeepsTheTimezoneElementsWhole()
    {
        // XXX is the offset as +hh:mm, TZH:TZM in Snowflake (064 HvFormatUtils rewrote the Z inside TZH and TZM again,
        // giving TTZHTZMH:TTZHTZMM).
        Assert.Contains("TO_VARCHAR(CURRENT_TIMESTAMP(), 'YYYY-MM-DD HH24:MI TZH:TZM')",
            await ConvertAsync("SELECT DATE_FORMAT(CURRENT_TIMESTAMP(), 'yyyy-MM-dd HH:mm XXX') AS d;\n"));
    }

    [Fact]
    public async Task Hour_OfATimestampColumn_CastsToTimestampKeepingTheTime()
    {
        // HOUR reads the time part, so its argument is cast to TIMESTAMP (064 HvDayFunctionsReplacer cast it to DATE,
        // which drops the time, so the hour was always 0).
        Assert.Contains("SELECT HOUR(ts :: TIMESTAMP) FROM t;", await ConvertAsync("SELECT HOUR(ts) FROM t;\n"));
    }
}
