using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// A Teradata DBC.StatsV table row-count read with a SAMPLE through the engine, as TeradataConversionTests converts a folder.
/// </summary>
public sealed class TeradataStatsRowCountSampleTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-teradata-statsv-").FullName;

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
    public async Task StatsVRowCount_SamplesTheFilteredRows()
    {
        // Teradata samples after WHERE, so the filtered read becomes a derived table that is sampled
        // (032 TdStatsVTableLevelRowCountReplacer put SAMPLE right after FROM, before the filter).
        Assert.Contains("SELECT ROW_COUNT FROM(SELECT ROW_COUNT FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = 'db1' AND TABLE_NAME = 't1') SAMPLE(5 ROWS)",
            await ConvertAsync("SELECT RowCount FROM DBC.StatsV WHERE DatabaseName = 'db1' AND TableName = 't1' AND StatsId = 0 SAMPLE 5;\n"));
    }
}
