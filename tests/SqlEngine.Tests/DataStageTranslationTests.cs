/*
 * DataStage jobs go through the engine here the same way the SQL scripts do. ConvertAsync writes
 * one .dsx export into a fresh ETL folder and one SQL Server table script into the input folder,
 * then runs the engine with the SqlServer processor active and ETL arrangement on. It returns the
 * folder where the job's intermediate models should be, without checking that it exists. Each test
 * builds a .dsx from the shared Header and a job block, calls ConvertAsync once, and then reads
 * one generated file. xUnit makes a new instance for each test, so each test gets its own temp
 * root, and Dispose removes that root.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Controller;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.Etl;

namespace SqlEngine.Tests;

// DataStage jobs converted through the engine, as EtlConversionTests.Controller_ConvertsADataStageJob does.
public sealed class DataStageTranslationTests : IDisposable
{
    /// <summary>
    /// The directory is created in the field initializer, so each test instance gets its own unique
    /// directory. The input, ETL, output and the .scai registry folders are all placed under it.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("sqlengine-datastage-").FullName;

    /// <summary>
    /// The recursive delete removes in, etl, out and .scai in one call. xUnit runs it even when an
    /// assertion has failed.
    /// </summary>
    public void Dispose() => Directory.Delete(root, recursive: true);

    /// <summary>
    /// The returned value is a path, not file contents. The Shop segment is the same text that
    /// Header gives as ToolInstanceID, and it is also the prefix in the registry name checked
    /// below.
    /// </summary>
    private async Task<string> ConvertAsync(string jobName, string dsx)
    {
        var input = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
        // The .dsx files go in a folder of their own, which is passed as EtlReplatformSourcesPath.
        // This keeps them apart from the SQL input folder.
        var etl = Directory.CreateDirectory(Path.Combine(root, "etl")).FullName;
        var output = Path.Combine(root, "out");
        // The assertions never read anything converted from this table script. It only gives the
        // SQL side of the run an input file.
        File.WriteAllText(Path.Combine(input, "customers.sql"), "CREATE TABLE dbo.Customers (Id INT);\n");
        // The file is named after jobName. The first two tests pass the same text as the DSJOB
        // Identifier, but the shared-container test uses a name unrelated to its block.
        File.WriteAllText(Path.Combine(etl, jobName + ".dsx"), dsx);

        // The using declaration disposes the controller when ConvertAsync returns, which is after
        // the execution has been awaited.
        using var controller = ControllerBuilder.BuildController("dev", new StartupOptions(), throwCodeProcessorExceptions: true, skipLicenseValidation: true);
        var engine = new ConversionEngineService(controller, NullLogger<ConversionEngineService>.Instance, new EtlFileClassifier());
        // If activation fails, the test stops here and no execution is attempted.
        Assert.True(engine.ActivateCodeProcessor(SourceDialect.SqlServer).Ok);
        // ProjectPath is root, which is why the shared-container test finds code-units.json under
        // root/.scai.
        var result = await engine.ValidateAndExecuteAsync(engine.CreateExecutionParameters(input, output, new Dictionary<string, string>
        {
            ["SourceLanguage"] = "SqlServer", ["EtlReplatformSourcesPath"] = etl, ["EtlArrange"] = "true", ["ProjectPath"] = root,
        }));
        // The engine's error message becomes the assertion message, so a failed run shows the
        // reason instead of just false.
        Assert.True(result.Ok, result.Error?.Message);
        // Nothing checks this layout. If the engine writes elsewhere, the later File.ReadAllText
        // throws and the test fails there.
        return Path.Combine(output, "Output", "SnowConvert", "ETL", "Shop", "jobs", "parallel", jobName, "models", "intermediate");
    }

    /// <summary>
    /// The blank line before the closing quotes makes the raw literal end with one newline after
    /// END HEADER. This way the concatenated BEGIN DSJOB starts on its own line. The closing
    /// delimiter's column strips the indentation.
    /// </summary>
    private const string Header = """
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

        """;

    // A Sort stage keyed on a column named ORDER (a reserved word, so the passed-through column is quoted):
    // the ORDER BY must name the same quoted column.
    [Fact]
    public async Task SortOnAReservedWordColumnQuotesTheOrderBy()
    {
        // The stages form a chain, Orders_In to Sort_Orders to Orders_Out. Each link is a pair of
        // pins whose Partner fields name the other stage and pin. The key subrecord names ORDER
        // and ends in desc, which is the source of the expected DESC.
        var models = await ConvertAsync("SortOrders", Header + """
            BEGIN DSJOB
               Identifier "SortOrders"
               BEGIN DSRECORD
                  Identifier "ROOT"
                  OLEType "CJobDefn"
                  Name "SortOrders"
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
                     Name "ORDER"
                     SqlType "4"
                     Precision "10"
                  END DSSUBRECORD
                  BEGIN DSSUBRECORD
                     Name "AMOUNT"
                     SqlType "4"
                     Precision "10"
                  END DSSUBRECORD
               END DSRECORD
               BEGIN DSRECORD
                  Identifier "V0S1"
                  OLEType "CCustomStage"
                  Name "Sort_Orders"
                  InputPins "V0S1P1"
                  OutputPins "V0S1P2"
                  StageType "PxSort"
                  BEGIN DSSUBRECORD
                     Name "key"
                     Value "\(1)key\(2)ORDER\(3)asc\\desc\(4)desc"
                  END DSSUBRECORD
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
                     Name "ORDER"
                     SqlType "4"
                     Precision "10"
                  END DSSUBRECORD
                  BEGIN DSSUBRECORD
                     Name "AMOUNT"
                     SqlType "4"
                     Precision "10"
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
                     Value "/data/orders_sorted.ds"
                  END DSSUBRECORD
               END DSRECORD
            END DSJOB
            """);

        // The model file is named int_ followed by the Sort stage's Name.
        var sql = File.ReadAllText(Path.Combine(models, "int_Sort_Orders.sql"));
        // The expected text has the double-quoted identifier, so an unquoted ORDER BY ORDER DESC
        // fails this check.
        Assert.Contains("ORDER BY \"ORDER\" DESC", sql);
    }

    // A full outer Join whose output pin declares no columns passes every link's columns on: the key must
    // come from whichever link has the row, not from the first link alone (NULL for rows only the second has).
    [Fact]
    public async Task FullOuterJoinTakesTheKeyFromEitherLink()
    {
        // Two PxDataSet sources feed Join_Orders on pins V0S2P1 and V0S2P2, and both carry ID. The
        // join's output pin V0S2P3 has no column subrecords. The key subrecord names ID.
        var models = await ConvertAsync("JoinOrders", Header + """
            BEGIN DSJOB
               Identifier "JoinOrders"
               BEGIN DSRECORD
                  Identifier "ROOT"
                  OLEType "CJobDefn"
                  Name "JoinOrders"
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
                  Name "lnk_a"
                  Partner "V0S2|V0S2P1"
                  BEGIN DSSUBRECORD
                     Name "dataset"
                     Value "/data/orders.ds"
                  END DSSUBRECORD
                  BEGIN DSSUBRECORD
                     Name "ID"
                     SqlType "4"
                     Precision "10"
                  END DSSUBRECORD
                  BEGIN DSSUBRECORD
                     Name "AMOUNT"
                     SqlType "4"
                     Precision "10"
                  END DSSUBRECORD
               END DSRECORD
               BEGIN DSRECORD
                  Identifier "V0S1"
                  OLEType "CCustomStage"
                  Name "Customers_In"
                  OutputPins "V0S1P1"
                  StageType "PxDataSet"
               END DSRECORD
               BEGIN DSRECORD
                  Identifier "V0S1P1"
                  OLEType "CCustomOutput"
                  Name "lnk_b"
                  Partner "V0S2|V0S2P2"
                  BEGIN DSSUBRECORD
                     Name "dataset"
                     Value "/data/customers.ds"
                  END DSSUBRECORD
                  BEGIN DSSUBRECORD
                     Name "ID"
                     SqlType "4"
                     Precision "10"
                  END DSSUBRECORD
                  BEGIN DSSUBRECORD
                     Name "CNAME"
                     SqlType "12"
                     Precision "50"
                  END DSSUBRECORD
               END DSRECORD
               BEGIN DSRECORD
                  Identifier "V0S2"
                  OLEType "CCustomStage"
                  Name "Join_Orders"
                  InputPins "V0S2P1|V0S2P2"
                  OutputPins "V0S2P3"
                  StageType "PxJoin"
                  BEGIN DSSUBRECORD
                     Name "operator"
                     Value "fullouterjoin"
                  END DSSUBRECORD
                  BEGIN DSSUBRECORD
                     Name "key"
                     Value "\(1)key\(2)ID\(3)0"
                  END DSSUBRECORD
               END DSRECORD
               BEGIN DSRECORD
                  Identifier "V0S2P1"
                  OLEType "CCustomInput"
                  Name "lnk_a"
                  Partner "V0S0|V0S0P1"
                  LinkType "1"
               END DSRECORD
               BEGIN DSRECORD
                  Identifier "V0S2P2"
                  OLEType "CCustomInput"
                  Name "lnk_b"
                  Partner "V0S1|V0S1P1"
                  LinkType "1"
               END DSRECORD
               BEGIN DSRECORD
                  Identifier "V0S2P3"
                  OLEType "CCustomOutput"
                  Name "lnk_out"
                  Partner "V0S3|V0S3P1"
               END DSRECORD
               BEGIN DSRECORD
                  Identifier "V0S3"
                  OLEType "CCustomStage"
                  Name "Orders_Out"
                  InputPins "V0S3P1"
                  StageType "PxDataSet"
               END DSRECORD
               BEGIN DSRECORD
                  Identifier "V0S3P1"
                  OLEType "CCustomInput"
                  Name "lnk_out"
                  Partner "V0S2|V0S2P3"
                  BEGIN DSSUBRECORD
                     Name "dataset"
                     Value "/data/orders_joined.ds"
                  END DSSUBRECORD
               END DSRECORD
            END DSJOB
            """);

        // The model is named after the Join stage, Join_Orders.
        var sql = File.ReadAllText(Path.Combine(models, "int_Join_Orders.sql"));
        // For an ID present only in lnk_b, say 7, lnk_a.ID is NULL and COALESCE yields 7. For an
        // ID present in both or only in lnk_a, lnk_a.ID is used.
        Assert.Contains("COALESCE(lnk_a.ID, lnk_b.ID) AS ID", sql);
    }

    // A parallel shared container whose ROOT record names it SC_Clean while its block Identifier is SC_Clean_v2: the
    // registry names the unit by the ROOT name, as it names a job and as the arranged file is named.
    [Fact]
    public async Task SharedContainerIsRegisteredByItsRootName()
    {
        // The returned models path is ignored, because this block holds only a ROOT record and no
        // stages. Only the registry written under ProjectPath is checked.
        await ConvertAsync("Shared", Header + """
            BEGIN DSSHAREDCONTAINER
               Identifier "SC_Clean_v2"
               BEGIN DSRECORD
                  Identifier "ROOT"
                  OLEType "CContainerView"
                  Name "SC_Clean"
                  JobType "3"
               END DSRECORD
            END DSSHAREDCONTAINER
            """);

        // root/.scai is there because ConvertAsync passes root as ProjectPath.
        var registry = File.ReadAllText(Path.Combine(root, ".scai", "registry", "code-units.json"));
        // The expected text has no spaces around the colon, so it only matches compactly written
        // JSON. The name is the header's ToolInstanceID, a dot, and the ROOT Name, not
        // SC_Clean_v2.
        Assert.Contains("\"name\":\"Shop.SC_Clean\"", registry);
    }
}
