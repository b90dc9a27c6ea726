using System.IO.Compression;
using System.Text;
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace EtlEngine.Tests;

/// <summary>
/// Power BI (`scai code convert -p`, 209) and Seldavex (`--seldavexRepointing`, 093 through 120's RepointingTask) repointing
/// through controller, engine process and TaskManager, on a SQL Server project.
/// </summary>
public sealed class RepointingTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("etlengine-repoint-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    private async Task<string> ConvertAsync(string option, string folder)
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.customers (id INT);\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output,
            new Dictionary<string, string> { ["SourceLanguage"] = "SqlServer", [option] = folder }));
        Assert.True(result.Ok, result.Error?.Message);
        return output;
    }

    [Fact]
    public async Task PowerBiTemplate_SourceQueryRepointsToSnowflake()
    {
        var pbi = Directory.CreateDirectory(Path.Combine(root, "pbi")).FullName;
        using (var zip = ZipFile.Open(Path.Combine(pbi, "report.pbit"), ZipArchiveMode.Create))
        using (var writer = new StreamWriter(zip.CreateEntry("DataModelSchema").Open(), Encoding.Unicode))
            writer.Write("""
                {"model":{"tables":[{"name":"customers","columns":[{"name":"id","sourceColumn":"id"}],"partitions":[{"name":"customers",
                "source":{"type":"m","expression":["let","    Source = Sql.Database(\"srv\", \"sales\"),",
                "    dbo_customers = Source{[Schema=\"dbo\",Item=\"customers\"]}[Data]","in","    dbo_customers"]}}]}]}}
                """);
        var output = await ConvertAsync("InputRepointing", pbi);
        using var repointed = ZipFile.OpenRead(Directory.GetFiles(output, "report.pbit", SearchOption.AllDirectories).Single());
        var schema = new StreamReader(repointed.GetEntry("DataModelSchema")!.Open(), Encoding.Unicode).ReadToEnd();
        Assert.Contains("Snowflake.Databases(SF_SERVER_LINK, SF_WAREHOUSE_NAME", schema);
        Assert.Contains("SourceSfSchema{[Name=\\\"CUSTOMERS\\\", Kind=\\\"Table\\\"]}[Data]", schema);
        Assert.DoesNotContain("Sql.Database(", schema);
    }

    [Fact]
    public async Task SeldavexWorkbook_ConnectionAndCustomSqlRepointToSnowflake()
    {
        var workbooks = Directory.CreateDirectory(Path.Combine(root, "tbl")).FullName;
        File.WriteAllText(Path.Combine(workbooks, "sales.twb"), """
            <?xml version='1.0' encoding='utf-8' ?>
            <workbook><datasources><datasource name='federated.1'><connection class='federated'><named-connections>
            <named-connection caption='srv' name='sqlserver.0abc'><connection class='sqlserver' dbname='sales' server='srv' /></named-connection>
            </named-connections><relation connection='sqlserver.0abc' name='Custom SQL Query' type='text'>SELECT CAST(id AS MONEY) AS m FROM dbo.customers</relation>
            </connection></datasource></datasources></workbook>
            """);
        var output = await ConvertAsync("SeldavexRepointing", workbooks);
        var workbook = File.ReadAllText(Directory.GetFiles(output, "sales.twb", SearchOption.AllDirectories).Single());
        Assert.Contains("<connection class='snowflake' dbname='' server=''", workbook);
        Assert.Contains("name='snowflake.0abc'", workbook);
        Assert.Contains(">SELECT CAST(id AS NUMBER(38, 4)) AS m FROM dbo.customers</relation>", workbook);
    }
}
