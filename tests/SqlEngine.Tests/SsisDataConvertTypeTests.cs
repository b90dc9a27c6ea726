/*
 * Converts a SQL Server table script together with an SSIS package and checks which type the
 * package's Data Conversion step casts to. The inlined package has an OLE DB source that reads Id
 * and Stamp from dbo.Events. A Data Conversion turns Stamp into a DT_DBTIMESTAMPOFFSET column
 * named StampTz, and one path joins the source's output to the conversion's input. The converted
 * column points back to its source through the #{...} lineage reference. The test writes the
 * script and the package to separate folders and names the package folder in
 * EtlReplatformSourcesPath with EtlArrange on. It then reads the intermediate model generated for
 * the Convert component.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

/// <summary>
/// Each instance creates one temporary root, and Dispose removes it together with the in, etl and
/// out folders the test creates under it.
/// </summary>
public sealed class SsisDataConvertTypeTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-ssis-convert-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    // A data flow reading a timestamp and converting it with a Data Conversion to DT_DBTIMESTAMPOFFSET.
    private const string ConvertPackage = """
        <?xml version="1.0"?>
        <DTS:Executable xmlns:DTS="www.microsoft.com/SqlServer/Dts" DTS:refId="Package" DTS:CreationName="Microsoft.Package" DTS:DTSID="{11111111-0000-0000-0000-000000000071}" DTS:ExecutableType="Microsoft.Package" DTS:ObjectName="Stamps">
        <DTS:ConnectionManagers>
        <DTS:ConnectionManager DTS:refId="Package.ConnectionManagers[Shop]" DTS:CreationName="OLEDB" DTS:DTSID="{22222222-0000-0000-0000-000000000071}" DTS:ObjectName="Shop"><DTS:ObjectData><DTS:ConnectionManager DTS:ConnectionString="Data Source=localhost;Initial Catalog=Shop;Provider=SQLNCLI11.1;Integrated Security=SSPI;" /></DTS:ObjectData></DTS:ConnectionManager>
        </DTS:ConnectionManagers>
        <DTS:Executables>
        <DTS:Executable DTS:refId="Package\D" DTS:CreationName="Microsoft.Pipeline" DTS:DTSID="{33333333-0000-0000-0000-000000000071}" DTS:ExecutableType="Microsoft.Pipeline" DTS:ObjectName="D">
        <DTS:ObjectData><pipeline version="1"><components>
        <component refId="Package\D\Src" componentClassID="Microsoft.OLEDBSource" name="Src"><properties><property dataType="System.String" name="SqlCommand">SELECT Id, Stamp FROM dbo.Events</property><property dataType="System.Int32" name="AccessMode">2</property></properties><connections><connection refId="Package\D\Src.Connections[OleDbConnection]" connectionManagerID="{22222222-0000-0000-0000-000000000071}:external" connectionManagerRefId="Package.ConnectionManagers[Shop]" name="OleDbConnection" /></connections><outputs><output refId="Package\D\Src.Outputs[Out]" name="Out"><outputColumns><outputColumn refId="Package\D\Src.Outputs[Out].Columns[Id]" dataType="i4" lineageId="Package\D\Src.Outputs[Out].Columns[Id]" name="Id" /><outputColumn refId="Package\D\Src.Outputs[Out].Columns[Stamp]" dataType="dbTimeStamp" lineageId="Package\D\Src.Outputs[Out].Columns[Stamp]" name="Stamp" /></outputColumns></output></outputs></component>
        <component refId="Package\D\Convert" componentClassID="Microsoft.DataConvert" name="Convert"><inputs><input refId="Package\D\Convert.Inputs[In]" name="In"><inputColumns><inputColumn refId="Package\D\Convert.Inputs[In].Columns[Stamp]" cachedDataType="dbTimeStamp" cachedName="Stamp" lineageId="Package\D\Src.Outputs[Out].Columns[Stamp]" /></inputColumns></input></inputs><outputs><output refId="Package\D\Convert.Outputs[Out]" name="Out"><outputColumns><outputColumn refId="Package\D\Convert.Outputs[Out].Columns[StampTz]" dataType="dbTimeStampOffset" scale="7" lineageId="Package\D\Convert.Outputs[Out].Columns[StampTz]" name="StampTz"><properties><property dataType="System.Int32" name="SourceInputColumnLineageID">#{Package\D\Src.Outputs[Out].Columns[Stamp]}</property></properties></outputColumn></outputColumns></output></outputs></component>
        </components><paths>
        <path refId="Package\D.Paths[p0]" endId="Package\D\Convert.Inputs[In]" name="p0" startId="Package\D\Src.Outputs[Out]" />
        </paths></pipeline></DTS:ObjectData>
        </DTS:Executable>
        </DTS:Executables>
        </DTS:Executable>
        """;

    // DT_DBTIMESTAMPOFFSET keeps its date and offset: the Data Conversion casts to TIMESTAMPTZ, not to TIMETZ (no Snowflake type).
    [Fact]
    public async Task DataConversion_ToTimestampOffsetCastsToTimestampTz()
    {
        // The table script defines dbo.Events with Stamp as DATETIME, the same table and columns
        // that the package's source query selects.
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        // The package goes in its own folder, apart from the SQL input; only that folder is named
        // in EtlReplatformSourcesPath.
        var etl = Directory.CreateDirectory(Path.Combine(root, "etl")).FullName;
        var output = Path.Combine(root, "out");
        File.WriteAllText(Path.Combine(input, "events.sql"), "CREATE TABLE dbo.Events (Id INT, Stamp DATETIME);\n");
        // The file name Stamps matches the package's ObjectName, and the expected output path
        // below is built from that name.
        File.WriteAllText(Path.Combine(etl, "Stamps.dtsx"), ConvertPackage);

        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        // All parameter values are strings, so EtlArrange is passed as "true".
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true",
        }));
        Assert.True(result.Ok, result.Error?.Message);

        // Example of how the path is built: the package name Stamps gives the Stamps folder. Its
        // lowercased name joined to the data flow's name D gives stamps_D. The component name
        // Convert with the int_ prefix gives the model file under models/intermediate.
        var model = File.ReadAllText(Path.Combine(output, "Output", "SnowConvert", "ETL", "Stamps", "stamps_D", "models", "intermediate", "int_Convert.sql"));
        // TIMETZ is not a substring of TIMESTAMPTZ, so the two checks do not clash. The second one
        // separately rules out a time-only cast anywhere in the model.
        Assert.Contains("TIMESTAMPTZ", model);
        Assert.DoesNotContain("TIMETZ", model);
    }
}
