// Tests of the Scala symbol table (016) as the program loads it: 006's symbol-table task parses each file with
// new ScalaParser(params).Parse(path, buffer), builds new SclSymbolTable(repository, logger, timeout) and loads
// the sources (LoadSourceSymbols); the symbol loaders are found through MEF in the application folder.
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using Zenletia.Common.AST;

namespace PythonScala.Tests;

// The application folder is process-wide: the tests that point it at a copy run one at a time.
[Collection("Application folder")]
public class SclSymbolTableTests
{
    [Fact]
    public void SparkJobLoadsItsCaseClassObjectAndMethod()
    {
        var source = ScalaParserTests.Parse(ScalaParserTests.SparkJob);
        Assert.Empty(source.Errors);

        var work = Directory.CreateTempSubdirectory("scalasymtab").FullName;
        var appFolder = Directory.CreateDirectory(Path.Combine(work, "app")).FullName;
        var baseDirectory = AppContext.GetData("APP_CONTEXT_BASE_DIRECTORY");
        try
        {
            // As for the Python symbol table: MEF reads a copy of the product's assemblies only.
            foreach (var dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll")
                         .Where(f => Path.GetFileName(f) is var n && (n.StartsWith("Snowflake.") || n.StartsWith("Zenletia.") || n.StartsWith("Miberia."))))
            {
                File.Copy(dll, Path.Combine(appFolder, Path.GetFileName(dll)));
            }
            AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", appFolder + Path.DirectorySeparatorChar);

            var table = new SclSymbolTable(DumpUtils.GetDumpRepository(), null, TimeSpan.MaxValue);
            table.LoadSourceSymbols(Path.Combine(work, "sales"), new AstSource[] { source }, false, null,
                Microsoft.Extensions.Logging.Abstractions.NullLogger.Instance);

            var resolver = table.LoaderContext.SymbolResolver;
            var sale = Assert.IsAssignableFrom<ISclSymbol>(resolver.GetSymbolFromFullName("Sale"));
            Assert.Equal(SclSymbolKind.Class, sale.Kind);
            Assert.Equal(Origin.Source, sale.Origin);
            Assert.Equal(SclSymbolKind.Object, resolver.GetSymbolFromFullName("SalesJob").Kind);
            Assert.IsType<SclUnresolvedSymbol>(resolver.GetSymbolFromFullName("Missing"));
        }
        finally
        {
            AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", baseDirectory);
            Directory.Delete(work, true);
        }
    }
}
