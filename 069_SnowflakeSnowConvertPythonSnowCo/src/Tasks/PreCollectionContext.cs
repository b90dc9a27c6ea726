/*
 * Holds the settings, resolvers, inventory writers and per-file metrics carried while sources are
 * walked. It extends SearchContext, so the current item and its parents come from the base
 * traversal. Most members are plain properties: configuration and identifiers are init-only, while
 * per-file state is settable so it can change between files.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.Common.Tasks;
using Miberia.Snow.SnowConvert.API;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.Assessment;
using Snowflake.SnowConvert.PythonSnow.Configuration;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow;
using Snowflake.SnowConvert.PythonSnow.Reports;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using System.IO.Abstractions;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;


namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class PreCollectionContext : SearchContext, IPreCollectionContext
{
    /// <summary>
    /// Only the SQL flavor and an optional exception handler come through the constructor.
    /// CurrentFileName gets a fixed text here, which an object initializer may still replace
    /// because the property is init-only. The package scope counter starts at zero.
    /// </summary>
    public PreCollectionContext(SqlFlavor flavor, ExceptionHandler exceptionHandler = null) : base(exceptionHandler)
    {
        this.CurrentFileName = "current filename source is empty";
        this.SqlFlavor = flavor;
        this.PackageScopesOpened = 0;
    }

    // Configuration
    public required string InputPath { get; init; }
    /// <summary>
    /// InputPath and InputFolderName are required, so every object initializer must set them, and
    /// neither can change after construction.
    /// </summary>
    public required string InputFolderName { get; init; }
    /// <summary>
    /// OutputPath, unlike the other configuration values, can still be reassigned after
    /// construction.
    /// </summary>
    public string OutputPath { get; set; }
    public string ProjectId { get; init; }
    public string CurrentFileName { get; init; }

    // Utils
    public ILogger Logger { get; set; }
    /// <summary>
    /// Parents is not stored; it is recomputed from the base context on every read.
    /// </summary>
    public IEnumerable<ICompound> Parents => GetParents();
    public int LineForEmbedded { get; set; }
    public IDecorable ItemInstance { get; set; }
    public SqlFlavor SqlFlavor { get; }
    public WritableDecoration<(int, int, int, int)> NotebookCellLocationDecoration { get; set; }

    public IEwiCatalog EwiCatalog { get; set; }

    // Inventories
    public IPyPreCollectorInventoriesWriter PyPreCollectorInventoriesWriter { get; set; }

    // Symbol info
    public string PythonCurrentPackageName { get; set; }
    public string ScalaCurrentPackageName { get; set; }
    public IPySymbolResolver PySymbolResolver { get; set; }
    public IMappingDictionaries MappingDictionaries { get; set; }

    // File Metrics
    public ConversionStatusData ConversionStatusData { get; set; }
    public ConversionStatusDbxElementsData ConversionStatusDbxElementsData { get; set; }
    public string FileId { get; set; }
    /// <summary>
    /// This counter is settable by callers and starts at zero from the constructor.
    /// </summary>
    public int PackageScopesOpened { get; set; }

    /// <summary>
    /// The symbol resolver, notebook cell storage and identifiers below can be set only in an
    /// object initializer.
    /// </summary>
    public ISclSymbolResolver SclSymbolResolver { get; init; }
    public IInventoryStorage<NotebookCellsInventoryItem> NotebookCellsInventoryStorage { get; init; }
    public string SessionId { get; init; }
    public string ExecutionId { get; init; }
    public string SnowConvertCoreVersion { get; init; }
    /// <summary>
    /// The notebook cell id is settable, unlike the init-only values above.
    /// </summary>
    public int CurrentNotebookCellId { get; set; }

    public ISizingStats AuxSizingStat { get; set; }

    /// <summary>
    /// Both of these are evaluated from the base class's CurrentItem on every access, so they
    /// follow whichever item is current at that moment.
    /// </summary>
    public AstLocatorToken CurrentFileLocator => base.CurrentItem.Source.GetLocatorToken();
    public NotebookType NotebookType => NotebookSourceUtils.GetNotebookType(CurrentItem.Source);

    /// <summary>
    /// Replaces AuxSizingStat with a new SizingStats instance. Anyone still holding the previous
    /// instance keeps it, but this context no longer refers to it.
    /// </summary>
    public void ResetAuxSizingStat() => AuxSizingStat = new SizingStats();
}
