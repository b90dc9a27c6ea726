/*
 * Runs small Oracle folders end to end and checks substrings of the converted files. Each test
 * hands its files to Convert, which writes them into an "in" folder under the temporary root next
 * to a fixed customers table. Convert then activates the Oracle processor, executes the engine and
 * returns the output folder, and Converted reads one result back by file name. The root is made
 * per instance and deleted recursively in Dispose. Because xUnit builds a new instance for each
 * test, every test starts with empty folders.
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
/// NLSSORT and column collations, built-in package calls in an anonymous block and DBMS_SESSION.SET_NLS.
/// </summary>
public sealed class OraclePackageCallAndCollationTests : IDisposable
{
    /// <summary>
    /// A uniquely named temporary folder for this instance; Dispose removes it together with
    /// everything the conversion wrote.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-oracle-pkgcoll-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task Oracle_NlssortBecomesCollate()
    {
        // A variant suffix (_M) is dropped from the language; _AI is accent- and case-insensitive in Oracle.
        var output = await Convert(("v_nls.sql", "CREATE OR REPLACE VIEW v_nls AS SELECT name FROM customers ORDER BY NLSSORT(name, 'NLS_SORT=French_M'), NLSSORT(name, 'NLS_SORT=German_AI');\n"),
            ("t_coll.sql", "CREATE TABLE t_coll (name VARCHAR2(10) COLLATE FRENCH_AI);\n"));
        // Traced: 'NLS_SORT=French_M' loses the _M variant and maps to 'fr', while German_AI
        // becomes 'de-ai-ci'. The flags come in the order ai then ci here but ci then ai for a
        // column collation, and both orders are matched exactly.
        Assert.Contains("ORDER BY COLLATE(name, 'fr'), COLLATE(name, 'de-ai-ci');", Converted(output, "v_nls.sql"));
        Assert.Contains("COLLATE 'fr-ci-ai'", Converted(output, "t_coll.sql")); // so is a column's _AI collation
    }

    [Fact]
    public async Task Oracle_LowercaseBuiltInCallInAnonymousBlock()
    {
        // The call keeps its comment and calls the helper procedure, however the package name is written.
        var output = await Convert(("anon.sql", "BEGIN\n  -- say hello\n  dbms_output.put_line('hello');\nEND;\n/\n"));
        var anon = Converted(output, "anon.sql");
        // The lowercase dbms_output.put_line comes out upper-cased and qualified, and its result
        // is assigned to call_results, so the whole statement text is fixed.
        Assert.Contains("call_results := (CALL AIM_DB.DBMS_OUTPUT.PUT_LINE_UDP('hello'));", anon);
        Assert.Contains("-- say hello", anon);
    }

    [Fact]
    public async Task Oracle_DbmsSessionSetNlsBecomesAlterSession()
    {
        // In the C# string, '''DD-MON-YYYY''' is an Oracle literal whose value still carries
        // quotes. The expected output keeps one quoting layer, and NLS_DATE_FORMAT maps to
        // DATE_INPUT_FORMAT.
        var output = await Convert(("p_sess.sql", "CREATE OR REPLACE PROCEDURE p_sess IS\nBEGIN\n  DBMS_SESSION.SET_NLS('NLS_DATE_FORMAT', '''DD-MON-YYYY''');\nEND;\n/\n"));
        Assert.Contains("ALTER SESSION SET DATE_INPUT_FORMAT = 'DD-MON-YYYY';", Converted(output, "p_sess.sql"));
    }

    /// <summary>
    /// Each test calls this once; a second call would reuse the same "in" and "out" folders, so
    /// earlier files would be converted again.
    /// </summary>
    private async Task<string> Convert(params (string Name, string Text)[] files)
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        // The customers table is written before the caller's files, so the NLSSORT view can
        // resolve name; a caller file named tables.sql would overwrite it.
        File.WriteAllText(Path.Combine(input, "tables.sql"), "CREATE TABLE customers (id NUMBER(10), name VARCHAR2(100), created DATE);\n");
        foreach (var (name, text) in files)
            File.WriteAllText(Path.Combine(input, name), text);
        // The using declaration disposes the controller only when Convert returns, after the
        // awaited execution has finished.
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Oracle).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Oracle" }));
        // The engine's error message, if any, becomes the assertion message, so a failed run shows
        // its cause.
        Assert.True(result.Ok, result.Error?.Message);
        return output;
    }

    /// <summary>
    /// Searches every subfolder because the output may nest files, and Single throws unless exactly
    /// one file has this name.
    /// </summary>
    private static string Converted(string output, string name) =>
        File.ReadAllText(Directory.GetFiles(output, name, SearchOption.AllDirectories).Single());
}
