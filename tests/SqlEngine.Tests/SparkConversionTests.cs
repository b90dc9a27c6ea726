/*
 * Converts one Spark SQL folder and one Databricks SQL folder to Snowflake. The tests check table
 * comments, the rewritten INSERT OVERWRITE, MERGE, notebook cells, function mappings and
 * statements that pass through unchanged. ConvertAsync writes each file with a trailing newline,
 * activates the dialect and runs the engine. Before it returns the output folder, it asserts that
 * broken.sql shows up as a parsing error in the single issues CSV. Every folder handed to it must
 * therefore include a broken.sql with a syntax error, or the helper fails the test.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// A folder of Spark SQL (091, on the Spark script parser) and one of Databricks SQL (158, on 208's script
/// parser) through controller, engine process, TaskManager and the dialect's converter.
/// </summary>
public sealed class SparkConversionTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary root, and Dispose deletes it with everything under
    /// it.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-spark-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    /// <summary>
    /// Files are named with their extension. A newline is appended to each file's SQL, which is why
    /// the exact-match checks trim the output.
    /// </summary>
    private async Task<string> ConvertAsync(SourceDialect dialect, params (string File, string Sql)[] files)
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        foreach (var (file, sql) in files)
            File.WriteAllText(Path.Combine(input, file), sql + "\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        var activated = engine.ActivateCodeProcessor(dialect);
        Assert.True(activated.Ok, activated.Error?.Message);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = dialect.ToString() }));
        Assert.True(result.Ok, result.Error?.Message);
        // The syntax error of each folder is reported in the issues report, not thrown.
        var issues = File.ReadAllLines(Directory.GetFiles(output, "Issues.*.csv", SearchOption.AllDirectories).Single());
        // The comma-bounded fragments match whole CSV fields, so the row must carry both the
        // ParsingError code and exactly broken.sql.
        Assert.Contains(issues, line => line.Contains(",SSC-EWI-0001,ParsingError,") && line.Contains(",broken.sql,"));
        return output;
    }

    /// <summary>
    /// Unlike the Vertica helper, name includes the extension. The search is recursive and must
    /// find exactly one file.
    /// </summary>
    private static string Converted(string output, string name) =>
        File.ReadAllText(Directory.GetFiles(output, name, SearchOption.AllDirectories).Single());

    [Fact]
    public async Task Spark_FolderConverts()
    {
        var output = await ConvertAsync(SourceDialect.Spark,
            ("events.sql", "CREATE TABLE events (id INT, payload STRING, day STRING) USING parquet PARTITIONED BY (day);"),
            ("event_tags.sql", "CREATE VIEW event_tags AS SELECT e.id, t.tag FROM events e LATERAL VIEW explode(split(e.payload, ',')) t AS tag;"),
            ("reload.sql", "INSERT OVERWRITE TABLE orders PARTITION (dt='2024-01-01') SELECT id, customer_id, total, created FROM orders WHERE dt = '2023-12-31';"),
            ("daily.sql", "CREATE TABLE daily AS SELECT day, COUNT(*) AS n FROM events GROUP BY day;"),
            ("raise.sql", "UPDATE orders SET id = 1 WHERE id = 2;"),
            ("broken.sql", "CREATE TABLE broken (id int,, name string;"));
        // The CREATE TABLE output carries a comment whose JSON names the spark component. The view
        // and the CREATE TABLE AS both get a COMMENT clause right after their names.
        Assert.Contains("\"component\": \"spark\"", Converted(output, "events.sql"));
        Assert.StartsWith("CREATE VIEW event_tags COMMENT = '", Converted(output, "event_tags.sql"));
        Assert.StartsWith("CREATE TABLE daily COMMENT = '", Converted(output, "daily.sql"));
        // INSERT OVERWRITE TABLE with a PARTITION clause becomes INSERT OVERWRITE INTO the table.
        // Only the start of the output is checked.
        Assert.StartsWith("INSERT OVERWRITE INTO orders ", Converted(output, "reload.sql"));
        // SET after UPDATE's target is no alias: the UPDATE parses and reads in Snowflake as written.
        Assert.Equal("UPDATE orders SET id = 1 WHERE id = 2;", Converted(output, "raise.sql").Trim());
    }

    [Fact]
    public async Task Databricks_FolderConverts()
    {
        // orders_load.sql holds a MERGE and a SELECT in one file. notebook.sql is a notebook
        // export whose cells are split by the COMMAND separator comment.
        var output = await ConvertAsync(SourceDialect.Databricks,
            ("customers.sql", "CREATE TABLE customers (id BIGINT, name STRING) USING DELTA;"),
            ("orders_load.sql", "MERGE INTO orders t USING (SELECT 1 AS id, 5 AS customer_id) s ON t.id = s.id\nWHEN MATCHED THEN UPDATE SET customer_id = s.customer_id\nWHEN NOT MATCHED THEN INSERT (id, customer_id) VALUES (s.id, s.customer_id);\nSELECT id, nvl(total, 0) AS t, date_format(created, 'yyyy-MM-dd') AS d FROM orders LIMIT 10;"),
            ("upsert.sql", "MERGE INTO customers t USING updates s ON t.id = s.id WHEN MATCHED THEN UPDATE SET t.name = s.name WHEN NOT MATCHED THEN INSERT (id, name) VALUES (s.id, s.name);"),
            ("notebook.sql", "-- Databricks notebook source\nCREATE TABLE orders (id BIGINT, customer_id BIGINT);\n\n-- COMMAND ----------\n\nSELECT c.name, o.id FROM customers c JOIN orders o ON o.customer_id = c.id;"),
            ("purge.sql", "DELETE FROM orders WHERE id = 1;"),
            ("empty.sql", "TRUNCATE TABLE orders;"),
            ("broken.sql", "CREATE TABLE broken (id int,, name string;"));
        // The USING DELTA table's output carries a comment whose JSON names the databricks
        // component.
        Assert.Contains("\"component\": \"databricks\"", Converted(output, "customers.sql"));
        Assert.Contains("MERGE INTO customers t USING updates s ON t.id = s.id", Converted(output, "upsert.sql"));
        // The missing source table is marked once on the MERGE.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Converted(output, "upsert.sql"), "MissingDependency:  \"updates\""));
        // Both cells of the notebook export convert.
        var notebook = Converted(output, "notebook.sql");
        // The table in the first cell gets a COMMENT, and its column list follows the name with no
        // space. The separator comment and the second cell's SELECT are kept in place.
        Assert.Contains("CREATE TABLE orders(id BIGINT, customer_id BIGINT) COMMENT = '", notebook);
        Assert.Contains("-- COMMAND ----------", notebook);
        Assert.Contains("SELECT c.name, o.id FROM customers c JOIN orders o ON o.customer_id = c.id;", notebook);
        // The MERGE reads in Snowflake as written, and LIMIT 10 stays whole.
        var load = Converted(output, "orders_load.sql");
        Assert.DoesNotContain("MissingElementInTarget", load);
        // nvl is upper-cased, and date_format becomes TO_VARCHAR with the pattern yyyy-MM-dd
        // rewritten as YYYY-MM-DD.
        Assert.Contains("SELECT id, NVL(total, 0) AS t, TO_VARCHAR(created, 'YYYY-MM-DD') AS d FROM orders LIMIT 10;", load);
        // A DELETE reads in Snowflake as written.
        Assert.DoesNotContain("MissingElementInTarget", Converted(output, "purge.sql"));
        // A TRUNCATE reads in Snowflake as written.
        Assert.Equal("TRUNCATE TABLE orders;", Converted(output, "empty.sql").Trim());
    }
}
