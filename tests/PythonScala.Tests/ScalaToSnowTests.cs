// Test of the Scala-to-Snowpark converter (035) as 006's TransformationsTask runs it: the "Scala->Snow" replacers
// over a parsed Scala file whose symbols the symbol table (016) loaded, with a PySclReplacerContext (050).
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Functions;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Scopes;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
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
        var output = Convert(ScalaParserTests.Parse(ScalaParserTests.SparkJob), resolver =>
        {
            // The method's scope is the function symbol the loader named by its signature.
            Assert.True(resolver.OpenScope("SalesJob") && resolver.OpenScope("main(_Unresolved.Array[String])"));
            resolver.CloseScope();
            resolver.CloseScope();
        }).SclPrettyPrint();
        Assert.Contains("import com.snowflake.snowpark_extensions.Extensions._", output);
        Assert.Contains(".groupBy(\"region\")", output);
    }

    [Fact]
    public void MemberAccessIsRenamedByTheMappingOfItsCleanedFullName()
    {
        // make() gives a Box[Int], so total resolves as Box[T].total and size as Box[T].size(): the mapping keys
        // name them without type parameters and arguments, as 006's SclLoadMappingsTask loads them.
        var source = ScalaParserTests.Parse("class Box[T] {\n  def size(): Int = 0\n  val total: Int = 0\n}\n"
            + "object Box {\n  def make(): Box[Int] = new Box[Int]()\n}\n"
            + "object Job {\n  def main(args: Array[String]): Unit = {\n"
            + "    val n = Box.make().size\n    val t = Box.make().total\n  }\n}\n");
        var rule = new SclTailExprDotIdReplacer();
        rule.RuleMappings.AddMapping("Box.size", "Box.count");
        rule.RuleMappings.AddMapping("Box.total", "Box.sum");

        var output = Convert(source, null, rule).SclPrettyPrint();

        Assert.Contains("val n = Box.make().count", output);
        Assert.Contains("val t = Box.make().sum", output);
    }

    /// <summary>
    /// Runs the "Scala->Snow" replacers, and the mapping rules given (exported as 102's LoadMappingsTask exports
    /// them), over the source, with the symbols of a Scala source loaded, after checkResolver has looked at its
    /// resolver; gives the converted tree.
    /// </summary>
    private static Compound Convert(AstSource source, Action<ISclSymbolResolver> checkResolver, params IExtensibleAstDelegate[] rules)
    {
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
            table.LoadSourceSymbols(Path.Combine(work, "sales"), new[] { source },
                false, null, Microsoft.Extensions.Logging.Abstractions.NullLogger.Instance);
            var resolver = (ISclSymbolResolver)table.CreateSymbolResolver();
            resolver.Source = source;

            using var container = new CompositionContainer(new AssemblyCatalog(typeof(SclUnitReplacer).Assembly));
            var batch = new CompositionBatch();
            foreach (var rule in rules)
                AttributedModelServices.AddExportedValue(batch, "Scala->Snow", rule);
            container.Compose(batch);
            var visitors = new TransformationVisitors(container);
            var builder = source.ToBuilder();
            var ctx = new PySclReplacerContext
            {
                TransformationVisitors = visitors, CurrentFileName = source.Name, CurrentFileLocator = source.GetLocatorToken(),
                SclSymbolResolver = resolver, ConversionStatusData = new ConversionStatusData(), ItemInstance = builder,
                NotebookCellLocationDecoration = builder.GetDecoration<(int, int, int, int)>(638580215149252970L),
            };
            checkResolver?.Invoke(resolver);
            Assert.True(visitors.GetReplacer<PySclReplacerContext>("Scala->Snow", Traversal.PreOrder).Execute(builder, ctx, true));
            return builder.Root;
        }
        finally
        {
            AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", baseDirectory);
            Directory.Delete(work, true);
        }
    }
}
