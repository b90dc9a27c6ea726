using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

public sealed class InformaticaExpressionTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-infpc-expression-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    // The filter mapping of InformaticaConversionTests with the given Filter Condition, converted to a dbt project;
    // returns the filter's intermediate model.
    private async Task<string> ConvertFilter(string condition)
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var etl = Directory.CreateDirectory(Path.Combine(root, "etl")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.Customers (Id INT, Name NVARCHAR(100));\n");
        File.WriteAllText(Path.Combine(etl, "m_load_customers.xml"),
            InformaticaConversionTests.Mapping.Replace("VALUE=\"NOT ISNULL(NAME)\"", $"VALUE=\"{condition}\""));

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true",
        }));
        Assert.True(result.Ok, result.Error?.Message);
        var models = Path.Combine(output, "Output", "SnowConvert", "ETL", "REPO", "SALES", "pipelines", "m_load_customers", "models");
        return File.ReadAllText(Path.Combine(models, "intermediate", "int_FIL_NOT_NULL.sql"));
    }

    [Fact]
    public async Task ReplaceChr_EscapesBackslashesOfTheRegexClassAndTheReplacedChar()
    {
        // REPLACECHR's old chars become a regex class whose escapes must survive the string literal: 'a-z' is the
        // three chars a, - and z, not the range a to z; a lone backslash stays a backslash.
        var sql = await ConvertFilter("REPLACECHR(1, NAME, 'a-z', '') != '' AND REPLACECHR(1, NAME, '\\', '') != ''");
        Assert.Contains("REGEXP_REPLACE(NAME, '[a\\\\-z]', '') <> ''", sql);
        Assert.Contains("REPLACE(NAME, '\\\\', '') <> ''", sql);
    }
}
