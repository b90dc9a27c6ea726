/*
 * Converts a one-table SQL Server project while a repointing option points at a folder of report,
 * workbook or package files, then reads the rewritten copies from the output and checks their
 * connection and query text. ConvertAsync builds the input folder, controller and engine in the
 * same way for each test and passes the folder under whatever option name the test chooses; only
 * the SSIS test adds a connection mappings file. Each test writes its inputs under the
 * per-instance temp root and finds the result by file name anywhere below the output folder, so
 * the checks don't depend on where in that tree the file lands.
 */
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
/// Power BI (`scai code convert -p`, 209), SSIS (`-p` with a connection mappings file, 067) and Seldavex (`--seldavexRepointing`, 093 through 120's RepointingTask) repointing
/// through controller, engine process and TaskManager, on a SQL Server project.
/// </summary>
public sealed class RepointingTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary root, and Dispose below removes it together with
    /// the inputs and output written under it.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("etlengine-repoint-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    /// <summary>
    /// The option argument is used as a parameter key, so the same helper runs both InputRepointing
    /// and SeldavexRepointing conversions with the folder as that key's value.
    /// </summary>
    private async Task<string> ConvertAsync(string option, string folder, string? connectionMappings = null)
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var output = Path.Combine(root, "out");
        // The project defines dbo.customers, the table that each repointed query in these tests
        // reads.
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.customers (id INT);\n");
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        var parameters = new Dictionary<string, string> { ["SourceLanguage"] = "SqlServer", [option] = folder };
        // The mappings path is only added when a test gives one, so the report and workbook tests
        // run without ConnectionMappingsFilePath.
        if (connectionMappings != null) parameters["ConnectionMappingsFilePath"] = connectionMappings;
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, parameters));
        Assert.True(result.Ok, result.Error?.Message);
        return output;
    }

    [Fact]
    public async Task PowerBiTemplate_SourceQueryRepointsToSnowflake()
    {
        var pbi = Directory.CreateDirectory(Path.Combine(root, "pbi")).FullName;
        // The nested using blocks dispose the writer and then the archive before ConvertAsync
        // runs, so the entry is flushed and the zip is complete on disk when the converter opens
        // it.
        using (var zip = ZipFile.Open(Path.Combine(pbi, "report.pbit"), ZipArchiveMode.Create))
        using (var writer = new StreamWriter(zip.CreateEntry("DataModelSchema").Open(), Encoding.Unicode))
            writer.Write("""
                {"model":{"tables":[{"name":"customers","columns":[{"name":"id","sourceColumn":"id"}],"partitions":[{"name":"customers",
                "source":{"type":"m","expression":["let","    Source = Sql.Database(\"srv\", \"sales\"),",
                "    dbo_customers = Source{[Schema=\"dbo\",Item=\"customers\"]}[Data]","in","    dbo_customers"]}}]}]}}
                """);
        // Report templates go through the InputRepointing option, the same one the SSIS test uses
        // with its mappings file.
        var output = await ConvertAsync("InputRepointing", pbi);
        // The input template sits in the pbi folder outside the output, so Single only finds the
        // rewritten copy and fails if the converter wrote none or several.
        using var repointed = ZipFile.OpenRead(Directory.GetFiles(output, "report.pbit", SearchOption.AllDirectories).Single());
        // The entry is read back as UTF-16 to match how it was written; another encoding would
        // garble the text the assertions search.
        var schema = new StreamReader(repointed.GetEntry("DataModelSchema")!.Open(), Encoding.Unicode).ReadToEnd();
        Assert.Contains("Snowflake.Databases(SF_SERVER_LINK, SF_WAREHOUSE_NAME", schema);
        // The backslash-escaped quotes appear because the M expression lives inside a JSON string;
        // the table name is expected in upper case, CUSTOMERS, though the source used customers.
        Assert.Contains("SourceSfSchema{[Name=\\\"CUSTOMERS\\\", Kind=\\\"Table\\\"]}[Data]", schema);
        // The original database call must be gone, not just joined by the new one.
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
        // Workbooks go through the SeldavexRepointing option rather than InputRepointing.
        var output = await ConvertAsync("SeldavexRepointing", workbooks);
        var workbook = File.ReadAllText(Directory.GetFiles(output, "sales.twb", SearchOption.AllDirectories).Single());
        // The rewritten connection keeps the attribute layout but switches the class and leaves
        // dbname and server empty.
        Assert.Contains("<connection class='snowflake' dbname='' server=''", workbook);
        // Only the prefix of the named connection changes: sqlserver.0abc becomes snowflake.0abc,
        // keeping the suffix the relation refers to.
        Assert.Contains("name='snowflake.0abc'", workbook);
        // The custom SQL is translated as well as repointed: CAST to MONEY becomes CAST to
        // NUMBER(38, 4), while the rest of the query stays unchanged.
        Assert.Contains(">SELECT CAST(id AS NUMBER(38, 4)) AS m FROM dbo.customers</relation>", workbook);
    }

    /// <summary>
    /// With a $$ raw string single braces are literal and double braces interpolate, so
    /// "{{{name}}-0}" for name A gives "{A-0}"; extraConnection is inserted right after the Sales
    /// connection manager, and the package's only source always uses Sales.
    /// </summary>
    private static string SsisPackage(string name, string salesId, string extraConnection = "") => $$"""
        <?xml version="1.0"?>
        <DTS:Executable xmlns:DTS="www.microsoft.com/SqlServer/Dts" DTS:refId="Package" DTS:CreationName="Microsoft.Package" DTS:DTSID="{{{name}}-0}" DTS:ExecutableType="Microsoft.Package" DTS:ObjectName="{{name}}">
          <DTS:ConnectionManagers>
            <DTS:ConnectionManager DTS:refId="Package.ConnectionManagers[Sales]" DTS:CreationName="OLEDB" DTS:DTSID="{{salesId}}" DTS:ObjectName="Sales">
              <DTS:ObjectData><DTS:ConnectionManager DTS:ConnectionString="Data Source=srv;Initial Catalog=sales;Provider=SQLNCLI11.1;" /></DTS:ObjectData>
            </DTS:ConnectionManager>{{extraConnection}}
          </DTS:ConnectionManagers>
          <DTS:Executables>
            <DTS:Executable DTS:refId="Package\Copy" DTS:CreationName="Microsoft.Pipeline" DTS:DTSID="{{{name}}-1}" DTS:ExecutableType="Microsoft.Pipeline" DTS:ObjectName="Copy">
              <DTS:ObjectData><pipeline version="1"><components>
                <component refId="Package\Copy\Source" componentClassID="Microsoft.OLEDBSource" name="Source">
                  <properties><property dataType="System.String" name="SqlCommand">SELECT id FROM dbo.customers</property></properties>
                  <connections><connection refId="Package\Copy\Source.Connections[OleDbConnection]" connectionManagerID="Package.ConnectionManagers[Sales]" connectionManagerRefId="Package.ConnectionManagers[Sales]" name="OleDbConnection" /></connections>
                </component>
              </components></pipeline></DTS:ObjectData>
            </DTS:Executable>
          </DTS:Executables>
        </DTS:Executable>
        """;

    [Fact]
    public async Task SsisPackagesSharingAConnectionName_EachSourceFollowsItsOwnPackagesConnection()
    {
        // Both packages name their connection Sales (the same refId); only A's is mapped, and B is a target
        // through its mapped Other connection. A's source is repointed to ODBC, B's stays OLE DB.
        var ssis = Directory.CreateDirectory(Path.Combine(root, "ssis")).FullName;
        // Package A has only the Sales connection, with DTSID ending in AAAAAAAA form.
        File.WriteAllText(Path.Combine(ssis, "A.dtsx"), SsisPackage("A", "{AAAAAAAA-0000-0000-0000-000000000001}"));
        // Package B reuses the Sales refId with its own DTSID and adds an Other connection that
        // its source never uses.
        File.WriteAllText(Path.Combine(ssis, "B.dtsx"), SsisPackage("B", "{BBBBBBBB-0000-0000-0000-000000000001}", """
            <DTS:ConnectionManager DTS:refId="Package.ConnectionManagers[Other]" DTS:CreationName="OLEDB" DTS:DTSID="{CCCCCCCC-0000-0000-0000-000000000001}" DTS:ObjectName="Other">
              <DTS:ObjectData><DTS:ConnectionManager DTS:ConnectionString="Data Source=srv;Initial Catalog=other;Provider=SQLNCLI11.1;" /></DTS:ObjectData>
            </DTS:ConnectionManager>
            """));
        var mappings = Path.Combine(root, "mappings.csv");
        // The file lists A's Sales DTSID and B's Other DTSID; B's Sales DTSID has no row, so
        // lookups must go by DTSID rather than by the shared refId.
        File.WriteAllLines(mappings, ["{AAAAAAAA-0000-0000-0000-000000000001},acct,usr,db,sch,wh,role",
            "{CCCCCCCC-0000-0000-0000-000000000001},acct,usr,db,sch,wh,role"]);
        // Both packages are converted in one run, so they share one mapping file and one output
        // tree.
        var output = await ConvertAsync("InputRepointing", ssis, mappings);
        // Each package is found by file name below the output, and Single fails if the copy is
        // missing or duplicated.
        string Package(string file) => File.ReadAllText(Directory.GetFiles(output, file, SearchOption.AllDirectories).Single());
        // A's mapped Sales connection turns its OLE DB source into an ODBC source.
        Assert.Contains("componentClassID=\"Microsoft.SSISODBCSrc\"", Package("A.dtsx"));
        // B's source still uses its unmapped Sales connection, so it keeps the OLE DB component
        // even though B has a mapped connection.
        Assert.Contains("componentClassID=\"Microsoft.OLEDBSource\"", Package("B.dtsx"));
    }
}
