/*
 * Runs the usages-inventory collector over each non-SQL file listed in filesToProcess. The
 * collector gets a PreCollectionContext filled with symbol resolvers, the package name, inventory
 * storages and run identifiers. BeforeExecuteAsync first creates the execution-flow and
 * technical-discovery CSV writers under the reports path, and AfterExecuteAsync writes the
 * technical discovery inventory and then disposes both writers. The writers must exist before
 * UpdateItem runs, because every context is handed PyPreCollectorInventoriesWriter.
 */
using System.IO.Abstractions;
using System.Text.Json;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Microsoft.Extensions.Logging;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils;
using Snowflake.SnowConvert.PythonSnow.Assessment;
using Snowflake.SnowConvert.Python.Parser;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.Parser;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Assessment.CsvInventories;
using Snowflake.SnowConvert.SparkCommon.Assessment.TechnicalDiscoveryInventory;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using static Miberia.Common.Tasks.EFCustomTask;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Tasks.DbxExportedCode;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

[ExcludeFromCodeCoverage]
public class PreCollectionTask : ItemsTaskBase
{
    [TaskParam(Required = true)]
    protected readonly string sessionId;

    [TaskParam(Required = true)]
    protected readonly string executionId;

    [TaskParam(Required = true)]
    protected readonly string snowConvertCoreVersion;

    [TaskParam(Required = true)]
    private readonly PySymbolTable pySymbolTable;

    [TaskParam(Required = true)]
    protected readonly InventoryStorage<NotebookCellsInventoryItem> notebookCellsInventoryStorage;

    [TaskParam(Required = true)]
    private readonly SclSymbolTable sclSymbolTable;

    [TaskParam(Required = true)]
    private readonly string assessmentModelPath;

    [TaskParam(Required = true)]
    protected DbxExportedAliasNamingUtils dbxExportedAliasNaming;

    [TaskParam(Required = true)]
    protected IEwiCatalog ewiCatalog;

    [TaskParam(Required = true)]
    protected readonly TaskParameters taskParams;

    [TaskParam(Required = true)]
    protected readonly string inputPath;

    [TaskParam(Required = true)]
    protected readonly Lazy<TransformationVisitors> transformationVisitors;

    [TaskParam(Required = true)]
    protected readonly InventoryStorage<ImportUsagesInventoryItem> importUsagesInventoryStorage;

    [TaskParam(Required = true)]
    private readonly InventoryStorage<NotebookSizeInventoryItem> notebookSizeInventoryStorage;

    /// <summary>
    /// Matched against the item name exactly; files not listed are passed through with no
    /// collection.
    /// </summary>
    [TaskParam(Required = true)]
    private readonly ICollection<string> filesToProcess;

    /// <summary>
    /// Replaced by InitializeCsvInventories at the start of every execution, so a value assigned
    /// from outside does not survive into the run.
    /// </summary>
    public IPyPreCollectorInventoriesWriter PyPreCollectorInventoriesWriter { get; set; }
    public TechnicalDiscoveryInventoryGenerator TechnicalDiscoveryInventoryGenerator { get; set; }

    /// <summary>
    /// Fixed file names under taskParams.ReportsPath; a second run overwrites them.
    /// </summary>
    protected string ExecutionFlowInventoryFilePath =>
        Path.Combine(taskParams.ReportsPath, "ExecutionFlowInventory.csv");

    protected string TechnicalDiscoveryInventoryFilePath =>
               Path.Combine(taskParams.ReportsPath, "TechnicalDiscoveryInventory.csv");

    public PreCollectionTask(bool parallelize) : base("Pre-Collect data", parallelize)
    {
    }

    /// <summary>
    /// The builder goes into the context as ItemInstance, so collectors can act on it while this
    /// method returns it as is.
    /// </summary>
    public override RepositoryItemBuilder UpdateItem(IAstSource item, ref AstSourceBuilder builder)
    {
        var source = (AstSource)item;

        var isSqlFile = SqlUtils.IsSqlFile(item.Name);
        if (filesToProcess.Contains(item.Name) && !isSqlFile)
        {
            var context = CreateCollectorContext(source, ref builder);
            ExecuteCollectors(source, context);
        }

        return builder;
    }

    protected void ExecuteCollectors(AstSource source, IPreCollectionContext context)
    {
        // The cast needs the concrete PreCollectionContext that CreateCollectorContext builds;
        // parent tracking is switched on before the pre-order walk starts.
        var innerContext = (PreCollectionContext)context;
        innerContext.EnableParentTracking();
        // The first access to transformationVisitors.Value creates the visitors; the collector is
        // looked up by the name "UsagesInventory".
        var collector = transformationVisitors.Value.GetCollector<PreCollectionContext>("UsagesInventory", Traversal.PreOrder);
        collector.Execute(source, innerContext);
    }

    protected IPreCollectionContext CreateCollectorContext(AstSource source, ref AstSourceBuilder builder)
    {
        // A null source yields an empty file name, which then feeds the alias lookup and the
        // package name.
        var fileName = source != null ? source.Name : string.Empty;
        // CurrentFileName holds the name mapped by dbxExportedAliasNaming, not the raw source
        // path.
        var currentSqlFilename = dbxExportedAliasNaming.GetSource(fileName);
        var inputFolderName = FileSystemUtils.GetDirectoryName(inputPath);
        var pyPackageName = NamesHelper.GetPackageName(fileName, inputPath);

        var sourceLanguage = Container.GetExportedValue<SqlFlavor>("SqlFlavor");
        // Both resolvers come from the shared symbol tables for this source; the Scala package
        // name stays empty.
        var (pySymbolResolver, sclSymbolResolver) = TaskUtils.CreateResolvers(source, pySymbolTable, sclSymbolTable);

        var preCollectionContext = new PreCollectionContext(sourceLanguage)
        {
            //Add storages
            NotebookCellsInventoryStorage = notebookCellsInventoryStorage,
            //Symbol resolvers
            PySymbolResolver = pySymbolResolver,
            SclSymbolResolver = sclSymbolResolver,
            //Names of packages currently being processed
            PythonCurrentPackageName = pyPackageName,
            ScalaCurrentPackageName = string.Empty,
            //Global File Info
            Logger = Logger,
            InputPath = inputPath,
            InputFolderName = inputFolderName,
            CurrentFileName = currentSqlFilename,
            SessionId = sessionId,
            SnowConvertCoreVersion = snowConvertCoreVersion,
            ProjectId = projectId,
            AuxSizingStat = new SizingStats(),
            ExecutionId = executionId,
            ItemInstance = builder,
            NotebookCellLocationDecoration = builder.GetDecoration<(int, int, int, int)>(638580215149252970L),
            EwiCatalog = ewiCatalog,
            PyPreCollectorInventoriesWriter = PyPreCollectorInventoriesWriter
        };

        return preCollectionContext;
    }

    protected override async Task<bool> BeforeExecuteAsync()
    {
        // The writers are created before the base preparation runs, so they are ready for the
        // first item.
        InitializeCsvInventories();
        return await base.BeforeExecuteAsync();
    }

    protected override async Task AfterExecuteAsync()
    {
        // The inventory is written before the writers are disposed; the generator must still be
        // open here.
        GenerateTechnicalDiscoveryInventory();

        PrintLog(1, "[SMA] START ending the '" + TaskName + "' base task");
        PrintLog(2, "[SMA] START disposing CSV inventories");
        DisposeCsvInventories();
        PrintLog(2, "[SMA] FINISH disposing CSV inventories");
        PrintLog(1, "[SMA] FINISH ending the '" + TaskName + "' base task");

        await base.AfterExecuteAsync();
    }

    private void InitializeCsvInventories()
    {
        PyPreCollectorInventoriesWriter = new PyPreCollectorInventoriesWriter(ExecutionFlowInventoryFilePath, Logger);
        TechnicalDiscoveryInventoryGenerator = new TechnicalDiscoveryInventoryGenerator(TechnicalDiscoveryInventoryFilePath, Logger);
    }

    private void DisposeCsvInventories()
    {
        this.PyPreCollectorInventoriesWriter.Dispose();
        this.TechnicalDiscoveryInventoryGenerator?.Dispose();
    }

    /// <summary>
    /// A failure while writing the inventory is logged and not rethrown, so AfterExecuteAsync still
    /// disposes the writers.
    /// </summary>
    private void GenerateTechnicalDiscoveryInventory()
    {
        try
        {
            PrintLog(1, "[SMA] START generating " + TechnicalDiscoveryInventoryFilePath + " file");
            TechnicalDiscoveryInventoryGenerator.WriteTechnicalDiscoveryInventory(taskParams.TechnicalDiscoveryInformation, executionId, sessionId);
            PrintLog(1, "[SMA] FINISH generating " + TechnicalDiscoveryInventoryFilePath + " file");
        }
        catch (Exception error)
        {
            Logger?.LogError(error, "Error generating Technical Discovery inventory: {Message}", error.Message);
        }
    }
}
