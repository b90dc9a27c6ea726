/*
 * Converts a folder of each dialect's SQL in process and checks the converted text file by file.
 * ConvertAsync writes the given files, builds a controller, activates the dialect's code processor
 * and runs one conversion. It then requires exactly one issues CSV that flags the broken file with
 * the parsing error, plus exactly one summary .docx. Each test passes a broken file for that
 * reason, and then reads single converted files by name through Converted. The root folder is made
 * per test instance and deleted in Dispose.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// A folder of each dialect's SQL through controller, engine process, TaskManager and the dialect's converter
/// (Redshift 204, Hive 064, Druid 087, BigQuery 199), as PostgresConversionTests does for PostgreSQL: output
/// written, the syntax error flagged, the conversion summary report written.
/// </summary>
public sealed class DialectConversionTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for every test, so each test gets its own temp root and the
    /// fixed in and out names below never collide.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-dialects-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    /// <summary>
    /// Writes every (File, Sql) pair into root/in, converts it into root/out with only
    /// SourceLanguage set, and returns the output folder. The fixed folder names allow only one
    /// call per test, because a second call would reuse the same input files and output folder. A
    /// failed activation or execution fails the test with the engine's error message.
    /// </summary>
    private async Task<string> ConvertAsync(SourceDialect dialect, params (string File, string Sql)[] files)
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        foreach (var (file, sql) in files)
            File.WriteAllText(Path.Combine(input, file), sql + "\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        // Activation is checked before execution, so a dialect with no code processor fails here
        // with its own message and not inside the run.
        var activated = engine.ActivateCodeProcessor(dialect);
        Assert.True(activated.Ok, activated.Error?.Message);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = dialect.ToString() }));
        Assert.True(result.Ok, result.Error?.Message);
        // The syntax error of every folder is in the issues report.
        var issues = File.ReadAllLines(Directory.GetFiles(output, "Issues.*.csv", SearchOption.AllDirectories).Single());
        // The ",broken." part requires the file column of that CSV line to begin with the broken
        // file's name, so a parsing error in some other file does not satisfy this check.
        Assert.Contains(issues, line => line.Contains(",SSC-EWI-0001,ParsingError,") && line.Contains(",broken."));
        // The conversion summary report, filled from the dialect's Word template beside the engine.
        Assert.Single(Directory.GetFiles(output, "AssessmentReport.*.docx", SearchOption.AllDirectories));
        return output;
    }

    /// <summary>
    /// Finds a converted file by its name anywhere under the output and returns its text; Single()
    /// throws when the name matches no file or more than one, so every name passed here must be
    /// unique in the output.
    /// </summary>
    private static string Converted(string output, string name) =>
        File.ReadAllText(Directory.GetFiles(output, name, SearchOption.AllDirectories).Single());

    [Fact]
    public async Task Redshift_FolderConverts()
    {
        var output = await ConvertAsync(SourceDialect.Redshift,
            ("customers.sql", "CREATE TABLE customers (id INTEGER, name VARCHAR(100));"),
            ("orders.sql", "CREATE TABLE orders (id INTEGER, customer_id INTEGER, total NUMERIC(12,2));"),
            ("customer_orders.sql", "CREATE VIEW customer_orders AS SELECT c.name, o.id FROM customers c JOIN orders o ON o.customer_id = c.id;"),
            ("raise_ids.sql", "CREATE PROCEDURE raise_ids(x INTEGER) AS $$\nBEGIN\n  UPDATE orders SET id = id + x;\nEND;\n$$ LANGUAGE plpgsql;"),
            ("bump.sql", "CREATE PROCEDURE bump(x INTEGER) LANGUAGE plpgsql AS $$\nDECLARE n NUMERIC(12,2);\nBEGIN\n  n := x;\nEND;\n$$;"),
            ("sum_orders.sql", "CREATE PROCEDURE sum_orders(p_id INTEGER, INOUT s NUMERIC(12,2)) LANGUAGE plpgsql AS $$\nDECLARE r RECORD;\nBEGIN\n  s := 0;\n  FOR r IN SELECT total FROM orders WHERE customer_id = p_id LOOP\n    s := s + r.total;\n  END LOOP;\nEND;\n$$;"),
            ("load.sql", "COPY orders FROM 's3://my-bucket/orders/' IAM_ROLE default IGNOREHEADER 1;"),
            ("export.sql", "UNLOAD ('SELECT id FROM orders') TO 's3://my-bucket/out/orders_' IAM_ROLE default FORMAT AS PARQUET;"),
            ("purge.sql", "DELETE FROM orders WHERE created < date_trunc('month', current_date) - INTERVAL '1 year';"),
            ("broken.sql", "CREATE TABLE broken (id integer,, name text;"));
        // The one-year interval subtracted in the source is written as a 365-day DAY TO SECOND
        // interval.
        Assert.Contains("- INTERVAL '365 00:00:00' DAY TO SECOND;", Converted(output, "purge.sql"));
        // The converted table carries a JSON comment whose component field names the source
        // dialect; the Hive and BigQuery tests check the same field.
        Assert.Contains("\"component\": \"redshift\"", Converted(output, "customers.sql"));
        Assert.Contains("AS SELECT c.name, o.id FROM customers c JOIN orders o ON o.customer_id = c.id;", Converted(output, "customer_orders.sql"));
        // Inside the procedure body, the parameter x becomes the bind reference :x.
        Assert.Contains("EXECUTE AS CALLER AS $$ BEGIN UPDATE orders SET id = id + :x;\nEND;\n$$;", Converted(output, "raise_ids.sql"));
        Assert.Contains("total NUMBER(12, 2)", Converted(output, "orders.sql"));
        // A procedure declared without a return type gets RETURNS BOOLEAN LANGUAGE SQL.
        Assert.Contains("RETURNS BOOLEAN LANGUAGE SQL", Converted(output, "bump.sql"));
        Assert.Contains("DECLARE n NUMBER(12, 2)", Converted(output, "bump.sql"));
        // Regex.Matches counts every "COMMENT = " in the file, and Assert.Single requires exactly
        // one, so the procedure is commented once and not again for its declarations.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Converted(output, "bump.sql"), "COMMENT = "));
        // The FOR loop's query is first bound to a RESULTSET variable, with p_id read as :p_id,
        // and the loop then iterates that variable.
        Assert.Contains("LET sc_rec RESULTSET := (SELECT total FROM orders WHERE customer_id = :p_id);", Converted(output, "sum_orders.sql"));
        Assert.Contains("FOR r IN sc_rec DO s := s + r.total;", Converted(output, "sum_orders.sql"));
        // The integration name comes from the bucket, so my-bucket becomes my_bucket_integration.
        // IGNOREHEADER 1 maps to SKIP_HEADER = 1, and the file format gets a '|' delimiter that
        // the source command did not state.
        Assert.Contains("COPY INTO orders FROM 's3://my-bucket/orders/' STORAGE_INTEGRATION = my_bucket_integration FILE_FORMAT = (TYPE = CSV FIELD_DELIMITER = '|' SKIP_HEADER = 1);", Converted(output, "load.sql"));
        // UNLOAD becomes COPY INTO the S3 prefix FROM the quoted query, and FORMAT AS PARQUET
        // becomes TYPE = PARQUET.
        Assert.Contains("COPY INTO 's3://my-bucket/out/orders_' FROM(SELECT id FROM orders) STORAGE_INTEGRATION = my_bucket_integration FILE_FORMAT = (TYPE = PARQUET);", Converted(output, "export.sql"));
    }

    [Fact]
    public async Task Hive_FolderWithHqlFilesConverts()
    {
        // .hql passes validation through HiveFileDefinition (033/175) and is written as <name>.sql (125).
        var output = await ConvertAsync(SourceDialect.Hive,
            ("customers.hql", "CREATE TABLE customers (id INT, name STRING);"),
            ("orders.sql", "CREATE TABLE orders (id INT, customer_id INT);"),
            ("reload.hql", "INSERT OVERWRITE TABLE orders PARTITION (dt='2024-01-01') SELECT id, customer_id, total, created FROM orders WHERE dt = '2023-12-31';"),
            ("customer_orders.hql", "CREATE VIEW customer_orders AS SELECT c.name, o.id FROM customers c JOIN orders o ON o.customer_id = c.id;"),
            ("raise.hql", "UPDATE orders SET id = 1 WHERE id = 2;"),
            ("broken.hql", "CREATE TABLE broken (id int,, name string;"));
        // StartsWith shows the space before the column list is dropped and a COMMENT follows the
        // columns directly.
        Assert.StartsWith("CREATE TABLE customers(id INT, name STRING) COMMENT = '", Converted(output, "customers.sql"));
        Assert.Contains("\"component\": \"hive\"", Converted(output, "orders.sql"));
        Assert.Contains("CREATE VIEW customer_orders COMMENT = '", Converted(output, "customer_orders.sql"));
        // The PARTITION clause and its literal are dropped; the WHERE on dt stays as written.
        Assert.Contains("INSERT OVERWRITE INTO orders SELECT id, customer_id, total, created FROM orders WHERE dt = '2023-12-31';", Converted(output, "reload.sql"));
        // SET after UPDATE's target is no alias: the UPDATE parses and reads in Snowflake as written.
        Assert.Equal("UPDATE orders SET id = 1 WHERE id = 2;", Converted(output, "raise.sql").Trim());
    }

    [Fact]
    public async Task Druid_FolderConvertsWithoutUnitIssue()
    {
        // The Druid folder holds a table, a plain query and an unparsable SELECT, and ConvertAsync
        // still requires the parsing error for the last one.
        var output = await ConvertAsync(SourceDialect.Druid,
            ("customers.sql", "CREATE TABLE customers (id INTEGER, name VARCHAR(100));"),
            ("customer_names.sql", "SELECT c.name FROM customers c WHERE c.id > 1;"),
            ("broken.sql", "SELECT FROM WHERE ,,;"));
        // Apart from the space before the column list, the table comes out unchanged and with no
        // JSON comment.
        Assert.Equal("CREATE TABLE customers(id INTEGER, name VARCHAR(100));", Converted(output, "customers.sql").Trim());
        // The aliased query comes out word for word.
        Assert.Equal("SELECT c.name FROM customers c WHERE c.id > 1;", Converted(output, "customer_names.sql").Trim());
    }

    [Fact]
    public async Task BigQuery_FolderConverts()
    {
        var output = await ConvertAsync(SourceDialect.BigQuery,
            ("customers.sql", "CREATE TABLE dataset1.customers (id INT64, name STRING);"),
            ("orders.sql", "CREATE TABLE dataset1.orders (id INT64, customer_id INT64, total NUMERIC(12,2));"),
            ("customer_names.sql", "CREATE VIEW dataset1.customer_names AS SELECT c.name FROM dataset1.customers c WHERE c.id > 1;"),
            ("raise_ids.sql", "CREATE PROCEDURE dataset1.raise_ids(x INT64)\nBEGIN\n  UPDATE dataset1.orders SET id = id + x WHERE TRUE;\nEND;"),
            ("bump.sql", "CREATE PROCEDURE dataset1.bump(x INT64, OUT y STRING)\nBEGIN\n  DECLARE n NUMERIC;\n  SET n = x;\n  SET y = 'big';\nEND;"),
            ("unix.sql", "SELECT UNIX_SECONDS(created) AS s FROM dataset1.orders;"),
            ("struct.sql", "SELECT STRUCT(1 AS a, 'x' AS b) AS s;"),
            ("parse.sql", "SELECT PARSE_DATE('%Y-%m-%d', '2024-01-02') AS d;"),
            ("queries.sql", "SELECT name, COUNT(*) FROM dataset1.customers GROUP BY name ORDER BY name;\nSELECT TIMESTAMP_SUB(CURRENT_TIMESTAMP(), INTERVAL 30 DAY) AS t;\nSELECT id FROM dataset1.orders WHERE created > CURRENT_TIMESTAMP() - INTERVAL 30 DAY;\nSELECT id FROM dataset1.orders LIMIT 3;\nSELECT FORMAT_TIMESTAMP('%Y-%m-%d %H:%M', created) AS d FROM dataset1.orders;"),
            ("functions.sql", "CREATE TEMP FUNCTION add1(x INT64) RETURNS INT64 AS (x + 1);\nCREATE FUNCTION dataset1.add2(x INT64) RETURNS INT64 AS (x + 2);\nCREATE OR REPLACE FUNCTION dataset1.greet(n STRING) AS (CONCAT('hi ', n));\nSELECT EXTRACT(YEAR FROM created) AS y FROM dataset1.customers;"),
            ("broken.sql", "CREATE TABLE dataset1.broken (id INT64,, name STRING;"));
        // INT64 columns map to INTEGER, and the dataset1 qualifier is kept in the table name.
        Assert.StartsWith("CREATE TABLE dataset1.customers(id INTEGER, name STRING) COMMENT = '", Converted(output, "customers.sql"));
        Assert.Contains("\"component\": \"bigquery\"", Converted(output, "customers.sql"));
        Assert.Contains("SELECT c.name FROM dataset1.customers c WHERE c.id > 1;", Converted(output, "customer_names.sql"));
        var procedure = Converted(output, "raise_ids.sql");
        // A procedure with no declared result gets RETURNS INT LANGUAGE SQL, unlike the BOOLEAN
        // that Redshift's procedure gets.
        Assert.StartsWith("CREATE PROCEDURE dataset1.raise_ids(x INTEGER) RETURNS INT LANGUAGE SQL COMMENT = '", procedure);
        Assert.Contains("EXECUTE AS CALLER AS $$ BEGIN UPDATE dataset1.orders SET id = id + :x WHERE TRUE;\nEND;\n$$;", procedure);
        // An unparsable file is written with the parsing EWI marker as its first text.
        Assert.StartsWith("!!!RESOLVE EWI!!! /*** SSC-EWI-0001 - ", Converted(output, "broken.sql"));
        // NUMERIC(12,2) stays NUMERIC here, where Redshift's converter writes NUMBER.
        Assert.Contains("total NUMERIC(12, 2)", Converted(output, "orders.sql"));
        var bump = Converted(output, "bump.sql");
        // The OUT mode moves after the parameter's name, and both INT64 and STRING are mapped.
        Assert.Contains("CREATE PROCEDURE dataset1.bump(x INTEGER, y OUT STRING)", bump);
        Assert.Contains("n := x;", bump);
        Assert.Contains("DEFAULT NULL;", bump); // LET needs a value: the DECLARE without DEFAULT starts as NULL
        // UNIX_SECONDS(created) becomes DATE_PART with 'epoch_seconds'.
        Assert.Contains("SELECT DATE_PART('epoch_seconds', created) AS s FROM dataset1.orders;", Converted(output, "unix.sql"));
        // Each STRUCT field becomes a key name followed by its value in OBJECT_CONSTRUCT.
        Assert.Contains("SELECT OBJECT_CONSTRUCT('a', 1, 'b', 'x') AS s;", Converted(output, "struct.sql"));
        // The arguments swap places and the format is rewritten, so '%Y-%m-%d' becomes
        // 'YYYY-MM-DD'.
        Assert.Contains("SELECT TO_DATE('2024-01-02', 'YYYY-MM-DD') AS d;", Converted(output, "parse.sql"));
        var queries = Converted(output, "queries.sql"); // GROUP and LIMIT are no table alias; the interval leaves the file written
        Assert.Contains("SELECT name, COUNT(*) FROM dataset1.customers GROUP BY name ORDER BY name;", queries);
        // TIMESTAMP_SUB by 30 days becomes DATEADD with the count negated, giving - 30.
        Assert.Contains("SELECT DATEADD('DAY', - 30, CURRENT_TIMESTAMP()) AS t;", queries);
        // An interval in a comparison is written as a 30-day DAY TO SECOND literal and not as
        // DATEADD.
        Assert.Contains("SELECT id FROM dataset1.orders WHERE created > CURRENT_TIMESTAMP() - INTERVAL '30 00:00:00' DAY TO SECOND;", queries);
        Assert.Contains("SELECT id FROM dataset1.orders LIMIT 3;", queries);
        // The strftime-style '%Y-%m-%d %H:%M' becomes 'YYYY-MM-DD HH24:MI'.
        Assert.Contains("SELECT TO_CHAR(created, 'YYYY-MM-DD HH24:MI') AS d FROM dataset1.orders;", queries);
        var functions = Converted(output, "functions.sql"); // one COMMENT a function, the declared type mapped, EXTRACT(YEAR ...) kept
        // Three functions give exactly three comments, so the trailing SELECT gets none.
        Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(functions, "COMMENT = ").Count);
        Assert.Contains("CREATE TEMP FUNCTION add1(x INTEGER) RETURNS INTEGER COMMENT = '", functions);
        Assert.Contains("CREATE FUNCTION dataset1.add2(x INTEGER) RETURNS INTEGER COMMENT = '", functions);
        // greet declares no return type, so RETURNS VARIANT is supplied.
        Assert.Contains("CREATE OR REPLACE FUNCTION dataset1.greet(n STRING) RETURNS VARIANT COMMENT = '", functions);
        // The SQL expression body (x + 1) is written inside $$ delimiters after the comment
        // closes.
        Assert.Contains("}}' AS $$ x + 1 $$;", functions);
        // The leading newline shows the SELECT still starts its own line after the functions.
        Assert.Contains("\nSELECT EXTRACT(YEAR FROM created) AS y FROM dataset1.customers;", functions);
        Assert.DoesNotContain("SSC-EWI", functions);
    }
}
