using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// A Teradata STRTOK_SPLIT_TO_TABLE select list through the engine, as TeradataConversionTests converts a folder.
/// </summary>
public sealed class TeradataStrtokSplitColumnsTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-teradata-strtok-").FullName;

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
    public async Task StrtokSplit_KeepsAnotherTablesColumnBesideTheFirstReturnColumn()
    {
        // A qualified column that is no return column stays in the select list (032 TdStrtokSplitToTableInformationModel
        // dropped it when the first return column made the list be rewritten).
        Assert.Contains("SELECT CAST(src.id AS INTEGER) AS outkey, src.other FROM src, TABLE(STRTOK_SPLIT_TO_TABLE(src.txt, ' ')) AS d;",
            await ConvertAsync("CREATE TABLE src (id INTEGER, txt VARCHAR(100), other INTEGER);\nSELECT d.outkey, src.other FROM TABLE (STRTOK_SPLIT_TO_TABLE(src.id, src.txt, ' ') RETURNS (outkey INTEGER, tokennum INTEGER, token VARCHAR(20))) AS d;\n"));
    }
}
