// Tests of the Python symbol table (121) as the program loads it: 069's symbol-table task parses each file
// with PythonParser.Parse(content, packageName), builds new PySymbolTable(repository, timeout, logger, ...)
// and calls LoadSources(sources, dump, outputPath); the symbol loaders are found through MEF in the
// application folder (PySymbolTable composes them from an ApplicationCatalog).
using Snowflake.SnowConvert.Python.Parser;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace PythonScala.Tests;

// The application folder is process-wide: the tests that point it at a copy run one at a time.
[Collection("Application folder")]
public class PySymbolTableTests
{
    [Fact]
    public void ModuleWithFunctionAndClassLoadsTheirSymbols()
    {
        const string code = "def add(a, b=1):\n    return a + b\n\nclass Job:\n    name = 'etl'\n\n    def run(self):\n        return 1\n\njob = Job()\n";
        var source = PythonParser.Parse(code, "etl.jobs");
        Assert.Empty(source.Errors);

        var work = Directory.CreateTempSubdirectory("pysymtab").FullName;
        var appFolder = Directory.CreateDirectory(Path.Combine(work, "app")).FullName;
        var baseDirectory = AppContext.GetData("APP_CONTEXT_BASE_DIRECTORY");
        try
        {
            // The application folder of the program holds the product's assemblies; the test folder also holds
            // the test platform's, which MEF cannot read, so the catalog is pointed at a copy of the product's.
            foreach (var dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll")
                         .Where(f => Path.GetFileName(f) is var n && (n.StartsWith("Snowflake.") || n.StartsWith("Zenletia.") || n.StartsWith("Miberia."))))
            {
                File.Copy(dll, Path.Combine(appFolder, Path.GetFileName(dll)));
            }
            AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", appFolder + Path.DirectorySeparatorChar);

            // The symbol table's own in-memory repository (the one its dump uses: 007's storage stub).
            var repository = DumpUtils.GetDumpRepository();
            // The first commit holds no prepopulated library symbols (Assets/*.json), so none are loaded.
            var table = new PySymbolTable(repository, TimeSpan.MaxValue, null, false, false, loadStdLibs: false, usePrepopulated: false);
            var programs = table.LoadSources(new[] { source }, false, null);

            Assert.Single(programs);
            var resolver = table.Context.SymbolResolver;
            var add = Assert.IsType<PyFunctionSymbol>(resolver.GetSymbolFromRoot("etl.jobs.add"));
            Assert.Equal(Origin.Source, add.Origin);
            Assert.Equal("etl.jobs", add.PackageName);
            Assert.IsType<PyParameterSymbol>(resolver.GetSymbolFromRoot("etl.jobs.add.a"));
            Assert.IsType<PyParameterSymbol>(resolver.GetSymbolFromRoot("etl.jobs.add.b"));

            var job = Assert.IsType<PyClassSymbol>(resolver.GetSymbolFromRoot("etl.jobs.Job"));
            Assert.Equal(PySymbolKind.Class, job.Kind);
            Assert.IsType<PyFunctionSymbol>(resolver.GetSymbolFromRoot("etl.jobs.Job.run"));
            Assert.IsType<PyVariableSymbol>(resolver.GetSymbolFromRoot("etl.jobs.Job.name"));

            // The instance's type is inferred from the class it calls.
            var instance = Assert.IsType<PyVariableSymbol>(resolver.GetSymbolFromRoot("etl.jobs.job"));
            Assert.Equal("etl.jobs.Job", instance.TypeFullName);
            Assert.Null(resolver.GetSymbolFromRoot("etl.jobs.missing"));
            Assert.Empty(table.ErrorList);
        }
        finally
        {
            AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", baseDirectory);
            Directory.Delete(work, true);
        }
    }

    [Fact]
    public void RelativeWildcardImportInPackageInitLoadsWithoutError()
    {
        // A package's __init__ module takes everything from its own package.
        var table = Load("from . import *\n\nlimit = 10\n", "etl.sub.__init__");
        Assert.Empty(table.ErrorList);
    }

    [Fact]
    public void ClassDerivedFromImportedClassOfTheSameNameLoadsWithoutError()
    {
        // The base is renamed after its import source in the first pass; the second pass looks it up by that name too.
        var table = Load("from lib import Job\n\nclass Job(Job):\n    pass\n", "etl.jobs");
        Assert.IsType<PyClassSymbol>(table.Context.SymbolResolver.GetSymbolFromRoot("etl.jobs.Job"));
        Assert.Empty(table.ErrorList);
    }

    // Loads one source as the first test does, with the catalog pointed at a copy of the product's assemblies.
    private static PySymbolTable Load(string code, string packageName)
    {
        var source = PythonParser.Parse(code, packageName);
        Assert.Empty(source.Errors);
        var work = Directory.CreateTempSubdirectory("pysymtab").FullName;
        var appFolder = Directory.CreateDirectory(Path.Combine(work, "app")).FullName;
        var baseDirectory = AppContext.GetData("APP_CONTEXT_BASE_DIRECTORY");
        try
        {
            foreach (var dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll")
                         .Where(f => Path.GetFileName(f) is var n && (n.StartsWith("Snowflake.") || n.StartsWith("Zenletia.") || n.StartsWith("Miberia."))))
            {
                File.Copy(dll, Path.Combine(appFolder, Path.GetFileName(dll)));
            }
            AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", appFolder + Path.DirectorySeparatorChar);
            var table = new PySymbolTable(DumpUtils.GetDumpRepository(), TimeSpan.MaxValue, null, false, false, loadStdLibs: false, usePrepopulated: false);
            Assert.Single(table.LoadSources(new[] { source }, false, null));
            return table;
        }
        finally
        {
            AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", baseDirectory);
            Directory.Delete(work, true);
        }
    }
}
