/*
 * Converts a folder of Vertica scripts to Snowflake and checks type mappings, emitted markers,
 * statements that pass through unchanged, and how syntax errors are reported. Convert writes each
 * named code string to a .sql file and activates the requested dialect's processor. It then runs
 * the engine with the matching SourceLanguage and returns the output folder. Converted and
 * AssertParsingError read the converted files and the single issues CSV from that folder, so they
 * can only be called after Convert has returned.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// The dialects whose converters stand on a script parser of their own (Vertica, DB2, Greenplum, Netezza):
/// a folder of each converts through controller, engine process, TaskManager and the dialect's converter.
/// </summary>
public sealed partial class ScriptDialectConversionTests : IDisposable
{
    /// <summary>
    /// Each test gets its own temporary root from xUnit's per-test instance, and Dispose removes it
    /// with everything under it.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-tests-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    /// <summary>Converts <paramref name="files"/> as <paramref name="dialect"/>; returns the output folder.</summary>
    private async Task<string> Convert(SourceDialect dialect, string sourceLanguage, params (string Name, string Code)[] files)
    {
        // Names are given without an extension. .sql is added here and again in Converted, so
        // callers use the same bare name on both sides. Code strings are written as given, with no
        // newline added.
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        foreach (var (name, code) in files)
            File.WriteAllText(Path.Combine(input, name + ".sql"), code);

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        // Any dialect whose processor fails to activate stops the test here, with the activation
        // error as the message.
        var activated = engine.ActivateCodeProcessor(dialect);
        Assert.True(activated.Ok, activated.Error?.Message);
        var parameters = engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = sourceLanguage });
        var result = await engine.ValidateAndExecuteAsync(parameters);
        Assert.True(result.Ok, result.Error?.Message);
        return output;
    }

    /// <summary>
    /// The search is recursive over the output tree, and Single requires exactly one file with that
    /// name.
    /// </summary>
    private static string Converted(string output, string name) =>
        File.ReadAllText(Directory.GetFiles(output, name + ".sql", SearchOption.AllDirectories).Single());

    /// <summary>The syntax error of <paramref name="name"/>: behind an EWI marker, and a parsing error in the issues report.</summary>
    private static void AssertParsingError(string output, string name)
    {
        // The marker must open the file itself, not just appear somewhere in it.
        Assert.StartsWith("!!!RESOLVE EWI!!! /*** SSC-EWI-0001 - ", Converted(output, name));
        // There must be exactly one issues CSV anywhere in the output tree.
        var issues = File.ReadAllLines(Directory.GetFiles(output, "Issues.*.csv", SearchOption.AllDirectories).Single());
        // The comma-bounded fragments match whole CSV fields, so ",broken.sql," cannot match a
        // longer file name that merely ends the same way.
        Assert.Contains(issues, line => line.Contains(",SSC-EWI-0001,ParsingError,") && line.Contains("," + name + ".sql,"));
    }

    [Fact]
    public async Task Vertica()
    {
        // The seven files cover a table with SMALLDATETIME, a table with ORDER BY, a joined view,
        // a PLvSQL procedure, a plain SELECT, a statement with a syntax error and a line of
        // unknown words.
        var output = await Convert(SourceDialect.Vertica, "Vertica",
            ("customers", "CREATE TABLE customers (id INT NOT NULL, name VARCHAR(100), born SMALLDATETIME);\n"),
            ("orders", "CREATE TABLE orders (id IDENTITY, customer_id INT, total NUMERIC(10,2)) ORDER BY id;\n"),
            ("customer_totals", "CREATE VIEW customer_totals AS SELECT c.name, SUM(o.total) AS total FROM customers c JOIN orders o ON o.customer_id = c.id GROUP BY c.name;\n"),
            ("raise_totals", "CREATE PROCEDURE raise_totals(x INT) LANGUAGE PLvSQL AS $$\nBEGIN\n  UPDATE orders SET total = total + x;\nEND;\n$$;\n"),
            ("born_days", "SELECT TO_CHAR(born, 'YYYY-MM-DD') AS day FROM customers;\n"),
            ("broken", "CREATE TABLE broken (id INT,, name VARCHAR(10);\nSELECT 2;\n"),
            ("garbage", "FOO BAR BAZ;\nSELECT 1;\n"));

        var customers = Converted(output, "customers");
        // SMALLDATETIME maps to TIMESTAMP_NTZ, and the table's output carries a comment whose JSON
        // names the vertica component.
        Assert.Contains("born TIMESTAMP_NTZ", customers);
        Assert.Contains("\"component\": \"vertica\"", customers);
        // The marker's four digits are matched by pattern, so only its name is fixed. The NUMERIC
        // precision and scale come out with a space after the comma.
        Assert.Matches(@"SSC-EWI-\d{4} - ORDERBYUSEDINTABLEDEFINITION", Converted(output, "orders"));
        Assert.Contains("total NUMERIC(10, 2)", Converted(output, "orders"));
        Assert.Contains("SELECT TO_CHAR(born, 'YYYY-MM-DD') AS day FROM customers;", Converted(output, "born_days"));
        Assert.Contains("SUM(o.total) AS total FROM customers c JOIN orders o ON o.customer_id = c.id GROUP BY c.name;", Converted(output, "customer_totals"));
        Assert.Contains("CREATE PROCEDURE raise_totals(x INT) LANGUAGE PLvSQL AS $$", Converted(output, "raise_totals"));
        // The procedure keeps its source text, but the file opens with a missing-element marker
        // for CreateProcedure.
        Assert.StartsWith("!!!RESOLVE EWI!!! /*** SSC-EWI-2106 - MissingElementInTarget: CreateProcedure ***/!!!", Converted(output, "raise_totals"));
        AssertParsingError(output, "broken");
        Assert.Matches("(?m)^SELECT 2;", Converted(output, "broken")); // an unclosed '(' in a broken statement
        Assert.Contains("FOO BAR BAZ;\nSELECT 1;", Converted(output, "garbage")); // an unparsed statement keeps its terminator
    }
}
