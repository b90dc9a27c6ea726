/*
 * Drives scai commands that run Python in a project, mostly against one local PostgreSQL server
 * with two databases: db1, reached through a source connection src, and demo, which the default
 * Snowflake connection names. Results are read back from both through Psql. PythonUser makes a
 * project only, WriteCustomersTable adds a registry entry and the testbed artifact scai reads for
 * it, and StandInUser writes both connection files. Most tests create the database objects, init
 * the project, write the registry, seed, edit the generated case file, capture on the source and
 * validate on the target. One test converts a procedure in-process through the conversion engine
 * before testing it.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Miberia.Common.Contracts.CodeProcessor;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;
using Snowflake.SnowConvert.Jobs.Services.Project;

namespace Scai.Tests;

/// <summary>
/// The jobs that run the bundled Python modules (python/ beside scai, in a virtual environment of the Python
/// named by SCAI_PYTHON_PATH: Debian's, with python3-fake-factory, python3-psycopg2 and python3-yaml), and the test jobs
/// that need the coverage services (test capture/validate).
/// </summary>
public sealed class PythonJobTests
{
    /// <summary>
    /// Points SCAI_PYTHON_PATH at the system Python and inits a project in the given dialect,
    /// asserting only its exit code; no connection files are written.
    /// </summary>
    private static ScaiUser PythonUser(string dialect)
    {
        var user = new ScaiUser().GoOnline().WithEnvironment("SCAI_PYTHON_PATH", "/usr/bin/python3");
        Assert.True(user.Run("init", "-n", "demo", "-l", dialect).ExitCode == 0);
        return user;
    }

    /// <summary>A project table db1.public.customers (id, full_name, email) with its mined testbed artifact.</summary>
    private static string WriteCustomersTable(ScaiUser user)
    {
        // The unit's artifacts path is the folder whose testbed subfolder holds the artifact
        // written next, which is where the testbed commands find the table.
        ScaiUser.WriteUserFile(Path.Combine(user.WorkDir, ".scai", "registry", "code-units.json"), """
            {"schemaVersion": 1, "codeUnits": [
             {"schemaVersion": 1, "kind": "databaseObject", "id": "00000000-0000-0000-0000-000000000001", "inScope": true,
              "source": {"platform": "postgres", "database": "db1", "schema": "public", "name": "customers", "objectType": "table"},
              "files": {"artifacts": {"path": "artifacts/db1/public/customers"}}}]}
            """);
        var table = Path.Combine(user.WorkDir, "artifacts", "db1", "public", "customers", "testbed");
        // The name and email semantic classes are what the generation test expects to turn into
        // realistic names and addresses; id is the primary key.
        ScaiUser.WriteUserFile(Path.Combine(table, "customers.testbed.json"), """
            {"object": "db1.public.customers", "object_type": "TABLE", "branches": [], "predicates": [], "edges": [],
             "assignments": [], "partition_column": null, "partition_range": null, "primary_key": ["id"], "columns": [
              {"name": "id", "type": "INT", "primary_key": true, "is_integer": true, "enum_domain": []},
              {"name": "full_name", "type": "VARCHAR(60)", "is_string": true, "semantic_class": "name", "enum_domain": []},
              {"name": "email", "type": "VARCHAR(80)", "is_string": true, "semantic_class": "email", "enum_domain": []}]}
            """);
        // The testbed folder is returned so callers can find the generated CSV in it.
        return table;
    }

    [Fact]
    public void Testbed_generate_fills_names_and_emails_through_Faker()
    {
        using var user = PythonUser("Postgresql");
        var table = WriteCustomersTable(user);
        Assert.True(user.Run("testbed", "init").ExitCode == 0);

        var run = user.Run("testbed", "generate", "--rows", "4");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.DoesNotContain("fell back to placeholder values", run.Output);
        // The CSV's first line is a header; rows are split on commas, so column 1 is full_name and
        // column 2 is email.
        var rows = File.ReadAllLines(Path.Combine(table, "db1.public.customers.csv")).Skip(1).Select(line => line.Split(','));
        Assert.All(rows, row =>
        {
            // A name starts with a capital and has a second word starting with one; plain fallback
            // values would fail this match as well as show the message checked above.
            Assert.Matches(@"^[A-Z][A-Za-z.']* [A-Z]", row[1]);
            Assert.Matches(@"^[a-z0-9._]+@[a-z0-9.-]+\.[a-z]+$", row[2]);
        });
    }

    [Fact]
    public void Testbed_load_copies_the_generated_rows_into_the_source_and_the_Snowflake_stand_in()
    {
        using var postgres = new SnowflakeStandIn.Tests.LocalPostgres();
        // The same table is made in db1 and in demo, since load writes into the source and into
        // the Snowflake side.
        const string Customers = "CREATE TABLE public.customers (id INT PRIMARY KEY, full_name VARCHAR(60), email VARCHAR(80))";
        Psql(postgres, "postgres", "CREATE DATABASE db1");
        Psql(postgres, "postgres", "CREATE DATABASE demo");
        Psql(postgres, "db1", Customers);
        Psql(postgres, "demo", Customers);
        using var user = StandInUser(postgres, "postgresql");
        Assert.True(user.Run("init", "-n", "demo", "-l", "Postgresql").ExitCode == 0);
        // The project's default database is set to DEMO before the registry and testbed are
        // written.
        Assert.True(user.Run("project", "defaults", "set", "--database", "DEMO").ExitCode == 0);
        WriteCustomersTable(user);
        Assert.True(user.Run("testbed", "init").ExitCode == 0);
        Assert.True(user.Run("testbed", "generate", "--rows", "3").ExitCode == 0);
        // The --check-source run is checked only for a date-and-time stamp in its output.
        Assert.Matches(@"20\d\d-\d\d-\d\dT\d\d:\d\d:\d\d", user.Run("testbed", "load", "--check-source", "-s", "src").Output);

        var run = user.Run("testbed", "load", "-s", "src");

        Assert.True(run.ExitCode == 0, run.ToString());
        // Each side is checked on a different column, emails with @ in db1 and names with a space
        // in demo, three rows each.
        Assert.Equal("3", Psql(postgres, "db1", "SELECT count(*) FROM customers WHERE email LIKE '%@%'"));
        Assert.Equal("3", Psql(postgres, "demo", "SELECT count(*) FROM customers WHERE full_name LIKE '% %'"));
    }

    [Fact]
    public void Testbed_load_loads_and_empties_the_parent_table_around_the_table_whose_foreign_key_references_it()
    {
        using var postgres = new SnowflakeStandIn.Tests.LocalPostgres();
        // orders.customer_id is a NOT NULL foreign key to customers in both databases, so an order
        // can only hold a customer that already exists.
        const string Tables = "CREATE TABLE public.customers (id INT PRIMARY KEY, full_name VARCHAR(60), email VARCHAR(80)); "
            + "CREATE TABLE public.orders (id INT PRIMARY KEY, customer_id INT NOT NULL REFERENCES public.customers (id))";
        Psql(postgres, "postgres", "CREATE DATABASE db1");
        Psql(postgres, "postgres", "CREATE DATABASE demo");
        Psql(postgres, "db1", Tables);
        Psql(postgres, "demo", Tables);
        using var user = StandInUser(postgres, "postgresql");
        Assert.True(user.Run("init", "-n", "demo", "-l", "Postgresql").ExitCode == 0);
        Assert.True(user.Run("project", "defaults", "set", "--database", "DEMO").ExitCode == 0);
        WriteCustomersTable(user);
        var registry = Path.Combine(user.WorkDir, ".scai", "registry", "code-units.json");
        // The registry text holds ]} only at its end, so the Replace puts the orders unit inside
        // codeUnits after customers.
        File.WriteAllText(registry, File.ReadAllText(registry).Replace("]}", """
            ,{"schemaVersion": 1, "kind": "databaseObject", "id": "00000000-0000-0000-0000-000000000002", "inScope": true,
              "source": {"platform": "postgres", "database": "db1", "schema": "public", "name": "orders", "objectType": "table"},
              "files": {"artifacts": {"path": "artifacts/db1/public/orders"}}}]}
            """));
        // customer_id is marked as a foreign key to db1.public.customers.id, so generated orders
        // refer to generated customers.
        ScaiUser.WriteUserFile(Path.Combine(user.WorkDir, "artifacts", "db1", "public", "orders", "testbed", "orders.testbed.json"), """
            {"object": "db1.public.orders", "object_type": "TABLE", "branches": [], "predicates": [], "edges": [],
             "assignments": [], "partition_column": null, "partition_range": null, "primary_key": ["id"], "columns": [
              {"name": "id", "type": "INT", "primary_key": true, "is_integer": true, "enum_domain": []},
              {"name": "customer_id", "type": "INT", "is_integer": true, "enum_domain": [], "foreign_key": true,
               "foreign_key_referenced_table": "db1.public.customers", "foreign_key_referenced_column": "id"}]}
            """);
        Assert.True(user.Run("testbed", "init").ExitCode == 0);
        Assert.True(user.Run("testbed", "generate", "--rows", "3").ExitCode == 0);
        // The first load fills both databases; the second, asserted below, meets rows already
        // there, including orders that block removing customers first.
        Assert.True(user.Run("testbed", "load", "-s", "src").ExitCode == 0);

        var again = user.Run("testbed", "load", "-s", "src");

        Assert.True(again.ExitCode == 0, again.ToString());
        // A join count of exactly 3 means every order found its customer and the second load did
        // not add rows on top of the first.
        Assert.Equal("3", Psql(postgres, "db1", "SELECT count(*) FROM orders JOIN customers ON customers.id = orders.customer_id"));
        Assert.Equal("3", Psql(postgres, "demo", "SELECT count(*) FROM orders JOIN customers ON customers.id = orders.customer_id"));
    }

    [Fact]
    public void Test_capture_calls_a_procedure_of_the_registry_signature_with_its_case_arguments()
    {
        using var postgres = new SnowflakeStandIn.Tests.LocalPostgres();
        Psql(postgres, "postgres", "CREATE DATABASE db1");
        Psql(postgres, "postgres", "CREATE DATABASE demo");
        // The procedure raises for a negative p, so one case can fail on purpose.
        const string Procedure = "CREATE PROCEDURE public.refresh_orders(p integer) LANGUAGE plpgsql AS $$ BEGIN "
            + "IF p < 0 THEN RAISE EXCEPTION 'negative'; END IF; END; $$";
        Psql(postgres, "db1", Procedure);
        Psql(postgres, "demo", Procedure);
        // The source connection file is named for redshift, though it reaches the same PostgreSQL
        // server.
        using var user = StandInUser(postgres, "redshift");
        Assert.True(user.Run("init", "-n", "demo", "-l", "Redshift").ExitCode == 0);
        // The signature lists one in parameter p of type integer, which the seeded case template
        // shows as <p>.
        ScaiUser.WriteUserFile(Path.Combine(user.WorkDir, ".scai", "registry", "code-units.json"), """
            {"schemaVersion": 1, "codeUnits": [
             {"schemaVersion": 1, "kind": "databaseObject", "id": "00000000-0000-0000-0000-0000000000b1", "inScope": true,
              "source": {"platform": "redshift", "database": "db1", "schema": "public", "name": "refresh_orders", "objectType": "procedure"},
              "signature": {"parameters": {"arguments": [{"name": "p", "type": "integer", "direction": "in"}]}},
              "files": {"source": {"path": "source/refresh_orders.sql"}, "artifacts": {"path": "artifacts/refresh_orders"}}}]}
            """);
        ScaiUser.WriteUserFile(Path.Combine(user.WorkDir, "source", "refresh_orders.sql"), Procedure);
        // Seeding writes refresh_orders.yml under the unit's artifacts path with its cases
        // commented out.
        Assert.True(user.Run("test", "seed", "--no-execution-log", "-s", "src").ExitCode == 0);
        var cases = Path.Combine(user.WorkDir, "artifacts", "refresh_orders", "test", "refresh_orders.yml");
        // The Replace has to match the seeded template exactly; it yields two cases, p = 2 and p =
        // -1, and a changed template would leave no cases and fail the test further on.
        File.WriteAllText(cases, File.ReadAllText(cases).Replace("  # test_cases:\n  # - [<p>]", "  test_cases:\n  - [2]\n  - [-1]"));

        var capture = user.Run("test", "capture", "-s", "src");

        Assert.Contains("✅ refresh_orders#1", capture.Output);
        Assert.Contains("❌ refresh_orders#2", capture.Output);
        // Case 2 raises, so capture exits non-zero, yet case 1 is still written to the baseline
        // file.
        Assert.NotEqual(0, capture.ExitCode);
        Assert.Contains("\"refresh_orders#1\"", File.ReadAllText(Path.Combine(user.WorkDir, ".scai", "baselines", "refresh_orders.json")));
    }

    [Fact]
    public async Task Test_validate_coverage_counts_the_statements_of_a_converted_procedure_the_where_names_by_id()
    {
        using var postgres = new SnowflakeStandIn.Tests.LocalPostgres();
        Psql(postgres, "postgres", "CREATE DATABASE db1");
        Psql(postgres, "postgres", "CREATE DATABASE demo");
        // For p_min above 100 the body deletes, otherwise it updates; both statements read p_min.
        const string Procedure = "CREATE OR REPLACE PROCEDURE public.refresh_orders(p_min integer)\nLANGUAGE plpgsql\nAS $$\nBEGIN\n"
            + "  IF p_min > 100 THEN\n    DELETE FROM public.orders WHERE amount < p_min;\n  ELSE\n"
            + "    UPDATE public.orders SET amount = amount + 1 WHERE amount < p_min;\n  END IF;\nEND;\n$$;\n";
        Psql(postgres, "db1", "CREATE TABLE orders (id int, amount numeric); " + Procedure);
        Psql(postgres, "demo", "CREATE TABLE orders (id int, amount numeric); " + Procedure);
        using var user = StandInUser(postgres, "redshift");
        Assert.True(user.Run("init", "-n", "demo", "-l", "Redshift").ExitCode == 0);
        // ProjectPaths gives the folders of the project init just made; the source goes under
        // public/procedure, and its test artifacts later land under the same relative path.
        var paths = ProjectPaths.GetCurrentProjectPaths(user.WorkDir);
        ScaiUser.WriteUserFile(Path.Combine(paths.Source, "public", "procedure", "refresh_orders.sql"), Procedure);
        // The registry, the converted file and the mapping artifact as the conversion writes them, with the engine
        // parameters scai code convert passes (behind the licence check, started as the engine tests start it).
        using (var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true))
        {
            // The engine is activated for Redshift before the parameters are built; a failed
            // activation stops the test here.
            var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
            Assert.True(engine.ActivateCodeProcessor(SourceDialect.Redshift).Ok);
            var parameters = new Dictionary<string, string> { ["SourceLanguage"] = "Redshift" };
            // CoverageMappingEmission adds its settings, then AddProjectContextParameters adds the
            // project's; the workflow service is built only for that call, with null! for its
            // other services.
            CoverageMappingEmission.Apply(parameters, SourceDialect.Redshift);
            new CodeWorkflowService(engine, null!, null!, null!, null!, NullLogger<CodeWorkflowService>.Instance).AddProjectContextParameters(parameters, paths);
            // The conversion reads paths.Source and writes into EngineOutput, reports and logs,
            // and its result has to be Ok; the controller is disposed at the end of the block,
            // before any scai run.
            Assert.True((await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(
                paths.Source, paths.EngineOutput, parameters, ExecutionMode.Conversion, paths.ConversionReports, paths.Logs))).Ok);
        }
        // The conversion registered refresh_orders with an id of its own, read here from the
        // registry for the --where filter.
        var id = (string?)System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(user.WorkDir, ".scai", "registry", "code-units.json")))!
            ["codeUnits"]!.AsArray().Single(unit => (string?)unit!["source"]!["name"] == "refresh_orders")!["id"];
        Assert.True(user.Run("test", "seed", "--no-execution-log", "-s", "src").ExitCode == 0);
        var cases = Path.Combine(user.WorkDir, "artifacts", "public", "procedure", "refresh_orders", "test", "refresh_orders.yml");
        // The seeded template is replaced by two cases of p_min, 150 and 200, both above 100.
        File.WriteAllText(cases, File.ReadAllText(cases).Replace("  # test_cases:\n  # - [<p_min>]", "  test_cases:\n  - [150]\n  - [200]"));
        Assert.True(user.Run("test", "capture", "-s", "src").ExitCode == 0);
        // A --coverage run without --where only has to report TST0011.
        Assert.Contains("TST0011", user.Run("test", "validate", "--coverage").Output);

        var run = user.Run("test", "validate", "--coverage", "--where", $"id = '{id}'");

        Assert.True(run.ExitCode == 0, run.ToString());
        // The DELETE and the UPDATE are the body's executable statements, both reading the parameter (a bind once
        // converted); both cases take the IF's THEN, so the DELETE alone ran, in both views.
        Assert.Contains("Converted assessable scope: 2/2 executable statements; coverage within scope: 50.0%", run.Output);
        // The source view counts 0 of the 2 statements as assessable, while the legacy figure
        // still gives 1 of 2, 50.0%.
        Assert.Contains("Source assessable scope: 0/2 executable statements", run.Output);
        Assert.Contains("Legacy Source Coverage    │ 50.0% (1/2 statements)", run.Output);
    }

    /// <summary>A user whose Snowflake connection is the stand-in on <paramref name="postgres"/> (database demo) and
    /// whose source connection src of <paramref name="platform"/> is its database db1.</summary>
    private static ScaiUser StandInUser(SnowflakeStandIn.Tests.LocalPostgres postgres, string platform)
    {
        // Unlike DataUser in the data tests, the source file sets no default connection name, so
        // commands here name src with -s.
        var user = new ScaiUser().GoOnline().WithEnvironment("SCAI_PYTHON_PATH", "/usr/bin/python3");
        ScaiUser.WriteUserFile(Path.Combine(user.SnowflakeHome, "connections.toml"), $"""
            [default]
            account = "local"
            user = "postgres"
            password = "unused"
            host = "localhost"
            port = {postgres.Port}
            database = "demo"
            """);
        // The file is named after the platform, so a Redshift project finds src in redshift.toml.
        ScaiUser.WriteUserFile(Path.Combine(user.ScaiHome, "connections", platform + ".toml"), $"""
            [connections.src]
            user = "postgres"
            auth_method = "standard"
            host = "localhost"
            port = "{postgres.Port}"
            database = "db1"
            password = "unused"
            ssl_mode = "Disable"
            """);
        return user;
    }

    /// <summary>
    /// As in the data tests: psql -tAc runs one statement, the trimmed output is returned, and a
    /// non-zero exit fails the test with the statement as message.
    /// </summary>
    private static string Psql(SnowflakeStandIn.Tests.LocalPostgres postgres, string database, string statement)
    {
        var start = new System.Diagnostics.ProcessStartInfo("psql") { RedirectStandardOutput = true };
        foreach (var arg in new[] { "-h", "localhost", "-p", postgres.Port.ToString(), "-U", "postgres", "-d", database, "-tAc", statement })
        {
            start.ArgumentList.Add(arg);
        }
        using var process = System.Diagnostics.Process.Start(start)!;
        var output = process.StandardOutput.ReadToEnd().Trim();
        process.WaitForExit();
        Assert.True(process.ExitCode == 0, statement);
        return output;
    }

    [Fact]
    public void Test_lineage_orders_the_workflows_of_the_registry_and_the_Informatica_sources()
    {
        // No project is made: the registry sits in a plain registry folder beside an xml folder,
        // and both are passed by path.
        using var user = new ScaiUser().GoOnline().WithEnvironment("SCAI_PYTHON_PATH", "/usr/bin/python3");
        ScaiUser.WriteUserFile(Path.Combine(user.WorkDir, "registry", "code-units.json"), """
            {"schemaVersion": 1, "codeUnits": [
             {"schemaVersion": 1, "kind": "packagedEtlUnit", "id": "w1", "source": {"platform": "informatica", "name": "wf_load_orders"}},
             {"schemaVersion": 1, "kind": "packagedEtlUnit", "id": "w2", "source": {"platform": "informatica", "name": "wf_sum_orders"},
              "dependencies": {"dependsOn": [{"id": "w1"}]}}]}
            """);
        // m_load writes ORDERS and m_sum reads it, and wf_sum_orders is listed first; w2 also
        // depends on w1 in the registry, and the expected levels still put wf_load_orders first.
        ScaiUser.WriteUserFile(Path.Combine(user.WorkDir, "xml", "repo.xml"), """
            <POWERMART><REPOSITORY NAME="r"><FOLDER NAME="f">
             <MAPPING NAME="m_load"><INSTANCE NAME="s" TYPE="SOURCE" TRANSFORMATION_NAME="STG_ORDERS"/><INSTANCE NAME="t" TYPE="TARGET" TRANSFORMATION_NAME="ORDERS"/></MAPPING>
             <MAPPING NAME="m_sum"><INSTANCE NAME="s" TYPE="SOURCE" TRANSFORMATION_NAME="ORDERS"/><INSTANCE NAME="t" TYPE="TARGET" TRANSFORMATION_NAME="TOTALS"/></MAPPING>
             <SESSION NAME="s_load" MAPPINGNAME="m_load"/><SESSION NAME="s_sum" MAPPINGNAME="m_sum"/>
             <WORKFLOW NAME="wf_sum_orders"><TASKINSTANCE NAME="s_sum" TASKNAME="s_sum"/></WORKFLOW>
             <WORKFLOW NAME="wf_load_orders"><TASKINSTANCE NAME="s_load" TASKNAME="s_load"/></WORKFLOW>
            </FOLDER></REPOSITORY></POWERMART>
            """);
        // Without --registry-dir, --cur-only stops with a message naming that option.
        Assert.Contains("a registry directory (--registry-dir) is needed", user.Run("test", "lineage", "--cur-only").Output);

        var run = user.Run("test", "lineage", "--registry-dir", "registry", "--xml-dir", "xml", "--output", "cur_lineage.json", "--fail-on-gap");

        Assert.True(run.ExitCode == 0, run.ToString());
        var report = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(user.WorkDir, "cur_lineage.json")))!;
        // One workflow per level, load before sum; no gaps are reported, so --fail-on-gap lets the
        // run exit 0.
        Assert.Equal("""[["wf_load_orders"],["wf_sum_orders"]]""", report["levels"]!.ToJsonString());
        Assert.Empty(report["gaps"]!.AsArray());
    }

    [Fact]
    public void Test_etl_validate_infers_the_platform_from_the_converted_package()
    {
        // The project dialect is SqlServer while the run reports the platform ssis.
        using var user = PythonUser("SqlServer");
        ScaiUser.WriteUserFile(Path.Combine(user.WorkDir, ".scai", "registry", "code-units.json"), """
            {"schemaVersion": 1, "codeUnits": [
             {"schemaVersion": 1, "kind": "etl", "id": "00000000-0000-0000-0000-0000000000e1",
              "source": {"platform": "ssis", "name": "Load", "canonicalName": "Load", "objectType": "ssisPackage"},
              "files": {"source": {"path": "source/_etl/Load.dtsx"}, "artifacts": {"path": "artifacts/Load"}}}]}
            """);

        // The etl-test file under the unit's artifacts compares no tables.
        ScaiUser.WriteUserFile(Path.Combine(user.WorkDir, "artifacts", "Load", "etl-test", "Load.yml"), "comparison:\n  tables: []\n");

        var run = user.Run("test", "etl-validate");

        Assert.Matches(@"Platform\s+│ ssis ", run.Output);
        // With no ETL connection given or named, the unit fails before it runs.
        Assert.Contains("❌ Load -> the package cannot run on its platform here: no ETL connection is named: none was given and", run.Output);
        // --check-env still counts the one unit.
        Assert.Matches(@"Total ETL Units\s+│\s+1 │", user.Run("test", "etl-validate", "--check-env").Output);
        // A dry run resolves each unit's deploy and skips it.
        Assert.Contains("Deploy dry run: 1 unit(s) resolved and skipped", user.Run("test", "etl-validate", "--deploy-dry-run").Output);
    }

    [Fact]
    public void Assessment_report_writes_the_code_units_and_the_waves_it_is_given()
    {
        using var user = PythonUser("Postgresql");
        WriteCustomersTable(user);
        // waves.json holds a graph summary of one node and a list of one empty wave, the two rows
        // the report is checked for.
        ScaiUser.WriteUserFile(Path.Combine(user.WorkDir, "waves.json"), """{"graphSummary": {"nodes": 1}, "waves": [{}]}""");
        // A --waves-json path that does not exist gives ASM0027.
        Assert.Contains("ASM0027", user.Run("assessment", "report", "--no-pdf", "--waves-json", "missing.json").Output);

        var run = user.Run("assessment", "report", "--no-pdf", "--waves-json", "waves.json", "--output", "report.html");

        Assert.True(run.ExitCode == 0, run.ToString());
        var html = File.ReadAllText(Path.Combine(user.WorkDir, "report.html"));
        // Code units are counted by kind, object type and platform: the one customers table from
        // WriteCustomersTable.
        Assert.Contains("<p>1 code unit(s).</p><table><tr><th>databaseObject / table / postgres</th><td>1</td>", html);
        Assert.Contains("<tr><th>graphSummary.nodes</th><td>1</td></tr><tr><th>waves</th><td>1 item(s)</td></tr>", html);
    }

    [Fact]
    public void Test_capture_on_the_source_then_validate_on_the_stand_in_compares_a_converted_procedure()
    {
        using var postgres = new SnowflakeStandIn.Tests.LocalPostgres();
        Psql(postgres, "postgres", "CREATE DATABASE db1");
        Psql(postgres, "postgres", "CREATE DATABASE demo");
        // total is INOUT and set to p_qty * p_price, so case 2, 10.5 gives 21.0 and case 3, 1.25
        // gives 3.75.
        const string Procedure = "CREATE PROCEDURE public.add_order(p_qty INT, p_price NUMERIC, INOUT total NUMERIC DEFAULT NULL) "
            + "LANGUAGE plpgsql AS $$ BEGIN total := p_qty * p_price; END; $$";
        Psql(postgres, "db1", Procedure);
        Psql(postgres, "demo", Procedure);
        using var user = StandInUser(postgres, "redshift");
        Assert.True(user.Run("init", "-n", "demo", "-l", "Redshift").ExitCode == 0);
        ScaiUser.WriteUserFile(Path.Combine(user.WorkDir, ".scai", "registry", "code-units.json"), """
            {"schemaVersion": 1, "codeUnits": [
             {"schemaVersion": 1, "kind": "databaseObject", "id": "00000000-0000-0000-0000-0000000000a1", "inScope": true,
              "source": {"platform": "redshift", "database": "db1", "schema": "public", "name": "add_order", "canonicalName": "db1.public.add_order", "objectType": "procedure"},
              "files": {"source": {"path": "source/add_order.sql"}, "artifacts": {"path": "artifacts/add_order"}}}]}
            """);
        ScaiUser.WriteUserFile(Path.Combine(user.WorkDir, "source", "add_order.sql"), Procedure);
        Assert.True(user.Run("test", "seed", "--no-execution-log", "-s", "src").ExitCode == 0);
        var cases = Path.Combine(user.WorkDir, "artifacts", "add_order", "test", "add_order.yml");
        // The seeded template has empty brackets; the Replace fills in two cases of quantity and
        // price only.
        File.WriteAllText(cases, File.ReadAllText(cases).Replace("  # test_cases:\n  # - []", "  test_cases:\n  - [2, 10.5]\n  - [3, 1.25]"));
        // Before capture both cases count as having no baseline.
        Assert.Matches(@"No Baseline\s+│\s+2 │", user.Run("test", "validate").Output);

        // Capture runs on the source db1; validate runs the same cases against demo through the
        // Snowflake connection and compares them with the baseline.
        var capture = user.Run("test", "capture", "-s", "src");
        var validate = user.Run("test", "validate");

        Assert.True(capture.ExitCode == 0, capture.ToString());
        // Case 1, 2 × 10.5, is stored as the string 21.0.
        Assert.Contains("\"21.0\"", File.ReadAllText(Path.Combine(user.WorkDir, ".scai", "baselines", "add_order.json")));
        Assert.True(validate.ExitCode == 0, validate.ToString());
        Assert.Contains("✅ add_order#2", validate.Output);
        // --only-cases takes the cases' numbers: case 1 runs alone.
        var first = user.Run("test", "validate", "--only-cases", "1");
        Assert.Contains("✅ add_order#1", first.Output);
        Assert.DoesNotContain("add_order#2", first.Output);
        // --where keeps the cases of the units it selects.
        Assert.Contains("among the 0 unit(s) --where selects", user.Run("test", "validate", "--where", "source.name = 'other'").Output);
        // --coverage writes the run's coverage report under .scai/coverage.
        var covered = user.Run("test", "validate", "--coverage");
        Assert.True(File.Exists(Path.Combine(user.WorkDir, ".scai", "coverage", "report", "coverage-report.json")), covered.ToString());
    }
}
