/*
 * Runs a PostgreSQL project from start to finish, and a parallel conversion check. A command-line
 * user session creates the project, and source files are written into its source folder. The
 * engine then converts them into the project's engine output, reports and logs folders. After that
 * the commands that read the registry run against the result: code find, code accept, code adopt
 * and assessment. Order matters: init must succeed before ProjectPaths can read the project's
 * folders, and the conversion must finish before any registry command runs. The second test runs
 * two independent conversions at once and checks that each output folder holds only its own file.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Miberia.Common.Contracts.CodeProcessor;
using Scai.Tests;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;
using Snowflake.SnowConvert.Jobs.Services.Project;

namespace SqlEngine.Tests;

/// <summary>
/// A PostgreSQL project converted through the engine (as scai code convert passes the project's folders), then
/// the registry commands of scai on it.
/// </summary>
public sealed class RegistryConversionTests
{
    [Fact]
    public async Task Conversion_fills_the_registry_that_code_find_and_code_accept_read()
    {
        using var user = new ScaiUser().GoOnline();
        // init makes the user's WorkDir a PostgreSQL project named demo, and the next call reads
        // that project's folders from there.
        Assert.Equal(0, user.Run("init", "-n", "demo", "-l", "Postgresql").ExitCode);
        var paths = ProjectPaths.GetCurrentProjectPaths(user.WorkDir);
        // The four objects are a table, a view over it, a table qualified by the sales schema and
        // a PL/pgSQL function. Their counts drive the later assertions: 4 accepted, 3
        // tables/views, 3 in-scope objects.
        File.WriteAllText(Path.Combine(paths.Source, "customers.sql"), "CREATE TABLE customers (id integer, name text);\n");
        File.WriteAllText(Path.Combine(paths.Source, "v_customers.sql"), "CREATE VIEW v_customers AS SELECT id, name FROM customers;\n");
        File.WriteAllText(Path.Combine(paths.Source, "order_items.sql"), "CREATE TABLE sales.order_items (id integer, qty integer);\n");
        File.WriteAllText(Path.Combine(paths.Source, "customer_count.sql"), "CREATE OR REPLACE FUNCTION customer_count() RETURNS integer AS $$\nDECLARE n integer;\nBEGIN\n  SELECT count(*) INTO n FROM customers;\n  RETURN n;\nEND;\n$$ LANGUAGE plpgsql;\n");

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Postgresql).Ok);
        var parameters = new Dictionary<string, string> { ["SourceLanguage"] = "Postgresql" };
        // Only the engine and the logger get real values here. AddProjectContextParameters
        // receives the parameters dictionary and the project paths before that dictionary goes
        // into the execution parameters.
        new CodeWorkflowService(engine, null!, null!, null!, null!, NullLogger<CodeWorkflowService>.Instance).AddProjectContextParameters(parameters, paths);
        // This overload also passes the Conversion mode and the project's reports and logs
        // folders, along with the source and engine output folders.
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(
            paths.Source, paths.EngineOutput, parameters, ExecutionMode.Conversion, paths.ConversionReports, paths.Logs));
        Assert.True(result.Ok, result.Error?.Message);

        // code find prints a box-drawn table. Each pattern matches the name cell, its padding, and
        // then the kind cell.
        var find = user.Run("code", "find");
        Assert.True(find.ExitCode == 0, find.ToString());
        Assert.Matches(@"│ customers\s+│ Table", find.Output);
        Assert.Matches(@"│ v_customers\s+│ View", find.Output);
        // The target's name is the object's own, its schema apart: the schema shows once.
        Assert.Matches(@"│ sales\.order_items\s+│ Table", find.Output);
        // The --where filter accepts the view alone. The unfiltered accept that follows still
        // reports all 4 objects, the view included.
        Assert.Contains("Accepted changes from 1 object in", user.Run("code", "accept", "--where", "source.name = 'v_customers'").Output);
        var accept = user.Run("code", "accept");
        Assert.True(accept.ExitCode == 0, accept.ToString());
        Assert.Contains("Accepted changes from 4 objects", accept.Output);
        // An accepted object's file is written to the project's Snowflake folder under the
        // object's name.
        Assert.True(File.Exists(Path.Combine(paths.Snowflake, "v_customers.sql")));
        // The units are written as the kind that code adopt counts, and its details name each of them.
        var adopt = user.Run("code", "adopt", "status", "--details").Output;
        // The two tables and the view make three. The newline-bounded, indented line shows
        // sales.order_items listed with its schema.
        Assert.Contains("tables/views (3)", adopt);
        Assert.Contains("\n  sales.order_items\n", adopt);
        // The view depends on its table, so the in-scope three (a function is registered out of scope) have two roots.
        Assert.Contains("3 objects, 2 roots", user.Run("assessment", "waves", "coverage").Output);
        // The markers carry numbered codes, so the function's issue (it becomes a procedure) is counted.
        Assert.Equal(0, user.Run("assessment", "conversion-issues").ExitCode);
        // The command writes its report as JSON under artifacts/assessment in the work directory,
        // and total_instances is read from there.
        Assert.Contains("\"total_instances\": 1", File.ReadAllText(Path.Combine(user.WorkDir, "artifacts", "assessment", "conversion-issues.json")));
    }

    [Fact]
    public async Task Two_conversions_at_once_each_write_their_own_output()
    {
        // Both conversions use folders under one temporary root. The root is deleted at the end
        // only when both assertions pass.
        var root = Directory.CreateTempSubdirectory("scai-two-").FullName;
        async Task<string> Convert(string name)
        {
            var input = Directory.CreateDirectory(Path.Combine(root, name)).FullName;
            File.WriteAllText(Path.Combine(input, name + ".sql"), $"CREATE TABLE {name} (id integer);\n");
            // Each call builds its own controller and engine, so the two runs share no objects
            // created here.
            using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
            var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
            Assert.True(engine.ActivateCodeProcessor(SourceDialect.Postgresql).Ok);
            var output = Path.Combine(root, name + "_out");
            var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
                new Dictionary<string, string> { ["SourceLanguage"] = "Postgresql" }));
            Assert.True(result.Ok, result.Error?.Message);
            // Returns the comma-joined names of all .sql files under this run's output, so a file
            // from the other run would show up in the string.
            return string.Join(",", Directory.GetFiles(output, "*.sql", SearchOption.AllDirectories).Select(Path.GetFileName));
        }
        // Task.Run puts both conversions on pool threads so they overlap. WhenAll returns results
        // in argument order, so the expected array reads first, then second, whichever run
        // finishes first.
        Assert.Equal(["first.sql", "second.sql"], await Task.WhenAll(Task.Run(() => Convert("first")), Task.Run(() => Convert("second"))));
        Directory.Delete(root, true);
    }
}
