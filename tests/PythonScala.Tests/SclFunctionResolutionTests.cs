// The Scala symbol table (016) resolving a call to a function with a varargs parameter, as the
// Scala-to-Snowpark replacers ask its resolver (GetFunctionSymbol) after LoadSourceSymbols.
using Snowflake.SnowConvert.Scala.SymbolTable;
using Zenletia.Common.AST;

namespace PythonScala.Tests;

/// <summary>
/// Joins the collection of tests that repoint the process-wide APP_CONTEXT_BASE_DIRECTORY, so this
/// test never runs while another one has it changed.
/// </summary>
[Collection("Application folder")]
public class SclFunctionResolutionTests
{
    [Fact]
    public void CallWithoutVarargsArgumentsResolvesToTheVarargsFunction()
    {
        // Util declares a single pad function with a fixed String parameter followed by a String*
        // varargs parameter.
        var source = ScalaParserTests.Parse("object Util {\n"
            + "  def pad(s: String, parts: String*): String = s\n"
            + "}\n");
        Assert.Empty(source.Errors);

        // One temporary folder holds both the copied application folder and the load path, so the
        // delete in finally removes everything the test made.
        var work = Directory.CreateTempSubdirectory("scalavarargs").FullName;
        var appFolder = Directory.CreateDirectory(Path.Combine(work, "app")).FullName;
        // The current value is kept so finally can put it back after the test has pointed it at
        // the copy.
        var baseDirectory = AppContext.GetData("APP_CONTEXT_BASE_DIRECTORY");
        try
        {
            foreach (var dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll")
                         .Where(f => Path.GetFileName(f) is var n && (n.StartsWith("Snowflake.") || n.StartsWith("Zenletia.") || n.StartsWith("Miberia."))))
                File.Copy(dll, Path.Combine(appFolder, Path.GetFileName(dll)));
            AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", appFolder + Path.DirectorySeparatorChar);
            var table = new SclSymbolTable(DumpUtils.GetDumpRepository(), null, TimeSpan.MaxValue);
            table.LoadSourceSymbols(Path.Combine(work, "util"), new AstSource[] { source }, false, null,
                Microsoft.Extensions.Logging.Abstractions.NullLogger.Instance);
            // The cast exposes Source and GetFunctionSymbol; Source must be set before resolving
            // names in this file.
            var resolver = (ISclSymbolResolver)table.CreateSymbolResolver();
            resolver.Source = source;

            var util = Assert.IsAssignableFrom<ISclScopeSymbol>(resolver.GetSymbol("Util"));
            // The function symbol's name starts with "pad(", and Single also proves that exactly
            // one such function was loaded.
            var pad = util.GetAllSymbols().OfType<ISclFunctionSymbol>().Single(f => f.Name.StartsWith("pad("));
            // The argument type is taken from pad's own first parameter, so only the missing
            // varargs argument can make the match fail.
            var stringType = pad.ParameterTypes[0];

            // pad("a"): the varargs parameter gets no argument at all.
            var found = resolver.GetFunctionSymbol("pad", new List<ISclSymbol> { stringType }, null, util);

            // Assert.Same checks reference identity: the resolver must return the loaded symbol
            // itself, not an equal copy.
            Assert.Same(pad, found);
        }
        finally
        {
            // Restored before the folder is deleted, whether or not the asserts passed.
            AppContext.SetData("APP_CONTEXT_BASE_DIRECTORY", baseDirectory);
            Directory.Delete(work, true);
        }
    }
}
