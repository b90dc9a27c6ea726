/*
 * Runs a full SQL Server conversion through the conversion engine with PowerCenter mapping exports
 * placed in a separate ETL sources folder, then checks what the engine reports and writes. Every
 * test goes through ConvertAsync, which lays out a temporary input folder and an etl folder,
 * builds a controller and engine, and merges the test's options over a base parameter set that
 * turns on EtlArrange. The tests then read either the custom result details gathered from the code
 * processor runs or one written file: a dbt mart model, a saved DOT graph or the database manifest
 * JSON. The two embedded exports, Mapping and RouterMapping, are the only ETL inputs.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace EtlEngine.Tests;

public sealed class InformaticaArrangeAndShrinkTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own uniquely named temporary directory, and ConvertAsync puts
    /// the in, etl and out folders under it, so tests never share files.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("etlengine-infpc-").FullName;

    /// <summary>
    /// Deleting recursively removes everything a conversion wrote under the root, including the
    /// output tree the assertions read.
    /// </summary>
    public void Dispose() => Directory.Delete(root, recursive: true);

    /// <summary>
    /// Returns the output folder path together with a flattened key/value view of the details the
    /// code processors reported, so a test can check files, counters or both.
    /// </summary>
    private async Task<(string Output, IReadOnlyDictionary<string, string> Details)> ConvertAsync(Dictionary<string, string> options, params (string Name, string Xml)[] files)
    {
        // The input folder holds only the SQL table script; the ETL exports go to the separate etl
        // folder, which reaches the engine through EtlReplatformSourcesPath rather than as part of
        // the input.
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var etl = Directory.CreateDirectory(Path.Combine(root, "etl")).FullName;
        var output = Path.Combine(root, "out");
        // The project always contains this one dbo.Customers table script, whatever ETL files the
        // test passes.
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.Customers (Id INT, Name NVARCHAR(100));\n");
        // File names are taken from the caller, so two entries with identical XML but different
        // names, as in the arrange test, give two distinct export files.
        foreach (var (name, xml) in files)
            File.WriteAllText(Path.Combine(etl, name), xml);
        // The named arguments ask for code-processor exceptions to be thrown and license
        // validation to be skipped; the controller is disposed only when ConvertAsync returns,
        // after the awaited run has finished.
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        // Activating the SQL Server processor must succeed before execution parameters are
        // created; the assertion stops the test here otherwise.
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        // The base keys are written first and the loop below overwrites any key the test supplies,
        // so a test can add keys such as ConsolidateDbtProjects or replace a base value,
        // EtlArrange included.
        var parameters = new Dictionary<string, string> { ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true" };
        foreach (var (key, value) in options)
            parameters[key] = value;
        // Validation and execution happen in one awaited call; on failure the assertion message
        // carries the engine's error text, and Data is only dereferenced after Ok has been
        // checked.
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, parameters));
        Assert.True(result.Ok, result.Error?.Message);
        // Details from every code processor execution are flattened and grouped by key, and the
        // last value wins, so a key reported twice, for example first as 0 and then as 1, resolves
        // to 1.
        var details = result.Data!.CodeProcessorExecutionsResult.SelectMany(r => r.CustomResultDetails).GroupBy(d => d.Key).ToDictionary(g => g.Key, g => g.Last().Value);
        return (output, details);
    }

    [Fact]
    public async Task Arrange_ReportsADuplicatedMappingAsASkip()
    {
        // The second export repeats the first one's mapping: the splitter writes it once and skips the copy.
        var (_, details) = await ConvertAsync([], ("m_a.xml", Mapping), ("m_b.xml", Mapping));
        // GetValueOrDefault yields null when the counter was never reported, which also fails this
        // check, so a missing key and a wrong count both show up as failures.
        Assert.Equal("1", details.GetValueOrDefault("EngineEtlArrangeInfPcSkippedCount"));
    }

    [Fact]
    public async Task ConsolidatedModel_KeepsACteWhoseColumnListRenamesItsUpstream()
    {
        // The Source Qualifier's override reads renamed(CUST), whose body selects NAME of src: dropping it for src loses CUST.
        var (output, _) = await ConvertAsync(new() { ["ConsolidateDbtProjects"] = "true" }, ("m_load_customers.xml", Mapping));
        // Every path segment comes from the Mapping export: repository REPO, folder SALES, mapping
        // m_load_customers and target DIM_CUSTOMER.
        var mart = File.ReadAllText(Path.Combine(output, "Output", "SnowConvert", "ETL", "REPO", "SALES", "pipelines", "SALES", "models", "m_load_customers", "marts", "DIM_CUSTOMER.sql"));
        // The expected text has no spaces around the column list or before the parenthesis, unlike
        // the override's "renamed (CUST) AS (", so this check also depends on how the writer
        // reformats the CTE.
        Assert.Contains("renamed(CUST) AS(SELECT NAME FROM src)", mart);
        // The final select from renamed must still alias CUST back to NAME, which only works if
        // the renamed CTE was kept.
        Assert.Contains("SELECT CUST AS NAME FROM renamed)", mart);
    }

    [Fact]
    public async Task SavedDag_OfARouterMappingNamesTheRouterAsItsMappingDoes()
    {
        // Without chains the Router's groups are collapsed again in the mapping, so the graph written beside it must not
        // keep the expanded RTR_SPLIT___HIGH group nodes.
        var (output, _) = await ConvertAsync(new() { ["SaveEtlDotDag"] = "true" }, ("m_route_customers.xml", RouterMapping));
        // The graph file is named after the mapping and written under the graphviz folder rather
        // than beside the ETL models.
        var dot = File.ReadAllText(Path.Combine(output, "Output", "SnowConvert", "graphviz", "m_route_customers.dot"));
        Assert.Contains("RTR_SPLIT", dot);
        // RTR_SPLIT is a prefix of any expanded group node name, so the previous check alone would
        // also pass on an expanded graph; this one rules the expanded names out.
        Assert.DoesNotContain("RTR_SPLIT___", dot);
    }

    [Fact]
    public async Task DatabaseManifest_KeepsTheSourceFieldsPrecisionAndScale()
    {
        // The source's AMOUNT is a number(10,2): the manifest's CUSTOMERS table carries that size, not precision 0.
        var (output, _) = await ConvertAsync([], ("m_route_customers.xml", RouterMapping));
        // Splitting on whitespace with a null separator array and joining with single spaces turns
        // each run of spaces or line breaks into one space, so the next check doesn't depend on
        // the manifest's indentation.
        var manifest = string.Join(" ", File.ReadAllText(Path.Combine(output, "Output", "SnowConvert", "ETL", "database-manifest.json")).Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries));
        // The fragment fixes the key order and ends with a comma after the scale, so a scale such
        // as 20 cannot match by prefix.
        Assert.Contains("\"name\": \"AMOUNT\", \"sourceDataType\": \"number\", \"precision\": 10, \"scale\": 2,", manifest);
    }

    // A mapping Source -> Source Qualifier -> Router (group HIGH: NAME = 'A', default group) -> one target per group.
    private const string RouterMapping = """
        <?xml version="1.0" encoding="UTF-8"?>
        <POWERMART CREATION_DATE="01/15/2024 10:00:00" REPOSITORY_VERSION="188.97">
        <REPOSITORY NAME="REPO" VERSION="188" CODEPAGE="UTF-8" DATABASETYPE="Oracle">
        <FOLDER NAME="SALES" GROUP="" OWNER="admin" SHARED="NOTSHARED" DESCRIPTION="" PERMISSIONS="rwx---r--" UUID="0f13">
          <SOURCE DATABASETYPE="Oracle" DBDNAME="ORA" NAME="CUSTOMERS" OWNERNAME="APP">
            <SOURCEFIELD DATATYPE="varchar2" FIELDNUMBER="1" KEYTYPE="NOT A KEY" NAME="NAME" NULLABLE="NULL" PRECISION="50" SCALE="0"/>
            <SOURCEFIELD DATATYPE="number" FIELDNUMBER="2" KEYTYPE="NOT A KEY" NAME="AMOUNT" NULLABLE="NULL" PRECISION="10" SCALE="2"/>
          </SOURCE>
          <TARGET DATABASETYPE="Oracle" NAME="DIM_A">
            <TARGETFIELD DATATYPE="varchar2" FIELDNUMBER="1" KEYTYPE="NOT A KEY" NAME="NAME" NULLABLE="NULL" PRECISION="50" SCALE="0"/>
          </TARGET>
          <TARGET DATABASETYPE="Oracle" NAME="DIM_OTHER">
            <TARGETFIELD DATATYPE="varchar2" FIELDNUMBER="1" KEYTYPE="NOT A KEY" NAME="NAME" NULLABLE="NULL" PRECISION="50" SCALE="0"/>
          </TARGET>
          <MAPPING ISVALID="YES" NAME="m_route_customers">
            <TRANSFORMATION NAME="SQ_CUSTOMERS" REUSABLE="NO" TYPE="Source Qualifier">
              <TRANSFORMFIELD DATATYPE="string" NAME="NAME" PORTTYPE="INPUT/OUTPUT" PRECISION="50" SCALE="0"/>
              <TRANSFORMFIELD DATATYPE="decimal" NAME="AMOUNT" PORTTYPE="INPUT/OUTPUT" PRECISION="10" SCALE="2"/>
            </TRANSFORMATION>
            <TRANSFORMATION NAME="RTR_SPLIT" REUSABLE="NO" TYPE="Router">
              <GROUP DESCRIPTION="" NAME="INPUT" ORDER="1" TYPE="INPUT"/>
              <GROUP DESCRIPTION="" EXPRESSION="NAME = 'A'" NAME="HIGH" ORDER="2" TYPE="OUTPUT"/>
              <GROUP DESCRIPTION="" NAME="DEFAULT1" ORDER="3" TYPE="OUTPUT/DEFAULT"/>
              <TRANSFORMFIELD DATATYPE="string" GROUP="INPUT" NAME="NAME" PORTTYPE="INPUT" PRECISION="50" SCALE="0"/>
              <TRANSFORMFIELD DATATYPE="string" GROUP="HIGH" NAME="NAME1" PORTTYPE="OUTPUT" PRECISION="50" REF_FIELD="NAME" SCALE="0"/>
              <TRANSFORMFIELD DATATYPE="string" GROUP="DEFAULT1" NAME="NAME2" PORTTYPE="OUTPUT" PRECISION="50" REF_FIELD="NAME" SCALE="0"/>
            </TRANSFORMATION>
            <INSTANCE NAME="CUSTOMERS" TRANSFORMATION_NAME="CUSTOMERS" TRANSFORMATION_TYPE="Source Definition" TYPE="SOURCE" DBDNAME="ORA"/>
            <INSTANCE NAME="SQ_CUSTOMERS" REUSABLE="NO" TRANSFORMATION_NAME="SQ_CUSTOMERS" TRANSFORMATION_TYPE="Source Qualifier" TYPE="TRANSFORMATION">
              <ASSOCIATED_SOURCE_INSTANCE NAME="CUSTOMERS"/>
            </INSTANCE>
            <INSTANCE NAME="RTR_SPLIT" REUSABLE="NO" TRANSFORMATION_NAME="RTR_SPLIT" TRANSFORMATION_TYPE="Router" TYPE="TRANSFORMATION"/>
            <INSTANCE NAME="DIM_A" TRANSFORMATION_NAME="DIM_A" TRANSFORMATION_TYPE="Target Definition" TYPE="TARGET"/>
            <INSTANCE NAME="DIM_OTHER" TRANSFORMATION_NAME="DIM_OTHER" TRANSFORMATION_TYPE="Target Definition" TYPE="TARGET"/>
            <CONNECTOR FROMFIELD="NAME" FROMINSTANCE="CUSTOMERS" FROMINSTANCETYPE="Source Definition" TOFIELD="NAME" TOINSTANCE="SQ_CUSTOMERS" TOINSTANCETYPE="Source Qualifier"/>
            <CONNECTOR FROMFIELD="AMOUNT" FROMINSTANCE="CUSTOMERS" FROMINSTANCETYPE="Source Definition" TOFIELD="AMOUNT" TOINSTANCE="SQ_CUSTOMERS" TOINSTANCETYPE="Source Qualifier"/>
            <CONNECTOR FROMFIELD="NAME" FROMINSTANCE="SQ_CUSTOMERS" FROMINSTANCETYPE="Source Qualifier" TOFIELD="NAME" TOINSTANCE="RTR_SPLIT" TOINSTANCETYPE="Router"/>
            <CONNECTOR FROMFIELD="NAME1" FROMINSTANCE="RTR_SPLIT" FROMINSTANCETYPE="Router" TOFIELD="NAME" TOINSTANCE="DIM_A" TOINSTANCETYPE="Target Definition"/>
            <CONNECTOR FROMFIELD="NAME2" FROMINSTANCE="RTR_SPLIT" FROMINSTANCETYPE="Router" TOFIELD="NAME" TOINSTANCE="DIM_OTHER" TOINSTANCETYPE="Target Definition"/>
          </MAPPING>
        </FOLDER>
        </REPOSITORY>
        </POWERMART>
        """;

    // A mapping Source -> Source Qualifier (an SQL override with a CTE whose column list renames NAME to CUST) -> Filter -> Target.
    private const string Mapping = """
        <?xml version="1.0" encoding="UTF-8"?>
        <POWERMART CREATION_DATE="01/15/2024 10:00:00" REPOSITORY_VERSION="188.97">
        <REPOSITORY NAME="REPO" VERSION="188" CODEPAGE="UTF-8" DATABASETYPE="Oracle">
        <FOLDER NAME="SALES" GROUP="" OWNER="admin" SHARED="NOTSHARED" DESCRIPTION="" PERMISSIONS="rwx---r--" UUID="0f0e">
          <SOURCE DATABASETYPE="Oracle" DBDNAME="ORA" NAME="CUSTOMERS" OWNERNAME="APP">
            <SOURCEFIELD DATATYPE="varchar2" FIELDNUMBER="1" KEYTYPE="NOT A KEY" NAME="NAME" NULLABLE="NULL" PRECISION="50" SCALE="0"/>
          </SOURCE>
          <TARGET DATABASETYPE="Oracle" NAME="DIM_CUSTOMER">
            <TARGETFIELD DATATYPE="varchar2" FIELDNUMBER="1" KEYTYPE="NOT A KEY" NAME="NAME" NULLABLE="NULL" PRECISION="50" SCALE="0"/>
          </TARGET>
          <MAPPING ISVALID="YES" NAME="m_load_customers">
            <TRANSFORMATION NAME="SQ_CUSTOMERS" REUSABLE="NO" TYPE="Source Qualifier">
              <TRANSFORMFIELD DATATYPE="string" NAME="NAME" PORTTYPE="INPUT/OUTPUT" PRECISION="50" SCALE="0"/>
              <TABLEATTRIBUTE NAME="Sql Query" VALUE="WITH src AS (SELECT NAME FROM CUSTOMERS), renamed (CUST) AS (SELECT NAME FROM src) SELECT CUST AS NAME FROM renamed"/>
            </TRANSFORMATION>
            <TRANSFORMATION NAME="FIL_NOT_NULL" REUSABLE="NO" TYPE="Filter">
              <TRANSFORMFIELD DATATYPE="string" NAME="NAME" PORTTYPE="INPUT/OUTPUT" PRECISION="50" SCALE="0"/>
              <TABLEATTRIBUTE NAME="Filter Condition" VALUE="NOT ISNULL(NAME)"/>
            </TRANSFORMATION>
            <INSTANCE NAME="CUSTOMERS" TRANSFORMATION_NAME="CUSTOMERS" TRANSFORMATION_TYPE="Source Definition" TYPE="SOURCE" DBDNAME="ORA"/>
            <INSTANCE NAME="SQ_CUSTOMERS" REUSABLE="NO" TRANSFORMATION_NAME="SQ_CUSTOMERS" TRANSFORMATION_TYPE="Source Qualifier" TYPE="TRANSFORMATION">
              <ASSOCIATED_SOURCE_INSTANCE NAME="CUSTOMERS"/>
            </INSTANCE>
            <INSTANCE NAME="FIL_NOT_NULL" REUSABLE="NO" TRANSFORMATION_NAME="FIL_NOT_NULL" TRANSFORMATION_TYPE="Filter" TYPE="TRANSFORMATION"/>
            <INSTANCE NAME="DIM_CUSTOMER" TRANSFORMATION_NAME="DIM_CUSTOMER" TRANSFORMATION_TYPE="Target Definition" TYPE="TARGET"/>
            <CONNECTOR FROMFIELD="NAME" FROMINSTANCE="CUSTOMERS" FROMINSTANCETYPE="Source Definition" TOFIELD="NAME" TOINSTANCE="SQ_CUSTOMERS" TOINSTANCETYPE="Source Qualifier"/>
            <CONNECTOR FROMFIELD="NAME" FROMINSTANCE="SQ_CUSTOMERS" FROMINSTANCETYPE="Source Qualifier" TOFIELD="NAME" TOINSTANCE="FIL_NOT_NULL" TOINSTANCETYPE="Filter"/>
            <CONNECTOR FROMFIELD="NAME" FROMINSTANCE="FIL_NOT_NULL" FROMINSTANCETYPE="Filter" TOFIELD="NAME" TOINSTANCE="DIM_CUSTOMER" TOINSTANCETYPE="Target Definition"/>
          </MAPPING>
        </FOLDER>
        </REPOSITORY>
        </POWERMART>
        """;
}
