using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

public sealed class EtlConversionTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-etl-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    // `scai code convert -e <folder>` on a SQL Server project: the engine arranges the SSIS folder (120
    // EtlArrangeOrchestrator), loads the package it lists (129's .dtsx loader) and runs the ETL tasks beside the SQL.
    [Fact]
    public async Task Controller_ArrangesAnSsisFolderAndConvertsTheSqlBesideIt()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var etl = Directory.CreateDirectory(Path.Combine(root, "etl")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.Customers (Id INT, Name NVARCHAR(100));\n");
        File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", "Load.dtsx"), Path.Combine(etl, "Load.dtsx"));

        var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true",
        }));
        Assert.True(result.Ok, result.Error?.Message);

        Assert.Contains("Load.dtsx", File.ReadAllLines(Path.Combine(root, "etl_Processed_SSIS", "etl_input.etlwsp")));
        Assert.True(File.Exists(Path.Combine(output, "Output", "SnowConvert", "customers.sql")));
        Assert.True(File.Exists(Path.Combine(output, "Output", "SnowConvert", "ETL", "etl_configuration", "tables", "control_variables_table.sql")));
        Assert.True(File.Exists(Path.Combine(output, "Output", "SnowConvert", "ETL", "etl_configuration", "functions", "ResolveVariablePlaceholders.sql")));
        var models = Path.Combine(output, "Output", "SnowConvert", "ETL", "Load", "load_Copy", "models");
        // The OLE DB source reads its table through source(), and sources.yml lists that table.
        Assert.Contains("SELECT Name AS Name FROM {{ source('raw', 'Customers_Stage') }}", File.ReadAllText(Path.Combine(models, "staging", "stg_raw__Source.sql")));
        Assert.Contains("- \"name\": Customers_Stage", File.ReadAllText(Path.Combine(models, "sources.yml")));
        // The Derived Column's SSIS expression is translated, and the destination writes the table's column.
        Assert.Contains("SELECT IFF((Name) IS NULL, 'none', UPPER(Name)) AS UpperName, Name AS Name FROM source_data", File.ReadAllText(Path.Combine(models, "intermediate", "int_Upper.sql")));
        Assert.Contains("SELECT UpperName :: VARCHAR(100) AS Name FROM source_data", File.ReadAllText(Path.Combine(models, "marts", "Destination.sql")));
        // The task graph runs the data flow's dbt project.
        var taskGraph = File.ReadAllText(Path.Combine(output, "Output", "SnowConvert", "ETL", "Load", "Load.sql"));
        Assert.Contains("EXECUTE DBT PROJECT load_Copy ARGS = 'run --target dev'", taskGraph);
        // The Execute SQL task's statement is converted inside its task.
        Assert.Contains("AS BEGIN -- Start block 'Package\\Truncate'\nTRUNCATE TABLE Sales.dbo.Customers;", taskGraph);
        // The statement is written there only, not also as a file of its own.
        Assert.Empty(Directory.GetFiles(output, "*.dtsx.sql", SearchOption.AllDirectories));
    }

    // An `-e` folder holding an SSIS package (its OLE DB source reading an SQL command) and a PowerCenter export
    // converts both; an empty folder is reported to the user.
    [Fact]
    public async Task Controller_ConvertsAMixedSsisAndPowerCenterFolder()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var etl = Directory.CreateDirectory(Path.Combine(root, "etl")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.Customers (Id INT, Name NVARCHAR(100));\n");
        File.WriteAllText(Path.Combine(etl, "Load.dtsx"), File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "Load.dtsx"))
            .Replace("name=\"OpenRowset\">[dbo].[Customers_Stage]<", "name=\"SqlCommand\">SELECT Name FROM dbo.Customers_Stage<")
            .Replace("name=\"AccessMode\">0<", "name=\"AccessMode\">2<"));
        File.WriteAllText(Path.Combine(etl, "m_load_customers.xml"), InformaticaConversionTests.Mapping);

        var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true",
        }));
        Assert.True(result.Ok, result.Error?.Message);

        // No run logs the readme copy as CRITICAL.
        Assert.DoesNotContain("Unable to copy readme.md", string.Concat(Directory.GetFiles(Path.Combine(output, "Logs"), "*.log", SearchOption.AllDirectories).Select(File.ReadAllText)));
        var etlOutput = Path.Combine(output, "Output", "SnowConvert", "ETL");
        Assert.Contains("FROM {{ ref('int_FIL_NOT_NULL') }}", File.ReadAllText(Path.Combine(etlOutput, "REPO", "SALES", "pipelines", "m_load_customers", "models", "marts", "DIM_CUSTOMER.sql")));
        // The SQL command's table is read through source() by its table name, as sources.yml lists it.
        var models = Path.Combine(etlOutput, "Load", "load_Copy", "models");
        Assert.Contains("FROM {{ source('raw', 'Customers_Stage') }}", File.ReadAllText(Path.Combine(models, "staging", "stg_raw__Source.sql")));
        Assert.Contains("- \"name\": Customers_Stage", File.ReadAllText(Path.Combine(models, "sources.yml")));

        var empty = Directory.CreateDirectory(Path.Combine(root, "empty")).FullName;
        var failed = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, Path.Combine(root, "out2"), new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = empty, ["EtlArrange"] = "true",
        }));
        Assert.Contains("contains no recognized ETL sources", failed.Error?.Context["error"]?.ToString());
    }
}
