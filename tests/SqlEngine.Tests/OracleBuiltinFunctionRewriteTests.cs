using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// Built-in Oracle functions and packages (STANDARD_HASH, INSTR from the end, LISTAGG overflow, EMPTY_CLOB,
/// BITMAP_COUNT, SYS_CONTEXT, DBMS_LOCK.SLEEP, JSON keys) through the controller, engine and the Oracle converter (186).
/// </summary>
public sealed class OracleBuiltinFunctionRewriteTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-oracle-builtin-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task Oracle_BuiltinFunctionsConvert()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "tabs.sql"), "CREATE TABLE customers (id NUMBER(10), name VARCHAR2(100));\nCREATE TABLE notes (id NUMBER(10), body CLOB);\n");
        File.WriteAllText(Path.Combine(input, "fn.sql"),
            "SELECT STANDARD_HASH(name, 'sha256') AS h FROM customers;\n" +
            "SELECT INSTR(name, 'ab', -1) AS p FROM customers;\n" +
            "SELECT LISTAGG(name ON OVERFLOW TRUNCATE) WITHIN GROUP (ORDER BY name) AS l FROM customers;\n" +
            "INSERT INTO notes (id, body) VALUES (1, EMPTY_CLOB());\n" +
            "SELECT BITMAP_COUNT(id) AS b FROM customers;\n");
        File.WriteAllText(Path.Combine(input, "procs.sql"),
            "CREATE OR REPLACE PROCEDURE p_ctx(k IN VARCHAR2) IS\n  v VARCHAR2(100);\nBEGIN\n  v := SYS_CONTEXT('USERENV', k);\nEND;\n/\n" +
            "CREATE OR REPLACE PROCEDURE p_sleep IS\nBEGIN\n  DBMS_LOCK.SLEEP('9999999999');\nEND;\n/\n" +
            "CREATE OR REPLACE PROCEDURE p_json(p IN VARCHAR2) IS\n  o JSON_OBJECT_T;\n  s VARCHAR2(100);\nBEGIN\n  o := JSON_OBJECT_T.PARSE(p);\n  s := o.get_string('it''s');\nEND;\n/\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        var activated = engine.ActivateCodeProcessor(SourceDialect.Oracle);
        Assert.True(activated.Ok, activated.Error?.Message);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Oracle" }));
        Assert.True(result.Ok, result.Error?.Message);

        var fn = Converted(output, "fn.sql");
        Assert.Contains("SELECT SHA2(name, 256) AS h", fn); // the method literal matches in any case
        Assert.Contains("ELSE LENGTH(name) - POSITION(REVERSE('ab'), REVERSE(name)) - LENGTH('ab') + 2 END AS p", fn); // start of the last 'ab'
        Assert.Contains("SELECT LISTAGG(name) WITHIN GROUP(ORDER BY name) AS l", fn); // the overflow clause on the only argument goes
        Assert.Contains("VALUES(1, TO_VARCHAR(''))", fn); // EMPTY_CLOB is an empty text
        Assert.Contains("SELECT BITMAP_COUNT(id)", fn);
        var procs = Converted(output, "procs.sql");
        Assert.Contains("UnsupportedSysContextArgument: k ***/!!! SYS_CONTEXT('USERENV', :k);", procs); // a variable parameter is flagged
        Assert.Contains("CALL SYSTEM$WAIT('9999999999');", procs); // a quoted number past the int range passes through
        Assert.Contains("s := :o : \"it's\" :: VARCHAR;", procs); // a doubled quote in the key is one quote
        Assert.DoesNotContain("ExceptionThown", fn + procs);
    }

    private static string Converted(string output, string name) =>
        File.ReadAllText(Directory.GetFiles(output, name, SearchOption.AllDirectories).Single());
}
