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
        Assert.Equal(0, user.Run("init", "-n", "demo", "-l", "Postgresql").ExitCode);
        var paths = ProjectPaths.GetCurrentProjectPaths(user.WorkDir);
        File.WriteAllText(Path.Combine(paths.Source, "customers.sql"), "CREATE TABLE customers (id integer, name text);\n");
        File.WriteAllText(Path.Combine(paths.Source, "v_customers.sql"), "CREATE VIEW v_customers AS SELECT id, name FROM customers;\n");

        var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.Postgresql).Ok);
        var parameters = new Dictionary<string, string> { ["SourceLanguage"] = "Postgresql" };
        new CodeWorkflowService(engine, null!, null!, null!, null!, NullLogger<CodeWorkflowService>.Instance).AddProjectContextParameters(parameters, paths);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(
            paths.Source, paths.EngineOutput, parameters, ExecutionMode.Conversion, paths.ConversionReports, paths.Logs));
        Assert.True(result.Ok, result.Error?.Message);

        var find = user.Run("code", "find");
        Assert.True(find.ExitCode == 0, find.ToString());
        Assert.Matches(@"│ customers\s+│ Table", find.Output);
        Assert.Matches(@"│ v_customers\s+│ View", find.Output);
        var accept = user.Run("code", "accept");
        Assert.True(accept.ExitCode == 0, accept.ToString());
        Assert.Contains("Accepted changes from 2 objects", accept.Output);
        Assert.True(File.Exists(Path.Combine(paths.Snowflake, "v_customers.sql")));
        // The units are written as the kind that code adopt counts.
        Assert.Contains("tables/views (2)", user.Run("code", "adopt", "status").Output);
    }
}
