// The Scala symbol table (016) loading a package object, as 006's symbol-table task loads a parsed
// file (LoadSourceSymbols): the package object's symbol belongs to its enclosing package.
using Snowflake.SnowConvert.Scala.SymbolTable;
using Zenletia.Common.AST;

namespace PythonScala.Tests;

/// <summary>
/// Shares the application-folder collection because the test sets APP_CONTEXT_BASE_DIRECTORY for
/// the whole process.
/// </summary>
[Collection("Application folder")]
public class SclPackageObjectTests
{
    [Fact]
    public void PackageObjectBelongsToItsEnclosingPackage()
    {
        // The package clause puts the file in com.acme, and the package object sales is declared
        // inside it.
        var source = ScalaParserTests.Parse("package com.acme\n\n"
            + "package object sales {\n"
            + "  val region = \"north\"\n"
            + "}\n");
        Assert.Empty(source.Errors);

        var work = Directory.CreateTempSubdirectory("scalapkgobj").FullName;
        var appFolder = Directory.CreateDirectory(Path.Combine(work, "app")).FullName;
        var baseDirectory = AppContext.GetData("APP_CONTEXT_BASE_DIRECTORY");
        try
        {
            foreach (var dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll")
                         .Where(f => Path.GetFileName(f) is var n && (n.StartsWith("Snowflake.") || n.StartsWith("Zenletia.") || n.StartsWith("Miberia."))))
                File.Copy(dll, Path.Combine(appFolder, Path.GetFileName(dll)));
            AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", appFolder + Path.DirectorySeparatorChar);
            var table = new SclSymbolTable(DumpUtils.GetDumpRepository(), null, TimeSpan.MaxValue);
            // The path passed here is the load location under the temporary folder that finally
            // deletes.
            table.LoadSourceSymbols(Path.Combine(work, "sales"), new AstSource[] { source }, false, null,
                Microsoft.Extensions.Logging.Abstractions.NullLogger.Instance);

            // The object is looked up by its full name, the enclosing package plus the object's
            // own name.
            var sales = Assert.IsAssignableFrom<ISclSymbol>(
                table.LoaderContext.SymbolResolver.GetSymbolFromFullName("com.acme.sales"));

            // PackageName is the enclosing package, com.acme, not the package object's own full
            // name com.acme.sales.
            Assert.Equal("com.acme", sales.PackageName);
        }
        finally
        {
            AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", baseDirectory);
            // Deleting the folder also removes the copied assemblies.
            Directory.Delete(work, true);
        }
    }
}
