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

    // A data flow reading orders with an SQL command, looking up each order's customer name and writing both.
    private const string LookupPackage = """
        <?xml version="1.0"?>
        <DTS:Executable xmlns:DTS="www.microsoft.com/SqlServer/Dts" DTS:refId="Package" DTS:CreationName="Microsoft.Package" DTS:DTSID="{11111111-0000-0000-0000-000000000009}" DTS:ExecutableType="Microsoft.Package" DTS:ObjectName="Enrich">
        <DTS:ConnectionManagers>
        <DTS:ConnectionManager DTS:refId="Package.ConnectionManagers[Shop]" DTS:CreationName="OLEDB" DTS:DTSID="{22222222-0000-0000-0000-000000000009}" DTS:ObjectName="Shop">
        <DTS:ObjectData>
        <DTS:ConnectionManager DTS:ConnectionString="Data Source=localhost;Initial Catalog=Shop;Provider=SQLNCLI11.1;Integrated Security=SSPI;" />
        </DTS:ObjectData>
        </DTS:ConnectionManager>
        </DTS:ConnectionManagers>
        <DTS:Executables>
        <DTS:Executable DTS:refId="Package\Orders" DTS:CreationName="Microsoft.Pipeline" DTS:DTSID="{33333333-0000-0000-0000-000000000009}" DTS:ExecutableType="Microsoft.Pipeline" DTS:ObjectName="Orders">
        <DTS:ObjectData>
        <pipeline version="1">
        <components>
        <component refId="Package\Orders\Orders Src" componentClassID="Microsoft.OLEDBSource" name="Orders Src">
        <properties>
        <property dataType="System.String" name="SqlCommand">SELECT OrderId, CustomerId, Amount FROM dbo.Orders_Src</property>
        <property dataType="System.Int32" name="AccessMode">2</property>
        </properties>
        <connections>
        <connection refId="Package\Orders\Orders Src.Connections[OleDbConnection]" connectionManagerID="{22222222-0000-0000-0000-000000000009}:external" connectionManagerRefId="Package.ConnectionManagers[Shop]" name="OleDbConnection" />
        </connections>
        <outputs>
        <output refId="Package\Orders\Orders Src.Outputs[OLE DB Source Output]" name="OLE DB Source Output">
        <outputColumns>
        <outputColumn refId="Package\Orders\Orders Src.Outputs[OLE DB Source Output].Columns[OrderId]" dataType="i4" lineageId="Package\Orders\Orders Src.Outputs[OLE DB Source Output].Columns[OrderId]" name="OrderId" />
        <outputColumn refId="Package\Orders\Orders Src.Outputs[OLE DB Source Output].Columns[CustomerId]" dataType="i4" lineageId="Package\Orders\Orders Src.Outputs[OLE DB Source Output].Columns[CustomerId]" name="CustomerId" />
        <outputColumn refId="Package\Orders\Orders Src.Outputs[OLE DB Source Output].Columns[Amount]" dataType="numeric" precision="10" scale="2" lineageId="Package\Orders\Orders Src.Outputs[OLE DB Source Output].Columns[Amount]" name="Amount" />
        </outputColumns>
        </output>
        </outputs>
        </component>
        <component refId="Package\Orders\Lookup Customer" componentClassID="Microsoft.Lookup" name="Lookup Customer">
        <properties>
        <property dataType="System.String" name="SqlCommand">SELECT CustomerId, CustomerName FROM dbo.Customers</property>
        <property dataType="System.String" name="ReferenceMetadataXml">&lt;referenceMetadata&gt;&lt;referenceColumns&gt;&lt;referenceColumn name="CustomerId" dataType="DT_I4" length="0" precision="0" scale="0" codePage="0"/&gt;&lt;referenceColumn name="CustomerName" dataType="DT_WSTR" length="50" precision="0" scale="0" codePage="0"/&gt;&lt;/referenceColumns&gt;&lt;/referenceMetadata&gt;</property>
        <property dataType="System.Int32" name="CacheType">0</property>
        <property dataType="System.Int32" name="NoMatchBehavior">0</property>
        </properties>
        <connections>
        <connection refId="Package\Orders\Lookup Customer.Connections[OleDbConnection]" connectionManagerID="{22222222-0000-0000-0000-000000000009}:external" connectionManagerRefId="Package.ConnectionManagers[Shop]" name="OleDbConnection" />
        </connections>
        <inputs>
        <input refId="Package\Orders\Lookup Customer.Inputs[Lookup Input]" name="Lookup Input">
        <inputColumns>
        <inputColumn refId="Package\Orders\Lookup Customer.Inputs[Lookup Input].Columns[CustomerId]" cachedDataType="i4" cachedName="CustomerId" lineageId="Package\Orders\Orders Src.Outputs[OLE DB Source Output].Columns[CustomerId]">
        <properties>
        <property dataType="System.String" name="JoinToReferenceColumn">CustomerId</property>
        </properties>
        </inputColumn>
        </inputColumns>
        </input>
        </inputs>
        <outputs>
        <output refId="Package\Orders\Lookup Customer.Outputs[Lookup Match Output]" name="Lookup Match Output">
        <outputColumns>
        <outputColumn refId="Package\Orders\Lookup Customer.Outputs[Lookup Match Output].Columns[CustomerName]" dataType="wstr" length="50" lineageId="Package\Orders\Lookup Customer.Outputs[Lookup Match Output].Columns[CustomerName]" name="CustomerName">
        <properties>
        <property dataType="System.String" name="CopyFromReferenceColumn">CustomerName</property>
        </properties>
        </outputColumn>
        </outputColumns>
        </output>
        <output refId="Package\Orders\Lookup Customer.Outputs[Lookup No Match Output]" name="Lookup No Match Output" />
        <output refId="Package\Orders\Lookup Customer.Outputs[Lookup Error Output]" name="Lookup Error Output" isErrorOut="true" />
        </outputs>
        </component>
        <component refId="Package\Orders\Orders Dst" componentClassID="Microsoft.OLEDBDestination" name="Orders Dst">
        <properties>
        <property dataType="System.String" name="OpenRowset">[dbo].[Orders_Enriched]</property>
        <property dataType="System.Int32" name="AccessMode">3</property>
        </properties>
        <connections>
        <connection refId="Package\Orders\Orders Dst.Connections[OleDbConnection]" connectionManagerID="{22222222-0000-0000-0000-000000000009}:external" connectionManagerRefId="Package.ConnectionManagers[Shop]" name="OleDbConnection" />
        </connections>
        <inputs>
        <input refId="Package\Orders\Orders Dst.Inputs[OLE DB Destination Input]" name="OLE DB Destination Input">
        <inputColumns>
        <inputColumn refId="Package\Orders\Orders Dst.Inputs[OLE DB Destination Input].Columns[OrderId]" cachedDataType="i4" cachedName="OrderId" externalMetadataColumnId="Package\Orders\Orders Dst.Inputs[OLE DB Destination Input].ExternalColumns[OrderId]" lineageId="Package\Orders\Orders Src.Outputs[OLE DB Source Output].Columns[OrderId]" />
        <inputColumn refId="Package\Orders\Orders Dst.Inputs[OLE DB Destination Input].Columns[CustomerName]" cachedDataType="wstr" cachedName="CustomerName" externalMetadataColumnId="Package\Orders\Orders Dst.Inputs[OLE DB Destination Input].ExternalColumns[CustomerName]" lineageId="Package\Orders\Lookup Customer.Outputs[Lookup Match Output].Columns[CustomerName]" />
        </inputColumns>
        <externalMetadataColumns isUsed="True">
        <externalMetadataColumn refId="Package\Orders\Orders Dst.Inputs[OLE DB Destination Input].ExternalColumns[OrderId]" dataType="i4" name="OrderId" />
        <externalMetadataColumn refId="Package\Orders\Orders Dst.Inputs[OLE DB Destination Input].ExternalColumns[CustomerName]" dataType="wstr" length="50" name="CustomerName" />
        </externalMetadataColumns>
        </input>
        </inputs>
        </component>
        </components>
        <paths>
        <path refId="Package\Orders.Paths[p1]" endId="Package\Orders\Lookup Customer.Inputs[Lookup Input]" name="p1" startId="Package\Orders\Orders Src.Outputs[OLE DB Source Output]" />
        <path refId="Package\Orders.Paths[p2]" endId="Package\Orders\Orders Dst.Inputs[OLE DB Destination Input]" name="p2" startId="Package\Orders\Lookup Customer.Outputs[Lookup Match Output]" />
        </paths>
        </pipeline>
        </DTS:ObjectData>
        </DTS:Executable>
        </DTS:Executables>
        </DTS:Executable>
        """;

    // An `-e` folder holding an SSIS package (its OLE DB source reading an SQL command) and a PowerCenter export
    // converts both; an unreadable package and an empty folder are reported to the user.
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
        File.WriteAllText(Path.Combine(etl, "Enrich.dtsx"), LookupPackage);
        File.WriteAllText(Path.Combine(etl, "Bad.dtsx"), "not a package");
        File.WriteAllText(Path.Combine(etl, "Flat.dtsx"), File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "Load.dtsx")).Replace("</DTS:ConnectionManagers>",
            "<DTS:ConnectionManager DTS:refId=\"Package.ConnectionManagers[Flat]\" DTS:CreationName=\"FLATFILE\" DTS:DTSID=\"{22222222-0000-0000-0000-000000000002}\" DTS:ObjectName=\"Flat\"><DTS:ObjectData><DTS:ConnectionManager DTS:ConnectionString=\"a.txt\"><DTS:FlatFileColumns><DTS:FlatFileColumn DTS:ObjectName=\"A\" /></DTS:FlatFileColumns></DTS:ConnectionManager></DTS:ObjectData></DTS:ConnectionManager></DTS:ConnectionManagers>"));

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
        // The Lookup joins the staging model's columns to the reference query's and passes both on.
        Assert.Contains("input_data AS(SELECT OrderId, CustomerId, Amount FROM {{ ref('stg_raw__Orders_Src') }}) SELECT input_data.OrderId, input_data.CustomerId, input_data.Amount, lookup_reference.CustomerName FROM input_data", File.ReadAllText(Path.Combine(etlOutput, "Enrich", "enrich_Orders", "models", "intermediate", "int_Lookup_Customer.sql")));

        // A package that is not XML is named in the ETL report.
        Assert.Contains(",Package,Package,Bad.dtsx,", File.ReadAllText(Directory.GetFiles(Path.Combine(output, "Reports", "SnowConvert"), "ETL.Elements.*.csv").Single()));
        // So is a package whose flat file column the loader refuses (no DTSID or CreationName); the others still convert.
        Assert.Contains(",Package,Package,Flat.dtsx,", File.ReadAllText(Directory.GetFiles(Path.Combine(output, "Reports", "SnowConvert"), "ETL.Elements.*.csv").Single()));

        var empty = Directory.CreateDirectory(Path.Combine(root, "empty")).FullName;
        var failed = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, Path.Combine(root, "out2"), new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = empty, ["EtlArrange"] = "true",
        }));
        Assert.Contains("contains no recognized ETL sources", failed.Error?.Context["error"]?.ToString());
    }
}
