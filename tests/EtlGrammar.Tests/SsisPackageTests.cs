// An SSIS package (.dtsx: a connection manager, an Execute SQL task, a data flow OLE DB source -> Derived
// Column -> OLE DB destination, a precedence constraint) read the ways the program reads it: into the
// package model (037) by the DTSX loader (129) with the Derived Column expression parsed by the SSIS
// expression parser (195), and into the SSIS inventory (067) that the task manager runs.
using Miberia.Snow.Assessment.AssessmentMode.Calculators;
using Miberia.Snow.SSISInventory;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.SsisExpr.AST;
using Snowflake.SnowConvert.SsisExpr.Parser;
using Zenletia.Common.Store;

namespace EtlGrammar.Tests;

public sealed class SsisPackageTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary folder, which Dispose deletes.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory("ssis-").FullName;

    public void Dispose() => Directory.Delete(folder, recursive: true);

    /// <summary>
    /// The test exports are read from the Data folder next to the test assembly.
    /// </summary>
    private static string Data(string name) => Path.Combine(AppContext.BaseDirectory, "Data", name);

    [Fact]
    public void PackageReadsIntoTheModelWithItsExpressionParsed()
    {
        // The loaded item's Root is cast to the package executable the model assertions walk.
        Assert.True(new DtsxParser().Load(Data("Load.dtsx"), default(LoadContext), out var result));
        var package = (DtsxExecutable)((DtsxSource)result.Item).Root;

        Assert.Equal("Sales", Assert.Single(package.ConnectionManagers).ObjectName.Value.AsString());
        // OfType keeps only control-flow executables, in file order, which the indexes below rely
        // on.
        var tasks = package.Executables.Value.Executables.OfType<DtsxControlFlowExecutable>().ToList();
        Assert.Equal(["Truncate", "Copy"], tasks.Select(t => t.ObjectName.Value.AsString()));
        // tasks[0] is the Truncate task because the previous check fixed the order Truncate then
        // Copy.
        var sqlTask = Assert.Single(tasks[0].ObjectData.OfType<DtsxSqlTaskData>());
        Assert.Equal("TRUNCATE TABLE dbo.Customers", sqlTask.SqlStatementSource.Value.AsString());
        var constraint = Assert.Single(package.PrecedenceConstraints);
        // The constraint's From is the task's refId, Package\Truncate, not its bare name.
        Assert.Equal(@"Package\Truncate", constraint.From.Value.AsString());

        var pipeline = Assert.Single(tasks[1].ObjectData.OfType<DtsxPipeline>());
        var components = pipeline.Components.Components.ToList();
        Assert.Equal(["Microsoft.OLEDBSource", "Microsoft.DerivedColumn", "Microsoft.OLEDBDestination"],
            components.Select(c => c.ComponentClassID.Value.AsString()));
        // components[1] is the Derived Column by the order checked above; its single output has a
        // single column.
        var column = components[1].Outputs.Single().OutputColumns.Value.Columns.Single();
        var expression = column.Properties.Value.Properties.Single(p => p.Name.AsString() == "FriendlyExpression");
        // The column's FriendlyExpression text is parsed on its own, separately from the package
        // load.
        var tree = new SsisExprParser().ParseExpr(expression.TextContents.AsString(), CancellationToken.None);
        Assert.IsType<SsisExprConditionalExpr>(tree);
    }

    [Fact]
    public void InventoryListsThePackageAndReportsAMalformedOne()
    {
        var input = Directory.CreateDirectory(Path.Combine(folder, "in")).FullName;
        // Both the valid and the malformed package are copied into one input folder so a single
        // inventory run sees both.
        File.Copy(Data("Load.dtsx"), Path.Combine(input, "Load.dtsx"));
        File.Copy(Data("Broken.dtsx"), Path.Combine(input, "Broken.dtsx"));
        var handler = new SSISInventoryHandler(input, new EtlAndBiRepointingCalculator(), null);

        var output = handler.GenerateInventory(input, Path.Combine(folder, "out"));

        // Only the valid package is listed even though two files were read; the malformed one is
        // left out of Packages.
        var package = Assert.Single(handler.Packages);
        Assert.Equal(["Truncate", "Copy"], package.Tasks.Select(t => t.Name));
        Assert.Equal("TRUNCATE TABLE dbo.Customers", package.Tasks[0].SqlCommand);
        // The Copy task's data flow holds the three components: source, derived column and
        // destination.
        Assert.Equal(3, package.Tasks[1].DataFlowComponents.Count);
        Assert.Single(package.PrecedenceConstraints);
        // The malformed package shows up in the error messages by its file name instead of
        // stopping the run.
        Assert.Contains(handler.ErrorMessages, m => m.Contains("Broken.dtsx"));
        // GenerateInventory returns the folder it wrote to, and that folder must hold at least one
        // file.
        Assert.NotEmpty(Directory.GetFiles(output));
    }
}
