/*
 * Builds the Scala symbol table: it creates the loader context, which holds a non-persisting scope
 * loader for the start phases, a persisting one for the final phase, and a resolver. It then loads
 * built-in Scala symbols in one of two ways: by parsing Scala sources for a version, or by
 * restoring a JSON snapshot embedded in the assembly. Errors that the context holds at that point
 * are copied into `ErrorList`.
 */
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System;
using System.Threading;
using Microsoft.Extensions.Logging;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public class SclSymbolTable : Snowflake.Common.SymbolTable.SymbolTable
{
    private const string BuiltinOnlySymbolsResourceName =
        "Snowflake.SnowConvert.Scala.SymbolTable.Assets.ScalaBuiltinsVersion2_12_3.BuiltinSymbols.json";

    public SclSymbolTable(
        Repository repository, 
        ILogger logger,
        TimeSpan timeoutPerNode,
        bool persistOnLoad = true,
        bool debugMode = false,
        string scalaVersion = "2.12.3",
        BuiltinSymbolLoadingOptions builtinSymbolLoadOptions = BuiltinSymbolLoadingOptions.DoNotLoad
        ) : base(repository)
    {
        DebugMode = debugMode;
        Logger = logger;
        TimeoutPerNode = timeoutPerNode;
        // `Init` runs before the loader context is created, because creating the scope loaders and
        // the resolver uses `RootScope` and `Repository`.
        Init();
        LoaderContext = CreateLoaderContext();

        switch (builtinSymbolLoadOptions)
        {
            case BuiltinSymbolLoadingOptions.LoadFromScalaFiles:
            {
                this.LoadScalaSymbols(scalaVersion);
                // Both loading options jump to the `DoNotLoad` case, so every supported option
                // ends by copying the context's errors and returning. Any other enum value falls
                // out of the switch and throws.
                goto case BuiltinSymbolLoadingOptions.DoNotLoad;
            }
            case BuiltinSymbolLoadingOptions.LoadFromPrecalculated:
                LoadBuildInSymbolsFromPrecalculated(repository);
                goto case BuiltinSymbolLoadingOptions.DoNotLoad;
            case BuiltinSymbolLoadingOptions.DoNotLoad:
            {
                // `ToList` takes a separate copy, so errors the context records later do not
                // appear in `ErrorList`.
                ErrorList = LoaderContext.ErrorList.ToList();
                return;
            }
        }

        throw new NotSupportedException(
            $@"The value for {nameof(BuiltinSymbolLoadingOptions)} is not supported: {builtinSymbolLoadOptions}");
    }

    public ILogger Logger { get; private set; }

    public ISclSymbolTableLoaderContext LoaderContext { get; internal set; }

    public bool DebugMode { get; set; }

    public IList<string> ErrorList { get; }

    private TimeSpan TimeoutPerNode { get; }
    
    public override IScopeLoader CreateScopeLoader(bool persistOnLoad = true)
    {
        // This loader is created with persistence off. Each call also adds a runtime class named
        // "_Seq*[T]", which holds a type parameter "T", to the root scope.
        SclScopeLoader loader = new SclScopeLoader(RootScope, Repository, false);
        var scalaRuntimeName = "_Seq*[T]";
        SclClassSymbol classSymbol = new SclClassSymbol(scalaRuntimeName, scalaRuntimeName, "privateSymbols", string.Empty, global::Snowflake.SnowConvert.SparkCommon.Utils.Enums.Origin.Runtime, SclSymbolKind.RuntimeClass, SclScopeKind.Top);
        var classSymbolTParam = new SclTypeParamSymbol("T", $"{scalaRuntimeName}.T", "privateSymbols", string.Empty, global::Snowflake.SnowConvert.SparkCommon.Utils.Enums.Origin.Runtime, SclTypeParamBoundary.UnBound, new List<ISclSymbol>(), null);
        classSymbol.AddSymbol(classSymbolTParam);
        RootScope.AddSymbol(classSymbol);

        return loader; 
    }

    public override ISymbolResolver CreateSymbolResolver()
    {
        return new SclSymbolResolver(RootScope, Repository, Logger, TimeoutPerNode, false, DebugMode);
    }
    
    public sealed override void Store(ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
    {
        base.Store(exceptionHandler, cancellationToken);
    }

    public ISclScopeLoader CreateScopeLoaderWithPersistence()
    {
        return new SclScopeLoader(RootScope, Repository);
    }

    private ISclSymbolTableLoaderContext CreateLoaderContext()
    {
        // `Phase` starts at `Visit_1`, so the context's `SymbolTableLoader` returns the
        // non-persisting loader until the phase becomes `Final_Visit`.
        return new SclSymbolTableLoaderContext(null)
        {
            SymbolTableLoaderStartPhases = (CreateScopeLoader() as SclScopeLoader)!,
            SymbolTableLoaderFinalPhase = (CreateScopeLoaderWithPersistence() as SclScopeLoader)!,
            SymbolResolver = (CreateSymbolResolver() as SclSymbolResolver)!,
            Phase = SclLoaderPhase.Visit_1,
            Iteration = 0
        };
    }

    private void LoadBuildInSymbolsFromPrecalculated(Repository repository)
    {
        var assembly = typeof(SymbolTableExtensions).Assembly;
        // The snapshot is read from the assembly that defines `SymbolTableExtensions`. This path
        // uses the fixed resource name and does not take the `scalaVersion` argument into account.
        var manifestResourceStream =
            assembly.GetManifestResourceStream(BuiltinOnlySymbolsResourceName)!;
        ScalaSymbolJsonHelper.RestoreFromJsonStream(this, manifestResourceStream, repository);
    }
}
