/*
 * Runs the conversion on an update-strategy mapping and checks the model it writes for the
 * DIM_CUSTOMER target. Both tests start from the UpdateMapping XML below, which feeds two
 * instances of one target from a single Update Strategy port; the second test first swaps the
 * strategy expression. Each test copies the XML with a one-table SQL input into a fresh temp root,
 * converts it with the SqlServer dialect and EtlArrange on, then reads marts/DIM_CUSTOMER.sql
 * under the mapping's pipeline folder. One test checks the key column the delete pre-hook selects,
 * and the other checks which row flags the merge keeps.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

public sealed class InformaticaUpdateStrategyTests : IDisposable
{
    /// <summary>
    /// xUnit gives each test a new instance, so the two tests never share in, etl or out, even
    /// though they use the same names.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-infpc-update-strategy-").FullName;

    /// <summary>
    /// Removes the temp tree, the generated output included, once the test ends.
    /// </summary>
    public void Dispose() => Directory.Delete(root, recursive: true);

    [Fact]
    public async Task UpdateStrategyTarget_DeleteHookSelectsTheKeyByItsUpstreamName()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var etl = Directory.CreateDirectory(Path.Combine(root, "etl")).FullName;
        // Only the path is built here and no folder is created; the files read later sit under it,
        // so the run must create it.
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.Customers (Id INT, Name NVARCHAR(100));\n");
        // The file name matches the mapping name m_upd_customers, the same name that appears in
        // the output path read below.
        File.WriteAllText(Path.Combine(etl, "m_upd_customers.xml"), UpdateMapping);

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        // The dialect activated here matches SourceLanguage in the settings dictionary passed to
        // the run.
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true",
        }));
        // On failure, the engine's error message is shown instead of a bare false.
        Assert.True(result.Ok, result.Error?.Message);

        // The Update Strategy's port NAME feeds the target key CUST_NAME: the upstream model has NAME only, so the
        // delete pre-hook must read NAME from it, as the model's own SELECT does (NAME AS CUST_NAME).
        var mart = File.ReadAllText(Path.Combine(output, "Output", "SnowConvert", "ETL", "REPO", "SALES", "pipelines", "m_upd_customers", "models", "marts", "DIM_CUSTOMER.sql")).ReplaceLineEndings("\n");
        // The expected text pins the hook's shape. The target key CUST_NAME sits in parentheses on
        // the left, and the sub-select reads NAME, with eight spaces of indent before SELECT and
        // FROM.
        Assert.Contains("WHERE (CUST_NAME) IN (\n        SELECT NAME\n        FROM {{ ref('int_UPD_CUST') }}", mart);
        // A sub-select of CUST_NAME would name a column that the upstream model int_UPD_CUST does
        // not have, since it only carries NAME.
        Assert.DoesNotContain("SELECT CUST_NAME\n", mart);
    }

    [Fact]
    public async Task UpdateStrategyTarget_InsertOrUpdateMergeLeavesOutRejectedRows()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var etl = Directory.CreateDirectory(Path.Combine(root, "etl")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.Customers (Id INT, Name NVARCHAR(100));\n");
        // Worked case for the new expression: NAME 'X' gives DD_REJECT, NAME 'N' gives DD_INSERT,
        // and any other name gives DD_UPDATE, so no row is flagged DD_DELETE any more.
        File.WriteAllText(Path.Combine(etl, "m_upd_customers.xml"), UpdateMapping.Replace(
            "IIF(NAME = 'X', DD_DELETE, DD_UPDATE)", "IIF(NAME = 'X', DD_REJECT, IIF(NAME = 'N', DD_INSERT, DD_UPDATE))"));

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true",
        }));
        Assert.True(result.Ok, result.Error?.Message);

        // The strategy inserts, updates or rejects: the merged model keeps only the rows flagged DD_INSERT or DD_UPDATE.
        var mart = File.ReadAllText(Path.Combine(output, "Output", "SnowConvert", "ETL", "REPO", "SALES", "pipelines", "m_upd_customers", "models", "marts", "DIM_CUSTOMER.sql"));
        // The generated CASE yields the flags as numbers, 0 for insert and 1 for update. Rows
        // flagged DD_REJECT fall outside the IN list and are left out of the merge.
        Assert.Contains("END IN(0 /*INSERT*/ , 1 /*UPDATE*/ )", mart);
    }

    // A mapping Source -> Source Qualifier -> Update Strategy (deletes NAME = 'X', updates the rest) -> two instances of a target
    // whose key CUST_NAME is fed by the port NAME.
    private const string UpdateMapping = """
        <?xml version="1.0" encoding="UTF-8"?>
        <POWERMART CREATION_DATE="01/15/2024 10:00:00" REPOSITORY_VERSION="188.97">
        <REPOSITORY NAME="REPO" VERSION="188" CODEPAGE="UTF-8" DATABASETYPE="Oracle">
        <FOLDER NAME="SALES" GROUP="" OWNER="admin" SHARED="NOTSHARED" DESCRIPTION="" PERMISSIONS="rwx---r--" UUID="0f11">
          <SOURCE DATABASETYPE="Oracle" DBDNAME="ORA" NAME="CUSTOMERS" OWNERNAME="APP">
            <SOURCEFIELD DATATYPE="varchar2" FIELDNUMBER="1" KEYTYPE="NOT A KEY" NAME="NAME" NULLABLE="NULL" PRECISION="50" SCALE="0"/>
          </SOURCE>
          <TARGET DATABASETYPE="Oracle" NAME="DIM_CUSTOMER">
            <TARGETFIELD DATATYPE="varchar2" FIELDNUMBER="1" KEYTYPE="PRIMARY KEY" NAME="CUST_NAME" NULLABLE="NOTNULL" PRECISION="50" SCALE="0"/>
            <TARGETFIELD DATATYPE="varchar2" FIELDNUMBER="2" KEYTYPE="NOT A KEY" NAME="NOTE" NULLABLE="NULL" PRECISION="50" SCALE="0"/>
          </TARGET>
          <MAPPING ISVALID="YES" NAME="m_upd_customers">
            <TRANSFORMATION NAME="SQ_CUSTOMERS" REUSABLE="NO" TYPE="Source Qualifier">
              <TRANSFORMFIELD DATATYPE="string" NAME="NAME" PORTTYPE="INPUT/OUTPUT" PRECISION="50" SCALE="0"/>
            </TRANSFORMATION>
            <TRANSFORMATION NAME="UPD_CUST" REUSABLE="NO" TYPE="Update Strategy">
              <TRANSFORMFIELD DATATYPE="string" NAME="NAME" PORTTYPE="INPUT/OUTPUT" PRECISION="50" SCALE="0"/>
              <TABLEATTRIBUTE NAME="Update Strategy Expression" VALUE="IIF(NAME = 'X', DD_DELETE, DD_UPDATE)"/>
            </TRANSFORMATION>
            <INSTANCE NAME="CUSTOMERS" TRANSFORMATION_NAME="CUSTOMERS" TRANSFORMATION_TYPE="Source Definition" TYPE="SOURCE" DBDNAME="ORA"/>
            <INSTANCE NAME="SQ_CUSTOMERS" REUSABLE="NO" TRANSFORMATION_NAME="SQ_CUSTOMERS" TRANSFORMATION_TYPE="Source Qualifier" TYPE="TRANSFORMATION">
              <ASSOCIATED_SOURCE_INSTANCE NAME="CUSTOMERS"/>
            </INSTANCE>
            <INSTANCE NAME="UPD_CUST" REUSABLE="NO" TRANSFORMATION_NAME="UPD_CUST" TRANSFORMATION_TYPE="Update Strategy" TYPE="TRANSFORMATION"/>
            <INSTANCE NAME="DIM_CUSTOMER" TRANSFORMATION_NAME="DIM_CUSTOMER" TRANSFORMATION_TYPE="Target Definition" TYPE="TARGET"/>
            <INSTANCE NAME="DIM_CUSTOMER_2" TRANSFORMATION_NAME="DIM_CUSTOMER" TRANSFORMATION_TYPE="Target Definition" TYPE="TARGET"/>
            <CONNECTOR FROMFIELD="NAME" FROMINSTANCE="CUSTOMERS" FROMINSTANCETYPE="Source Definition" TOFIELD="NAME" TOINSTANCE="SQ_CUSTOMERS" TOINSTANCETYPE="Source Qualifier"/>
            <CONNECTOR FROMFIELD="NAME" FROMINSTANCE="SQ_CUSTOMERS" FROMINSTANCETYPE="Source Qualifier" TOFIELD="NAME" TOINSTANCE="UPD_CUST" TOINSTANCETYPE="Update Strategy"/>
            <CONNECTOR FROMFIELD="NAME" FROMINSTANCE="UPD_CUST" FROMINSTANCETYPE="Update Strategy" TOFIELD="CUST_NAME" TOINSTANCE="DIM_CUSTOMER" TOINSTANCETYPE="Target Definition"/>
            <CONNECTOR FROMFIELD="NAME" FROMINSTANCE="UPD_CUST" FROMINSTANCETYPE="Update Strategy" TOFIELD="CUST_NAME" TOINSTANCE="DIM_CUSTOMER_2" TOINSTANCETYPE="Target Definition"/>
          </MAPPING>
        </FOLDER>
        </REPOSITORY>
        </POWERMART>
        """;
}
