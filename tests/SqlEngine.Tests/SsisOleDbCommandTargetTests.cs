/*
 * Runs one SSIS package end to end through the conversion engine and checks which table its OLE DB
 * Command's model is named after. The test writes a table script and a .dtsx package into a fresh
 * temporary folder, builds a controller and an engine, activates the SQL Server processor and runs
 * it with ETL options pointing at the package folder. It then looks in the marts folder of the
 * output for a model file named after the updated table. Each test instance owns its own root
 * folder, which Dispose removes.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

public sealed class SsisOleDbCommandTargetTests : IDisposable
{
    /// <summary>
    /// A new directory with a random name after this prefix, made per instance, so tests running
    /// side by side never share input or output files.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-ssis-oledbcmd-").FullName;

    /// <summary>
    /// The recursive delete takes the in, etl and out trees with the root; a non-recursive Delete
    /// would throw, since the root is never empty by then.
    /// </summary>
    public void Dispose() => Directory.Delete(root, recursive: true);

    // A data flow reading orders and updating each one with an OLE DB Command whose UPDATE names its table through a FROM alias.
    private const string UpdatePackage = """
        <?xml version="1.0"?>
        <DTS:Executable xmlns:DTS="www.microsoft.com/SqlServer/Dts" DTS:refId="Package" DTS:CreationName="Microsoft.Package" DTS:DTSID="{11111111-0000-0000-0000-000000000072}" DTS:ExecutableType="Microsoft.Package" DTS:ObjectName="Fix">
        <DTS:ConnectionManagers>
        <DTS:ConnectionManager DTS:refId="Package.ConnectionManagers[Shop]" DTS:CreationName="OLEDB" DTS:DTSID="{22222222-0000-0000-0000-000000000072}" DTS:ObjectName="Shop"><DTS:ObjectData><DTS:ConnectionManager DTS:ConnectionString="Data Source=localhost;Initial Catalog=Shop;Provider=SQLNCLI11.1;Integrated Security=SSPI;" /></DTS:ObjectData></DTS:ConnectionManager>
        </DTS:ConnectionManagers>
        <DTS:Executables>
        <DTS:Executable DTS:refId="Package\U" DTS:CreationName="Microsoft.Pipeline" DTS:DTSID="{33333333-0000-0000-0000-000000000072}" DTS:ExecutableType="Microsoft.Pipeline" DTS:ObjectName="U">
        <DTS:ObjectData><pipeline version="1"><components>
        <component refId="Package\U\Src" componentClassID="Microsoft.OLEDBSource" name="Src"><properties><property dataType="System.String" name="SqlCommand">SELECT OrderId, Amount FROM dbo.Orders_Src</property><property dataType="System.Int32" name="AccessMode">2</property></properties><connections><connection refId="Package\U\Src.Connections[OleDbConnection]" connectionManagerID="{22222222-0000-0000-0000-000000000072}:external" connectionManagerRefId="Package.ConnectionManagers[Shop]" name="OleDbConnection" /></connections><outputs><output refId="Package\U\Src.Outputs[Out]" name="Out"><outputColumns><outputColumn refId="Package\U\Src.Outputs[Out].Columns[OrderId]" dataType="i4" lineageId="Package\U\Src.Outputs[Out].Columns[OrderId]" name="OrderId" /><outputColumn refId="Package\U\Src.Outputs[Out].Columns[Amount]" dataType="i4" lineageId="Package\U\Src.Outputs[Out].Columns[Amount]" name="Amount" /></outputColumns></output></outputs></component>
        <component refId="Package\U\Cmd" componentClassID="Microsoft.OLEDBCommand" name="Cmd"><properties><property dataType="System.String" name="SqlCommand">UPDATE o SET Amount = ? FROM dbo.Orders o WHERE o.OrderId = ?</property></properties><connections><connection refId="Package\U\Cmd.Connections[OleDbConnection]" connectionManagerID="{22222222-0000-0000-0000-000000000072}:external" connectionManagerRefId="Package.ConnectionManagers[Shop]" name="OleDbConnection" /></connections><inputs><input refId="Package\U\Cmd.Inputs[In]" name="In"><inputColumns><inputColumn refId="Package\U\Cmd.Inputs[In].Columns[Amount]" cachedDataType="i4" cachedName="Amount" externalMetadataColumnId="Package\U\Cmd.Inputs[In].ExternalColumns[Param_0]" lineageId="Package\U\Src.Outputs[Out].Columns[Amount]" /><inputColumn refId="Package\U\Cmd.Inputs[In].Columns[OrderId]" cachedDataType="i4" cachedName="OrderId" externalMetadataColumnId="Package\U\Cmd.Inputs[In].ExternalColumns[Param_1]" lineageId="Package\U\Src.Outputs[Out].Columns[OrderId]" /></inputColumns><externalMetadataColumns isUsed="True"><externalMetadataColumn refId="Package\U\Cmd.Inputs[In].ExternalColumns[Param_0]" dataType="i4" name="Param_0" /><externalMetadataColumn refId="Package\U\Cmd.Inputs[In].ExternalColumns[Param_1]" dataType="i4" name="Param_1" /></externalMetadataColumns></input></inputs></component>
        </components><paths>
        <path refId="Package\U.Paths[p0]" endId="Package\U\Cmd.Inputs[In]" name="p0" startId="Package\U\Src.Outputs[Out]" />
        </paths></pipeline></DTS:ObjectData>
        </DTS:Executable>
        </DTS:Executables>
        </DTS:Executable>
        """;

    // "UPDATE o ... FROM dbo.Orders o" updates dbo.Orders: the command's model is named after that table, not after the alias.
    [Fact]
    public async Task OleDbCommand_UpdateThroughAFromAliasTargetsTheAliasedTable()
    {
        // The input folder holds only SQL scripts; the package goes in a separate folder so it is
        // found through the ETL option, not read as SQL.
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        var etl = Directory.CreateDirectory(Path.Combine(root, "etl")).FullName;
        var output = Path.Combine(root, "out");
        // Declares dbo.Orders with the OrderId and Amount columns the package's source and command
        // use, so the command's target table exists in the converted code.
        File.WriteAllText(Path.Combine(input, "orders.sql"), "CREATE TABLE dbo.Orders (OrderId INT, Amount INT);\n");
        // The package's ObjectName "Fix" and its pipeline task "U" both appear in the marts path
        // checked below.
        File.WriteAllText(Path.Combine(etl, "Fix.dtsx"), UpdatePackage);

        // The using declaration disposes the controller when the test method returns, after the
        // awaited run has finished.
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        // Checking activation first makes a failed activation fail here, before any execution
        // parameters are built.
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        // The options are plain strings: the ETL sources path names the etl folder, and EtlArrange
        // is passed as the text "true".
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true",
        }));
        // The failure message is the error's text, or null when the result carries no Error.
        Assert.True(result.Ok, result.Error?.Message);

        var marts = Path.Combine(output, "Output", "SnowConvert", "ETL", "Fix", "fix_U", "models", "marts");
        // On failure the message lists the files actually in marts, so a wrongly named model such
        // as o.sql shows up in the test output.
        Assert.True(File.Exists(Path.Combine(marts, "Orders.sql")), string.Join(", ", Directory.GetFiles(marts)));
        // Checked as well because both an Orders model and an alias-named model could be written,
        // and the check above alone would still pass.
        Assert.False(File.Exists(Path.Combine(marts, "o.sql")));
    }
}
