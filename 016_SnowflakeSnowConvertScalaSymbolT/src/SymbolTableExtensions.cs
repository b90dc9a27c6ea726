using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using Snowflake.SnowConvert.Scala.Parser;
using Zenletia.Parsers.Coco.Buffers;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

/// <summary>
/// The Symbol Table extensions
/// </summary>
public static class SymbolTableExtensions
{
    private const string ScalaBuiltinsLibraryName = "ScalaBuiltins";
    private const string SparkLibraryName = "SparkLibrary";
    private const string DbUtilsLibraryName = "DbUtilsLibrary";
    private const string SymbolLoaderContractName = "SymbolLoader";
    private const string ThirdPartySymbolJsonResourceName = "Snowflake.SnowConvert.Scala.SymbolTable.Assets.ThirdPartyLibs.BuiltinAndThirdPartySymbols.json";

    private static readonly Lazy<System.ComponentModel.Composition.Hosting.ApplicationCatalog> SymbolLoaderCatalog =
        new(() => new System.ComponentModel.Composition.Hosting.ApplicationCatalog());

    /// <summary>
    /// Loads all symbols on all sources from a particular folder
    /// </summary>
    /// <param name="symbolTable">The symbol table</param>
    /// <param name="inputFolder">The source folder</param>
    /// <param name="sources">The source AST objects</param>
    /// <param name="generateDump">Defines if the dumping must be generated</param>
    /// <param name="outputFolder">The output folder</param>
    /// <param name="logger">The logger</param>
    public static void LoadSourceSymbols(
        this SclSymbolTable symbolTable,
        string inputFolder,
        IEnumerable<AstSource> sources,
        bool generateDump,
        string outputFolder,
        ILogger logger = null)
    {
        symbolTable.LoaderContext.CurrentOrigin = Origin.Source;
        var libraryName = Path.GetFileName(inputFolder);
        LoadSymbols(symbolTable, libraryName, sources, logger: logger, inputFolder: inputFolder);
        if (generateDump)
        {
            DumpUtils.GenerateDump(outputFolder, symbolTable.LoaderContext as SclSymbolTableLoaderContext);
        }
    }

    /// <summary>
    /// Loads the spark symbols from: *.scala and precalculated *.json values.
    /// </summary>
    /// <param name="symbolTable">The symbol table.</param>
    /// <param name="repository">The repository instance.</param>
    /// <param name="logger">The logger</param>
    /// <param name="prepopulated">Specify if get the symbols of the files or from a json file.</param>
    /// <param name="dumpToOutputFile">Specify where stores the extracted symbols from spark.</param>
    public static void LoadSparkSymbols(
        this SclSymbolTable symbolTable,
        Repository repository,
        ILogger logger = null,
        bool prepopulated = true,
        string dumpToOutputFile = null)
    {
        // Prepopulated mode restores everything from the embedded JSON and skips parsing the Scala
        // assets.
        if (prepopulated)
        {
            var stream = typeof(SymbolTableExtensions)
                .Assembly
                .GetManifestResourceStream(ThirdPartySymbolJsonResourceName);

            ScalaSymbolJsonHelper.RestoreFromJsonStream(symbolTable, stream, repository);
            return;
        }

        // Spark and DbUtils symbols are tagged as third party; the origin is reset to Source
        // afterwards so later loads are not mislabelled.
        symbolTable.LoaderContext.CurrentOrigin = Origin.ThirdPartyLib;
        var files = GetSparkFiles();
        // Uses the throwing variant so a broken asset stops the load instead of being logged and
        // skipped.
        LoadSymbolsUnsafe(symbolTable, SparkLibraryName, files, false, "", logger);
        LoadDbUtilsSymbols(symbolTable, logger);

        symbolTable.LoaderContext.CurrentOrigin = Origin.Source;

        if (!string.IsNullOrEmpty(dumpToOutputFile))
        {
            ScalaSymbolJsonHelper.WriteScopeContents(
                dumpToOutputFile,
                symbolTable.LoaderContext.SymbolResolver.RootScope);
        }
    }

    /// <summary>
    /// Loads the symbols of specified sources
    /// </summary>
    /// <param name="symbolTable">The symbol table</param>
    /// <param name="libraryName">The library name</param>
    /// <param name="sources">The source AST</param>
    /// <param name="importDefaults">Specifies if defaults should be imported, note: this parameter doesn't work always, only for ScalaBuiltins that came from source code.</param>
    /// <param name="inputFolder">The input source location</param>
    /// <param name="logger">The logger</param>
    public static void LoadSymbols(
        this SclSymbolTable symbolTable,
        string libraryName,
        IEnumerable<AstSource> sources,
        bool importDefaults = false,
        string inputFolder = "",
        ILogger logger = null)
    {
        try
        {
            LoadSymbolsUnsafe(symbolTable, libraryName, sources, importDefaults, inputFolder, logger);
        }
        catch (Exception e)
        {
            if (logger != null)
            {
                logger.LogWarning(e,
                    $"Error when loading {libraryName} symbols at Phase {symbolTable.LoaderContext.Phase}, Error message: {e.Message}");
            }

            // Clears the library name so a failed load does not leave it attached to later loads.
            symbolTable.LoaderContext.SetCurrentLibraryName(string.Empty);
        }
    }

    /// <summary>
    /// Loads the symbols of specified sources.
    /// There are two versions of this method because LoadSymbols must always use try-catch, but it is recommended that LoadSymbolsUnsafe do not use it to ensure that loading errors can be identified in debug mode. In addition, it is convenient to exclude it from code coverage, as it is very likely that parser issues will not be reflected in the definitions, or it is difficult and expensive to recreate such a scenario in a test. Always prefer that the definitions are correct.
    /// </summary>
    /// <param name="symbolTable">The symbol table</param>
    /// <param name="libraryName">The library name</param>
    /// <param name="sources">The source AST</param>
    /// <param name="importDefaults">Specifies if defaults should be imported</param>
    /// <param name="inputFolder">The input source location</param>
    /// <param name="logger">The logger</param>
    [ExcludeFromCodeCoverage]
    internal static void LoadSymbolsUnsafe(
        this SclSymbolTable symbolTable,
        string libraryName,
        IEnumerable<AstSource> sources,
        bool importDefaults = false,
        string inputFolder = "",
        ILogger logger = null)
    {
        // Loader delegates are discovered through MEF under the SymbolLoader contract name.
        using var container = new System.ComponentModel.Composition.Hosting.CompositionContainer(
            SymbolLoaderCatalog.Value, true);
        var transformations = new TransformationVisitors(container);
        symbolTable.LoaderContext.Iteration = 0;
        symbolTable.LoaderContext.SetCurrentLibraryName(libraryName);
        var collector = transformations.GetCollector<ISclSymbolTableLoaderContext>(
            SymbolLoaderContractName,
            Traversal.DepthAndBreadth);

        // Three passes over the same sources: each later phase relies on symbols declared in
        // earlier ones.
        symbolTable.LoaderContext.Phase = SclLoaderPhase.Visit_1;
        ExecuteSymbolLoad(symbolTable, collector, sources, inputFolder, logger);
        
        // Defaults are imported between the first and second pass, once declarations exist and
        // before references are resolved.
        if (importDefaults)
        {
            symbolTable.LoaderContext.SymbolResolver.ImportDefaults();
        }

        symbolTable.LoaderContext.Phase = SclLoaderPhase.Visit_2;
        ExecuteSymbolLoad(symbolTable, collector, sources, inputFolder, logger);
        
        symbolTable.LoaderContext.Phase = SclLoaderPhase.Final_Visit;
        ExecuteSymbolLoad(symbolTable, collector, sources, inputFolder, logger);

        symbolTable.LoaderContext.SetCurrentLibraryName(string.Empty);
    }

    /// <summary>
    /// Loads the Scala Builtins symbols
    /// </summary>
    /// <param name="symbolTable">The symbol table</param>
    /// <param name="version">The Scala version</param>
    /// <param name="logger">The logger</param>
    [ExcludeFromCodeCoverage]
    internal static void LoadScalaSymbols(this SclSymbolTable symbolTable, string version, ILogger logger = null)
    {
        using var loggerFactory = logger == null ? LoggerFactory.Create(builder => builder.AddConsole()) : null;
        if (logger == null)
        {
            // The factory is disposed when this method returns, so this logger only serves the
            // load below.
            logger = loggerFactory.CreateLogger<SclSymbolTable>();
        }
        
        symbolTable.LoaderContext.CurrentOrigin = Origin.BuiltIn;
        var files = GetScalaBuiltinFiles(version);
        LoadSymbols(symbolTable,ScalaBuiltinsLibraryName, files, true, "", logger);
        symbolTable.LoaderContext.CurrentOrigin = Origin.Source;
    }

    /// <summary>
    /// Loads the DBUtils symbols.
    /// </summary>
    /// <param name="symbolTable">The symbol symboltable</param>
    /// <param name="logger">The logger</param>
    internal static void LoadDbUtilsSymbols(this SclSymbolTable symbolTable, ILogger logger = null)
    {
        var files = GetDbUtilsFiles();
        LoadSymbols(symbolTable, DbUtilsLibraryName, files, logger: logger);
    }

    [ExcludeFromCodeCoverage]
    private static IEnumerable<SclSource> GetSparkFiles()
    {
        var enumerable = GetFolderCode("Assets.SparkVersion");
        var parser = new ScalaParser();
        foreach (var (path, code) in enumerable)
        {
            var source = parser.Parse(path, new StringBuffer(code));
            // Any parse error in a Spark asset prints every message and aborts the whole Spark
            // load.
            if (source.Errors.Count > 0)
            {
                foreach (var parseError in source.Errors)
                {
                    foreach (var message in parseError.Message)
                    {
                        Console.Out.WriteLine(message);
                    }
                }

                throw new Exception($"{path} has parsing errors");
            }

            yield return source;
        }
    }

    [ExcludeFromCodeCoverage]
    private static IEnumerable<SclSource> GetScalaBuiltinFiles(string version = "2.12.3")
    {
        // Version dots become underscores to match the resource folder, e.g. 2.12.3 becomes
        // ScalaBuiltinsVersion2_12_3.
        version = version.Replace('.', '_');
        var enumerable = GetFolderCode("Assets.ScalaBuiltinsVersion" + version);
        var parser = new ScalaParser();
        
        foreach (var (path, code) in enumerable)
        {
            yield return parser.Parse(path, new StringBuffer(code));;
        }
    }

    private static IEnumerable<SclSource> GetDbUtilsFiles()
    {
        var enumerable = GetFolderCode("Assets.ThirdPartyLibs.dbutils");
        var parser = new ScalaParser();
        
        foreach (var (path, code) in enumerable)
        {
            yield return parser.Parse(path, new StringBuffer(code));;
        }
    }

    private static void ExecuteSymbolLoad(
        SclSymbolTable symbolTable,
        Collector<ISclSymbolTableLoaderContext> collector,
        IEnumerable<AstSource> sources,
        string inputFolder,
        ILogger logger = null)
    {
        LogInfo($"    Iteration: {symbolTable.LoaderContext.Iteration} Phase: {symbolTable.LoaderContext.Phase}: STARTED", symbolTable.LoaderContext.CurrentOrigin, logger);
        foreach (var collectedSource in sources)
        {
            // A failure in one file is logged and the loop continues with the next file.
            try
            {
                OpenLogScope(inputFolder, symbolTable.LoaderContext.CurrentOrigin, collectedSource, logger);
                symbolTable.LoaderContext.SymbolResolver.Source = collectedSource;
                symbolTable.LoaderContext.CurrentLocatorToken = collectedSource.GetLocatorToken();
                symbolTable.LoaderContext.InputFolder = inputFolder;
                collector.Execute(collectedSource, symbolTable.LoaderContext);
            }
            catch (Exception e)
            {
                if (logger != null)
                {
                    logger.LogWarning(e, $"Error when loading symbols from the file '{collectedSource.Name}', Error message: {e.Message}");
                }
            }
            finally
            {
                // The context is replaced with a clone after every file, including failed ones.
                symbolTable.LoaderContext = symbolTable.LoaderContext.Clone();
                CloseLogScope(inputFolder, symbolTable.LoaderContext.CurrentOrigin, collectedSource, logger);
            }
        }
        LogInfo($"    Iteration: {symbolTable.LoaderContext.Iteration} Phase: {symbolTable.LoaderContext.Phase}: COMPLETED", symbolTable.LoaderContext.CurrentOrigin, logger);
        // Iteration counts completed passes and is reset to zero at the start of each library
        // load.
        symbolTable.LoaderContext.Iteration++;
    }

    private static void CloseLogScope(string inputFolder, Origin origin, AstSource source, ILogger logger)
    {
        // Per-file log scopes are only opened and closed for user sources.
        if(origin != Origin.Source)
        {
            return;
        }

        var path = PathsHelper.TrimStartPath(source.Name, inputFolder);
        var message = $"    FINISH Processing file " + path;

        logger.CloseLogScope(message, source.Name);
    }

    private static void OpenLogScope(string inputFolder, Origin origin, AstSource source, ILogger logger)
    {
        if(origin != Origin.Source)
        {
            return;
        }

        var path = PathsHelper.TrimStartPath(source.Name, inputFolder);
        var message = $"    START Processing file " + path;

        logger.OpenLogScope(message, source.Name);
    }

    private static void LogInfo(string message, Origin origin, ILogger logger = null, params object[] args)
    {
        if (origin == Origin.Source && logger != null)
        {
            logger.LogInformation(message, args);
        }
    }

    [ExcludeFromCodeCoverage]
    private static IEnumerable<(string, string)> GetFolderCode(string resourceFolder)
    {
        var assembly = Assembly.GetExecutingAssembly();
        // Resources are sorted by name so files load in a stable order.
        var resources = assembly.GetManifestResourceNames()
            .Where(str => str.Contains(resourceFolder) && str.EndsWith(".scala"))
            .OrderBy(str => str)
            .ToArray();

        foreach (var path in resources)
        {
            using var reader = new StreamReader(assembly.GetManifestResourceStream(path));
            var newPath = path;
            if (newPath.EndsWith(".scala"))
            {
                newPath = newPath[..^".scala".Length];
            }

            // Manifest names use dots as separators; they become directory separators, keeping the
            // extension, e.g. a.b.C.scala becomes a/b/C.scala on Unix.
            newPath = newPath.Replace('.', Path.DirectorySeparatorChar) + ".scala";
            yield return (newPath, reader.ReadToEnd());
        }
    }
}
