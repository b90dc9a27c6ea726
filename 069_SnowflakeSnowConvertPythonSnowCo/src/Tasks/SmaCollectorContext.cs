/*
 * Holds the per-file state that a collection pass over source code reads and fills. Settings,
 * symbol resolvers, inventory storages and reporting helpers are handed in through initializers or
 * setters. The constructor seeds defaults, collections and helper objects. Several members are
 * derived on each read: the file locator and notebook type come from the base context's current
 * item, `Parents` from its parent chain, and `CurrentAlias` from the class stack.
 * `GetElementPackage` asks the Python symbol resolver for a symbol's package.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.Common.Utils;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.SqlElementsInfo;
using Snowflake.SnowConvert.SparkCommon.Assessment.SqlFunctionsInfo;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using Snowflake.SnowConvert.SparkCommon.Contracts.Settings;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Issues;
using Snowflake.SnowConvert.SparkCommon.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Miberia.Snow.SnowConvert.API;
using Snowflake.SnowConvert.PythonSnow.Common;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

/// <summary>
/// SMA implementation for an given file
/// </summary>
[ExcludeFromCodeCoverage]
public class SmaCollectorContext : SearchContext, IPySclCollectorContext, IAssessmentContext
{
    public SmaCollectorContext(SqlFlavor flavor, ICodeModelWriter codeModelWriter, ExceptionHandler exceptionHandler) : base(exceptionHandler)
    {
        // Object initializers run after this constructor body, so a caller that sets
        // `CurrentFileName` in an initializer replaces this default.
        CurrentFileName = "current filename source is empty";
        // Starts with an empty sizing record; `ResetAuxSizingStat` creates a new one in the same
        // way.
        AuxSizingStat = new SizingStats();
        SnowConvertCoreVersion = string.Empty;
        // Version strings go through `FormatHelper.ProductVersion`; the Snowpark versions stay
        // settable later, but `PandasVersion` has no setter and keeps the value given here.
        SnowparkPythonVersion = FormatHelper.ProductVersion("1.41.0");
        SnowparkPandasVersion = FormatHelper.ProductVersion("1.41.0");
        SnowparkScalaVersion = FormatHelper.ProductVersion("1.17.0");
        PandasVersion = FormatHelper.ProductVersion("2.1.4");
        JoinsList = [];
        ReaderWriterFormatInfo = new();
        SessionId = string.Empty;
        ExecutionId = string.Empty;
        // `SqlFlavor` has no setter, so the flavor chosen at construction holds for the context's
        // whole lifetime.
        SqlFlavor = flavor;
        // The issue manager gets this context together with the `Logger` and `EwiCatalog` values
        // current at this point in the constructor.
        IssueManager = new(this, Logger, EwiCatalog);
        AssessmentState = new AssessmentState();
        CodeModelWriter = codeModelWriter;
        ParsingErrorExtractor = new SqlParsingErrorExtractor();
        PackageScopesOpened = 0;
        // `ClassStack` is get-only, so it is created only here; `CurrentAlias` needs it to be
        // non-null.
        ClassStack = new();
        // A hash set makes each package name count once however often it is added.
        PackagesProcessed = new HashSet<string>();
    }

    public string InputPath { get; init; }
    public string InputFolderName { get; init; }
    public string OutputPath { get; init; }
    public string ProjectId { get; init; }
    public string CurrentFileName { get; init; }

    public AstLocatorToken CurrentFileLocator
    {
        // This is computed on every read from the base context's `CurrentItem`, so it follows
        // whichever item is being searched at that moment.
        get { return CurrentItem.Source.GetLocatorToken(); }
    }
    public ILogger Logger { get; set; }
    public IDictionary<string, int> DataFrameAssignmentsQuantity { get; init; }

    public IDictionary<string, ISet<string>> ScopeEntryPoints { get; init; }

    public IDictionary<string, string> ModuleSymbolFullNameToFilePathDictionary { get; init; }

    public ISmaSettings SmaSettings { get; init; }

    public IPyCollectorInventoriesWriter PyCollectorInventoriesWriter { get; set; }

    /// <summary>
    /// Re-evaluated on each access through `GetParents`, so it reflects the current position in the
    /// tree rather than a snapshot.
    /// </summary>
    public IEnumerable<ICompound> Parents => GetParents();

    public IInventoryStorage<NotebookCellsInventoryItem> NotebookCellsInventoryStorage { get; init; }

    public string SessionId { get; init; }
    public string ExecutionId { get; init; }

    public string SnowConvertCoreVersion { get; init; }

    public int CurrentNotebookCellId { get; set; }

    public int LineForEmbedded { get; set; }

    public ISizingStats AuxSizingStat { get; set; }

    public string PythonCurrentPackageName { get; set; }
    public string ScalaCurrentPackageName { get; set; }
    public IPySymbolResolver PySymbolResolver { get; set; }
    public IMappingDictionaries MappingDictionaries { get; set; }
    public ConversionStatusData ConversionStatusData { get; set; }

    public string FileId { get; }
    public int PackageScopesOpened { get; set; }
    public ISclSymbolResolver SclSymbolResolver { get; set; }
    public ISqlElementsInfoData SqlElementsInfoData { get; set; }
    public InventoryStorage<ApiUsagesInventoryItem> SparkUsagesInventoryStorage { get; init; }
    public InventoryStorage<ThirdPartyUsagesInventoryItem> ThirdPartyUsagesInventoryStorage { get; init; }
    public InventoryStorage<ImportUsagesInventoryItem> ImportUsagesInventoryStorage { get; init; }
    public InventoryStorage<JoinInventoryItem> JoinMetricsStorage { get; init; }
    public InventoryStorage<IOFilesInventoryItem> IOFilesInventoryStorage { get; init; }
    public InventoryStorage<PandasUsagesInventoryItem> PandasUsagesInventoryStorage { get; set; }
    public InventoryStorage<DbxElementsInventoryItem> DbxElementsInventoryStorage { get; set; }
    public IInventoryStorage<SqlEmbeddedUsageInventoryItem> SqlEmbeddedUsageInventoryStorage { get; set; }
    public ISet<string> PackagesProcessed { get; init; }
    public List<Join> JoinsList { get; set; }
    public ReaderWriterFormatInfo ReaderWriterFormatInfo { get; set; }
    public string SnowparkPythonVersion { get; set; }
    public string SnowparkPandasVersion { get; set; }
    public string SnowparkScalaVersion { get; set; }
    /// <summary>
    /// Read-only after construction, unlike the Snowpark version properties above.
    /// </summary>
    public string PandasVersion { get; }

    public SqlFlavor SqlFlavor { get; }
    public IssueManager IssueManager { get; }
    public ICodeModelWriter CodeModelWriter { get; set; }
    public AssessmentState AssessmentState { get; set; }
    /// <summary>
    /// Callers supply this delegate; the context only stores it for code that marks an instance as
    /// failed.
    /// </summary>
    public Action<AstSourceBuilder> OverrideInstanceAsFailed { get; set; }
    public IInventoryStorage<SqlElementsInventoryItem> SqlElementsInventoryStorage
    { get; set; }

    public SqlFunctionsInfo SqlFunctionsInfo { get; set; }
    public bool IntoSqlAst { get; set; }
    public SqlParsingErrorExtractor ParsingErrorExtractor { get; set; }
    public IDecorable ItemInstance { get; set; }
    public WritableDecoration<(int line, int column, int endLine, int endColumn)> NotebookCellLocationDecoration { get; set; }
    public InventoryStorage<SqlStatementsInventoryItem> SqlStatementsInventoryStorage { get; set; }
    public SparkCommon.Assessment.ExtractSqlAssessment.SqlExtractionReportStorage SqlExtractionReportStorage { get; set; }

    /// <summary>
    /// Stack that tracks the current class being declared.
    /// Push when entering a class def, pop when exiting.
    /// Access with CurrentAlias (returns "" if empty)
    /// </summary>
    public Stack<string> ClassStack { get; }

    /// <summary>
    /// Reads the top of `ClassStack` without popping it. For example, after pushing "Outer" and
    /// then "Inner" it returns "Inner"; after one pop it returns "Outer"; after a second pop it
    /// returns an empty string.
    /// </summary>
    public string CurrentAlias {
        get {
            if (ClassStack.Count > 0)
            {
                return ClassStack.Peek();
            }

            return string.Empty;
        }
    }

    public string AssessmentModelPath { get; set; }

    public InventoryStorage<PackagesInventoryItem> PackagesInventoryStorage { get; set; }

    public ConversionStatusLibraryData ConversionStatusLibraryData { get; set; }
    
    public ConversionStatusDbxElementsData ConversionStatusDbxElementsData { get; set; }

    public InputSummary InputSummary { get; set; }

    /// <summary>
    /// Replaces the statistics object instead of clearing it, so any holder of the old reference
    /// keeps the old counts while new counts go to the fresh object.
    /// </summary>
    public void ResetAuxSizingStat() { AuxSizingStat = new SizingStats(); }

    /// <summary>
    /// `PySymbolResolver` must be assigned before this is called. An unresolved name gives an empty
    /// string rather than null, so callers can compare the result without a null check.
    /// </summary>
    public string GetElementPackage(string name)
    {
        var nodeSymbol = PySymbolResolver.GetSymbol(name);

        if (nodeSymbol == null)
        {
            return string.Empty;
        }

        return nodeSymbol.PackageName;
    }

    /// <summary>
    /// The notebook type is worked out from the current item's source each time it is read, so it
    /// changes when the current item changes.
    /// </summary>
    public NotebookType NotebookType => NotebookSourceUtils.GetNotebookType(this.CurrentItem.Source);

    public IEwiCatalog EwiCatalog { get; set; }
    public SnowConvertLight SnowConvert { get; set; }
}
