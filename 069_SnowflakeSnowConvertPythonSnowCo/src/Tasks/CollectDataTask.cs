/*
 * Builds, for each parsed source, the context that the usages-inventory collector fills, and then
 * runs that collector over the tree. CreateCollectorContext gathers the inventory storages, symbol
 * resolvers, lookup data and per-file names into one SmaCollectorContext. ExecuteCollectors casts
 * that context back, turns on parent tracking and runs the collector bottom-up, so findings land
 * in the storages held by the context rather than being returned. Most task parameters are marked
 * Required; codeModelWriter, sqlStatementsInventoryStorage and packagesInventoryStorage are not,
 * and they are passed on as they are.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;
using Miberia.Common.Contracts.AssessmentModel;
using static Miberia.Common.Tasks.EFCustomTask;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Snowflake.SnowConvert.PythonSnow;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Assessment.SqlElementsInfo;
using Snowflake.SnowConvert.SparkCommon.Assessment.SqlFunctionsInfo;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Tasks;
using Snowflake.SnowConvert.SparkCommon.Logging.FileId;
using Snowflake.SnowConvert.SparkCommon.Tasks.CollectData;
using Snowflake.SnowConvert.SparkCommon.Tasks.DbxExportedCode;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    public class CollectDataTask : CollectDataTaskBase
    {
        /// <summary>
        /// Not marked Required. It goes straight into the SmaCollectorContext constructor, so every
        /// file's context receives whatever value is set here.
        /// </summary>
        [TaskParam]
        private readonly ICodeModelWriter codeModelWriter;

        [TaskParam(Required = true)]
        private readonly InventoryStorage<PandasUsagesInventoryItem> pandasUsagesInventoryStorage;

        [TaskParam(Required = true)]
        private readonly InventoryStorage<SqlElementsInventoryItem> sqlElementsInventoryStorage;

        [TaskParam(Required = true)]
        private readonly InventoryStorage<SqlEmbeddedUsageInventoryItem> sqlEmbeddedUsageInventoryStorage;

        /// <summary>
        /// Unlike the other SQL storages, this one is optional, and the context receives it exactly
        /// as set.
        /// </summary>
        [TaskParam]
        private readonly InventoryStorage<SqlStatementsInventoryItem> sqlStatementsInventoryStorage;

        [TaskParam(Required = true)]
        private readonly SqlElementsInfoData sqlElementsInfoData;

        [TaskParam(Required = true)]
        private readonly SqlFunctionsInfo sqlFunctionsInfo;

        [TaskParam(Required = true)]
        private readonly PySymbolTable pySymbolTable;

        [TaskParam(Required = true)]
        private readonly SclSymbolTable sclSymbolTable;

        /// <summary>
        /// Copied into every context as AssessmentModelPath; this class does not read it itself.
        /// </summary>
        [TaskParam(Required = true)]
        private readonly string assessmentModelPath;

        /// <summary>
        /// Maps each source path to the name that the context records as CurrentFileName.
        /// </summary>
        [TaskParam(Required = true)]
        protected DbxExportedAliasNamingUtils dbxExportedAliasNaming;

        [TaskParam(Required = true)]
        protected IEwiCatalog ewiCatalog;

        /// <inheritdoc/>
        public CollectDataTask(bool parallelize) : base(parallelize)
        {
        }

        /// <summary>
        /// Nullable and optional; the context takes the value as is, so collectors can see null
        /// here.
        /// </summary>
        [TaskParam]
        public InventoryStorage<PackagesInventoryItem>? packagesInventoryStorage { get; set; }

        /// <summary>
        /// Runs the collector registered under the name UsagesInventory with the BottomUp traversal
        /// order.
        /// </summary>
        protected override void ExecuteCollectors(AstSource source, ICollectorContext context)
        {
            // The cast assumes the context was built by CreateCollectorContext; any other
            // ICollectorContext type throws InvalidCastException here.
            var typedContext = (SmaCollectorContext)context;
            // Enabled before Execute so that parent tracking is in effect for the whole traversal.
            typedContext.EnableParentTracking();
            var collector = transformationVisitors.Value.GetCollector<SmaCollectorContext>("UsagesInventory", Traversal.BottomUp);
            collector.Execute(source, typedContext);
        }

        /// <summary>
        /// Builds a fresh context for each source. The file name, package name, resolvers and
        /// counters are per file, while the storages and lookup data are the same task fields for
        /// every file.
        /// </summary>
        protected override ICollectorContext CreateCollectorContext(AstSource source, ref AstSourceBuilder builder)
        {
            // A null source yields an empty path, which then flows into GetSource and
            // GetPackageName.
            string filePath = source?.Name ?? string.Empty;
            string currentFileName = dbxExportedAliasNaming.GetSource(filePath);
            // Only the Python package name is derived, from the file path and inputPath; the Scala
            // package name is set to empty below.
            var packageName = NamesHelper.GetPackageName(filePath, inputPath);
            // SqlFlavor is read from the composition container by its contract name rather than
            // taken from a task parameter.
            var sqlFlavor = Container.GetExportedValue<SqlFlavor>("SqlFlavor");
            // Both resolvers are made from the same source, one over the Python symbol table and
            // one over the Scala table.
            var (pySymbolResolver, sclSymbolResolver) = TaskUtils.CreateResolvers(source, pySymbolTable, sclSymbolTable);

            // AuxSizingStat and DataFrameAssignmentsQuantity get a new instance per call, so their
            // counts start at zero for each source. The storage fields are the same for every
            // file's context.
            return new SmaCollectorContext(sqlFlavor, codeModelWriter, null)
            {
                SnowConvert = snowConvert,
                SparkUsagesInventoryStorage = sparkApiUsagesInventoryStorage,
                ImportUsagesInventoryStorage = importUsagesInventoryStorage,
                JoinMetricsStorage = joinMetricsStorage,
                IOFilesInventoryStorage = iOFilesInventoryStorage,
                SqlElementsInventoryStorage = sqlElementsInventoryStorage,
                SqlEmbeddedUsageInventoryStorage = sqlEmbeddedUsageInventoryStorage,
                SqlStatementsInventoryStorage = sqlStatementsInventoryStorage,
                NotebookCellsInventoryStorage = notebookCellsInventoryStorage,
                ThirdPartyUsagesInventoryStorage = thirdPartyUsagesInventoryStorage,
                DbxElementsInventoryStorage = dbxElementsInventoryStorage,
                PandasUsagesInventoryStorage = pandasUsagesInventoryStorage,
                PySymbolResolver = pySymbolResolver,
                SclSymbolResolver = sclSymbolResolver,
                AssessmentModelPath = assessmentModelPath,
                PythonCurrentPackageName = packageName,
                ScalaCurrentPackageName = string.Empty,
                Logger = Logger,
                InputPath = inputPath,
                InputFolderName = FileSystemUtils.GetDirectoryName(inputPath) ?? string.Empty,
                CurrentFileName = currentFileName,
                MappingDictionaries = mappingDictionaries,
                ConversionStatusData = conversionStatusData,
                ConversionStatusLibraryData = conversionStatusLibraryData,
                ConversionStatusDbxElementsData = ConversionStatusDbxElementsData,
                SqlElementsInfoData = sqlElementsInfoData,
                SqlFunctionsInfo = sqlFunctionsInfo,
                SessionId = sessionId,
                SnowConvertCoreVersion = snowConvertCoreVersion,
                ProjectId = projectId,
                AuxSizingStat = new SizingStats(),
                ExecutionId = executionId,
                ItemInstance = builder,
                NotebookCellLocationDecoration = builder.GetDecoration<(int LineOffset, int SplitCellLine, int SplitCellColumn, int CellsTotalLineCount)>(638580215149252970L),
                EwiCatalog = ewiCatalog,
                SmaSettings = taskParams.SmaSettings,
                ModuleSymbolFullNameToFilePathDictionary = ModuleSymbolFullNameToFilePathDictionary,
                PackagesInventoryStorage = packagesInventoryStorage,
                PyCollectorInventoriesWriter = PyCollectorInventoriesWriter,
                DataFrameAssignmentsQuantity = new Dictionary<string, int>(),
                ScopeEntryPoints = scopeEntryPoints,
            };
        }
    }
}
