using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

public sealed class InformaticaScriptingTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-infpc-scripting-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    // `--informatica-to-snowflake-scripting`: a target Pre SQL holding a quoted literal with an escaped quote ('O''Brien')
    // runs through EXECUTE IMMEDIATE, whose string literal must double every quote of the statement, the '' pair included.
    [Fact]
    public async Task Scripting_TargetPreSqlWithAnEscapedQuoteKeepsItsLiteralWhole()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var etl = Directory.CreateDirectory(Path.Combine(root, "etl")).FullName;
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.Customers (Id INT, Name NVARCHAR(100));\n");
        File.WriteAllText(Path.Combine(etl, "m_load_customers.xml"), InformaticaConversionTests.Mapping.Replace(
            "TRANSFORMATION_TYPE=\"Target Definition\" TYPE=\"TARGET\"/>",
            "TRANSFORMATION_TYPE=\"Target Definition\" TYPE=\"TARGET\"><TABLEATTRIBUTE NAME=\"Pre SQL\" VALUE=\"DELETE FROM DIM_CUSTOMER WHERE NAME = 'O''Brien'\"/></INSTANCE>"));

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        var scripting = Path.Combine(root, "out-sc");
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, scripting, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true", ["InformaticaToSnowflakeScripting"] = "true",
        }));
        Assert.True(result.Ok, result.Error?.Message);
        var procedure = File.ReadAllText(Path.Combine(scripting, "Output", "SnowConvert", "ETL", "REPO", "SALES", "pipelines", "m_load_customers.sql"));
        Assert.Contains("''O''''Brien''", procedure);
    }
}
