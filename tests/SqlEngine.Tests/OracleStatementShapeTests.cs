using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// Oracle statements whose shape the conversion must keep: a plain INSERT ... VALUES in a cursor FOR loop,
/// SELECT DISTINCT INTO a package variable, and a simple CASE returned by a function whose branches get a cast.
/// </summary>
public sealed class OracleStatementShapeTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-oracle-shape-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task Oracle_StatementShapesKept()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "orders.sql"), "CREATE TABLE orders (id NUMBER(10), total NUMBER(12,2));\n");
        File.WriteAllText(Path.Combine(input, "p_ins.sql"), "CREATE OR REPLACE PROCEDURE p_ins IS\n  CURSOR c IS SELECT id FROM orders;\nBEGIN\n  FOR r IN c LOOP\n    INSERT INTO orders (id) VALUES (5);\n  END LOOP;\nEND;\n/\n");
        File.WriteAllText(Path.Combine(input, "pkd_spec.sql"), "CREATE OR REPLACE PACKAGE pkd AS\n  g_t NUMBER;\n  PROCEDURE load_t;\nEND pkd;\n/\n");
        File.WriteAllText(Path.Combine(input, "pkd_body.sql"), "CREATE OR REPLACE PACKAGE BODY pkd AS\n  PROCEDURE load_t IS\n  BEGIN\n    SELECT DISTINCT total INTO g_t FROM orders WHERE id = 1;\n  END load_t;\nEND pkd;\n/\n");
        File.WriteAllText(Path.Combine(input, "f_case.sql"), "CREATE OR REPLACE FUNCTION f_case(p NUMBER) RETURN VARCHAR2 IS\nBEGIN\n  RETURN CASE p WHEN 1 THEN 10 ELSE 20 END;\nEND;\n/\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Oracle).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Oracle" }));
        Assert.True(result.Ok, result.Error?.Message);

        // Plain values in a FOR loop body stay a VALUES list (they became INSERT ... SELECT).
        Assert.Contains("FOR r IN c DO INSERT INTO orders(id) VALUES(5);", Converted(output, "p_ins.sql"));
        // SELECT INTO a package variable through a temporary keeps its DISTINCT.
        Assert.Contains("SELECT DISTINCT total INTO :SELECT_INTO_TEMP_1 FROM orders WHERE id = 1;", Converted(output, "pkd_body.sql"));
        // The rebuilt simple CASE keeps its selector.
        Assert.Contains("AS $$ SELECT CASE p WHEN 1 THEN 10 :: VARCHAR ELSE 20 :: VARCHAR END $$;", Converted(output, "f_case.sql"));
    }

    private static string Converted(string output, string name) =>
        File.ReadAllText(Directory.GetFiles(output, name, SearchOption.AllDirectories).Single());
}
