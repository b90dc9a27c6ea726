/*
 * Builds the Python symbol table. The constructor creates two scope loaders, a resolver and a
 * shared loader context, adds `None` to the root scope, and then loads builtins either from an
 * embedded JSON resource or by parsing the standard library files. `LoadLib` and `LoadSources`
 * parse or accept sources and run the loader visitors over them in a fixed sequence of phases.
 * They then gather each source's `PyProgram` roots and append the context's errors to `ErrorList`.
 * `CurrentOrigin` on the shared context tags which symbols are being loaded, and each library load
 * sets it back to `Source` afterwards.
 */
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Reflection;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.Parser;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using Snowflake.SnowConvert.SparkCommon.Utils.Interfaces;

namespace Snowflake.SnowConvert.Python.SymbolTable;

public sealed class PySymbolTable : Snowflake.Common.SymbolTable.SymbolTable
{
    private const string BuiltinSymbolJsonResourceName =
        "Snowflake.SnowConvert.Python.SymbolTable.Assets.PythonStdLib.BuiltinSymbols.json";

    private const string ThirdPartySymbolJsonResourceName =
       "Snowflake.SnowConvert.Python.SymbolTable.Assets.ThirdPartyLibs.ThirdPartySymbols.json";

    public const string ContractName = "SymbolLoader";

    public const string ThirdPartyLibs = "ThirdPartyLibs";

    private IPyLoaderContext? _context;

    public bool Debugging { get; set; }

    public ILogger? Logger { get; private set; }

    public bool LogWhenLoadingLibs { get; set; }

    public IPyLoaderContext Context => _context!;

    /// <summary>
    /// This is a constant `true`, so the inference loop in `ExecuteSymbolLoaderVisitors` runs on
    /// every load.
    /// </summary>
    private bool PerformInference => true;
    public IList<string> ErrorList { get; }
    private TimeSpan Timeout { get; }

    /// <summary>
    /// When `usePrepopulated` is set, the third-party symbols are first restored from the embedded
    /// JSON into the root scope. The Python files under `resourceFolder` are then parsed and loaded
    /// on top of them under the `ThirdPartyLib` origin.
    /// </summary>
    public IList<PyProgram> LoadLib(string resourceFolder, bool usePrepopulated = true, string? dumpContentsToFile = null)
    {
        if (usePrepopulated)
        {
            // load prepopulated
            var assembly = GetType().Assembly;
            var stream = assembly.GetManifestResourceStream(ThirdPartySymbolJsonResourceName);
            PythonSymbolJsonHelper.RestoreFromJsonStream(Context.SymbolResolver.RootScope, stream, Origin.ThirdPartyLib, Repository);
        }

        var sources = FilesHelper.GetPythonLibFiles(resourceFolder)
                                 .Select(c => PythonParser.Parse(c.Content, c.FullName))
                                 .ToArray();
        Context.CurrentOrigin = Origin.ThirdPartyLib;
        // Passing `false` skips the `Final_Visit` phase, so these library sources go only through
        // the non-final phases.
        var loadingResult = LoadSources(sources, false);
        Context.CurrentOrigin = Origin.Source;
        if (!string.IsNullOrEmpty(dumpContentsToFile))
        {
            // Only symbols whose origin is `ThirdPartyLib` are written, so user and builtin
            // symbols stay out of the dump.
            JsonSerializationHelpers.WriteScopeContents(dumpContentsToFile, Context.SymbolResolver.RootScope, Origin.ThirdPartyLib);
        }

        return loadingResult;
    }

    /// <summary>
    /// Entry point for user code. It forces the `Source` origin and runs a final load, which
    /// includes `Final_Visit`, before the optional dump of the context.
    /// </summary>
    public IList<PyProgram> LoadSources<T>(
        IReadOnlyCollection<T> sources,
        bool generateDump,
        string? outputFolder) where T : AstSource
    {
        Context.CurrentOrigin = Origin.Source;
        var result = LoadSources(sources, true);

        if (generateDump)
        {
            DumpUtils.GenerateDump(outputFolder, Context);
        }

        return result;
    }

    private IList<PyProgram> LoadSources<T>(IReadOnlyCollection<T> sources, bool isFinalLoading) where T : AstSource
    {
        //Symbols load
        ExecuteSymbolLoaderVisitors(sources, isFinalLoading);
        var resultProgram = GetPyPrograms(sources);

        ((List<string>)ErrorList).AddRange(Context.ErrorList);

        return resultProgram;
    }

    public PySymbolTable(
        Repository repository,
        TimeSpan timeout,
        ILogger? logger = null,
        bool debugging = false,
        bool persistOnLoad = true,
        bool loadStdLibs = true,
        bool usePrepopulated = true) : base(repository)
    {
        Timeout = timeout;
        Logger = logger;
        this.LogWhenLoadingLibs = false;
        Debugging = debugging;
        ErrorList = new List<string>();
        Init();
        // The start phases use a scope loader built with `false` as its third argument. The final
        // phase uses one built with `true` (see `CreateScopeLoaderWithPersistence`).
        var scopeLoader = (PyScopeLoader)CreateScopeLoader(true);
        var finalScopeLoader = (PyScopeLoader)CreateScopeLoaderWithPersistence();
        var symbolResolver = (PySymbolResolver)CreateSymbolResolver();
        _context = new PyLoaderContext(null!)
        {
            HasAnyTypeBeenInferred = false,
            HasTypeFullNameChanged = false,
            Logger = logger,
            SymbolTableLoaderStartPhases = scopeLoader,
            SymbolTableLoaderFinalPhase = finalScopeLoader,
            SymbolResolver = symbolResolver,
            Phase = PyLoaderPhase.Visit_1,
            Iteration = 0,
        };
        // This needs `_context` to be assigned already, because `LoadBuiltinsAndStdLib` reaches
        // the root scope and origin through `Context`.
        AddSpecialBuiltinTypes();

        LoadBuiltinsAndStdLib(loadStdLibs, usePrepopulated);
    }

    public override ISymbolResolver CreateSymbolResolver()
    {
        return new PySymbolResolver(RootScope, Repository, Logger, ErrorList, Timeout, Debugging);
    }

    public sealed override void Store(
        Zenletia.Common.Tools.ExceptionHandler? exceptionHandler = null,
        CancellationToken cancellationToken = default)
    {
        base.Store(exceptionHandler, cancellationToken);
    }

    public override IScopeLoader CreateScopeLoader(bool persistOnLoad = true)
    {
        // Every loader made here gets `false` as its third argument, whatever `persistOnLoad`
        // holds.
        return new PyScopeLoader(RootScope, Repository, false);
    }

    private IPyScopeLoader CreateScopeLoaderWithPersistence()
    {
        return new PyScopeLoader(RootScope, Repository, true);
    }

    /// <summary>
    /// Discovers loader visitors through MEF under `ContractName` and runs them pre-order over
    /// every source, phase by phase. `Visit_1` runs once. `Visit_2` then repeats until type full
    /// names stop changing. After that, `Visit_3` and `Visit_4` run in a loop; whenever `Visit_4`
    /// infers a type, `Visit_2` is stabilised again and the loop repeats. The loop has no pass cap
    /// and ends only after a `Visit_4` pass that infers nothing.
    /// </summary>
    private void ExecuteSymbolLoaderVisitors<T>(IReadOnlyCollection<T> sources, bool isFinalLoading) where T : AstSource
    {
        using var catalog = new ApplicationCatalog();
        using var container = new CompositionContainer(catalog, true);
        var tranformationVisitors = new Zenletia.Common.Tools.Transform.TransformationVisitors(container);
        try
        {
            // The iteration counter restarts with each load, and `ExecuteLoaders` raises it by one
            // per full pass over the sources.
            _context!.Iteration = 0;
            // First iteration to build up the symbol table
            var symbolsCollector = tranformationVisitors.GetCollector<IPyLoaderContext>(ContractName, Zenletia.Common.Visitor.Traversal.PreOrder);
            _context.Phase = PyLoaderPhase.Visit_1;
            ExecuteLoaders(sources, symbolsCollector);

            _context.Phase = PyLoaderPhase.Visit_2;
            ExecuteLoadersMultipleTimes(sources, symbolsCollector);

            if (PerformInference)
            {
                // Resolve the types again to inferance fixes
                do
                {
                    _context.Phase = PyLoaderPhase.Visit_3;
                    ExecuteLoaders(sources, symbolsCollector);

                    _context.Phase = PyLoaderPhase.Visit_4;
                    // The flag is cleared just before `Visit_4`, so inferences made in `Visit_3`
                    // do not keep the loop going.
                    _context.HasAnyTypeBeenInferred = false;
                    ExecuteLoaders(sources, symbolsCollector);

                    if (_context.HasAnyTypeBeenInferred)
                    {
                        _context.Phase = PyLoaderPhase.Visit_2;
                        ExecuteLoadersMultipleTimes(sources, symbolsCollector);
                    }
                } while (_context.HasAnyTypeBeenInferred);
            }

            if (isFinalLoading)
            {
                // Runs only for user sources, so builtin and third-party loads never reach this
                // phase.
                _context.Phase = PyLoaderPhase.Final_Visit;
                ExecuteLoaders(sources, symbolsCollector);
            }

            _context.SymbolTableLoader.EndLoading(_context);
        }
        catch (Exception ex)
        {
            // Any failure in any phase is rethrown as `NotSupportedException`, naming the phase
            // that was active. The original exception is kept as the inner exception.
            throw new NotSupportedException($"Error when executing visitors for SymbolLoader Phase {_context!.Phase}, Error message: {ex.Message}", ex);
        }
    }

    /// <summary>
    /// A `PySource` contributes its root through `as`, which yields null when the root is not a
    /// `PyProgram`. Any other source contributes every `PyProgram` found among its root's
    /// descendant compounds, which can be zero or several.
    /// </summary>
    private List<PyProgram> GetPyPrograms<T>(IEnumerable<T> sources) where T : AstSource
    {
        List<PyProgram> resultPrograms = new List<PyProgram>();
        foreach (var item in sources)
        {
            if (item is PySource source)
            {
                resultPrograms.Add(source.Root as PyProgram);
            }
            else
            {
                var programs = item.Root.DescendentCompounds().OfType<PyProgram>();
                resultPrograms.AddRange(programs);
            }
        }

        return resultPrograms;
    }


    /// <summary>
    /// With `usePrepopulated`, builtins come from the embedded JSON and `loadStdLibs` has no
    /// effect. Otherwise the `PythonStdLib` files are parsed and loaded non-final. When
    /// `loadStdLibs` is false, only the file named `$builtins` is kept.
    /// </summary>
    internal void LoadBuiltinsAndStdLib(bool loadStdLibs, bool usePrepopulated = true, string? dumpContentsToFile = null)
    {
        if (usePrepopulated)
        {
            // load prepopulated
            var assembly = GetType().Assembly;
            var stream = assembly.GetManifestResourceStream(BuiltinSymbolJsonResourceName);
            PythonSymbolJsonHelper.RestoreFromJsonStream(Context.SymbolResolver.RootScope, stream, Origin.BuiltInPython, Repository);
        }
        else
        {
            IEnumerable<IFile> resourcePaths = FilesHelper.GetPythonLibFiles("PythonStdLib");

            if (!loadStdLibs)
            {
                resourcePaths = resourcePaths.Where(f => f.FullName == "$builtins");
            }

            var stdLibSources = resourcePaths.Select(c => PythonParser.Parse(c.Content, c.FullName))
                                             .ToArray();
            Context.CurrentOrigin = Origin.BuiltInPython;
            LoadSources(stdLibSources, false);
            Context.CurrentOrigin = Origin.Source;
        }

        if (!string.IsNullOrEmpty(dumpContentsToFile))
        {
            JsonSerializationHelpers.WriteScopeContents(dumpContentsToFile, Context.SymbolResolver.RootScope, Origin.BuiltInPython);
        }
    }

    /// <summary>
    /// Runs one pass of the collector over all sources in order. Before each source it sets the
    /// package name, the resolver's current source and the locator token. After each source it
    /// replaces `_context` with a clone, so the next file and every later phase see that clone.
    /// </summary>
    private void ExecuteLoaders<T>(IReadOnlyCollection<T> sources, Zenletia.Common.Tools.Transform.Collector<IPyLoaderContext> collector) where T : AstSource
    {
        LogInfo($"  Iteration: {_context!.Iteration} Phase: {_context!.Phase}: STARTED");
        foreach (var item in sources)
        {
            try
            {
                Logger?.OpenLogScope($"START Processing file {item.Name}", item.Name);
                Context.SetCurrentPackageName(item.Name);
                Context.SymbolResolver.Source = item;
                Context.CurrentLocatorToken = item.GetLocatorToken();
                collector.Execute(item, Context);

                // clone the context to make sure it remains unchanged (ImmutableInterface)
                _context = Context.Clone();
            }
            finally
            {
                // This sits in `finally` so the log scope opened for a file is closed even when
                // its visitor throws.
                Logger?.CloseLogScope($"FINISH Processing file {item.Name}", item.Name);
            }
        }

        LogInfo($"  Iteration: {_context!.Iteration} Phase: {_context!.Phase}: COMPLETED");

        // The counter is incremented after all sources are processed, so one iteration equals one
        // complete pass.
        _context!.Iteration++;
    }

    /// <summary>
    /// Loads all sources collector as many times as its necessary
    /// </summary>
    private void ExecuteLoadersMultipleTimes<T>(
        IReadOnlyCollection<T> sources,
        Zenletia.Common.Tools.Transform.Collector<IPyLoaderContext> collector,
        int maxVisits = 10) where T : AstSource
    {
        // The bound is inclusive, so the default of 10 allows up to 11 passes. For example, if
        // full names change in passes 0 and 1 but not in pass 2, the loop stops after three
        // passes.
        for (int visit = 0; visit <= maxVisits; visit++)
        {
            // The flag is reset before each pass so that only changes made in that pass count
            // toward another one.
            _context!.HasTypeFullNameChanged = false;
            ExecuteLoaders(sources, collector);
            if (!_context.HasTypeFullNameChanged)
            {
                break;
            }
        }
    }

    /// <summary>
    /// `None` is registered directly as a class symbol, whichever way the rest of the builtins are
    /// loaded afterwards.
    /// </summary>
    private void AddSpecialBuiltinTypes()
    {
        var types = new[]
        {
            "None"
        };

        foreach (var type in types)
        {
            AddBuiltinType(type);
        }
    }

    private void AddBuiltinType(string name)
    {
        // The name is passed for both of the first two arguments, with the builtins module path
        // `$stdlib.$builtins` and the `BuiltInPython` origin.
        var classSymbol = new PyClassSymbol(
            name,
            name,
            "$stdlib.$builtins",
            Repository,
            Origin.BuiltInPython);
        RootScope.AddSymbol(classSymbol);
    }


    /// <summary>
    /// User-code loads are always logged. Builtin and third-party loads are logged only when
    /// `LogWhenLoadingLibs` is true, and the constructor sets it to false. `args` are passed
    /// through as structured logging arguments.
    /// </summary>
    private void LogInfo(string message, params object[] args)
    {
        //For performance
        var taskLogging = this.LogWhenLoadingLibs && _context!.CurrentOrigin == Origin.BuiltInPython;
        var sourceLog = this.LogWhenLoadingLibs && _context!.CurrentOrigin == Origin.ThirdPartyLib;
        var nonLibsLogging = _context!.CurrentOrigin != Origin.BuiltInPython && _context!.CurrentOrigin != Origin.ThirdPartyLib;
        if (taskLogging || sourceLog || nonLibsLogging)
        {
            _context?.Logger?.LogInformation(message, args);
        }
    }
}
