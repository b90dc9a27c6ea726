/*
 * Converts small Oracle folders end to end and checks exact fragments of the rewritten SQL. Each
 * test supplies the table definitions its statements need together with the statement file, then
 * calls Convert. Convert writes only those files into a fresh "in" folder under the temporary
 * root, activates the Oracle processor, executes and returns the output folder. Converted reads
 * one result file by name. The root is created per instance and removed in Dispose, so tests do
 * not see each other's output.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// Small Oracle folders through controller, engine and the Oracle converter (186), as OracleConversionTests does:
/// interval literals, JSON_VALUE's RETURNING size, a package cursor's registered text,
/// an anonymous block with an embedded function, an OPEN/FETCH BULK COLLECT/FORALL/CLOSE body, a sequence's START WITH,
/// NUMBER defaults and a reused quoted cursor's new name.
/// </summary>
public sealed class OracleQueryRewriteTests : IDisposable
{
    /// <summary>
    /// A per-instance temporary folder; xUnit makes one instance per test, so each conversion
    /// writes into its own tree.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-oracle-rewrite-").FullName;

    /// <summary>
    /// Removing the whole tree cleans up both the input files and all engine output.
    /// </summary>
    public void Dispose() => Directory.Delete(root, recursive: true);

    /// <summary>
    /// Shared orders table: created supplies a DATE operand for the interval tests, and p_id gives
    /// the package cursor test a column named like its parameter.
    /// </summary>
    private const string Orders = "CREATE TABLE orders (id NUMBER(10) PRIMARY KEY, customer_id NUMBER(10), total NUMBER(12,2), created DATE, p_id NUMBER);\n";

    [Fact]
    public async Task Oracle_IntervalLiteralKeepsSignAndFraction()
    {
        var output = await Convert(("orders.sql", Orders), ("iv.sql",
            "SELECT created + INTERVAL '0 00:00:01.5' DAY TO SECOND AS b, created + INTERVAL '-0 02:30:00' DAY TO SECOND AS c FROM orders;\n"));
        var converted = Converted(output, "iv.sql");
        // Traced: in '0 00:00:01.5' the fraction .5 of a second becomes 500 ms; reading the
        // fraction digits as a plain count would give 5ms.
        Assert.Contains("INTERVAL '0d, 00h, 00m, 01s, 500ms' AS b", converted); // half a second is 500ms, not 5ms
        Assert.Contains("INTERVAL '-0d, -02h, -30m, -00s' AS c", converted); // the sign applies to every field
    }

    [Fact]
    public async Task Oracle_NegativeSingleFieldIntervalStaysNegative()
    {
        var output = await Convert(("orders.sql", Orders), ("niv.sql", "SELECT created + INTERVAL '-5' DAY AS d FROM orders;\n"));
        // The literal's own minus negates the interval once; it was read again as the value's sign and cancelled out.
        Assert.Contains("INTERVAL '-5 day' AS d", Converted(output, "niv.sql"));
    }

    [Fact]
    public async Task Oracle_JsonValueLowerCaseVarchar2IsTruncated()
    {
        var output = await Convert(("jdocs.sql", "CREATE TABLE jdocs (doc VARCHAR2(4000));\n"), ("jv.sql",
            "SELECT JSON_VALUE(doc, '$.a' RETURNING varchar2(20)) AS a FROM jdocs;\n"));
        // The lowercase varchar2(20) in RETURNING must still be recognised: its length 20 becomes
        // the LEFT truncation around the helper call, which receives the 'string' type.
        Assert.Contains("SELECT LEFT(AIM_DB.PUBLIC.JSON_VALUE_UDF(doc, '$.a', 'string', NULL, NULL), 20) AS a FROM jdocs;", Converted(output, "jv.sql"));
    }

    [Fact]
    public async Task Oracle_PackageCursorKeepsLiteralsAndQualifiedColumns()
    {
        // The cursor parameter p_id shares its name with column o.p_id, and the literal holds p_id
        // followed by two dashes that look like a comment start.
        var output = await Convert(("orders.sql", Orders), ("pkq_body.sql",
            "CREATE OR REPLACE PACKAGE BODY pkq AS\n  CURSOR c_one(p_id NUMBER) IS SELECT id, 'p_id--x' AS tag, o.p_id AS pid FROM orders o WHERE id = p_id;\n" +
            "  PROCEDURE touch IS\n  BEGIN\n    NULL;\n  END touch;\nEND pkq;\n/\n"));
        // Only the bare parameter becomes the slot; the string literal (with its dashes) and o.p_id stay.
        Assert.Contains("CALL PACKAGE_CURSOR.CREATE_CURSOR('\"PKQ.C_ONE\"', 'SELECT id, ''p_id--x'' AS tag, o.p_id AS pid FROM orders o WHERE id = @@p_id@@', ", Converted(output, "pkq_body.sql"));
    }

    [Fact]
    public async Task Oracle_BlockWithEmbeddedFunctionKeepsConvertedDeclarations()
    {
        var output = await Convert(("blk.sql",
            "DECLARE\n  v_d DATE := SYSDATE;\n  FUNCTION f_two RETURN NUMBER IS\n  BEGIN\n    RETURN 2;\n  END;\n  v_n NUMBER;\nBEGIN\n  v_n := f_two();\nEND;\n/\n"));
        var converted = Converted(output, "blk.sql");
        // The fragment fixes the order: v_d's SYSDATE initializer is converted, v_n (NUMBER
        // without precision) follows as DECFLOAT, and the function definition comes only after
        // BEGIN, although in the source it sat between the two variables.
        Assert.Contains(":= CURRENT_TIMESTAMP();\nv_n DECFLOAT;\nBEGIN CREATE OR REPLACE FUNCTION f_two()", converted);
        Assert.DoesNotContain("SYSDATE", converted);
    }

    [Fact]
    public async Task Oracle_ForAllBetweenOpenAndCloseWithoutLoopIsOneInsert()
    {
        var output = await Convert(("orders.sql", Orders), ("fa.sql",
            "CREATE OR REPLACE PROCEDURE copy_flat IS\n  CURSOR c IS SELECT id, total FROM orders;\n  TYPE t_rows IS TABLE OF c%ROWTYPE;\n  t t_rows;\nBEGIN\n  OPEN c;\n" +
            "  FETCH c BULK COLLECT INTO t;\n  FORALL i IN 1..t.COUNT INSERT INTO orders_copy VALUES t(i);\n  CLOSE c;\nEND;\n/\n"));
        // OPEN, FETCH BULK COLLECT and FORALL collapse into a single INSERT over the cursor's
        // query. Because END follows that INSERT directly, CLOSE leaves no statement behind.
        Assert.Contains("INSERT INTO orders_copy(SELECT id, total FROM orders);\nEND;", Converted(output, "fa.sql"));
    }

    [Fact]
    public async Task Oracle_SequenceStartBeyondUnsignedRangeIsFlagged()
    {
        // The start value has 23 digits, past the 20 digits of the largest unsigned 64-bit value,
        // so the output has to carry the named issue.
        var output = await Convert(("s_big.sql", "CREATE SEQUENCE s_big START WITH 99999999999999999999999;\n"));
        Assert.Contains("SequenceStartValueExceedsMaxValue", Converted(output, "s_big.sql"));
    }

    [Fact]
    public async Task Oracle_NumberDefaultKeepsEveryDigit()
    {
        // Column a has 23 digits, and c has 20 fraction digits under NUMBER(38). Column b, a
        // NUMBER without precision holding 1.50, is expected as DECFLOAT with its default written
        // as 1.5.
        var output = await Convert(("defs.sql",
            "CREATE TABLE defs (a NUMBER DEFAULT 12345678901234567890123, b NUMBER DEFAULT 1.50, c NUMBER(38) DEFAULT 3.14159265358979323846);\n"));
        var converted = Converted(output, "defs.sql");
        // Values a double cannot hold exactly stay as written; one it holds is still normalized (1.50 gives 1.5).
        Assert.Contains("DEFAULT 12345678901234567890123, b DECFLOAT", converted);
        Assert.Contains("DEFAULT 1.5, c NUMBER(38) DEFAULT 3.14159265358979323846)", converted);
    }

    [Fact]
    public async Task Oracle_QuotedReusedCursorKeepsQuotesAroundNewName()
    {
        // This tables.sql defines both tables that the two OPEN ... FOR queries read.
        var output = await Convert(("tables.sql", "CREATE TABLE orders (id NUMBER(10));\nCREATE TABLE customers (id NUMBER(10));\n"),
            ("cur.sql", "CREATE OR REPLACE PROCEDURE p_cur(p OUT SYS_REFCURSOR) IS\n  \"Cur\" SYS_REFCURSOR;\nBEGIN\n" +
            "  OPEN \"Cur\" FOR SELECT id FROM orders;\n  CLOSE \"Cur\";\n  OPEN \"Cur\" FOR SELECT id FROM customers;\n  CLOSE \"Cur\";\nEND;\n/\n"));
        // The second site's name is the delimited "Cur_1", not "Cur"_1 with the suffix after the closing quote.
        Assert.Contains("LET \"Cur_1\" CURSOR FOR SELECT id FROM customers;\nOPEN \"Cur_1\";\nCLOSE \"Cur_1\";", Converted(output, "cur.sql"));
    }

    /// <summary>
    /// Unlike the collation tests, no table is added here; each test passes every definition it
    /// relies on.
    /// </summary>
    private async Task<string> Convert(params (string Name, string Text)[] files)
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        foreach (var (name, text) in files)
        {
            File.WriteAllText(Path.Combine(input, name), text);
        }
        // The controller is disposed when Convert returns, after execution has been awaited.
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Oracle).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Oracle" }));
        Assert.True(result.Ok, result.Error?.Message);
        return output;
    }

    /// <summary>
    /// Looks in all subfolders, and Single fails on zero or several files with this name.
    /// </summary>
    private static string Converted(string output, string name) =>
        File.ReadAllText(Directory.GetFiles(output, name, SearchOption.AllDirectories).Single());
}
