/*
 * Converts a mapping XML with the scripting setting on and checks the text of the procedure files
 * it writes. Each test puts a one-table SQL input and a mapping into fresh in and etl folders
 * under a temp root. It then builds a controller and a conversion engine for the SqlServer
 * dialect, runs ValidateAndExecuteAsync and reads files under
 * Output/SnowConvert/ETL/REPO/SALES/pipelines, where REPO and SALES are the repository and folder
 * names the mapping XML declares. The first test splices a Pre SQL attribute into the Mapping text
 * of InformaticaConversionTests, and the second uses the reusable-lookup mapping below.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

public sealed class InformaticaScriptingTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own temp root and the two
    /// tests can reuse the names in, etl and out-sc without clashing.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-infpc-scripting-").FullName;

    /// <summary>
    /// Deletes the whole temp tree after each test, the inputs and the generated output included.
    /// </summary>
    public void Dispose() => Directory.Delete(root, recursive: true);

    // `--informatica-to-snowflake-scripting`: a target Pre SQL holding a quoted literal with an escaped quote ('O''Brien')
    // runs through EXECUTE IMMEDIATE, whose string literal must double every quote of the statement, the '' pair included.
    [Fact]
    public async Task Scripting_TargetPreSqlWithAnEscapedQuoteKeepsItsLiteralWhole()
    {
        // The folders are created before the files are written, because File.WriteAllText does not
        // create missing directories.
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var etl = Directory.CreateDirectory(Path.Combine(root, "etl")).FullName;
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.Customers (Id INT, Name NVARCHAR(100));\n");
        // The Replace turns the self-closing target INSTANCE into an open element that holds a Pre
        // SQL TABLEATTRIBUTE and then closes it. If the searched text is not in Mapping, Replace
        // returns the text unchanged and no Pre SQL reaches the conversion.
        File.WriteAllText(Path.Combine(etl, "m_load_customers.xml"), InformaticaConversionTests.Mapping.Replace(
            "TRANSFORMATION_TYPE=\"Target Definition\" TYPE=\"TARGET\"/>",
            "TRANSFORMATION_TYPE=\"Target Definition\" TYPE=\"TARGET\"><TABLEATTRIBUTE NAME=\"Pre SQL\" VALUE=\"DELETE FROM DIM_CUSTOMER WHERE NAME = 'O''Brien'\"/></INSTANCE>"));

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        // The dialect activated here matches the SourceLanguage value passed in the settings below
        // and the T-SQL of customers.sql.
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        var scripting = Path.Combine(root, "out-sc");
        // With InformaticaToSnowflakeScripting set, the result read below is one .sql file per
        // mapping, directly under pipelines, named after the mapping.
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, scripting, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true", ["InformaticaToSnowflakeScripting"] = "true",
        }));
        // Passing the error message means a failed run reports its cause in the test output, not
        // just a false assertion.
        Assert.True(result.Ok, result.Error?.Message);
        var procedure = File.ReadAllText(Path.Combine(scripting, "Output", "SnowConvert", "ETL", "REPO", "SALES", "pipelines", "m_load_customers.sql"));
        // Worked case: the Pre SQL holds 'O''Brien'. Putting it inside the outer literal doubles
        // every quote: each lone quote becomes '' and the inner '' pair becomes ''''. The result
        // is ''O''''Brien''. A literal cut at the inner pair would lack the four quotes in a row.
        Assert.Contains("''O''''Brien''", procedure);
    }

    // A reusable Lookup whose SQL override filters on two mapping variables binds each to its own parameter, so the
    // end date is not replaced by the start date.
    [Fact]
    public async Task Scripting_ReusableLookupOverrideBindsEachMappingVariable()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var etl = Directory.CreateDirectory(Path.Combine(root, "etl")).FullName;
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.Customers (Id INT, Name NVARCHAR(100));\n");
        // Unlike the first test, this one writes its own mapping: a reusable Lookup whose SQL
        // override quotes $$START_DATE and $$END_DATE.
        File.WriteAllText(Path.Combine(etl, "m_customer_regions.xml"), ReusableLookupMapping);

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        var scripting = Path.Combine(root, "out-sc");
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, scripting, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true", ["InformaticaToSnowflakeScripting"] = "true",
        }));
        Assert.True(result.Ok, result.Error?.Message);
        var pipelines = Path.Combine(scripting, "Output", "SnowConvert", "ETL", "REPO", "SALES", "pipelines");
        // Single() fails the test if no file or more than one file matches the wildcard, and the
        // part of the name after SALES_LKP_REGION_ is left unchecked.
        var lookup = File.ReadAllText(Directory.GetFiles(Path.Combine(pipelines, "shared_objects"), "SALES_LKP_REGION_*.sql").Single());
        // The shared lookup gets source_table plus one VARCHAR parameter for each mapping
        // variable, in the order they appear in the override.
        Assert.Contains("(source_table VARCHAR, start_date VARCHAR, end_date VARCHAR)", lookup);
        // Each quoted variable in the override becomes a bind reference without its quotes.
        // Finding :end_date after VALID_TO rules out both variables being bound to :start_date.
        Assert.Contains("WHERE VALID_FROM >= :start_date AND VALID_TO < :end_date", lookup);
        // The mapping's procedure must pass both values to the lookup, ending the argument list
        // with start_date then end_date, the same order as the parameters.
        Assert.Contains(":start_date, :end_date)", File.ReadAllText(Path.Combine(pipelines, "m_customer_regions.sql")));
    }

    // A mapping Source -> Source Qualifier -> reusable Lookup (SQL override between $$START_DATE and $$END_DATE) -> Target.
    private const string ReusableLookupMapping = """
        <?xml version="1.0" encoding="UTF-8"?>
        <POWERMART CREATION_DATE="01/15/2024 10:00:00" REPOSITORY_VERSION="188.97">
        <REPOSITORY NAME="REPO" VERSION="188" CODEPAGE="UTF-8" DATABASETYPE="Oracle">
        <FOLDER NAME="SALES" GROUP="" OWNER="admin" SHARED="NOTSHARED" DESCRIPTION="" PERMISSIONS="rwx---r--" UUID="0f12">
          <SOURCE DATABASETYPE="Oracle" DBDNAME="ORA" NAME="CUSTS" OWNERNAME="APP">
            <SOURCEFIELD DATATYPE="number" FIELDNUMBER="1" KEYTYPE="NOT A KEY" NAME="REGION_ID" NULLABLE="NULL" PRECISION="10" SCALE="0"/>
          </SOURCE>
          <TARGET DATABASETYPE="Oracle" NAME="CUST_REGIONS">
            <TARGETFIELD DATATYPE="varchar2" FIELDNUMBER="1" KEYTYPE="NOT A KEY" NAME="REGION" NULLABLE="NULL" PRECISION="50" SCALE="0"/>
          </TARGET>
          <TRANSFORMATION NAME="LKP_REGION" REUSABLE="YES" TYPE="Lookup Procedure">
            <TRANSFORMFIELD DATATYPE="decimal" NAME="IN_ID" PORTTYPE="INPUT" PRECISION="10" SCALE="0"/>
            <TRANSFORMFIELD DATATYPE="decimal" NAME="ID" PORTTYPE="LOOKUP/OUTPUT" PRECISION="10" SCALE="0"/>
            <TRANSFORMFIELD DATATYPE="string" NAME="NAME" PORTTYPE="LOOKUP/OUTPUT" PRECISION="50" SCALE="0"/>
            <TABLEATTRIBUTE NAME="Lookup Sql Override" VALUE="SELECT ID, NAME FROM REGIONS WHERE VALID_FROM &gt;= '$$START_DATE' AND VALID_TO &lt; '$$END_DATE'"/>
            <TABLEATTRIBUTE NAME="Lookup table name" VALUE="REGIONS"/>
            <TABLEATTRIBUTE NAME="Lookup condition" VALUE="ID = IN_ID"/>
            <TABLEATTRIBUTE NAME="Lookup policy on multiple match" VALUE="Use Any Value"/>
          </TRANSFORMATION>
          <MAPPING ISVALID="YES" NAME="m_customer_regions">
            <TRANSFORMATION NAME="SQ_CUSTS" REUSABLE="NO" TYPE="Source Qualifier">
              <TRANSFORMFIELD DATATYPE="decimal" NAME="REGION_ID" PORTTYPE="INPUT/OUTPUT" PRECISION="10" SCALE="0"/>
            </TRANSFORMATION>
            <INSTANCE NAME="CUSTS" TRANSFORMATION_NAME="CUSTS" TRANSFORMATION_TYPE="Source Definition" TYPE="SOURCE" DBDNAME="ORA"/>
            <INSTANCE NAME="SQ_CUSTS" REUSABLE="NO" TRANSFORMATION_NAME="SQ_CUSTS" TRANSFORMATION_TYPE="Source Qualifier" TYPE="TRANSFORMATION">
              <ASSOCIATED_SOURCE_INSTANCE NAME="CUSTS"/>
            </INSTANCE>
            <INSTANCE NAME="LKP_REGION" REUSABLE="YES" TRANSFORMATION_NAME="LKP_REGION" TRANSFORMATION_TYPE="Lookup Procedure" TYPE="TRANSFORMATION"/>
            <INSTANCE NAME="CUST_REGIONS" TRANSFORMATION_NAME="CUST_REGIONS" TRANSFORMATION_TYPE="Target Definition" TYPE="TARGET"/>
            <CONNECTOR FROMFIELD="REGION_ID" FROMINSTANCE="CUSTS" FROMINSTANCETYPE="Source Definition" TOFIELD="REGION_ID" TOINSTANCE="SQ_CUSTS" TOINSTANCETYPE="Source Qualifier"/>
            <CONNECTOR FROMFIELD="REGION_ID" FROMINSTANCE="SQ_CUSTS" FROMINSTANCETYPE="Source Qualifier" TOFIELD="IN_ID" TOINSTANCE="LKP_REGION" TOINSTANCETYPE="Lookup Procedure"/>
            <CONNECTOR FROMFIELD="NAME" FROMINSTANCE="LKP_REGION" FROMINSTANCETYPE="Lookup Procedure" TOFIELD="REGION" TOINSTANCE="CUST_REGIONS" TOINSTANCETYPE="Target Definition"/>
          </MAPPING>
        </FOLDER>
        </REPOSITORY>
        </POWERMART>
        """;
}
