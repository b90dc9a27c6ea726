/*
 * Converts SQL Server projects whose -e folder holds ETL exports, driving the controller and
 * conversion engine in process. The tests check the files written under Output/SnowConvert/ETL,
 * the reports and the logs. Each test writes one customers.sql beside an etl folder of SSIS
 * packages, a PowerCenter mapping or a DataStage export, builds a new controller, activates the
 * SQL Server processor, and runs a conversion with EtlReplatformSourcesPath and EtlArrange set.
 * Package texts are embedded constants or Data/Load.dtsx edited with string Replace, so a test
 * relies on those exact fragments. All tests in an instance share the temp root that Dispose
 * deletes.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// Every test uses the same root/in, root/etl and root/out names; because xUnit makes a new
/// instance per test, each test has its own root and the names never collide.
/// </summary>
public sealed class EtlConversionTests : IDisposable
{
    /// <summary>
    /// The prefix only makes the folder recognisable in the temp directory; the full path is unique
    /// for each instance.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-etl-").FullName;

    /// <summary>
    /// recursive: true removes the inputs, the arranged folders and all conversion output together,
    /// including folders that tests create beside etl, such as etl_Processed_SSIS.
    /// </summary>
    public void Dispose() => Directory.Delete(root, recursive: true);

    // `scai code convert -e <folder>` on a SQL Server project: the engine arranges the SSIS folder (120
    // EtlArrangeOrchestrator), loads the package it lists (129's .dtsx loader) and runs the ETL tasks beside the SQL.
    [Fact]
    public async Task Controller_ArrangesAnSsisFolderAndConvertsTheSqlBesideIt()
    {
        // customers.sql gives the SQL half of the run something to convert, so the checks below
        // can show it is written beside the ETL output.
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var etl = Directory.CreateDirectory(Path.Combine(root, "etl")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.Customers (Id INT, Name NVARCHAR(100));\n");
        // Load.dtsx is read from the Data folder copied next to the test binaries, which is why
        // AppContext.BaseDirectory is used and not the working directory.
        File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", "Load.dtsx"), Path.Combine(etl, "Load.dtsx"));

        // A new controller is built for each test and disposed at its end, so no processor state
        // carries over from another test.
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        // EtlArrange set to "true" makes the engine arrange the etl folder before loading it;
        // EtlReplatformSourcesPath points at root/etl, which is separate from the SQL input
        // folder.
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true",
        }));
        Assert.True(result.Ok, result.Error?.Message);

        // The arranged folder is named after the etl folder plus _Processed_SSIS and placed beside
        // it, not inside the output; its etl_input.etlwsp file names the loaded package.
        Assert.Contains("Load.dtsx", File.ReadAllLines(Path.Combine(root, "etl_Processed_SSIS", "etl_input.etlwsp")));
        // The SQL file is written under Output/SnowConvert, in the same run as the package.
        Assert.True(File.Exists(Path.Combine(output, "Output", "SnowConvert", "customers.sql")));
        // Shared ETL configuration objects are written once under ETL/etl_configuration, split
        // into tables and functions folders.
        Assert.True(File.Exists(Path.Combine(output, "Output", "SnowConvert", "ETL", "etl_configuration", "tables", "control_variables_table.sql")));
        Assert.True(File.Exists(Path.Combine(output, "Output", "SnowConvert", "ETL", "etl_configuration", "functions", "ResolveVariablePlaceholders.sql")));
        // Each data flow's dbt project folder is named as the package name lower-cased, then an
        // underscore, then the data flow's name; Load's flow Copy gives load_Copy, and later tests
        // expect enrich_Orders, quarters_Q and fuzzy_Orders the same way.
        var models = Path.Combine(output, "Output", "SnowConvert", "ETL", "Load", "load_Copy", "models");
        // The OLE DB source reads its table through source(), and sources.yml lists that table.
        Assert.Contains("SELECT Name AS Name FROM {{ source('raw', 'Customers_Stage') }}", File.ReadAllText(Path.Combine(models, "staging", "stg_raw__Source.sql")));
        Assert.Contains("- \"name\": Customers_Stage", File.ReadAllText(Path.Combine(models, "sources.yml")));
        // The Derived Column's SSIS expression is translated, and the destination writes the table's column.
        Assert.Contains("SELECT IFF((Name) IS NULL, 'none', UPPER(Name)) AS UpperName, Name AS Name FROM source_data", File.ReadAllText(Path.Combine(models, "intermediate", "int_Upper.sql")));
        // The destination casts the derived UpperName to the table column's VARCHAR(100) and names
        // it Name.
        Assert.Contains("SELECT UpperName :: VARCHAR(100) AS Name FROM source_data", File.ReadAllText(Path.Combine(models, "marts", "Destination.sql")));
        // The task graph runs the data flow's dbt project.
        var taskGraph = File.ReadAllText(Path.Combine(output, "Output", "SnowConvert", "ETL", "Load", "Load.sql"));
        // The package's task graph is written as Load.sql beside its dbt folders and runs that
        // project with the dev target.
        Assert.Contains("EXECUTE DBT PROJECT load_Copy ARGS = 'run --target dev'", taskGraph);
        // The Execute SQL task's statement is converted inside its task.
        Assert.Contains("AS BEGIN -- Start block 'Package\\Truncate'\nTRUNCATE TABLE Sales.dbo.Customers;", taskGraph);
        // The statement is written there only, not also as a file of its own.
        Assert.Empty(Directory.GetFiles(output, "*.dtsx.sql", SearchOption.AllDirectories));

        // `--ssis-to-snowflake-scripting`: the data flow becomes a procedure that inserts its converted SQL.
        var scripting = Path.Combine(root, "out-sc");
        // A second run of the same engine and input writes into out-sc, so its files cannot be
        // confused with the first run's output.
        result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, scripting, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true", ["SsisToSnowflakeScripting"] = "true",
        }));
        // The same arranged folder is converted again; only SsisToSnowflakeScripting differs from
        // the first run.
        Assert.True(result.Ok, result.Error?.Message);
        // In this mode the data flow is written as one load_Copy.sql, where each transform becomes
        // a CTE named cte_ plus the component's name, and not a dbt folder.
        Assert.Contains("SELECT UpperName FROM cte_Upper", File.ReadAllText(Path.Combine(scripting, "Output", "SnowConvert", "ETL", "Load", "load_Copy.sql")));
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

    // A data flow copying its rows (Multicast) to a duplicate-removing Sort and to a Character Map upper-casing a name,
    // then unpivoting two quarter columns to rows and pivoting them back.
    private const string QuartersPackage = """
        <?xml version="1.0"?>
        <DTS:Executable xmlns:DTS="www.microsoft.com/SqlServer/Dts" DTS:refId="Package" DTS:CreationName="Microsoft.Package" DTS:DTSID="{11111111-0000-0000-0000-000000000019}" DTS:ExecutableType="Microsoft.Package" DTS:ObjectName="Quarters">
        <DTS:ConnectionManagers>
        <DTS:ConnectionManager DTS:refId="Package.ConnectionManagers[Shop]" DTS:CreationName="OLEDB" DTS:DTSID="{22222222-0000-0000-0000-000000000009}" DTS:ObjectName="Shop"><DTS:ObjectData><DTS:ConnectionManager DTS:ConnectionString="Data Source=localhost;Initial Catalog=Shop;Provider=SQLNCLI11.1;Integrated Security=SSPI;" /></DTS:ObjectData></DTS:ConnectionManager>
        </DTS:ConnectionManagers>
        <DTS:Executables>
        <DTS:Executable DTS:refId="Package\Q" DTS:CreationName="Microsoft.Pipeline" DTS:DTSID="{33333333-0000-0000-0000-000000000029}" DTS:ExecutableType="Microsoft.Pipeline" DTS:ObjectName="Q">
        <DTS:ObjectData><pipeline version="1"><components>
        <component refId="Package\Q\Src" componentClassID="Microsoft.OLEDBSource" name="Src"><properties><property dataType="System.String" name="SqlCommand">SELECT Id, Q1, Q2, Name FROM dbo.Sales</property><property dataType="System.Int32" name="AccessMode">2</property></properties><connections><connection refId="X" connectionManagerID="{22222222-0000-0000-0000-000000000009}:external" connectionManagerRefId="Package.ConnectionManagers[Shop]" name="OleDbConnection" /></connections><outputs><output refId="Package\Q\Src.Outputs[Out]" name="Out"><outputColumns><outputColumn refId="Package\Q\Src.Outputs[Out].Columns[Id]" dataType="i4" lineageId="Package\Q\Src.Outputs[Out].Columns[Id]" name="Id" /><outputColumn refId="Package\Q\Src.Outputs[Out].Columns[Q1]" dataType="i4" lineageId="Package\Q\Src.Outputs[Out].Columns[Q1]" name="Q1" /><outputColumn refId="Package\Q\Src.Outputs[Out].Columns[Q2]" dataType="i4" lineageId="Package\Q\Src.Outputs[Out].Columns[Q2]" name="Q2" /><outputColumn refId="Package\Q\Src.Outputs[Out].Columns[Name]" dataType="wstr" length="20" lineageId="Package\Q\Src.Outputs[Out].Columns[Name]" name="Name" /></outputColumns></output></outputs></component>
        <component refId="Package\Q\Upper" componentClassID="Microsoft.CharacterMap" name="Upper"><inputs><input refId="Package\Q\Upper.Inputs[In]" name="In"><inputColumns><inputColumn refId="Package\Q\Upper.Inputs[In].Columns[Name]" cachedDataType="wstr" cachedName="Name" lineageId="Package\Q\Src.Outputs[Out].Columns[Name]" /></inputColumns></input></inputs><outputs><output refId="Package\Q\Upper.Outputs[Out]" name="Out"><outputColumns><outputColumn refId="Package\Q\Upper.Outputs[Out].Columns[NameUp]" dataType="wstr" length="20" lineageId="Package\Q\Upper.Outputs[Out].Columns[NameUp]" name="NameUp"><properties><property dataType="System.Int32" name="InputColumnLineageID">#{Package\Q\Src.Outputs[Out].Columns[Name]}</property><property dataType="System.Int32" name="MapFlags">512</property></properties></outputColumn></outputColumns></output></outputs></component>
        <component refId="Package\Q\Unpiv" componentClassID="Microsoft.UnPivot" name="Unpiv"><inputs><input refId="Package\Q\Unpiv.Inputs[In]" name="In"><inputColumns><inputColumn refId="Package\Q\Unpiv.Inputs[In].Columns[Id]" cachedDataType="i4" cachedName="Id" lineageId="Package\Q\Src.Outputs[Out].Columns[Id]"><properties><property dataType="System.Int32" name="DestinationColumn">#{Package\Q\Unpiv.Outputs[Out].Columns[Id]}</property><property dataType="System.String" name="PivotKeyValue"></property></properties></inputColumn><inputColumn refId="Package\Q\Unpiv.Inputs[In].Columns[Q1]" cachedDataType="i4" cachedName="Q1" lineageId="Package\Q\Src.Outputs[Out].Columns[Q1]"><properties><property dataType="System.Int32" name="DestinationColumn">#{Package\Q\Unpiv.Outputs[Out].Columns[Qty]}</property><property dataType="System.String" name="PivotKeyValue">Q1</property></properties></inputColumn><inputColumn refId="Package\Q\Unpiv.Inputs[In].Columns[Q2]" cachedDataType="i4" cachedName="Q2" lineageId="Package\Q\Src.Outputs[Out].Columns[Q2]"><properties><property dataType="System.Int32" name="DestinationColumn">#{Package\Q\Unpiv.Outputs[Out].Columns[Qty]}</property><property dataType="System.String" name="PivotKeyValue">Q2</property></properties></inputColumn></inputColumns></input></inputs><outputs><output refId="Package\Q\Unpiv.Outputs[Out]" name="Out"><outputColumns><outputColumn refId="Package\Q\Unpiv.Outputs[Out].Columns[Id]" dataType="i4" lineageId="Package\Q\Unpiv.Outputs[Out].Columns[Id]" name="Id" /><outputColumn refId="Package\Q\Unpiv.Outputs[Out].Columns[Qty]" dataType="i4" lineageId="Package\Q\Unpiv.Outputs[Out].Columns[Qty]" name="Qty" /><outputColumn refId="Package\Q\Unpiv.Outputs[Out].Columns[Quarter]" dataType="wstr" length="10" lineageId="Package\Q\Unpiv.Outputs[Out].Columns[Quarter]" name="Quarter"><properties><property dataType="System.Boolean" name="PivotKey">true</property></properties></outputColumn></outputColumns></output></outputs></component>
        <component refId="Package\Q\Piv" componentClassID="Microsoft.Pivot" name="Piv"><inputs><input refId="Package\Q\Piv.Inputs[In]" name="In"><inputColumns><inputColumn refId="Package\Q\Piv.Inputs[In].Columns[Id]" cachedDataType="i4" cachedName="Id" lineageId="Package\Q\Unpiv.Outputs[Out].Columns[Id]"><properties><property dataType="System.Int32" name="PivotUsage">1</property></properties></inputColumn><inputColumn refId="Package\Q\Piv.Inputs[In].Columns[Quarter]" cachedDataType="wstr" cachedName="Quarter" lineageId="Package\Q\Unpiv.Outputs[Out].Columns[Quarter]"><properties><property dataType="System.Int32" name="PivotUsage">2</property></properties></inputColumn><inputColumn refId="Package\Q\Piv.Inputs[In].Columns[Qty]" cachedDataType="i4" cachedName="Qty" lineageId="Package\Q\Unpiv.Outputs[Out].Columns[Qty]"><properties><property dataType="System.Int32" name="PivotUsage">3</property></properties></inputColumn></inputColumns></input></inputs><outputs><output refId="Package\Q\Piv.Outputs[Out]" name="Out"><outputColumns><outputColumn refId="Package\Q\Piv.Outputs[Out].Columns[Id]" dataType="i4" lineageId="Package\Q\Piv.Outputs[Out].Columns[Id]" name="Id"><properties><property dataType="System.Int32" name="SourceColumn">#{Package\Q\Piv.Inputs[In].Columns[Id]}</property><property dataType="System.String" name="PivotKeyValue"></property></properties></outputColumn><outputColumn refId="Package\Q\Piv.Outputs[Out].Columns[Q1]" dataType="i4" lineageId="Package\Q\Piv.Outputs[Out].Columns[Q1]" name="Q1"><properties><property dataType="System.Int32" name="SourceColumn">#{Package\Q\Piv.Inputs[In].Columns[Qty]}</property><property dataType="System.String" name="PivotKeyValue">Q1</property></properties></outputColumn><outputColumn refId="Package\Q\Piv.Outputs[Out].Columns[Q2]" dataType="i4" lineageId="Package\Q\Piv.Outputs[Out].Columns[Q2]" name="Q2"><properties><property dataType="System.Int32" name="SourceColumn">#{Package\Q\Piv.Inputs[In].Columns[Qty]}</property><property dataType="System.String" name="PivotKeyValue">Q2</property></properties></outputColumn></outputColumns></output></outputs></component>
        <component refId="Package\Q\Copy" componentClassID="Microsoft.Multicast" name="Copy"><inputs><input refId="Package\Q\Copy.Inputs[In]" name="In" /></inputs><outputs><output refId="Package\Q\Copy.Outputs[O1]" name="O1" synchronousInputId="#{Package\Q\Copy.Inputs[In]}" /><output refId="Package\Q\Copy.Outputs[O2]" name="O2" synchronousInputId="#{Package\Q\Copy.Inputs[In]}" /></outputs></component>
        <component refId="Package\Q\Sort By Q1" componentClassID="Microsoft.Sort" name="Sort By Q1"><properties><property dataType="System.Boolean" name="EliminateDuplicates">true</property></properties><inputs><input refId="Package\Q\Sort By Q1.Inputs[In]" name="In"><inputColumns><inputColumn refId="Package\Q\Sort By Q1.Inputs[In].Columns[Id]" cachedDataType="i4" cachedName="Id" lineageId="Package\Q\Src.Outputs[Out].Columns[Id]"><properties><property dataType="System.Int32" name="NewSortKeyPosition">0</property></properties></inputColumn><inputColumn refId="Package\Q\Sort By Q1.Inputs[In].Columns[Q1]" cachedDataType="i4" cachedName="Q1" lineageId="Package\Q\Src.Outputs[Out].Columns[Q1]"><properties><property dataType="System.Int32" name="NewSortKeyPosition">-1</property></properties></inputColumn></inputColumns></input></inputs><outputs><output refId="Package\Q\Sort By Q1.Outputs[Out]" name="Out"><outputColumns><outputColumn refId="Package\Q\Sort By Q1.Outputs[Out].Columns[Id]" dataType="i4" lineageId="Package\Q\Sort By Q1.Outputs[Out].Columns[Id]" name="Id" /><outputColumn refId="Package\Q\Sort By Q1.Outputs[Out].Columns[Q1]" dataType="i4" lineageId="Package\Q\Sort By Q1.Outputs[Out].Columns[Q1]" name="Q1" /></outputColumns></output></outputs></component>
        </components><paths>
        <path refId="Package\Q.Paths[c0]" endId="Package\Q\Copy.Inputs[In]" name="c0" startId="Package\Q\Src.Outputs[Out]" />
        <path refId="Package\Q.Paths[c1]" endId="Package\Q\Sort By Q1.Inputs[In]" name="c1" startId="Package\Q\Copy.Outputs[O2]" />
        <path refId="Package\Q.Paths[p0]" endId="Package\Q\Upper.Inputs[In]" name="p0" startId="Package\Q\Copy.Outputs[O1]" />
        <path refId="Package\Q.Paths[p1]" endId="Package\Q\Unpiv.Inputs[In]" name="p1" startId="Package\Q\Upper.Outputs[Out]" />
        <path refId="Package\Q.Paths[p2]" endId="Package\Q\Piv.Inputs[In]" name="p2" startId="Package\Q\Unpiv.Outputs[Out]" />
        </paths></pipeline></DTS:ObjectData>
        </DTS:Executable>
        </DTS:Executables>
        </DTS:Executable>
        """;

    // An `-e` folder holding an SSIS package (its OLE DB source reading an SQL command) and a PowerCenter export
    // converts both; an unreadable package and an empty folder are reported to the user.
    [Fact]
    public async Task Controller_ConvertsAMixedSsisAndPowerCenterFolder()
    {
        // The -e folder below collects several SSIS packages, one PowerCenter mapping, one non-XML
        // file and one package the loader refuses, so a single run shows both platforms converting
        // while bad files are only reported.
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var etl = Directory.CreateDirectory(Path.Combine(root, "etl")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.Customers (Id INT, Name NVARCHAR(100));\n");
        // The two Replace calls switch the OLE DB source from the OpenRowset table to a SqlCommand
        // with AccessMode 2, the same pairing the lookup package's source uses. Replace changes
        // nothing without error if Load.dtsx no longer has these exact fragments, and the source()
        // check below would then still pass.
        File.WriteAllText(Path.Combine(etl, "Load.dtsx"), File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "Load.dtsx"))
            .Replace("name=\"OpenRowset\">[dbo].[Customers_Stage]<", "name=\"SqlCommand\">SELECT Name FROM dbo.Customers_Stage<")
            .Replace("name=\"AccessMode\">0<", "name=\"AccessMode\">2<"));
        // The PowerCenter mapping is shared with InformaticaConversionTests, so its output path
        // below follows that mapping's repository and folder names.
        File.WriteAllText(Path.Combine(etl, "m_load_customers.xml"), InformaticaConversionTests.Mapping);
        // A Script Task is placed first in the lookup package's Executables. Its C# writes
        // done.txt under the User::Root folder, with the text "Loaded ", User::Count, a newline
        // and Suffix(), a call that the expression converter cannot read.
        File.WriteAllText(Path.Combine(etl, "Enrich.dtsx"), LookupPackage.Replace("<DTS:Executables>", "<DTS:Executables><DTS:Executable DTS:refId=\"Package\\Done\" DTS:CreationName=\"Microsoft.ScriptTask\" DTS:DTSID=\"{33333333-0000-0000-0000-000000000039}\" DTS:ExecutableType=\"Microsoft.ScriptTask\" DTS:ObjectName=\"Done\"><DTS:ObjectData><ScriptProject Name=\"ST_Done\" Language=\"CSharp\"><ProjectItem Name=\"ScriptMain.cs\">public void Main() { File.WriteAllText(Path.Combine(Dts.Variables[\"User::Root\"].Value.ToString(), \"done.txt\"), \"Loaded \" + Dts.Variables[\"User::Count\"].Value.ToString() + Environment.NewLine + Suffix()); }</ProjectItem></ScriptProject></DTS:ObjectData></DTS:Executable>"));
        File.WriteAllText(Path.Combine(etl, "Quarters.dtsx"), QuartersPackage);
        // Fuzzy.dtsx is the lookup package with the package renamed, the component class and input
        // name changed, CacheType replaced by a reference table with a 0.8 similarity threshold
        // and one match per input, and JoinType and ColumnType added. Both "[Lookup Input]" and
        // name="Lookup Input" are replaced, because the refIds and the name attribute spell the
        // input differently. The component's name stays Lookup Customer.
        File.WriteAllText(Path.Combine(etl, "Fuzzy.dtsx"), LookupPackage.Replace("DTS:ObjectName=\"Enrich\"", "DTS:ObjectName=\"Fuzzy\"").Replace("componentClassID=\"Microsoft.Lookup\"", "componentClassID=\"Microsoft.FuzzyLookup\"").Replace("[Lookup Input]", "[Fuzzy Lookup Input]").Replace("name=\"Lookup Input\"", "name=\"Fuzzy Lookup Input\"").Replace("<property dataType=\"System.Int32\" name=\"CacheType\">0</property>", "<property dataType=\"System.String\" name=\"ReferenceTableName\">[dbo].[Customers]</property><property dataType=\"System.Double\" name=\"MinSimilarity\">0.8</property><property dataType=\"System.Int32\" name=\"MaxOutputMatchesPerInput\">1</property>").Replace("<property dataType=\"System.String\" name=\"JoinToReferenceColumn\">CustomerId</property>", "<property dataType=\"System.String\" name=\"JoinToReferenceColumn\">CustomerId</property><property dataType=\"System.Int32\" name=\"JoinType\">2</property>").Replace("<property dataType=\"System.String\" name=\"CopyFromReferenceColumn\">CustomerName</property>", "<property dataType=\"System.String\" name=\"CopyFromReferenceColumn\">CustomerName</property><property dataType=\"System.Int32\" name=\"ColumnType\">0</property>"));
        // Bad.dtsx holds plain text and no XML, so loading it fails, while the other packages in
        // the same folder still convert.
        File.WriteAllText(Path.Combine(etl, "Bad.dtsx"), "not a package");
        // A FLATFILE connection manager is added whose single FlatFileColumn has only an
        // ObjectName, with no DTSID or CreationName.
        File.WriteAllText(Path.Combine(etl, "Flat.dtsx"), File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "Load.dtsx")).Replace("</DTS:ConnectionManagers>",
            "<DTS:ConnectionManager DTS:refId=\"Package.ConnectionManagers[Flat]\" DTS:CreationName=\"FLATFILE\" DTS:DTSID=\"{22222222-0000-0000-0000-000000000002}\" DTS:ObjectName=\"Flat\"><DTS:ObjectData><DTS:ConnectionManager DTS:ConnectionString=\"a.txt\"><DTS:FlatFileColumns><DTS:FlatFileColumn DTS:ObjectName=\"A\" /></DTS:FlatFileColumns></DTS:ConnectionManager></DTS:ObjectData></DTS:ConnectionManager></DTS:ConnectionManagers>"));

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true",
        }));
        // The run as a whole succeeds even though Bad.dtsx and Flat.dtsx fail to load.
        Assert.True(result.Ok, result.Error?.Message);

        // No run logs the readme copy as CRITICAL.
        Assert.DoesNotContain("Unable to copy readme.md", string.Concat(Directory.GetFiles(Path.Combine(output, "Logs"), "*.log", SearchOption.AllDirectories).Select(File.ReadAllText)));
        // Each package's output is written under ETL in a folder named after the package, such as
        // Enrich, Quarters and Fuzzy.
        var etlOutput = Path.Combine(output, "Output", "SnowConvert", "ETL");
        // The Script Task's File.WriteAllText stages the file's text; the term it cannot read is marked.
        var enrichGraph = File.ReadAllText(Path.Combine(etlOutput, "Enrich", "Enrich.sql"));
        // The string concatenation is read piece by piece. "Loaded " stays a literal. User::Count
        // is read as :User_Count, made text with TO_VARCHAR, turned to '' when NULL by COALESCE,
        // and has each quote doubled by REPLACE. Environment.NewLine becomes CHR(10). The file
        // name done.txt is kept at the end of the stage path.
        Assert.Contains("EXECUTE IMMEDIATE 'COPY INTO @<STAGE_PLACEHOLDER>/done.txt FROM (SELECT ''Loaded ' || REPLACE(COALESCE(TO_VARCHAR(:User_Count), ''), '''', '''''') || CHR(10) || ''')", enrichGraph);
        // The term that cannot be read is marked with EWI 0827 and its source text, Suffix().
        Assert.Contains("SSC-EWI-0827 - SSISExpressionCannotBeConverted: Suffix()", enrichGraph);
        // The PowerCenter output sits under REPO/SALES/pipelines/<mapping>, where the mart reads
        // the filter's intermediate model through ref().
        Assert.Contains("FROM {{ ref('int_FIL_NOT_NULL') }}", File.ReadAllText(Path.Combine(etlOutput, "REPO", "SALES", "pipelines", "m_load_customers", "models", "marts", "DIM_CUSTOMER.sql")));
        // The SQL command's table is read through source() by its table name, as sources.yml lists it.
        var models = Path.Combine(etlOutput, "Load", "load_Copy", "models");
        // The source reads its table through source(), even though its statement came in as the
        // SqlCommand that the Replace calls above put in place of the table.
        Assert.Contains("FROM {{ source('raw', 'Customers_Stage') }}", File.ReadAllText(Path.Combine(models, "staging", "stg_raw__Source.sql")));
        Assert.Contains("- \"name\": Customers_Stage", File.ReadAllText(Path.Combine(models, "sources.yml")));
        // The Lookup joins the staging model's columns to the reference query's and passes both on.
        Assert.Contains("input_data AS(SELECT OrderId, CustomerId, Amount FROM {{ ref('stg_raw__Orders_Src') }}) SELECT input_data.OrderId, input_data.CustomerId, input_data.Amount, lookup_reference.CustomerName FROM input_data", File.ReadAllText(Path.Combine(etlOutput, "Enrich", "enrich_Orders", "models", "intermediate", "int_Lookup_Customer.sql")));
        // Its reference query's table is read through source() by its table name, as the SQL-command source's is.
        Assert.Contains("SELECT CustomerId, CustomerName FROM {{ source('raw', 'Customers') }}", File.ReadAllText(Path.Combine(etlOutput, "Enrich", "enrich_Orders", "models", "intermediate", "int_Lookup_Customer.sql")));
        // The Character Map upper-cases into its output column, the Unpivot turns the quarter columns to rows and the Pivot back.
        var quarters = Path.Combine(etlOutput, "Quarters", "quarters_Q", "models", "intermediate");
        // MapFlags 512 on the output column NameUp produces UPPER over the input column Name.
        Assert.Contains("UPPER(Name) AS NameUp", File.ReadAllText(Path.Combine(quarters, "int_Upper.sql")));
        // Q1 and Q2 both name Qty as their destination and carry the key values Q1 and Q2, and
        // Quarter is the PivotKey output, so they become one UNPIVOT with Qty FOR Quarter.
        Assert.Contains("UNPIVOT(Qty FOR Quarter IN(Q1, Q2))", File.ReadAllText(Path.Combine(quarters, "int_Unpiv.sql")));
        // With Id's PivotUsage 1, Quarter's 2 and Qty's 3, each output column with a PivotKeyValue
        // becomes MAX(CASE WHEN Quarter = that value THEN Qty END), as Q1 does here.
        Assert.Contains("MAX(CASE WHEN Quarter = 'Q1' THEN Qty END) AS Q1", File.ReadAllText(Path.Combine(quarters, "int_Piv.sql")));
        // The Multicast passes its input's columns on, and the Sort reads the Multicast's model and keeps its columns' names.
        Assert.Contains("SELECT Id, Q1, Q2, Name FROM {{ ref('stg_raw__Src') }}", File.ReadAllText(Path.Combine(quarters, "int_Copy.sql")));
        // EliminateDuplicates gives QUALIFY ROW_NUMBER() = 1. Q1 is the only column with a nonzero
        // NewSortKeyPosition, so it is the partition key. Its value of -1 gives the DESC order,
        // and Id, at 0, is only carried through.
        Assert.Contains("WITH source_data AS(SELECT Id, Q1 FROM {{ ref('int_Copy') }}) SELECT Id, Q1 FROM source_data QUALIFY ROW_NUMBER() OVER(PARTITION BY(Q1) ORDER BY Q1 DESC) = 1", File.ReadAllText(Path.Combine(quarters, "int_Sort_By_Q1.sql")));

        // The Fuzzy Lookup pairs each input row with its best reference row by Jaro-Winkler similarity above the threshold.
        Assert.Contains("FROM input_data CROSS JOIN lookup_reference WHERE JAROWINKLER_SIMILARITY(input_data.CustomerId, lookup_reference.CustomerId) / 100.0 >= 0.8 QUALIFY ROW_NUMBER()", File.ReadAllText(Path.Combine(etlOutput, "Fuzzy", "fuzzy_Orders", "models", "intermediate", "int_Lookup_Customer.sql")));
        // A package that is not XML is named in the ETL report.
        Assert.Contains(",Package,Package,Bad.dtsx,", File.ReadAllText(Directory.GetFiles(Path.Combine(output, "Reports", "SnowConvert"), "ETL.Elements.*.csv").Single()));
        // So is a package whose flat file column the loader refuses (no DTSID or CreationName); the others still convert.
        Assert.Contains(",Package,Package,Flat.dtsx,", File.ReadAllText(Directory.GetFiles(Path.Combine(output, "Reports", "SnowConvert"), "ETL.Elements.*.csv").Single()));

        // The empty folder is created fresh under the same root, and the run writes into out2, so
        // the successful run's output is left in place.
        var empty = Directory.CreateDirectory(Path.Combine(root, "empty")).FullName;
        var failed = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, Path.Combine(root, "out2"), new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = empty, ["EtlArrange"] = "true",
        }));
        // The failure is returned as an error result and not thrown; its message is in
        // Error.Context under "error". If Error or that entry is null, the ToString result is null
        // and Assert.Contains fails.
        Assert.Contains("contains no recognized ETL sources", failed.Error?.Context["error"]?.ToString());
    }

    // A Send Mail task whose body comes from a file connection (MessageSourceType 1), beside a task that cannot be
    // converted, under a package-level OnPreExecute handler that is therefore not called for every executable.
    [Fact]
    public async Task Controller_ReportsTheSendMailFileBodyAndTheUncalledPreExecuteHandler()
    {
        // This test uses new folders under a fresh root, so it shares nothing with the earlier
        // tests.
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var etl = Directory.CreateDirectory(Path.Combine(root, "etl")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.Customers (Id INT);\n");
        // Notify.dtsx holds a Send Mail task whose body comes from a file, a Web Service task, and
        // a package-level OnPreExecute handler with one Execute SQL task that inserts into
        // dbo.RunLog.
        File.WriteAllText(Path.Combine(etl, "Notify.dtsx"), """
            <?xml version="1.0"?>
            <DTS:Executable xmlns:DTS="www.microsoft.com/SqlServer/Dts" DTS:refId="Package" DTS:CreationName="Microsoft.Package" DTS:DTSID="{11111111-0000-0000-0000-000000000081}" DTS:ExecutableType="Microsoft.Package" DTS:ObjectName="Notify">
            <DTS:ConnectionManagers>
            <DTS:ConnectionManager DTS:refId="Package.ConnectionManagers[Shop]" DTS:CreationName="OLEDB" DTS:DTSID="{22222222-0000-0000-0000-000000000081}" DTS:ObjectName="Shop"><DTS:ObjectData><DTS:ConnectionManager DTS:ConnectionString="Data Source=localhost;Initial Catalog=Shop;Provider=SQLNCLI11.1;Integrated Security=SSPI;" /></DTS:ObjectData></DTS:ConnectionManager>
            </DTS:ConnectionManagers>
            <DTS:Executables>
            <DTS:Executable DTS:refId="Package\Mail" DTS:CreationName="Microsoft.SendMailTask" DTS:DTSID="{33333333-0000-0000-0000-000000000081}" DTS:ExecutableType="Microsoft.SendMailTask" DTS:ObjectName="Mail"><DTS:ObjectData><SendMailTask:SendMailTaskData SendMailTask:To="ops@example.com" SendMailTask:Subject="Loaded" SendMailTask:MessageSourceType="1" SendMailTask:MessageSource="body.txt" xmlns:SendMailTask="www.microsoft.com/sqlserver/dts/tasks/sendmailtask" /></DTS:ObjectData></DTS:Executable>
            <DTS:Executable DTS:refId="Package\Ping" DTS:CreationName="Microsoft.WebServiceTask" DTS:DTSID="{33333333-0000-0000-0000-000000000082}" DTS:ExecutableType="Microsoft.WebServiceTask" DTS:ObjectName="Ping" />
            </DTS:Executables>
            <DTS:EventHandlers>
            <DTS:EventHandler DTS:refId="Package.EventHandlers[OnPreExecute]" DTS:CreationName="OnPreExecute" DTS:DTSID="{55555555-0000-0000-0000-000000000081}" DTS:EventName="OnPreExecute">
            <DTS:Executables>
            <DTS:Executable DTS:refId="Package.EventHandlers[OnPreExecute]\Log" DTS:CreationName="Microsoft.ExecuteSQLTask" DTS:DTSID="{33333333-0000-0000-0000-000000000083}" DTS:ExecutableType="Microsoft.ExecuteSQLTask" DTS:ObjectName="Log"><DTS:ObjectData><SQLTask:SqlTaskData SQLTask:Connection="{22222222-0000-0000-0000-000000000081}" SQLTask:SqlStatementSource="INSERT INTO dbo.RunLog VALUES (1)" xmlns:SQLTask="www.microsoft.com/sqlserver/dts/tasks/sqltask" /></DTS:ObjectData></DTS:Executable>
            </DTS:Executables>
            </DTS:EventHandler>
            </DTS:EventHandlers>
            </DTS:Executable>
            """);

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true",
        }));
        // The run succeeds even though the Web Service task cannot be converted.
        Assert.True(result.Ok, result.Error?.Message);

        // Every .sql file under ETL is joined into one string, so the checks below do not depend
        // on which file holds each piece.
        var converted = string.Concat(Directory.GetFiles(Path.Combine(output, "Output", "SnowConvert", "ETL"), "*.sql", SearchOption.AllDirectories).Select(File.ReadAllText));
        // The body read from a file is marked, as SSIS numbers the source types from 0 (direct input, file, variable).
        Assert.Contains("SSISMail_FileConnection", converted);
        // The OnPreExecute procedure the tasks call is written, its RETURN terminated, and it is marked as a handler the
        // converted body does not raise for every executable.
        Assert.Contains("INSERT INTO dbo.RunLog VALUES(1);\nRETURN 'SUCCESS';", converted);
        // This marker appears because the package also holds the task that cannot be converted, so
        // its handler is not called for every executable.
        Assert.Contains("SsisEventHandlerRaisedExternally", converted);
    }

    // Load.dtsx with its precedence constraint evaluating an expression over a package variable: the task it leads to
    // reads the variable and returns early unless the expression holds, each statement terminated.
    [Fact]
    public async Task Controller_TerminatesThePrecedenceExpressionGuard()
    {
        // This test uses new folders under a fresh root, and Load.dtsx is edited before it is
        // written into etl.
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var etl = Directory.CreateDirectory(Path.Combine(root, "etl")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.Customers (Id INT);\n");
        // The first Replace adds a package variable User::Go with value 1 ahead of the connection
        // managers. The second adds EvalOp 1 and the expression @[User::Go] == 1 to the precedence
        // constraint marked LogicalAnd="True". If either fragment is missing from Load.dtsx,
        // nothing changes.
        File.WriteAllText(Path.Combine(etl, "Load.dtsx"), File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "Load.dtsx"))
            .Replace("<DTS:ConnectionManagers>", "<DTS:Variables><DTS:Variable DTS:CreationName=\"\" DTS:DTSID=\"{66666666-0000-0000-0000-000000000001}\" DTS:Namespace=\"User\" DTS:ObjectName=\"Go\"><DTS:VariableValue DTS:DataType=\"3\">1</DTS:VariableValue></DTS:Variable></DTS:Variables><DTS:ConnectionManagers>")
            .Replace("DTS:LogicalAnd=\"True\"", "DTS:LogicalAnd=\"True\" DTS:EvalOp=\"1\" DTS:Expression=\"@[User::Go] == 1\""));

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true",
        }));
        Assert.True(result.Ok, result.Error?.Message);
        var taskGraph = File.ReadAllText(Path.Combine(output, "Output", "SnowConvert", "ETL", "Load", "Load.sql"));
        // The guard casts the variable to NUMBER, then returns 'SKIPPED' unless User::Go, read as
        // :User_Go, equals 1. COALESCE makes a NULL comparison count as false, so an unset
        // variable also skips the task. Each statement ends with a semicolon, including END IF.
        Assert.Contains(":: NUMBER;\nIF(NOT COALESCE(:User_Go = 1, FALSE)) THEN RETURN 'SKIPPED';\nEND IF;", taskGraph);
    }

    // A DataStage export (`-e` folder holding a .dsx; 120 asks for the IBM_DATASTAGE runner): the job's DataSet source,
    // Copy (to a DataSet target and to a Transformer with a stage variable, feeding a second target) become a dbt project.
    [Fact]
    public async Task Controller_ConvertsADataStageJob()
    {
        // This test uses new folders under a fresh root; the etl folder holds only the DataStage
        // export.
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var etl = Directory.CreateDirectory(Path.Combine(root, "etl")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.Customers (Id INT, Name NVARCHAR(100));\n");
        // The .dsx text is written as CopyOrders.dsx, while the job's own identifier and the
        // ToolInstanceID name the output folders.
        File.WriteAllText(Path.Combine(etl, "CopyOrders.dsx"), DataStageJob);

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        // ProjectPath is set to root, so the code unit registry is written under
        // root/.scai/registry and not inside the output.
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true", ["ProjectPath"] = root,
        }));
        Assert.True(result.Ok, result.Error?.Message);
        // The output path is built from the export's ToolInstanceID, Shop, and the job identifier,
        // CopyOrders, under jobs/parallel.
        var models = Path.Combine(output, "Output", "SnowConvert", "ETL", "Shop", "jobs", "parallel", "CopyOrders", "models", "intermediate");
        // The dataset /data/orders.ds becomes source('dsx_dataset', 'orders'), using the file's
        // base name without .ds, and sources.yml one folder up lists it under that name.
        Assert.Contains("FROM {{ source('dsx_dataset', 'orders') }}", File.ReadAllText(Path.Combine(models, "int_Orders_In.sql")));
        Assert.Contains("- \"name\": orders", File.ReadAllText(Path.Combine(models, "..", "sources.yml")));
        // The Copy passes the link's columns on, and the target dataset's model reads the source's.
        Assert.Contains("SELECT lnk_out.ORDER_ID ORDER_ID, lnk_out.AMOUNT AMOUNT FROM {{ ref('int_Orders_In') }} AS lnk_out", File.ReadAllText(Path.Combine(models, "int_Orders_Out.sql")));
        // The Transformer's stage variable and derivations become locals of one SELECT over its input link.
        Assert.Contains("results_with_locals AS(SELECT lnk_xf.ORDER_ID + 1 svNextId, svNextId NEXT_ID, lnk_xf.AMOUNT * 2 AMOUNT2 FROM source_data AS lnk_xf) SELECT NEXT_ID, AMOUNT2 FROM results_with_locals", File.ReadAllText(Path.Combine(models, "int_Double_Amount.sql")));
        // The converted job is registered in the project's code unit registry as an ETL unit, as a PowerCenter workflow is.
        Assert.Contains("\"kind\":\"etl\",\"source\":{\"platform\":\"dataStage\",\"name\":\"Shop.CopyOrders\"", File.ReadAllText(Path.Combine(root, ".scai", "registry", "code-units.json")));
    }

    /// <summary>
    /// A DataStage export in which records link to each other through Partner values of the form
    /// "stage|pin". Orders_In feeds Copy_Orders on lnk_in. Copy sends lnk_out to Orders_Out and
    /// lnk_xf to the Double_Amount transformer, which writes lnk_dbl to Orders_Doubled. The
    /// transformer's stage variable svNextId, lnk_xf.ORDER_ID + 1, is the derivation for NEXT_ID,
    /// and AMOUNT2 is lnk_xf.AMOUNT * 2.
    /// </summary>
    private const string DataStageJob = """
        BEGIN HEADER
           CharacterSet "CP1252"
           ExportingTool "IBM InfoSphere DataStage Export"
           ToolVersion "8"
           ServerName "HOST"
           ToolInstanceID "Shop"
           MDISVersion "1.0"
           Date "2024-01-01"
           Time "10.00.00"
           ServerVersion "11.7"
        END HEADER
        BEGIN DSJOB
           Identifier "CopyOrders"
           BEGIN DSRECORD
              Identifier "ROOT"
              OLEType "CJobDefn"
              Name "CopyOrders"
              JobType "3"
           END DSRECORD
           BEGIN DSRECORD
              Identifier "V0S0"
              OLEType "CCustomStage"
              Name "Orders_In"
              OutputPins "V0S0P1"
              StageType "PxDataSet"
           END DSRECORD
           BEGIN DSRECORD
              Identifier "V0S0P1"
              OLEType "CCustomOutput"
              Name "lnk_in"
              Partner "V0S1|V0S1P1"
              BEGIN DSSUBRECORD
                 Name "dataset"
                 Value "/data/orders.ds"
              END DSSUBRECORD
              BEGIN DSSUBRECORD
                 Name "ORDER_ID"
                 SqlType "4"
                 Precision "10"
                 Nullable "0"
              END DSSUBRECORD
              BEGIN DSSUBRECORD
                 Name "AMOUNT"
                 SqlType "3"
                 Precision "10"
                 Scale "2"
              END DSSUBRECORD
           END DSRECORD
           BEGIN DSRECORD
              Identifier "V0S1"
              OLEType "CCustomStage"
              Name "Copy_Orders"
              InputPins "V0S1P1"
              OutputPins "V0S1P2|V0S1P3"
              StageType "PxCopy"
           END DSRECORD
           BEGIN DSRECORD
              Identifier "V0S1P1"
              OLEType "CCustomInput"
              Name "lnk_in"
              Partner "V0S0|V0S0P1"
           END DSRECORD
           BEGIN DSRECORD
              Identifier "V0S1P2"
              OLEType "CCustomOutput"
              Name "lnk_out"
              Partner "V0S2|V0S2P1"
              BEGIN DSSUBRECORD
                 Name "ORDER_ID"
                 SqlType "4"
                 Precision "10"
                 Nullable "0"
              END DSSUBRECORD
              BEGIN DSSUBRECORD
                 Name "AMOUNT"
                 SqlType "3"
                 Precision "10"
                 Scale "2"
              END DSSUBRECORD
           END DSRECORD
           BEGIN DSRECORD
              Identifier "V0S1P3"
              OLEType "CCustomOutput"
              Name "lnk_xf"
              Partner "V0S3|V0S3P1"
              BEGIN DSSUBRECORD
                 Name "ORDER_ID"
                 SqlType "4"
                 Precision "10"
                 Nullable "0"
              END DSSUBRECORD
              BEGIN DSSUBRECORD
                 Name "AMOUNT"
                 SqlType "3"
                 Precision "10"
                 Scale "2"
              END DSSUBRECORD
           END DSRECORD
           BEGIN DSRECORD
              Identifier "V0S3"
              OLEType "CTransformerStage"
              Name "Double_Amount"
              InputPins "V0S3P1"
              OutputPins "V0S3P2"
              StageType "CTransformerStage"
              BEGIN DSSUBRECORD
                 Name "svNextId"
                 Expression "lnk_xf.ORDER_ID + 1"
                 SqlType "4"
              END DSSUBRECORD
           END DSRECORD
           BEGIN DSRECORD
              Identifier "V0S3P1"
              OLEType "CTrxInput"
              Name "lnk_xf"
              Partner "V0S1|V0S1P3"
           END DSRECORD
           BEGIN DSRECORD
              Identifier "V0S3P2"
              OLEType "CTrxOutput"
              Name "lnk_dbl"
              Partner "V0S4|V0S4P1"
              BEGIN DSSUBRECORD
                 Name "NEXT_ID"
                 SqlType "4"
                 Precision "10"
                 Derivation "svNextId"
              END DSSUBRECORD
              BEGIN DSSUBRECORD
                 Name "AMOUNT2"
                 SqlType "3"
                 Precision "12"
                 Scale "2"
                 Derivation "lnk_xf.AMOUNT * 2"
              END DSSUBRECORD
           END DSRECORD
           BEGIN DSRECORD
              Identifier "V0S4"
              OLEType "CCustomStage"
              Name "Orders_Doubled"
              InputPins "V0S4P1"
              StageType "PxDataSet"
           END DSRECORD
           BEGIN DSRECORD
              Identifier "V0S4P1"
              OLEType "CCustomInput"
              Name "lnk_dbl"
              Partner "V0S3|V0S3P2"
              BEGIN DSSUBRECORD
                 Name "dataset"
                 Value "/data/orders_doubled.ds"
              END DSSUBRECORD
           END DSRECORD
           BEGIN DSRECORD
              Identifier "V0S2"
              OLEType "CCustomStage"
              Name "Orders_Out"
              InputPins "V0S2P1"
              StageType "PxDataSet"
           END DSRECORD
           BEGIN DSRECORD
              Identifier "V0S2P1"
              OLEType "CCustomInput"
              Name "lnk_out"
              Partner "V0S1|V0S1P2"
              BEGIN DSSUBRECORD
                 Name "dataset"
                 Value "/data/orders_copy.ds"
              END DSSUBRECORD
           END DSRECORD
        END DSJOB
        """;
}
