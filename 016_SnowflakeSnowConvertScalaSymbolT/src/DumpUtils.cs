/*
 * Builds text dumps of a Scala symbol table and writes them under an output folder. Scope trees
 * are printed either nested, through ScopeTreePrinter, or flattened into one list of scopes sorted
 * by name. FormatSymbol decides how each symbol's line looks. FilterSymbol decides which symbols
 * appear, based on the symbol's library name. GenerateDump connects these steps: it builds a
 * MEF-backed repository, serializes the nested tree filtered by a prefix taken from the output
 * folder name, and then replaces any earlier Dump/Dump.txt.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.Common.SymbolTable.Utils;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Miberia.Common.IO;
using System.ComponentModel.Composition.Hosting;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.StorageStub;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

[ExcludeFromCodeCoverage]
public static class DumpUtils
{
    private const string DirectoryName = "Dump";
    private const string FileName = "Dump.txt";

    /// <summary>
    /// The filter prefix is the text before the first space of the last path segment, so "out/MyApp
    /// run" matches library names starting with "MyApp". A path ending in a separator gives an
    /// empty prefix, which matches every library name.
    /// </summary>
    public static void GenerateDump(string outputPath, SclSymbolTableLoaderContext context)
    {
        var repository = GetDumpRepository();
        var programDirName = Path.GetFileName(outputPath).Split(" ").FirstOrDefault()!;
        var symbolTable = GetSymbolTableContent(repository, context, programDirName, false);
        SaveDump(outputPath, symbolTable);
    }

    public static string FormatSymbol(ISymbol symbol, ISclSymbolTableLoaderContext context)
    {
        // Case order matters because the more specific interfaces must be tested first. The `{ }`
        // case catches any non-null symbol that is not an ISclSymbol, so "Not Defined Symbol!" is
        // returned only for null.
        switch (symbol)
        {
            case ISclPackageSymbol pkg:
                return $"{pkg.Name} : {pkg.FullName}";
            case ISclClassSymbol cls:
                return FormatClassSymbol(cls);
            case ISclSymbolWithType sym:
                var type = sym.ResolveType(context.SymbolResolver);
                return $"{sym.Name} : {type?.FullName}";
            case ISclSymbol sym:
                return sym.Name ?? "";
            case { } sym:
                return $"{sym.Key}";
            default:
                return "Not Defined Symbol!";
        }
    }

    public static string GetSymbolTableContent(Repository repository, ISclSymbolTableLoaderContext context,
        string symbolPrefixToMatch = null, bool includeUnresolvedSymbols = false)
    {
        // The lambdas capture the context, the prefix and the flag, so every symbol the printer
        // visits is formatted and filtered with the same settings.
        var visitor = new ScopeTreePrinter(repository, r => FormatSymbol(r,context), symbol => FilterSymbol(symbol, symbolPrefixToMatch, includeUnresolvedSymbols));
        return visitor.SerializeScopeTree(context.SymbolResolver.RootScope as Scope);
    }

    public static string GetFlattenedSymbolTableContent(
        Repository repository,
        ISclSymbolTableLoaderContext context,
        string symbolPrefixToMatch = null,
        bool includeUnresolvedSymbols = false)
    {
        var symbolFormatter = new Func<ISymbol, string>(r => FormatSymbol(r, context));
        var symbolFilter = new Predicate<ISymbol>(r =>
            FilterSymbol(r, symbolPrefixToMatch, includeUnresolvedSymbols));
        var visitor = new ScopeTreePrinter(repository, symbolFormatter, symbolFilter);
        return FlattenAndSerializeScopes(symbolFormatter, symbolFilter, context.SymbolResolver.RootScope);
        
    }

    /// <summary>
    /// Gathers every reachable scope into one set and orders it by FullName, or by Name for plain
    /// scopes. It then writes each scope's header followed by its tab-indented members.
    /// </summary>
    private static string FlattenAndSerializeScopes(Func<ISymbol, string> formatter, Predicate<ISymbol> filter, IScope scope)
    {
        HashSet<IScope> flattenedScopes = [];
        CollectScopes(scope, flattenedScopes);
        var orderedScopes = flattenedScopes.OrderBy(x => 
            x is SclScopeSymbol scopeSymbol ? scopeSymbol.FullName : x.Name);
        StringBuilder builder = new();
        foreach (var scopeItem in orderedScopes)
        {
            switch (scopeItem)
            {
            // A scope symbol is written as "FullName<TAB>formatted text". When the filter rejects
            // it, its members are skipped along with it.
            case SclScopeSymbol symbol:
                if(filter(symbol))
                {
                    builder.Append(symbol.FullName);
                    builder.Append("\t");
                    builder.AppendLine(formatter(symbol));
                    DumpFlattenedScopeContents(formatter, filter, scopeItem, builder, symbol);
                }

                break;
            // Plain scopes are always printed regardless of the filter, and their name is on its own
            // line.
            case Scope:
                builder.AppendLine(scopeItem.Name);
                DumpFlattenedScopeContents(formatter, filter, scopeItem, builder, scopeItem);
                break;
            default:
                // Only SclScopeSymbol and Scope are expected here; any other IScope implementation
                // aborts the dump.
                throw new InvalidOperationException("Unexpected symbol table element");
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Writes two sections, each tab-indented. First come the names of nested scope symbols, sorted
    /// by FullName. Then come the formatted non-scope symbols, sorted by key. Scope symbols are
    /// left out of the second pass so they are not listed twice.
    /// </summary>
    private static void DumpFlattenedScopeContents(Func<ISymbol, string> formatter, Predicate<ISymbol> filter, IScope scopee, StringBuilder builder, IScope symbol)
    {
        foreach (var namedSymbol in scopee.NamedSymbols().OfType<SclScopeSymbol>().OrderBy(s => s.FullName))
        {
            if(filter(namedSymbol))
            {
                builder.AppendLine("\t" + namedSymbol.FullName);
            }
        }
        foreach (var namedSymbol in symbol.Symbols.OrderBy(x => x.Key.Key))
        {
            if(namedSymbol is not SclScopeSymbol && filter(namedSymbol))
            {
                builder.AppendLine("\t" + formatter(namedSymbol));
            }
        }
    }

    /// <summary>
    /// Depth-first walk over nested scopes. The set both collects the results and marks visited
    /// scopes, so a scope reachable twice is recursed into only once.
    /// </summary>
    private static void CollectScopes(IScope scope, HashSet<IScope> flattenedSymbols)
    {
        flattenedSymbols.Add(scope);
        foreach (var namedSymbol in scope.NamedSymbols().OfType<IScope>())
        {
            if (!flattenedSymbols.Contains(namedSymbol))
            {
                flattenedSymbols.Add(namedSymbol);
                CollectScopes(namedSymbol, flattenedSymbols);
            }
        }
    }

    public static void SaveDump(string outputPath, string dump)
    {
        var parentFolderPath = Path.Combine(outputPath, DirectoryName);
        var filePath = Path.Combine(parentFolderPath, FileName);
        // The Dump folder is deleted and recreated before Dump.txt is written, so each run starts
        // from a fresh folder.
        DirectoriesHelper.DeleteDirectory(parentFolderPath, true);
        DirectoriesHelper.CreateDirectory(parentFolderPath);
        FilesHelper.CreateFile(filePath, dump);
    }

    private static string FormatClassSymbol(ISclClassSymbol sym)
    {
        string result;
        // Objects also show their full name, for example "Object Foo : a.b.Foo". Every other kind
        // shows only its kind and name.
        if (sym.Kind == SclSymbolKind.Object)
        {
            result = $"{sym.Kind} {sym.Name} : {sym.FullName}";
        }
        else
        {
            result = $"{sym.Kind} {sym.Name}";
        }

        return result;
    }

    /// <summary>
    /// Only ISclSymbol instances can pass. With includeUnresolvedSymbols, symbols from
    /// "_Unresolved" or "privateSymbols" pass even if they lack the prefix. A null prefix becomes
    /// "", and every library name starts with "", so everything passes.
    /// </summary>
    private static bool FilterSymbol(ISymbol symbol, string? symbolPrefixToMatch, bool includeUnresolvedSymbols = false)
    {
        var shouldInclude = false;
        if (symbol is ISclSymbol sclSymbol)
        {
            if (includeUnresolvedSymbols)
            {
                shouldInclude = sclSymbol.LibraryName == "_Unresolved" || sclSymbol.LibraryName == "privateSymbols";
            }
            shouldInclude = shouldInclude || sclSymbol.LibraryName.StartsWith(symbolPrefixToMatch ?? string.Empty);
        }
        return shouldInclude;
    }

    public static Repository GetDumpRepository()
    {
        // The catalog is built from the application's assemblies and the container is created
        // thread-safe. The logger factory and file system are passed as null.
        var container = new CompositionContainer(new ApplicationCatalog(), CompositionOptions.IsThreadSafe);
        return new Repository(
            container: container,
            loggerFactory: null,
            storage: new StorageStub(container),
            fileSystem: null);
    }
}
