/*
 * Holds the state that one collection pass over a Python or Scala source reads and fills: version
 * strings, input and output paths, symbol resolvers, mapping dictionaries, conversion-status data
 * and many inventory storages that visitors append to. It extends SearchContext, so Parents and
 * CurrentItem come from the base search walk rather than from fields here. Several properties are
 * computed on every read from other state: FileId from CurrentFileName and InputPath, CurrentAlias
 * from ClassStack, and CurrentFileLocator and NotebookType from CurrentItem.Source. Those inputs
 * must therefore be set before the derived values are read.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Snow.SnowConvert.API;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using Snowflake.SnowConvert.SparkCommon.Contracts.Settings;
using Snowflake.SnowConvert.SparkCommon.Utils;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

public class PySclCollectorContext(ExceptionHandler exceptionHandler) : SearchContext(exceptionHandler), IPySclCollectorContext
{
    public string SessionId { get; set; } = string.Empty;

    public ReaderWriterFormatInfo ReaderWriterFormatInfo { get; set; } = new();
    public string SnowConvertCoreVersion { get; set; } = string.Empty;

    public string SnowparkPythonVersion { get; set; } = string.Empty;
    public string SnowparkPandasVersion { get; set; } = string.Empty;
    public string SnowparkScalaVersion { get; set; } = string.Empty;

    public List<Join> JoinsList { get; set; } = [];

    public string InputPath { get; set; }
    public string InputFolderName { get; init; }

    public string OutputPath { get; init; }

    public string ProjectId { get; set; }

    /// <summary>
    /// Passes CurrentFileName and InputPath to PathsHelper.TrimStartPath only when both are usable.
    /// If CurrentFileName still holds the placeholder default, or InputPath is null or empty, the
    /// result is an empty string.
    /// </summary>
    public string FileId => IsCurrentFileNameValid && IsInputPathValid
        ? PathsHelper.TrimStartPath(CurrentFileName, InputPath, null, false)
        : string.Empty;

    public string PythonCurrentPackageName { get; set; }

    public string ScalaCurrentPackageName { get; set; }

    /// <summary>
    /// This placeholder text is compared literally in IsCurrentFileNameValid. If the default
    /// changes, that check must change with it, or FileId will treat the placeholder as a real file
    /// name.
    /// </summary>
    public string CurrentFileName { get; init; } = "current filename source is empty";

    public int PackageScopesOpened { get; set; } = 0;

    /// <summary>
    /// Computed on every read from the base context's current item, so a current item must be set
    /// before this is read.
    /// </summary>
    public AstLocatorToken CurrentFileLocator => CurrentItem.Source.GetLocatorToken();

    public ILogger Logger { get; set; }

    public ISclSymbolResolver SclSymbolResolver { get; set; }

    /// <summary>
    /// Re-evaluated through the base GetParents on every access. Callers that enumerate it several
    /// times walk the parents each time.
    /// </summary>
    public IEnumerable<ICompound> Parents => GetParents();

    public IMappingDictionaries MappingDictionaries { get; set; }

    public ConversionStatusData ConversionStatusData { get; set; }

    public string AssessmentModelPath { get; set; }

    /// <summary>
    /// Top of this stack is what CurrentAlias returns. Pushes and pops must pair up, or later nodes
    /// see the wrong alias.
    /// </summary>
    public Stack<string> ClassStack { get; } = new();

    // Object to track conversion status.
    public ConversionStatusLibraryData ConversionStatusLibraryData { get; set; }

    public ConversionStatusDbxElementsData ConversionStatusDbxElementsData { get; set; }
    public InputSummary InputSummary { get; set; }
    /// <summary>
    /// Init-only with no default: it stays null unless the creator supplies a set. The same holds
    /// for the three dictionaries below.
    /// </summary>
    public ISet<string> PackagesProcessed { get; init; }

    /// <summary>
    /// Peeks rather than pops, so reading the alias never changes ClassStack. An empty stack gives
    /// an empty string.
    /// </summary>
    public string CurrentAlias => ClassStack.Count > 0
            ? ClassStack.Peek()
            : string.Empty;

    public SnowConvertLight SnowConvert { get; set; }

    public InventoryStorage<ApiUsagesInventoryItem> SparkUsagesInventoryStorage { get; set; }
    public IPyCollectorInventoriesWriter PyCollectorInventoriesWriter { get; set; }
    public ISmaSettings SmaSettings { get; init; }
    public IDictionary<string, int> DataFrameAssignmentsQuantity { get; init; }

    public IDictionary<string, ISet<string>> ScopeEntryPoints { get; init; }

    public IDictionary<string, string> ModuleSymbolFullNameToFilePathDictionary { get; init; }

    public InventoryStorage<ImportUsagesInventoryItem> ImportUsagesInventoryStorage { get; set; }
    public InventoryStorage<PackagesInventoryItem> PackagesInventoryStorage { get; set; }

    public InventoryStorage<ThirdPartyUsagesInventoryItem> ThirdPartyUsagesInventoryStorage { get; set; }

    public InventoryStorage<DbxElementsInventoryItem> DbxElementsInventoryStorage { get; set; }

    public IInventoryStorage<SqlEmbeddedUsageInventoryItem> SqlEmbeddedUsageInventoryStorage { get; set; }

    public InventoryStorage<IOFilesInventoryItem> IOFilesInventoryStorage { get; set; }

    public InventoryStorage<SqlStatementsInventoryItem> SqlStatementsInventoryStorage { get; set; }
    public ExtractSqlAssessment.SqlExtractionReportStorage SqlExtractionReportStorage { get; set; }
    public IInventoryStorage<SqlElementsInventoryItem> SqlElementsInventoryStorage { get; set; }
    public SqlElementsInfo.ISqlElementsInfoData SqlElementsInfoData { get; set; }

    public IInventoryStorage<NotebookCellsInventoryItem> NotebookCellsInventoryStorage { get; set; }

    public InventoryStorage<JoinInventoryItem> JoinMetricsStorage { get; set; }

    public ISizingStats AuxSizingStat { get; set; }

    /// <summary>
    /// Starts at 0 and is left for callers to update as notebook cells are visited.
    /// </summary>
    public int CurrentNotebookCellId { get; set; } = 0;

    public int LineForEmbedded { get; set; }

    public string ExecutionId { get; set; }

    public IDecorable ItemInstance { get; set; }

    public SqlFlavor SqlFlavor { get; }

    public WritableDecoration<(int line, int column, int endLine, int endColumn)> NotebookCellLocationDecoration { get; set; }

    /// <summary>
    /// Both the empty check and the placeholder comparison must pass. Only then does FileId trim
    /// the path.
    /// </summary>
    private bool IsCurrentFileNameValid => !string.IsNullOrEmpty(CurrentFileName) && !CurrentFileName.Equals("current filename source is empty");
    private bool IsInputPathValid => !string.IsNullOrEmpty(InputPath);

    /// <summary>
    /// Replaces the accumulated stats with a fresh SizingStats, discarding every count gathered so
    /// far.
    /// </summary>
    public void ResetAuxSizingStat()
        => AuxSizingStat = new SizingStats();

    public IPySymbolResolver PySymbolResolver { get; set; }

    /// <summary>
    /// Only a missing symbol is handled, by returning an empty string. PySymbolResolver itself must
    /// already be assigned before this is called.
    /// </summary>
    public string GetElementPackage(string name) => PySymbolResolver.GetSymbol(name)?.PackageName ?? string.Empty;

    public string PandasVersion { get; }

    public InventoryStorage<PandasUsagesInventoryItem> PandasUsagesInventoryStorage { get; set; }

    public IEwiCatalog EwiCatalog { get; set; }

    /// <summary>
    /// Derived from the current item's source on each read, like CurrentFileLocator.
    /// </summary>
    public NotebookType NotebookType => NotebookSourceUtils.GetNotebookType(CurrentItem.Source);
}
