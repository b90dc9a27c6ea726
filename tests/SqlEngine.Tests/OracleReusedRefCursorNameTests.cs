using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// A REF CURSOR reused by two OPEN FOR sites through controller, engine and the Oracle converter (186), as OracleConversionTests does.
/// </summary>
public sealed class OracleReusedRefCursorNameTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-oracle-refcursor-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task Oracle_QuotedReusedCursorKeepsQuotesAroundNewName()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "tables.sql"), "CREATE TABLE orders (id NUMBER(10));\nCREATE TABLE customers (id NUMBER(10));\n");
        File.WriteAllText(Path.Combine(input, "cur.sql"), "CREATE OR REPLACE PROCEDURE p_cur(p OUT SYS_REFCURSOR) IS\n  \"Cur\" SYS_REFCURSOR;\nBEGIN\n" +
            "  OPEN \"Cur\" FOR SELECT id FROM orders;\n  CLOSE \"Cur\";\n  OPEN \"Cur\" FOR SELECT id FROM customers;\n  CLOSE \"Cur\";\nEND;\n/\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Oracle).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Oracle" }));
        Assert.True(result.Ok, result.Error?.Message);
        var converted = File.ReadAllText(Directory.GetFiles(output, "cur.sql", SearchOption.AllDirectories).Single());
        // The second site's name is the delimited "Cur_1", not "Cur"_1 with the suffix after the closing quote.
        Assert.Contains("LET \"Cur_1\" CURSOR FOR SELECT id FROM customers;\nOPEN \"Cur_1\";\nCLOSE \"Cur_1\";", converted);
    }
}
