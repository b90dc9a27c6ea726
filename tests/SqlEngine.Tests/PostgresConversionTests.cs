/*
 * Converts PostgreSQL folders through the controller-built engine and checks the converted SQL
 * together with the issues and top-level code unit CSV reports. Each test writes its input files,
 * builds a controller, activates the PostgreSQL processor and awaits execution. It then reads
 * outputs by name, searching all subfolders of the output folder. The first test covers tables, a
 * view, a function, two syntax errors, interval literals and column types. The others check a view
 * grouped by a bare column and the rewriting of routines. The temporary root belongs to one
 * instance and is deleted recursively in Dispose.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Miberia.Common.Contracts.CodeProcessor;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

public sealed class PostgresConversionTests : IDisposable
{
    /// <summary>
    /// Per-instance temporary folder; with xUnit's instance per test, the "in" and "out" folders
    /// always start empty.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-tests-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task Controller_ConvertsPostgresFolderThroughEngineProcess()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        // customers and orders are the tables that the view and the function in later files read.
        File.WriteAllText(Path.Combine(input, "customers.sql"),
            "CREATE TABLE customers (id serial PRIMARY KEY, name varchar(100) NOT NULL, created timestamp DEFAULT now());\n");
        File.WriteAllText(Path.Combine(input, "orders.sql"),
            "CREATE TABLE orders (id bigserial PRIMARY KEY, customer_id integer REFERENCES customers(id), total numeric(10,2));\n");
        File.WriteAllText(Path.Combine(input, "customer_totals.sql"),
            "CREATE VIEW customer_totals AS SELECT c.name, sum(o.total) AS total FROM customers c JOIN orders o ON o.customer_id = c.id GROUP BY c.name;\n");
        File.WriteAllText(Path.Combine(input, "order_count.sql"),
            "CREATE OR REPLACE FUNCTION order_count(cid integer) RETURNS integer AS $$\nDECLARE n integer;\nBEGIN\n  SELECT count(*) INTO n FROM orders WHERE customer_id = cid;\n  RETURN n;\nEND;\n$$ LANGUAGE plpgsql;\n");
        // The double comma inside an unclosed column list: the output keeps the table behind an
        // EWI marker, and the issues report gets exactly one parsing row for this file.
        File.WriteAllText(Path.Combine(input, "broken.sql"),
            "CREATE TABLE broken (id integer,, name text;\n");
        // A syntax error inside a closed table: the file still comes out, with its parsing error at the second comma.
        File.WriteAllText(Path.Combine(input, "shop_broken.sql"), "CREATE TABLE shop.broken (id integer,, name text);\n");
        // Traced: '1 day' becomes '1 00:00:00', '2 hours' becomes '0 02:00:00', and '5 minutes 2.5
        // seconds' becomes '0 00:05:02.5'.
        File.WriteAllText(Path.Combine(input, "recent.sql"),
            "SELECT created + INTERVAL '1 day' AS a, created - INTERVAL '2 hours' AS b, created - INTERVAL '5 minutes 2.5 seconds' AS c FROM orders;\n");
        // One table holding serial, bigserial, money, array, jsonb and uuid columns, so one output
        // line shows each type's replacement.
        File.WriteAllText(Path.Combine(input, "shop_t.sql"),
            "CREATE TABLE shop.t (id serial PRIMARY KEY, big_id bigserial, amount money, tags text[], data jsonb, u uuid);\n");

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());

        var activated = engine.ActivateCodeProcessor(SourceDialect.Postgresql);
        // The activation result is checked before any parameters are built, with the engine's
        // error as the assertion message.
        Assert.True(activated.Ok, activated.Error?.Message);
        var parameters = engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Postgresql" });
        var result = await engine.ValidateAndExecuteAsync(parameters);
        Assert.True(result.Ok, result.Error?.Message);

        // Every .sql input is written under its own name (125 OutputFilePathProducer).
        string Converted(string name) =>
            File.ReadAllText(Directory.GetFiles(output, name + ".sql", SearchOption.AllDirectories).Single());
        // Converted adds ".sql" and demands exactly one matching file anywhere under the output
        // folder.
        var customers = Converted("customers");
        Assert.Contains("name VARCHAR(100) NOT NULL", customers);
        Assert.Contains("created TIMESTAMP DEFAULT", customers);
        // now() is replaced by CURRENT_TIMESTAMP(), and the next assertion checks that no now()
        // call is left in the file.
        Assert.Contains("CURRENT_TIMESTAMP()", customers);
        Assert.DoesNotContain("now()", customers);
        // The output carries a JSON component tag naming postgresql.
        Assert.Contains("\"component\": \"postgresql\"", customers);
        // numeric(10,2) comes out as NUMBER(10, 2), with a space after the comma.
        Assert.Contains("total NUMBER(10, 2)", Converted("orders"));
        var view = Converted("customer_totals");
        Assert.Contains("CREATE VIEW customer_totals COMMENT = '", view);
        Assert.Contains("SUM(o.total) AS total FROM customers c JOIN orders o ON o.customer_id = c.id GROUP BY c.name;", view);
        // A plpgsql function is written out as a procedure with its parameter list unchanged.
        Assert.Contains("CREATE OR REPLACE PROCEDURE order_count(cid integer)", Converted("order_count"));

        // The syntax error: the table's contents behind an EWI marker in the output, and a parsing error of the table in the issues report.
        Assert.Contains("CREATE TABLE broken !!!RESOLVE EWI!!! /*** SSC-EWI-0001 - ", Converted("broken"));
        // One issues CSV is expected per run; the wildcard covers whatever follows "Issues." in
        // its name.
        var issues = File.ReadAllLines(Directory.GetFiles(output, "Issues.*.csv", SearchOption.AllDirectories).Single());
        // Assert.Single holds only if broken.sql has exactly one ParsingError row, and it returns
        // that row for the column check below.
        var parsingError = Assert.Single(issues, line => line.Contains(",SSC-EWI-0001,ParsingError,") && line.Contains(",broken.sql,"));
        // Traced: in "CREATE TABLE shop.broken (" the opening parenthesis is at column 26, and the
        // row also names the object shop.broken and its CREATE TABLE kind.
        Assert.Contains(issues, line => line.Contains(",SSC-EWI-0001,ParsingError,") && line.Contains(",shop_broken.sql,1,26,") && line.Contains(",shop.broken,CREATE TABLE,"));
        Assert.Contains("CREATE TABLE shop.broken", Converted("shop_broken"));
        // Traced in the same way: in "CREATE TABLE broken (" the parenthesis is at column 21.
        Assert.Contains(",broken.sql,1,21,", parsingError);
        // The marker names the failed token, stays one comment and is read back as the registry's issue; the table is not reported converted.
        Assert.Contains("FAILED TOKEN WAS ',' ON LINE '1' COLUMN '38'.  ***/!!!", Converted("shop_broken"));
        // Reading the file back through MatchAll has to yield a marker with code SSC-EWI-0001,
        // which shows the marker text can still be parsed.
        Assert.Contains(Snowflake.SnowConvert.Jobs.Services.CodeSync.ActiveResolveMarkers.MatchAll(Converted("shop_broken")), marker => marker.Code == "SSC-EWI-0001");
        var codeUnits = File.ReadAllLines(Directory.GetFiles(output, "TopLevelCodeUnits.*.csv", SearchOption.AllDirectories).Single());
        // The code unit report needs exactly one row for shop.broken, and that row must not be
        // marked Success.
        Assert.DoesNotContain(",Success,", Assert.Single(codeUnits, line => line.Contains(",shop.broken,")));

        // Interval literals in the interval type's form, with two-digit time fields.
        Assert.Contains("SELECT created + INTERVAL '1 00:00:00' DAY TO SECOND AS a, created - INTERVAL '0 02:00:00' DAY TO SECOND AS b, created - INTERVAL '0 00:05:02.5' DAY TO SECOND AS c FROM orders;", Converted("recent"));
        // Serial columns become integers with IDENTITY, money the NUMBER of its replacer, the array behind its marker.
        var types = Converted("shop_t");
        // serial becomes INTEGER ... IDENTITY, bigserial becomes BIGINT IDENTITY, and money
        // becomes NUMBER(38, 4) followed by its marker.
        Assert.Contains("CREATE TABLE shop.t(id INTEGER PRIMARY KEY IDENTITY, big_id BIGINT IDENTITY, amount NUMBER(38, 4) !!!RESOLVE EWI!!! /*** SSC-EWI-", types);
        Assert.Contains(" - PotentialStorageSizeChange: MONEY, NUMBER ***/!!! , tags ARRAY !!!RESOLVE EWI!!! /*** SSC-EWI-", types);
        // jsonb keeps its name and gets a marker of its own instead of a replacement type.
        Assert.Contains(" - ConvertedArrayToVariant: ArrayType ***/!!! , data jsonb !!!RESOLVE EWI!!! ", types);
        // uuid is replaced by VARIANT and needs no marker.
        Assert.Contains(", u VARIANT)", types);
    }

    [Fact]
    public async Task Controller_ConvertsAViewGroupedByAnUnqualifiedColumn()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "v.sql"),
            "CREATE VIEW v AS SELECT name, sum(total) AS total FROM orders GROUP BY name;\n");

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Postgresql).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Postgresql" }));
        Assert.True(result.Ok, result.Error?.Message);

        var view = File.ReadAllText(Directory.GetFiles(output, "v.sql", SearchOption.AllDirectories).Single());
        // The bare column stays as written in SUM and GROUP BY, and the two checks below show no
        // parse error and no unsupported-function marker.
        Assert.Contains("SUM(total) AS total FROM orders GROUP BY name;", view);
        Assert.DoesNotContain("SSC-EWI-0001", view);
        Assert.DoesNotContain("FUNCTION_NOT_SUPPORTED", view);
    }

    [Fact]
    public async Task Controller_ConvertsPostgresRoutinesToSnowflakeScripting()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "order_count.sql"),
            "CREATE OR REPLACE FUNCTION order_count(cid integer) RETURNS integer AS $$\nDECLARE n integer;\nBEGIN\n  SELECT count(*) INTO n FROM orders WHERE customer_id = cid;\n  RETURN n;\nEND;\n$$ LANGUAGE plpgsql;\n");
        // The procedure combines a range loop, an INSERT that uses the loop variable, and an
        // EXCEPTION WHEN others handler.
        File.WriteAllText(Path.Combine(input, "fill_orders.sql"),
            "CREATE OR REPLACE PROCEDURE fill_orders(cnt integer) LANGUAGE plpgsql AS $$\nDECLARE i integer;\nBEGIN\n  FOR i IN 1..cnt LOOP\n    INSERT INTO orders (customer_id, total) VALUES (i, 0);\n  END LOOP;\nEXCEPTION WHEN others THEN\n  RAISE NOTICE 'failed';\nEND;\n$$;\n");

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Postgresql).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "Postgresql" }));
        Assert.True(result.Ok, result.Error?.Message);

        string Converted(string name) =>
            File.ReadAllText(Directory.GetFiles(output, name + ".sql", SearchOption.AllDirectories).Single());
        // The function becomes a Snowflake Scripting procedure behind the converter's own issue, tagged once.
        var function = Converted("order_count");
        // The pattern accepts any four-digit code, so only the issue's name is fixed.
        Assert.Matches(@"SSC-EWI-\d{4} - FunctionToProcedureReplacementWithoutReturns", function);
        Assert.Contains("CREATE OR REPLACE PROCEDURE order_count(cid integer) RETURNS integer", function);
        // Each statement of the body starts a line of its own.
        Assert.Contains("DECLARE n integer;\nBEGIN SELECT COUNT(*) INTO :n FROM orders WHERE customer_id = :cid;\nRETURN n;\nEND;", function);
        // Exactly one COMMENT = clause must exist, which is what makes the function tagged once.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(function, "COMMENT = "));
        // The procedure's loop and exception block in Snowflake Scripting.
        var procedure = Converted("fill_orders");
        // Traced: 1..cnt becomes 1 TO cnt, and the loop variable i inside VALUES is bound as :i.
        Assert.Contains("FOR i IN 1 TO cnt LOOP INSERT INTO orders(customer_id, total) VALUES(:i, 0);\nEND LOOP;", procedure);
        // others becomes OTHER with EXIT.
        Assert.Contains("EXCEPTION WHEN OTHER EXIT THEN", procedure);
        Assert.Contains("RETURNS BOOLEAN LANGUAGE SQL", procedure);
        // Both routines must come through without an unsupported-function marker or a
        // missing-element issue for the procedure or the loop body.
        foreach (var routine in new[] { function, procedure })
        {
            Assert.DoesNotContain("FUNCTION_NOT_SUPPORTED", routine);
            Assert.DoesNotContain("MissingElementInTarget: CreateProcedure", routine);
            Assert.DoesNotContain("MissingElementInTarget: ForRangeBody", routine);
        }
    }
}
