/*
 * Runs the engine's SQL Server conversion with an Informatica folder of mapping XML files and
 * checks both kinds of output: first a dbt project per mapping, then, on a second run with
 * InformaticaToSnowflakeScripting set, a Snowflake Scripting file per mapping plus shared UDFs.
 * The three XML constants are the fixtures. Mapping is internal so other test classes can reuse
 * it, and before the second run the test derives three more mappings from the constants by string
 * replacement. Output paths follow the XML: repository REPO and folder SALES become directories,
 * each mapping gets a pipelines entry and each workflow a tasks file.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// Each instance owns a temporary root; the test lays out in, etl, out and out-sc beneath it.
/// </summary>
public sealed class InformaticaConversionTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-infpc-").FullName;

    /// <summary>
    /// Deletes the root recursively, taking the output folders of both runs with it.
    /// </summary>
    public void Dispose() => Directory.Delete(root, recursive: true);

    // A PowerCenter mapping Source -> Source Qualifier -> Filter -> Target and the workflow whose session runs it, as `scai code convert -e <folder>` sends it:
    // the engine arranges it, the PowerCenter runner converts it to a dbt project (the Filter condition becomes a WHERE).
    internal const string Mapping = """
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
          <WORKFLOW DESCRIPTION="" ISENABLED="YES" ISVALID="YES" NAME="wf_load_customers" REUSABLE_SCHEDULER="NO" SCHEDULERNAME="Scheduler" SERVERNAME="" SUSPEND_ON_ERROR="NO" VERSIONNUMBER="1">
            <TASK DESCRIPTION="" NAME="Start" REUSABLE="NO" TYPE="Start" VERSIONNUMBER="1"/>
            <SESSION DESCRIPTION="" ISVALID="YES" MAPPINGNAME="m_load_customers" NAME="s_m_load_customers" REUSABLE="NO" SORTORDER="Binary" VERSIONNUMBER="1">
              <SESSTRANSFORMATIONINST ISREPARTITIONPOINT="NO" PIPELINE="1" SINSTANCENAME="DIM_CUSTOMER" STAGE="1" TRANSFORMATIONNAME="DIM_CUSTOMER" TRANSFORMATIONTYPE="Target Definition"/>
              <SESSIONEXTENSION NAME="Relational Writer" SINSTANCENAME="DIM_CUSTOMER" SUBTYPE="Relational Writer" TRANSFORMATIONTYPE="Target Definition" TYPE="WRITER">
                <CONNECTIONREFERENCE CNXREFNAME="DB Connection" CONNECTIONNAME="ORA" CONNECTIONNUMBER="1" CONNECTIONSUBTYPE="Oracle" CONNECTIONTYPE="Relational" VARIABLE=""/>
                <ATTRIBUTE NAME="Insert" VALUE="YES"/>
                <ATTRIBUTE NAME="Truncate target table option" VALUE="YES"/>
              </SESSIONEXTENSION>
            </SESSION>
            <TASKINSTANCE DESCRIPTION="" ISENABLED="YES" NAME="Start" REUSABLE="NO" TASKNAME="Start" TASKTYPE="Start"/>
            <TASKINSTANCE DESCRIPTION="" FAIL_PARENT_IF_INSTANCE_DID_NOT_RUN="NO" FAIL_PARENT_IF_INSTANCE_FAILS="YES" ISENABLED="YES" NAME="s_m_load_customers" REUSABLE="NO" TASKNAME="s_m_load_customers" TASKTYPE="Session" TREAT_INPUTLINK_AS_AND="YES"/>
            <WORKFLOWLINK CONDITION="" FROMTASK="Start" TOTASK="s_m_load_customers"/>
          </WORKFLOW>
        </FOLDER>
        </REPOSITORY>
        </POWERMART>
        """;

    /// <summary>
    /// Two runs share one controller and engine: the first writes dbt output to out, the second
    /// reruns the grown etl folder into out-sc in scripting mode, so mappings written between the
    /// runs reach only the second.
    /// </summary>
    [Fact]
    public async Task Controller_ConvertsAnInformaticaFilterMappingToADbtProject()
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var etl = Directory.CreateDirectory(Path.Combine(root, "etl")).FullName;
        var output = Path.Combine(root, "out");
        // The SQL Server run gets an input file of its own; the mappings go into the etl folder
        // passed as EtlReplatformSourcesPath.
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.Customers (Id INT, Name NVARCHAR(100));\n");
        File.WriteAllText(Path.Combine(etl, "m_load_customers.xml"), Mapping);
        // Only two mappings exist for the first run: the filter chain and the unconnected lookup.
        File.WriteAllText(Path.Combine(etl, "m_customer_regions.xml"), UnconnectedLookupMapping);

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        // The code processor must be activated before the parameters are built and the run
        // executed, as in the other engine-driven tests.
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true",
        }));
        // Passing result.Error?.Message makes a failed run show the engine's message in the
        // assertion output.
        Assert.True(result.Ok, result.Error?.Message);

        // The models path follows the XML: repository REPO, folder SALES, mapping
        // m_load_customers.
        var models = Path.Combine(output, "Output", "SnowConvert", "ETL", "REPO", "SALES", "pipelines", "m_load_customers", "models");
        // The Filter Condition NOT ISNULL(NAME) is expected as NOT(NAME IS NULL), in an
        // intermediate model named int_ plus the Filter transformation's name.
        Assert.Contains("WHERE NOT(NAME IS NULL)", File.ReadAllText(Path.Combine(models, "intermediate", "int_FIL_NOT_NULL.sql")));
        // sources.yml is expected to list the source table under its SOURCE element name,
        // CUSTOMERS.
        Assert.Contains("- \"name\": CUSTOMERS", File.ReadAllText(Path.Combine(models, "sources.yml")));
        // The Source Qualifier SQ_CUSTOMERS becomes a staging model that reads CUSTOMERS through
        // the source name raw.
        Assert.Contains("FROM {{ source('raw', 'CUSTOMERS') }}", File.ReadAllText(Path.Combine(models, "staging", "stg_raw__SQ_CUSTOMERS.sql")));
        // The mart is named after the target DIM_CUSTOMER and reads the filter's model by ref,
        // following the connectors from Source Qualifier to Filter to Target.
        Assert.Contains("FROM {{ ref('int_FIL_NOT_NULL') }}", File.ReadAllText(Path.Combine(models, "marts", "DIM_CUSTOMER.sql")));
        // The session truncates the target before it loads it: the mart is rebuilt as a table.
        Assert.Contains("materialized='table'", File.ReadAllText(Path.Combine(models, "marts", "DIM_CUSTOMER.sql")));
        // The workflow's session runs the mapping's dbt project.
        Assert.Contains("EXECUTE DBT PROJECT m_load_customers ARGS = 'run --target dev';", File.ReadAllText(Path.Combine(output, "Output", "SnowConvert", "ETL", "REPO", "SALES", "tasks", "wf_load_customers.sql")));
        // An unconnected lookup becomes a macro over its table, which the expression calling :LKP calls.
        var lookupProject = Path.Combine(output, "Output", "SnowConvert", "ETL", "REPO", "SALES", "pipelines", "m_customer_regions");
        // The lookup condition ID = IN_ID becomes lkp.ID = {{ in_id }}: the lookup column is
        // qualified by the alias, and the input port turns into a lower-case macro argument.
        // ReplaceLineEndings lets the two-line match hold whatever newline the generator writes.
        Assert.Contains("FROM {{ source('raw', 'REGIONS') }} AS lkp\n    WHERE lkp.ID = {{ in_id }}", File.ReadAllText(Path.Combine(lookupProject, "macros", "lkp_region.sql")).ReplaceLineEndings("\n"));
        // The expression port :LKP.LKP_REGION(REGION_ID) becomes a call of the lkp_region macro,
        // with the column name REGION_ID quoted as its argument and selected from source_data.
        Assert.Contains("SELECT {{ lkp_region('REGION_ID') }} AS REGION FROM source_data", File.ReadAllText(Path.Combine(lookupProject, "models", "intermediate", "int_EXP_REGION.sql")));

        // `--informatica-to-snowflake-scripting`: the mapping becomes a procedure (the Source Qualifier a temporary table, the Filter a CTE of the target INSERT).
        File.WriteAllText(Path.Combine(etl, "m_order_totals.xml"), AggregatorMapping);
        // m_upd_customers is Mapping renamed, with NAME made a primary key of the target and, just
        // before the session closes, a session attribute that treats source rows as deletes; that
        // key is the column the expected DELETE matches rows on.
        File.WriteAllText(Path.Combine(etl, "m_upd_customers.xml"), Mapping.Replace("load_customers", "upd_customers").Replace("<TARGETFIELD DATATYPE=\"varchar2\" FIELDNUMBER=\"1\" KEYTYPE=\"NOT A KEY\"", "<TARGETFIELD DATATYPE=\"varchar2\" FIELDNUMBER=\"1\" KEYTYPE=\"PRIMARY KEY\"").Replace("</SESSION>", "<ATTRIBUTE NAME=\"Treat source rows as\" VALUE=\"Delete\"/></SESSION>"));
        // m_upx_customers swaps the Filter for an Update Strategy whose expression yields delete
        // on a null NAME, insert on 'N' and update otherwise. It feeds a new Expression EXP_PASS,
        // which feeds two instances of DIM_CUSTOMER. Order matters: replacing TYPE="Filter" also
        // rewrites FROMINSTANCETYPE, TOINSTANCETYPE and TRANSFORMATION_TYPE, so the next search
        // must look for FROMINSTANCETYPE="Update Strategy" to redirect the FIL_NOT_NULL connector.
        // EXP_PASS's definition goes before the first INSTANCE, and its instance, connectors and
        // DIM_CUSTOMER_2 go before DIM_CUSTOMER's instance.
        File.WriteAllText(Path.Combine(etl, "m_upx_customers.xml"), Mapping.Replace("load_customers", "upx_customers").Replace("<TARGETFIELD DATATYPE=\"varchar2\" FIELDNUMBER=\"1\" KEYTYPE=\"NOT A KEY\"", "<TARGETFIELD DATATYPE=\"varchar2\" FIELDNUMBER=\"1\" KEYTYPE=\"PRIMARY KEY\"").Replace("TYPE=\"Filter\"", "TYPE=\"Update Strategy\"").Replace("NAME=\"Filter Condition\" VALUE=\"NOT ISNULL(NAME)\"", "NAME=\"Update Strategy Expression\" VALUE=\"IIF(ISNULL(NAME), DD_DELETE, IIF(NAME = 'N', DD_INSERT, DD_UPDATE))\"").Replace("FROMINSTANCE=\"FIL_NOT_NULL\" FROMINSTANCETYPE=\"Update Strategy\" TOFIELD=\"NAME\" TOINSTANCE=\"DIM_CUSTOMER\"", "FROMINSTANCE=\"EXP_PASS\" FROMINSTANCETYPE=\"Expression\" TOFIELD=\"NAME\" TOINSTANCE=\"DIM_CUSTOMER\"").Replace("<INSTANCE NAME=\"DIM_CUSTOMER\"", "<INSTANCE NAME=\"EXP_PASS\" REUSABLE=\"NO\" TRANSFORMATION_NAME=\"EXP_PASS\" TRANSFORMATION_TYPE=\"Expression\" TYPE=\"TRANSFORMATION\"/><CONNECTOR FROMFIELD=\"NAME\" FROMINSTANCE=\"FIL_NOT_NULL\" FROMINSTANCETYPE=\"Update Strategy\" TOFIELD=\"NAME\" TOINSTANCE=\"EXP_PASS\" TOINSTANCETYPE=\"Expression\"/><INSTANCE NAME=\"DIM_CUSTOMER_2\" TRANSFORMATION_NAME=\"DIM_CUSTOMER\" TRANSFORMATION_TYPE=\"Target Definition\" TYPE=\"TARGET\"/><CONNECTOR FROMFIELD=\"NAME\" FROMINSTANCE=\"EXP_PASS\" FROMINSTANCETYPE=\"Expression\" TOFIELD=\"NAME\" TOINSTANCE=\"DIM_CUSTOMER_2\" TOINSTANCETYPE=\"Target Definition\"/><INSTANCE NAME=\"DIM_CUSTOMER\"").Replace("<INSTANCE NAME=\"CUSTOMERS\"", "<TRANSFORMATION NAME=\"EXP_PASS\" REUSABLE=\"NO\" TYPE=\"Expression\"><TRANSFORMFIELD DATATYPE=\"string\" EXPRESSION=\"NAME\" NAME=\"NAME\" PORTTYPE=\"INPUT/OUTPUT\" PRECISION=\"50\" SCALE=\"0\"/></TRANSFORMATION><INSTANCE NAME=\"CUSTOMERS\""));
        // m_region_names renames every LKP_REGION to LKP_REGION_NAME, meaning the transformation,
        // its instance and the :LKP call alike. It also makes IN_ID an INPUT/LOOKUP port, so the
        // condition's right side is both an input and a lookup column.
        File.WriteAllText(Path.Combine(etl, "m_region_names.xml"), UnconnectedLookupMapping.Replace("m_customer_regions", "m_region_names").Replace("LKP_REGION", "LKP_REGION_NAME").Replace("NAME=\"IN_ID\" PORTTYPE=\"INPUT\"", "NAME=\"IN_ID\" PORTTYPE=\"INPUT/LOOKUP\""));
        // A separate output folder keeps the scripting files apart from the dbt files of the first
        // run.
        var scripting = Path.Combine(root, "out-sc");
        // Same engine and same etl folder, now holding six mappings, with
        // InformaticaToSnowflakeScripting turned on.
        result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, scripting, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true", ["InformaticaToSnowflakeScripting"] = "true",
        }));
        // As in the first run, a failure reports the engine's message.
        Assert.True(result.Ok, result.Error?.Message);
        // The Source Qualifier is read from the temporary table tmp_sq_customers, and the Filter
        // becomes the CTE cte_fil_not_null that feeds the INSERT into the target's single column.
        // In the Aggregator check that follows, the cast NUMBER(10,2) matches the precision 10 and
        // scale 2 of the TOTAL port.
        Assert.Contains("INSERT INTO DIM_CUSTOMER(NAME) WITH cte_fil_not_null AS(WITH source_data AS(SELECT NAME FROM tmp_sq_customers) SELECT NAME FROM source_data WHERE NOT(NAME IS NULL)) SELECT NAME FROM cte_fil_not_null AS sd", File.ReadAllText(Path.Combine(scripting, "Output", "SnowConvert", "ETL", "REPO", "SALES", "pipelines", "m_load_customers.sql")));
        // An Aggregator with a GROUP BY port becomes a CTE that sums per group.
        Assert.Contains("CAST(SUM(AMOUNT) AS NUMBER(10,2)) TOTAL FROM source_data GROUP BY CUST", File.ReadAllText(Path.Combine(scripting, "Output", "SnowConvert", "ETL", "REPO", "SALES", "pipelines", "m_order_totals.sql")));
        // An Update Strategy carried by the Expression that feeds two targets reads that Expression's temporary table: the MERGE source and the DELETE key list are parenthesised.
        Assert.Contains("MERGE INTO DIM_CUSTOMER AS tgt USING(SELECT NAME FROM tmp_exp_pass WHERE etl_dml_operation__ = 1 /*UPDATE*/ ) AS src", File.ReadAllText(Path.Combine(scripting, "Output", "SnowConvert", "ETL", "REPO", "SALES", "pipelines", "m_upx_customers.sql")));
        // Rows the Update Strategy marks as deletes (etl_dml_operation__ = 2) are removed from the
        // target by NAME, the column the replacement made a primary key. The checks after this one
        // expect the unconnected lookups as UDFs under shared_objects, and the second UDF's file
        // name suffix is matched by a wildcard.
        Assert.Contains("DELETE FROM DIM_CUSTOMER WHERE(NAME) IN(SELECT NAME FROM tmp_exp_pass WHERE etl_dml_operation__ = 2 /*DELETE*/ )", File.ReadAllText(Path.Combine(scripting, "Output", "SnowConvert", "ETL", "REPO", "SALES", "pipelines", "m_upx_customers.sql")));
        // A session that treats its source rows as deletes deletes the target's rows by their key.
        Assert.Contains("DELETE FROM DIM_CUSTOMER WHERE(NAME) IN(SELECT NAME FROM tmp_sq_customers WHERE NOT(NAME IS NULL))", File.ReadAllText(Path.Combine(scripting, "Output", "SnowConvert", "ETL", "REPO", "SALES", "pipelines", "m_upd_customers.sql")));
        // An unconnected Lookup becomes the UDF its calling expression calls: MAX of the return port over the rows meeting the condition.
        Assert.Contains("CREATE OR REPLACE FUNCTION public.SALES_LKP_REGION_12e508e5(IN_ID NUMBER(10, 0)) RETURNS VARCHAR(50) AS $$ SELECT MAX(lkp.NAME) FROM REGIONS AS lkp WHERE lkp.ID = IN_ID $$", File.ReadAllText(Path.Combine(scripting, "Output", "SnowConvert", "ETL", "REPO", "SALES", "pipelines", "shared_objects", "public.SALES_LKP_REGION_12e508e5.sql")));
        // Its condition's right side names an input port that is also a lookup column: the UDF reads its parameter there, as the dbt macro does.
        Assert.Contains("WHERE lkp.ID = IN_ID $$", File.ReadAllText(Directory.GetFiles(Path.Combine(scripting, "Output", "SnowConvert", "ETL", "REPO", "SALES", "pipelines", "shared_objects"), "public.SALES_LKP_REGION_NAME_*.sql").Single()));
    }

    // A mapping Source -> Source Qualifier -> Expression (REGION = :LKP.LKP_REGION(REGION_ID), an unconnected lookup of REGIONS) -> Target.
    private const string UnconnectedLookupMapping = """
        <?xml version="1.0" encoding="UTF-8"?>
        <POWERMART CREATION_DATE="01/15/2024 10:00:00" REPOSITORY_VERSION="188.97">
        <REPOSITORY NAME="REPO" VERSION="188" CODEPAGE="UTF-8" DATABASETYPE="Oracle">
        <FOLDER NAME="SALES" GROUP="" OWNER="admin" SHARED="NOTSHARED" DESCRIPTION="" PERMISSIONS="rwx---r--" UUID="0f10">
          <SOURCE DATABASETYPE="Oracle" DBDNAME="ORA" NAME="CUSTS" OWNERNAME="APP">
            <SOURCEFIELD DATATYPE="number" FIELDNUMBER="1" KEYTYPE="NOT A KEY" NAME="REGION_ID" NULLABLE="NULL" PRECISION="10" SCALE="0"/>
          </SOURCE>
          <TARGET DATABASETYPE="Oracle" NAME="CUST_REGIONS">
            <TARGETFIELD DATATYPE="varchar2" FIELDNUMBER="1" KEYTYPE="NOT A KEY" NAME="REGION" NULLABLE="NULL" PRECISION="50" SCALE="0"/>
          </TARGET>
          <MAPPING ISVALID="YES" NAME="m_customer_regions">
            <TRANSFORMATION NAME="SQ_CUSTS" REUSABLE="NO" TYPE="Source Qualifier">
              <TRANSFORMFIELD DATATYPE="decimal" NAME="REGION_ID" PORTTYPE="INPUT/OUTPUT" PRECISION="10" SCALE="0"/>
            </TRANSFORMATION>
            <TRANSFORMATION NAME="LKP_REGION" REUSABLE="NO" TYPE="Lookup Procedure">
              <TRANSFORMFIELD DATATYPE="decimal" NAME="IN_ID" PORTTYPE="INPUT" PRECISION="10" SCALE="0"/>
              <TRANSFORMFIELD DATATYPE="decimal" NAME="ID" PORTTYPE="LOOKUP/OUTPUT" PRECISION="10" SCALE="0"/>
              <TRANSFORMFIELD DATATYPE="string" NAME="NAME" PORTTYPE="LOOKUP/RETURN/OUTPUT" PRECISION="50" SCALE="0"/>
              <TABLEATTRIBUTE NAME="Lookup table name" VALUE="REGIONS"/>
              <TABLEATTRIBUTE NAME="Lookup condition" VALUE="ID = IN_ID"/>
              <TABLEATTRIBUTE NAME="Lookup policy on multiple match" VALUE="Use Any Value"/>
            </TRANSFORMATION>
            <TRANSFORMATION NAME="EXP_REGION" REUSABLE="NO" TYPE="Expression">
              <TRANSFORMFIELD DATATYPE="decimal" NAME="REGION_ID" PORTTYPE="INPUT" PRECISION="10" SCALE="0"/>
              <TRANSFORMFIELD DATATYPE="string" EXPRESSION=":LKP.LKP_REGION(REGION_ID)" NAME="REGION" PORTTYPE="OUTPUT" PRECISION="50" SCALE="0"/>
            </TRANSFORMATION>
            <INSTANCE NAME="CUSTS" TRANSFORMATION_NAME="CUSTS" TRANSFORMATION_TYPE="Source Definition" TYPE="SOURCE" DBDNAME="ORA"/>
            <INSTANCE NAME="SQ_CUSTS" REUSABLE="NO" TRANSFORMATION_NAME="SQ_CUSTS" TRANSFORMATION_TYPE="Source Qualifier" TYPE="TRANSFORMATION">
              <ASSOCIATED_SOURCE_INSTANCE NAME="CUSTS"/>
            </INSTANCE>
            <INSTANCE NAME="LKP_REGION" REUSABLE="NO" TRANSFORMATION_NAME="LKP_REGION" TRANSFORMATION_TYPE="Lookup Procedure" TYPE="TRANSFORMATION"/>
            <INSTANCE NAME="EXP_REGION" REUSABLE="NO" TRANSFORMATION_NAME="EXP_REGION" TRANSFORMATION_TYPE="Expression" TYPE="TRANSFORMATION"/>
            <INSTANCE NAME="CUST_REGIONS" TRANSFORMATION_NAME="CUST_REGIONS" TRANSFORMATION_TYPE="Target Definition" TYPE="TARGET"/>
            <CONNECTOR FROMFIELD="REGION_ID" FROMINSTANCE="CUSTS" FROMINSTANCETYPE="Source Definition" TOFIELD="REGION_ID" TOINSTANCE="SQ_CUSTS" TOINSTANCETYPE="Source Qualifier"/>
            <CONNECTOR FROMFIELD="REGION_ID" FROMINSTANCE="SQ_CUSTS" FROMINSTANCETYPE="Source Qualifier" TOFIELD="REGION_ID" TOINSTANCE="EXP_REGION" TOINSTANCETYPE="Expression"/>
            <CONNECTOR FROMFIELD="REGION" FROMINSTANCE="EXP_REGION" FROMINSTANCETYPE="Expression" TOFIELD="REGION" TOINSTANCE="CUST_REGIONS" TOINSTANCETYPE="Target Definition"/>
          </MAPPING>
        </FOLDER>
        </REPOSITORY>
        </POWERMART>
        """;

    // A mapping Source -> Source Qualifier -> Aggregator (grouped by CUST, TOTAL = SUM(AMOUNT)) -> Target.
    private const string AggregatorMapping = """
        <?xml version="1.0" encoding="UTF-8"?>
        <POWERMART CREATION_DATE="01/15/2024 10:00:00" REPOSITORY_VERSION="188.97">
        <REPOSITORY NAME="REPO" VERSION="188" CODEPAGE="UTF-8" DATABASETYPE="Oracle">
        <FOLDER NAME="SALES" GROUP="" OWNER="admin" SHARED="NOTSHARED" DESCRIPTION="" PERMISSIONS="rwx---r--" UUID="0f0f">
          <SOURCE DATABASETYPE="Oracle" DBDNAME="ORA" NAME="ORDERS" OWNERNAME="APP">
            <SOURCEFIELD DATATYPE="varchar2" FIELDNUMBER="1" KEYTYPE="NOT A KEY" NAME="CUST" NULLABLE="NULL" PRECISION="50" SCALE="0"/>
            <SOURCEFIELD DATATYPE="number" FIELDNUMBER="2" KEYTYPE="NOT A KEY" NAME="AMOUNT" NULLABLE="NULL" PRECISION="10" SCALE="2"/>
          </SOURCE>
          <TARGET DATABASETYPE="Oracle" NAME="CUST_TOTALS">
            <TARGETFIELD DATATYPE="varchar2" FIELDNUMBER="1" KEYTYPE="NOT A KEY" NAME="CUST" NULLABLE="NULL" PRECISION="50" SCALE="0"/>
            <TARGETFIELD DATATYPE="number" FIELDNUMBER="2" KEYTYPE="NOT A KEY" NAME="TOTAL" NULLABLE="NULL" PRECISION="10" SCALE="2"/>
          </TARGET>
          <MAPPING ISVALID="YES" NAME="m_order_totals">
            <TRANSFORMATION NAME="SQ_ORDERS" REUSABLE="NO" TYPE="Source Qualifier">
              <TRANSFORMFIELD DATATYPE="string" NAME="CUST" PORTTYPE="INPUT/OUTPUT" PRECISION="50" SCALE="0"/>
              <TRANSFORMFIELD DATATYPE="decimal" NAME="AMOUNT" PORTTYPE="INPUT/OUTPUT" PRECISION="10" SCALE="2"/>
            </TRANSFORMATION>
            <TRANSFORMATION NAME="AGG_TOTALS" REUSABLE="NO" TYPE="Aggregator">
              <TRANSFORMFIELD DATATYPE="string" EXPRESSION="CUST" EXPRESSIONTYPE="GROUPBY" NAME="CUST" PORTTYPE="INPUT/OUTPUT" PRECISION="50" SCALE="0"/>
              <TRANSFORMFIELD DATATYPE="decimal" NAME="AMOUNT" PORTTYPE="INPUT" PRECISION="10" SCALE="2"/>
              <TRANSFORMFIELD DATATYPE="decimal" EXPRESSION="SUM(AMOUNT)" EXPRESSIONTYPE="GENERAL" NAME="TOTAL" PORTTYPE="OUTPUT" PRECISION="10" SCALE="2"/>
            </TRANSFORMATION>
            <INSTANCE NAME="ORDERS" TRANSFORMATION_NAME="ORDERS" TRANSFORMATION_TYPE="Source Definition" TYPE="SOURCE" DBDNAME="ORA"/>
            <INSTANCE NAME="SQ_ORDERS" REUSABLE="NO" TRANSFORMATION_NAME="SQ_ORDERS" TRANSFORMATION_TYPE="Source Qualifier" TYPE="TRANSFORMATION">
              <ASSOCIATED_SOURCE_INSTANCE NAME="ORDERS"/>
            </INSTANCE>
            <INSTANCE NAME="AGG_TOTALS" REUSABLE="NO" TRANSFORMATION_NAME="AGG_TOTALS" TRANSFORMATION_TYPE="Aggregator" TYPE="TRANSFORMATION"/>
            <INSTANCE NAME="CUST_TOTALS" TRANSFORMATION_NAME="CUST_TOTALS" TRANSFORMATION_TYPE="Target Definition" TYPE="TARGET"/>
            <CONNECTOR FROMFIELD="CUST" FROMINSTANCE="ORDERS" FROMINSTANCETYPE="Source Definition" TOFIELD="CUST" TOINSTANCE="SQ_ORDERS" TOINSTANCETYPE="Source Qualifier"/>
            <CONNECTOR FROMFIELD="AMOUNT" FROMINSTANCE="ORDERS" FROMINSTANCETYPE="Source Definition" TOFIELD="AMOUNT" TOINSTANCE="SQ_ORDERS" TOINSTANCETYPE="Source Qualifier"/>
            <CONNECTOR FROMFIELD="CUST" FROMINSTANCE="SQ_ORDERS" FROMINSTANCETYPE="Source Qualifier" TOFIELD="CUST" TOINSTANCE="AGG_TOTALS" TOINSTANCETYPE="Aggregator"/>
            <CONNECTOR FROMFIELD="AMOUNT" FROMINSTANCE="SQ_ORDERS" FROMINSTANCETYPE="Source Qualifier" TOFIELD="AMOUNT" TOINSTANCE="AGG_TOTALS" TOINSTANCETYPE="Aggregator"/>
            <CONNECTOR FROMFIELD="CUST" FROMINSTANCE="AGG_TOTALS" FROMINSTANCETYPE="Aggregator" TOFIELD="CUST" TOINSTANCE="CUST_TOTALS" TOINSTANCETYPE="Target Definition"/>
            <CONNECTOR FROMFIELD="TOTAL" FROMINSTANCE="AGG_TOTALS" FROMINSTANCETYPE="Aggregator" TOFIELD="TOTAL" TOINSTANCE="CUST_TOTALS" TOINSTANCETYPE="Target Definition"/>
          </MAPPING>
        </FOLDER>
        </REPOSITORY>
        </POWERMART>
        """;
}
