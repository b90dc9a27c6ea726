using Microsoft.Extensions.Logging.Abstractions;
using Miberia.Common.Contracts.CodeProcessor;
using Scai.Tests;
using Snowflake.SnowConvert.Assessment.Core.Models;
using Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;
using Snowflake.SnowConvert.Assessment.Output.ObjectExclusion;
using Snowflake.SnowConvert.Assessment.Services.Etl;
using Snowflake.SnowConvert.Assessment.Services.ObjectExclusion;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;
using Snowflake.SnowConvert.Jobs.Services.Project;

namespace SqlEngine.Tests;

public sealed class EtlAssessmentTests
{
    // `scai code convert -e source/_etl` on a SQL Server project registers its SSIS package (arranged into
    // source/_etl_Processed_SSIS) in the code unit registry; `scai assessment etl generate` assesses it, and
    // `summary` and `scan-package` answer from that assessment.
    [Fact]
    public async Task Conversion_registers_the_package_that_assessment_etl_reports()
    {
        using var user = new ScaiUser().GoOnline();
        Assert.Equal(0, user.Run("init", "-n", "demo", "-l", "SqlServer").ExitCode);
        var paths = ProjectPaths.GetCurrentProjectPaths(user.WorkDir);
        var etl = Directory.CreateDirectory(Path.Combine(paths.Source, "_etl")).FullName;
        File.WriteAllText(Path.Combine(etl, "m_load_customers.xml"), InformaticaConversionTests.Mapping);
        File.WriteAllText(Path.Combine(paths.Source, "customers.sql"), "CREATE TABLE dbo.Customers (Id INT, Name NVARCHAR(100));\n");

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        var parameters = new Dictionary<string, string> { ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true" };
        new CodeWorkflowService(engine, null!, null!, null!, null!, NullLogger<CodeWorkflowService>.Instance).AddProjectContextParameters(parameters, paths);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(
            paths.Source, paths.EngineOutput, parameters, ExecutionMode.Conversion, paths.ConversionReports, paths.Logs));
        Assert.True(result.Ok, result.Error?.Message);
        // The mapping's testbed mining records where the target column is copied from (the Source Definition's column through the Filter).
        Assert.Contains("\"source_table\": \"APP.CUSTOMERS\"", File.ReadAllText(Directory.GetFiles(paths.Artifacts, "m_load_customers.testbed.json", SearchOption.AllDirectories).Single()));
        // A PowerCenter project alone: generate assesses its workflow and mapping.
        var informatica = user.Run("assessment", "etl", "generate");
        Assert.Contains("\"name\": \"wf_load_customers.xml\"", File.ReadAllText(informatica.Output.Trim().Split('\n')[^1].Trim()));
        // The ETL.Elements rows name files under the arranged folder, as the registry does: their components count.
        Assert.Contains("Total Components: 8", user.Run("assessment", "etl", "summary", "--platform", "informatica").Output);

        File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", "Load.dtsx"), Path.Combine(etl, "Load.dtsx"));
        result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(
            paths.Source, paths.EngineOutput, parameters, ExecutionMode.Conversion, paths.ConversionReports, paths.Logs));
        Assert.True(result.Ok, result.Error?.Message);
        // The PowerCenter workflow beside it is registered too, as the ETL unit the Informatica assessment reads.
        Assert.Contains("\"kind\":\"etl\",\"source\":{\"platform\":\"informaticaPowerCenter\",\"name\":\"SALES.wf_load_customers\"", File.ReadAllText(Path.Combine(ProjectPaths.GetEtlRegistryDir(user.WorkDir), "code-units.json")));

        var generate = user.Run("assessment", "etl", "generate");
        Assert.True(generate.ExitCode == 0, generate.ToString());
        // generate prints the path of the assessment it wrote; the package is named inside it.
        Assert.Contains("Load", File.ReadAllText(generate.Output.Trim().Split('\n')[^1].Trim()));
        foreach (var command in new[] { new[] { "summary" }, new[] { "scan-package", "source/_etl_Processed_SSIS/Load.dtsx" } })
        {
            // Both assessments are in the project now, so the user names the platform.
            var run = user.Run(["assessment", "etl", .. command, "--platform", "ssis"]);
            Assert.True(run.ExitCode == 0, run.ToString());
            Assert.Contains("Load", run.Output);
        }
    }

    // `scai assessment etl update` checks an analysis section by section: a header after a blank line is one
    // whether it is indented or has a tab before its colon, so a one-word section under it is too brief.
    [Fact]
    public void Analysis_validation_checks_an_indented_section()
    {
        const string words = " the package reads the staged customer rows, filters inactive ones, and loads the rest into the warehouse table";
        var analysis = "Classification: Data load." + words + words + "\n\nSources & Destinations: Staging." + words +
            "\n\n Purpose: Loads.\n\nConversion\t: Easy.";
        var errors = new EtlAnalysisValidator().Validate(analysis, "Load.dtsx").Errors;
        Assert.Contains(errors, error => error.StartsWith("Purpose section is too brief"));
        Assert.Contains(errors, error => error.StartsWith("Conversion section is too brief"));
    }

    // `scai assessment object-exclusion`: a name defined twice in one file and once in another keeps all three
    // objects, and the summary counts the two copies in one duplicate group.
    [Fact]
    public void Object_exclusion_keeps_and_counts_every_duplicate()
    {
        ExcludableDatabaseObject Table(string id, string file) => new()
        {
            Id = id, Name = "T", FullName = "dbo.T", Schema = "dbo", SourceFile = file,
            Type = Snowflake.SnowConvert.Databases.Abstractions.Models.TopLevelObjectType.Table,
        };
        var (objects, groups) = new DuplicateDetectionService().DetectDuplicates([Table("1", "a.sql"), Table("2", "a.sql"), Table("3", "b.sql")]);
        Assert.Equal(["1", "2", "3"], objects.Select(o => o.Id).Order());
        var summary = ObjectExclusionOutputMapper.MapToOutput(
            new ObjectExclusionResult { AllObjects = objects, Duplicates = groups }, ExclusionDetailLocation.Json).Summary;
        Assert.Equal((2, 1), (summary.DuplicateObjectsCount, summary.UniqueDuplicateObjectsCount));
    }
}
