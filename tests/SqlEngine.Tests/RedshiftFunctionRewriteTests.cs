/*
 * Converts small Redshift scripts to Snowflake SQL from start to finish and checks single
 * rewritten statements in the output files. Each test writes the shared events table script and
 * one query file into the input folder. It builds a controller and engine, activates the Redshift
 * processor, runs the conversion and reads back the converted copy of one file by name. The table
 * script is converted in the same run as each query, so events and its SUPER column items are
 * defined wherever a query reads them.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// Redshift functions and SUPER navigation through the controller, engine and the
/// Redshift converter (204), as DialectConversionTests does.
/// </summary>
public sealed class RedshiftFunctionRewriteTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own temporary root, and
    /// Dispose deletes it with everything under it.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-redshift-rewrite-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    /// <summary>
    /// Each file's SQL gets a trailing newline before it is written. The helper returns the output
    /// folder rather than text, so a test can read any converted file from it.
    /// </summary>
    private async Task<string> ConvertAsync(params (string File, string Sql)[] files)
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        foreach (var (file, sql) in files)
            File.WriteAllText(Path.Combine(input, file), sql + "\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        // Activation must succeed before ValidateAndExecuteAsync runs; its error message becomes
        // the assertion message.
        var activated = engine.ActivateCodeProcessor(SourceDialect.Redshift);
        Assert.True(activated.Ok, activated.Error?.Message);
        // SourceLanguage names the same dialect as the activated processor.
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Redshift" }));
        Assert.True(result.Ok, result.Error?.Message);
        return output;
    }

    /// <summary>
    /// Converted files can sit in subfolders of the output, so the search is recursive. Single
    /// fails the test if the name matches no file or several files.
    /// </summary>
    private static string Converted(string output, string name) =>
        File.ReadAllText(Directory.GetFiles(output, name, SearchOption.AllDirectories).Single());

    private const string Events = "CREATE TABLE events (id INTEGER, ts TIMESTAMP, secs INTEGER, items SUPER);";

    [Fact]
    public async Task Redshift_DatediffInDecadesCountsWholeDecades()
    {
        // The expected output divides the year count by 10 and truncates it: 25 years give 2.5,
        // and TRUNC turns that into 2 whole decades.
        var output = await ConvertAsync(("events.sql", Events),
            ("dates.sql", "SELECT DATEDIFF(decade, '2000-01-01', '2025-06-01') AS d FROM events;"));
        // The year count over 10 is truncated (it was 2.5 for 25 years).
        Assert.Contains("SELECT TRUNC(DATEDIFF(YEAR, '2000-01-01', '2025-06-01') / 10) AS d FROM events;", Converted(output, "dates.sql"));
    }

    [Fact]
    public async Task Redshift_StrtolInBaseEightUsesTheUdf()
    {
        var output = await ConvertAsync(("events.sql", Events),
            ("numbers.sql", "SELECT STRTOL('17', 8) AS o FROM events;"));
        // Base 8 has no TO_NUMBER mask (it read '17' with the decimal mask '99' as 17).
        Assert.Contains("STRTOL_UDF('17', 8) AS o", Converted(output, "numbers.sql"));
    }

    [Fact]
    public async Task Redshift_NavigationFromTableWithoutAliasIsFlattened()
    {
        // The path events.items starts from the table name itself. The expected rewrite keeps that
        // root inside AS_ARRAY and reads each element as e.VALUE.
        var output = await ConvertAsync(("events.sql", Events),
            ("super.sql", "SELECT e FROM events, events.items AS e;"));
        // The path root is a table without an alias (it was matched by alias only, so nothing was rewritten).
        Assert.Contains("SELECT e.VALUE FROM events, LATERAL FLATTEN(INPUT => AS_ARRAY(events.items)) AS e;", Converted(output, "super.sql"));
    }
}
