// Test of the Scala-to-Snowpark converter (035) as 006's TransformationsTask runs it: the "Scala->Snow" replacers
// over a parsed Scala file whose symbols the symbol table (016) loaded, with a PySclReplacerContext (050).
using System.ComponentModel.Composition.Hosting;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Scopes;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;

namespace PythonScala.Tests;

// The application folder is process-wide: the tests that point it at a copy run one at a time.
[Collection("Application folder")]
public class ScalaToSnowTests
{
    [Fact]
    public void SparkJobGetsTheSnowparkImportsAndItsMethodScopeOpens()
    {
        var source = ScalaParserTests.Parse(ScalaParserTests.SparkJob);
        var work = Directory.CreateTempSubdirectory("scalatosnow").FullName;
        var appFolder = Directory.CreateDirectory(Path.Combine(work, "app")).FullName;
        var baseDirectory = AppContext.GetData("APP_CONTEXT_BASE_DIRECTORY");
        try
        {
            // As in SclSymbolTableTests: MEF reads a copy of the product's assemblies only.
            foreach (var dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll")
                         .Where(f => Path.GetFileName(f) is var n && (n.StartsWith("Snowflake.") || n.StartsWith("Zenletia.") || n.StartsWith("Miberia."))))
                File.Copy(dll, Path.Combine(appFolder, Path.GetFileName(dll)));
            AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", appFolder + Path.DirectorySeparatorChar);
            var table = new SclSymbolTable(DumpUtils.GetDumpRepository(), null, TimeSpan.MaxValue);
            table.LoadSourceSymbols(Path.Combine(work, "sales"), new AstSource[] { source }, false, null,
                Microsoft.Extensions.Logging.Abstractions.NullLogger.Instance);
            var resolver = (ISclSymbolResolver)table.CreateSymbolResolver();
            resolver.Source = source;

            using var container = new CompositionContainer(new AssemblyCatalog(typeof(SclUnitReplacer).Assembly));
            var visitors = new TransformationVisitors(container);
            var builder = source.ToBuilder();
            var ctx = new PySclReplacerContext
            {
                TransformationVisitors = visitors, CurrentFileName = source.Name, CurrentFileLocator = source.GetLocatorToken(),
                SclSymbolResolver = resolver, ConversionStatusData = new ConversionStatusData(), ItemInstance = builder,
                NotebookCellLocationDecoration = builder.GetDecoration<(int, int, int, int)>(638580215149252970L),
            };
            // The method's scope is the function symbol the loader named by its signature.
            Assert.True(resolver.OpenScope("SalesJob") && resolver.OpenScope("main(_Unresolved.Array[String])"));
            resolver.CloseScope();
            resolver.CloseScope();

            Assert.True(visitors.GetReplacer<PySclReplacerContext>("Scala->Snow", Traversal.PreOrder).Execute(builder, ctx, true));
            var output = builder.Root.SclPrettyPrint();
            Assert.Contains("import com.snowflake.snowpark_extensions.Extensions._", output);
            Assert.Contains(".groupBy(\"region\")", output);
        }
        finally
        {
            AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", baseDirectory);
            Directory.Delete(work, true);
        }
    }
}
