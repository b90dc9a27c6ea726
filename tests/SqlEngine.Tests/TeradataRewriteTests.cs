using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// Teradata rewrites of the 032 converter through controller and engine, as TeradataConversionTests converts a folder:
/// functions, literals and names, windows, queries and a JavaScript procedure.
/// </summary>
public sealed class TeradataRewriteTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-teradata-rewrite-").FullName;
    private int runs;

    public void Dispose() => Directory.Delete(root, recursive: true);

    // Converts sql (with the tables of schema in a file beside it) and returns its converted text; a .bteq file
    // converts to Snowflake Scripting, <name>_BTEQ.sql.
    private async Task<string> ConvertAsync(string sql, string? schema = null, string? plTargetLanguage = null, string file = "q.sql",
        IDictionary<string, string>? options = null)
    {
        var run = Path.Combine(root, (++runs).ToString());
        var input = Directory.CreateDirectory(Path.Combine(run, "in")).FullName;
        var output = Path.Combine(run, "out");
        File.WriteAllText(Path.Combine(input, file), sql);
        if (schema != null)
        {
            File.WriteAllText(Path.Combine(input, "schema.sql"), schema);
        }
        var settings = new Dictionary<string, string> { ["SourceLanguage"] = "Teradata" };
        if (plTargetLanguage != null)
        {
            settings["PLTargetLanguage"] = plTargetLanguage;
        }
        if (file.EndsWith(".bteq"))
        {
            settings["BteqTargetLanguage"] = "SnowScript";
            file = Path.GetFileNameWithoutExtension(file) + "_BTEQ.sql";
        }
        foreach (var option in options ?? new Dictionary<string, string>())
        {
            settings[option.Key] = option.Value;
        }
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Teradata).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, settings));
        Assert.True(result.Ok, result.Error?.Message);
        return File.ReadAllText(Directory.GetFiles(Path.Combine(output, "Output"), file, SearchOption.AllDirectories).Single());
    }

    [Fact]
    public async Task Locate_WithStartPosition_CountsFromTheWholeString()
    {
        // CHARINDEX takes the start itself, so the position is the one in name (032 TdLocateThreeArgumentFunctionReplacer
        // searched SUBSTR(name, 3), giving a position 2 less).
        Assert.Contains("SELECT CHARINDEX('b', name, GREATEST(3, 1)) FROM customers;", await ConvertAsync("SELECT LOCATE('b', name, 3) FROM customers;\n"));
    }

    [Fact]
    public async Task ToChar_WithAThirdArgument_KeepsTheFormatWarning()
    {
        // Only a two-argument call whose format is Snowflake's default timestamp text omits the warning (032
        // TdToCharFunctionReplacer omitted it on the second argument while converting the third as the format).
        Assert.Contains("Norvevex2181_ToCharFormatVarargsDoesNotMatchVariableType",
            await ConvertAsync("CREATE TABLE tc (created TIMESTAMP(0));\nSELECT TO_CHAR(created, 'YYYY-MM-DD HH24:MI:SS', 'x') FROM tc;\n"));
    }

    [Fact]
    public async Task Coalesce_NumericCastOfColumn_KeepsItsFormatOnlyWhenItHasOne()
    {
        var converted = await ConvertAsync("CREATE TABLE ct (n INTEGER, t TIME);\nSELECT COALESCE(CAST(n AS INTEGER FORMAT '999'), t) FROM ct;\nSELECT COALESCE(CAST(n AS INTEGER), t) FROM ct;\n");
        // COALESCE over a number and a TIME reads the number as text (032 TdCoalesceFunctionReplacer): the format was
        // passed only for a literal operand, so a column lost it; a cast without FORMAT gets no empty format.
        Assert.Contains("SELECT COALESCE(TO_VARCHAR(n, '000'), t) FROM ct;", converted);
        Assert.Contains("SELECT COALESCE(TO_VARCHAR(n), t) FROM ct;", converted);
    }

    [Fact]
    public async Task IndexListSelectsTheListedElements()
    {
        // j.a[1,3] lists two elements; the path keeps the list, not the range 1:3 (032 JsonDotNotationHelper joined indexes with ':').
        var sql = await ConvertAsync("CREATE TABLE jt (id INTEGER, j JSON(1000));\nSELECT j.a[1,3] FROM jt;\nSELECT j.a[1:3] FROM jt;\n");
        Assert.Contains("JSON_EXTRACT_DOT_NOTATION_UDF(j, '$.a[1,3]') FROM jt;", sql);
        Assert.Contains("JSON_EXTRACT_DOT_NOTATION_UDF(j, '$.a[1:3]') FROM jt;", sql);
    }

    [Fact]
    public async Task PointWithoutBothCoordinatesIsLeftAsWritten()
    {
        // NEW ST_GEOMETRY('ST_POINT', x, y) becomes ST_POINT(x, y); with one coordinate it is kept, not read past its
        // arguments (032 TdStGeometryReplacer threw ArgumentOutOfRange).
        Assert.Contains("SELECT ST_POINT(1, 2);", await ConvertAsync("SELECT NEW ST_GEOMETRY('ST_POINT', 1, 2);\n"));
        Assert.Contains("SELECT NEW ST_GEOMETRY('ST_POINT', 1);", await ConvertAsync("SELECT NEW ST_GEOMETRY('ST_POINT', 1);\n"));
    }

    [Fact]
    public async Task StrtokSplit_KeepsAnotherTablesColumnBesideTheFirstReturnColumn()
    {
        // A qualified column that is no return column stays in the select list (032 TdStrtokSplitToTableInformationModel
        // dropped it when the first return column made the list be rewritten).
        Assert.Contains("SELECT CAST(src.id AS INTEGER) AS outkey, src.other FROM src, TABLE(STRTOK_SPLIT_TO_TABLE(src.txt, ' ')) AS d;",
            await ConvertAsync("CREATE TABLE src (id INTEGER, txt VARCHAR(100), other INTEGER);\nSELECT d.outkey, src.other FROM TABLE (STRTOK_SPLIT_TO_TABLE(src.id, src.txt, ' ') RETURNS (outkey INTEGER, tokennum INTEGER, token VARCHAR(20))) AS d;\n"));
    }

    [Fact]
    public async Task NationalStringName_WithDoubleQuote_IsEscapedInItsIdentifier()
    {
        // The double quote inside is doubled in the quoted identifier (032 TdLiteralNameNExprReplacer ended the identifier there).
        Assert.Contains("a\"\"b\" FROM t;", await ConvertAsync("SELECT N'a\"b' FROM t;\n"));
    }

    [Fact]
    public async Task Teradata_DayToSecondLiteralKeepsFractionalSeconds()
    {
        // 032 TdIntervalLiteralStartToEndReplacer through TdIntervalLiteralGenerationUtils (int.Parse threw on
        // 30.5, so the Teradata literal was left as written).
        Assert.Contains("SELECT '1 10:20:30.5' FROM orders;",
            await ConvertAsync("SELECT INTERVAL '1 10:20:30.5' DAY TO SECOND FROM orders;\n", "CREATE TABLE orders (id INTEGER);\n"));
    }

    [Fact]
    public async Task Teradata_RankDescendingPutsNullsLast()
    {
        // Teradata sorts NULLs lowest, so the descending key gets NULLS LAST (032 TdDirectionPostArgumentReplacer gave NULLS FIRST).
        Assert.Contains("SELECT id, RANK() OVER(ORDER BY amount DESC NULLS LAST) FROM orders;",
            await ConvertAsync("SELECT id, RANK(amount DESC) FROM orders;\n", "CREATE TABLE orders (id INTEGER, amount DECIMAL(10,2));\n"));
    }

    [Fact]
    public async Task ResetWhen_MinConditionWindow_NumbersGroupsWithRunningSum()
    {
        var converted = await ConvertAsync("SELECT account_id, month_id, ROW_NUMBER() OVER (PARTITION BY account_id ORDER BY month_id RESET WHEN balance <= MIN(balance) OVER (PARTITION BY account_id ORDER BY month_id ROWS BETWEEN 1 PRECEDING AND 1 PRECEDING)) AS n FROM account_balance;\n");
        // The reset flags are numbered into groups by a running SUM whatever aggregate the reset condition's window uses
        // (032 ResetWhenHelper): MIN(dynamic_part) over 0/1 flags would keep every group number at 0 or 1.
        Assert.Contains("SUM(dynamic_part) OVER(PARTITION BY account_id ORDER BY month_id ROWS BETWEEN UNBOUNDED PRECEDING AND CURRENT ROW) AS new_dynamic_part", converted);
        Assert.Contains("MIN(balance) OVER(PARTITION BY account_id ORDER BY month_id ROWS BETWEEN 1 PRECEDING AND 1 PRECEDING) AS previous_value", converted);
    }

    [Fact]
    public async Task Antiselect_ColumnExcludedAgainAfterNegation_IsListedOnce()
    {
        // The columns of orders are unknown, so the token order is kept; a column named twice in EXCLUDE is an error in
        // Snowflake (032 TdAntiselectReplacer).
        Assert.Contains("SELECT * EXCLUDE(id) FROM orders t;", await ConvertAsync("SELECT * FROM ANTISELECT(ON orders USING EXCLUDE('id', '-id', 'id')) AS t;\n"));
    }

    [Fact]
    public async Task StatsVRowCount_SamplesTheFilteredRows()
    {
        // Teradata samples after WHERE, so the filtered read becomes a derived table that is sampled
        // (032 TdStatsVTableLevelRowCountReplacer put SAMPLE right after FROM, before the filter).
        Assert.Contains("SELECT ROW_COUNT FROM(SELECT ROW_COUNT FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = 'db1' AND TABLE_NAME = 't1') SAMPLE(5 ROWS)",
            await ConvertAsync("SELECT RowCount FROM DBC.StatsV WHERE DatabaseName = 'db1' AND TableName = 't1' AND StatsId = 0 SAMPLE 5;\n"));
    }

    [Fact]
    public async Task FractionalDecDefault_IsAJavaScriptNumber()
    {
        // A DEC default with a fraction is kept as a number (032 TdLocalVariablesDeclarationTransformer's long.Parse threw).
        var converted = await ConvertAsync("REPLACE PROCEDURE p3()\nBEGIN\n  DECLARE v_dec DEC(5,2) DEFAULT 1.5;\n  DECLARE v_total INTEGER;\n  SELECT id INTO v_total FROM orders WHERE id = v_dec;\nEND;\n", plTargetLanguage: "JavaScript");
        Assert.Contains("var V_DEC = 1.5;", converted);
        Assert.DoesNotContain("ExceptionThown", converted);
    }

    [Fact]
    public async Task BteqImportSelect_KeepsDistinct()
    {
        // The SELECT read against the staging table keeps its start options (032 BteqImportStagingPatternHelper rebuilt
        // the body without them, so DISTINCT was lost).
        Assert.Contains("SELECT DISTINCT name FROM customers, sc_import_staging SRC WHERE cid = SRC.id;",
            await ConvertAsync(".IMPORT VARTEXT ',' FILE = data.csv;\n.REPEAT *\nUSING (id VARCHAR(10)) SELECT DISTINCT name FROM customers WHERE cid = :id;\n", file: "q.bteq"));
    }

    [Fact]
    public async Task ErrorStateWithoutHandler_KeepsItsMessage()
    {
        // An error state no handler names is rethrown with the note appended to its message (032
        // ConditionalHandlerTransformer assigned the note, losing the message).
        Assert.Contains("default : throw(error.message += \" and Handler for state not found\");",
            await ConvertAsync("REPLACE PROCEDURE p4(IN v INTEGER)\nBEGIN\n  DECLARE EXIT HANDLER FOR SQLSTATE '22012' BEGIN SET v = 0; END;\n  DELETE FROM orders WHERE id = v;\nEND;\n", plTargetLanguage: "JavaScript"));
    }

    [Fact]
    public async Task JsonTable_LowerCaseTypeWithoutSize_IsConverted()
    {
        // A COLEXPR type without parentheses is matched whatever its case (032 ColexprTypeParser matched only upper case,
        // so the column was dropped).
        Assert.Contains("rowexpr.value : a :: INT Column_0, rowexpr.value : c :: VARCHAR(20) Column_1 FROM",
            await ConvertAsync("SELECT * FROM JSON_TABLE(ON (SELECT id, j FROM jt) USING rowexpr('$.items[*]') colexpr('[{\"jsonpath\" : \"$.a\", \"type\" : \"integer\"}, {\"jsonpath\" : \"$.c\", \"type\" : \"varchar(20)\"}]')) AS t;\n",
                "CREATE TABLE jt (id INTEGER, j JSON(1000));\n"));
    }

    [Fact]
    public async Task Normalize_GroupIdOrdersRowsAsTheStartFlag()
    {
        // The running group number orders by begin and end, as the start flag's LAG does, so rows with equal begins are
        // walked alike (032 NormalizeTransformationUtils ordered the SUM by begin only).
        Assert.Contains("SUM(GroupStartFlag) OVER(PARTITION BY id, duration ORDER BY PeriodColumn_begin, PeriodColumn_end ROWS UNBOUNDED PRECEDING)",
            await ConvertAsync("SELECT NORMALIZE id, duration FROM tp;\n", "CREATE TABLE tp (id INTEGER, duration PERIOD(DATE));\n",
                options: new Dictionary<string, string> { ["UsePeriodDatatype"] = "false" }));
    }

    [Fact]
    public async Task IntegerComparedWithDate_ConvertsTheInteger()
    {
        // INT_TO_DATE_UDF takes the INTEGER operand, in either order (032 TdIntegerToDateUdfReplacer wrapped the DATE one).
        var converted = await ConvertAsync("CREATE TABLE d (n INTEGER, dt DATE);\nSELECT * FROM d WHERE n > dt;\nSELECT * FROM d WHERE dt <= n;\n");
        Assert.Contains("SELECT * FROM d WHERE AIM_DB.PUBLIC.INT_TO_DATE_UDF(n) > dt;", converted);
        Assert.Contains("SELECT * FROM d WHERE dt <= AIM_DB.PUBLIC.INT_TO_DATE_UDF(n);", converted);
    }

    [Fact]
    public async Task OpenCursorUsing_KeepsALiteralInItsPosition()
    {
        // A literal in the USING list is bound in its place (032 TdOpenStatementTransformer dropped it, so v took the first
        // parameter).
        Assert.Contains("C1.OPEN([5, V])", await ConvertAsync("REPLACE PROCEDURE p5(IN v INTEGER)\nDYNAMIC RESULT SETS 1\nBEGIN\n  DECLARE sql_text VARCHAR(200);\n  DECLARE c1 CURSOR WITH RETURN ONLY FOR s1;\n  SET sql_text = 'SELECT id FROM orders WHERE id = ? AND amount > ?';\n  PREPARE s1 FROM sql_text;\n  OPEN c1 USING 5, v;\nEND;\n", plTargetLanguage: "JavaScript"));
    }

    [Fact]
    public async Task StringSimilarity_KeepsEveryPairAndAccumulatedColumn()
    {
        // Each comparison pair and accumulated column is selected (032 TdStringSimilarityReplacer kept only the first of each).
        Assert.Contains("(SELECT id, a, AIM_DB.PUBLIC.JAROWINKLER_UDF(a, b) AS sim1, AIM_DB.PUBLIC.JAROWINKLER_UDF(b, a) AS sim2 FROM t) dt;",
            await ConvertAsync("SELECT * FROM StringSimilarity (ON (SELECT id, a, b FROM t) PARTITION BY ANY USING ComparisonColumnPairs ('jaro_winkler(a,b) AS sim1', 'jaro_winkler(b,a) AS sim2') Accumulate ('id', 'a')) AS dt;\n"));
    }

    [Fact]
    public async Task Macro_DeleteInAWrappedBodyIsKeptAndEveryStatementIsTerminated()
    {
        // With two transactional DML statements the body runs as one transaction, so DELETE stays a DELETE (032
        // TdToSSCreateMacroReplacer turned it into TRUNCATE below three); the statements the converter adds end with ';'.
        var wrapped = await ConvertAsync("CREATE MACRO m3 AS ( MERGE INTO t1 USING s ON t1.id = s.id WHEN MATCHED THEN UPDATE SET v = s.v; MERGE INTO t3 USING s ON t3.id = s.id WHEN MATCHED THEN UPDATE SET v = s.v; DELETE FROM t2; );\n");
        Assert.Contains("BEGIN BEGIN TRANSACTION;", wrapped);
        Assert.Contains("DELETE FROM t2;\nCOMMIT;\nEXCEPTION WHEN OTHER THEN ROLLBACK;\nRAISE;", wrapped);
        Assert.DoesNotContain("TRUNCATE", wrapped);
        Assert.Contains("TRUNCATE TABLE t2;", await ConvertAsync("CREATE MACRO m2 AS ( DELETE FROM t2; );\n"));
    }
}
