using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Store;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.StorageStub;
using Snowflake.Common.SymbolTable.Utils;

namespace Snowflake.SnowConvert.Python.SymbolTable;

/// <summary>
/// This class exposes methods used to generate dump symbol table for Python.
/// This dump is useful to understand which symbols are registered and what type are resolved for the
/// identifier.
/// </summary>
[ExcludeFromCodeCoverage]
public static class DumpUtils
{
    /// <summary>
    /// Represents the name of the directory where the dump will be saved.
    /// </summary>
    private const string DirectoryName = "Dump";

    /// <summary>
    /// Name of the file where the symbol table dump will be saved.
    /// </summary>
    private const string FileName = "Dump.txt";

    /// <summary>
    /// Generates a dump of the symbol table for a Python context and saves it to a specified output path.
    /// </summary>
    /// <param name="outputPath"> The output path where the generated symbol table dump will be saved. </param>
    /// <param name="context"> The context containing the symbol resolver. </param>
    public static void GenerateDump(string outputPath, IPyLoaderContext context)
    {
        // The repository is built fresh for each dump and is not shared with the loader that
        // filled the context.
        Repository repositoryMock = GetDumpRepository();
        // Only the text before the first space in the last path segment is used as the package
        // prefix filter, so "app v2" filters on "app".
        var name = Path.GetFileName(outputPath).Split(' ').FirstOrDefault();
        string symbolTableContent =
            GetSymbolTableContent(repositoryMock, context, name);
        SaveDump(outputPath, symbolTableContent);
    }

    /// <summary>
    /// Saves the dump content to the specified output path.
    /// </summary>
    /// <param name="outputPath">The output path to save the dump file.</param>
    /// <param name="dump">The content of the dump to be saved.</param>
    private static void SaveDump(string outputPath, string dump)
    {
        // The dump always goes to a fixed "Dump/Dump.txt" under the output path.
        var dumpSymbolTableDir = Path.Combine(outputPath, DirectoryName);
        var dumpSymbolTablePath = Path.Combine(dumpSymbolTableDir, FileName);
        // Deleting the directory first means a previous dump is never mixed with the new one; the
        // directory is then recreated empty.
        DirectoriesHelper.DeleteDirectory(dumpSymbolTableDir, recursive: true);
        DirectoriesHelper.CreateDirectory(dumpSymbolTableDir);
        SparkCommon.Utils.FilesHelper.CreateFile(filePath: dumpSymbolTablePath, content: dump);
    }

    /// <summary>
    /// Formats a symbol for display based on its type.
    /// </summary>
    /// <param name="symbol">The symbol to format.</param>
    /// <returns>A formatted string representation of the symbol.</returns>
    public static string FormatSymbol(ISymbol symbol)
    {
        // Order matters: PyClassSymbol and typed symbols must be matched before the general
        // IPySymbol case, or they would print only their name.
        return symbol switch
        {
            PyClassSymbol classSymbol => classSymbol.PrintFullName(),
            IPySymbolWithType symbolType => $"{symbolType.Name} : {symbolType.TypeFullName}",
            IPySymbol pySymbol => pySymbol.Name ?? "",
            not null => $"{(symbol.Key)}",
            _ => "Not Defined Symbol!"
        };
    }

    /// <summary>
    /// Determines if a symbol should be included based on its package name starting with a specified prefix.
    /// </summary>
    /// <param name="symbol">The symbol to evaluate.</param>
    /// <param name="symbolPrefixToMatch">The prefix to match against the symbol's package name.</param>
    /// <returns>True if the symbol should be included, otherwise false.</returns>
    public static bool FilterSymbol(ISymbol symbol, string symbolPrefixToMatch)
    {
        // Symbols that are not IPySymbol are always excluded; a null prefix matches every Python
        // symbol, because every string starts with the empty string.
        return symbol is IPySymbol pySymbol && pySymbol.PackageName.StartsWith(symbolPrefixToMatch ?? string.Empty);
    }

    /// <summary>
    /// Retrieves the symbol table content as a string representation.
    /// </summary>
    /// <param name="repository">The repository used to access symbol information.</param>
    /// <param name="context">The loader context containing symbol information.</param>
    /// <param name="symbolPrefixToMatch">
    /// The optional symbol prefix to match. If provided, only symbols with names starting with
    /// the prefix will be included.
    /// </param>
    /// <returns>A string containing the formatted symbol table content.</returns>
    public static string GetSymbolTableContent(Repository repository, IPyLoaderContext context,
        string symbolPrefixToMatch = null)
    {
        Func<ISymbol, string> formattingDelegate = symbol => FormatSymbol(symbol);
        Predicate<ISymbol> filteringSymbol = symbol => FilterSymbol(symbol, symbolPrefixToMatch);
        var scopeTreeStringBuilder =
            new ScopeTreePrinter(repository, formattingDelegate, filteringSymbol, true);
        // If the root scope is not a Scope, the cast yields null and the printer receives null.
        return scopeTreeStringBuilder.SerializeScopeTree(context.SymbolResolver.RootScope as Scope);
    }

    /// <summary>
    /// Retrieves a Repository object for generating a dump of the symbol table.
    /// </summary>
    /// <returns>A Repository object representing the repository for the dump.</returns>
    public static Repository GetDumpRepository()
    {
        // The catalog covers the application's assemblies, so MEF exports found there are
        // available to the repository.
        var container = new CompositionContainer(new ApplicationCatalog(),
            CompositionOptions.IsThreadSafe);
        return new Repository(container: container, loggerFactory: null,
            storage: new StorageStub(container), fileSystem: null);
    }
}
