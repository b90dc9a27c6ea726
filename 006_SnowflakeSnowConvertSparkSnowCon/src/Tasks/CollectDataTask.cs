/*
 * Runs the Scala Spark usages collector over one parsed source, after building a per-source
 * collector context that wires every inventory and report storage, a fresh Scala symbol resolver
 * and the run's identifiers into one object. CreateCollectorContext builds that context, and
 * ExecuteCollectors casts the context it receives back to PySclCollectorContext, so both overrides
 * must keep agreeing on that type. The storages and identifiers not declared here (Spark API,
 * import, join metrics, third-party, I/O, notebook cells, project and session ids) are inherited,
 * and the same objects are assigned into every source's context.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using static Miberia.Common.Tasks.EFCustomTask;
using Snowflake.SnowConvert.Scala.Parser;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Assessment.ExtractSqlAssessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Reports;
using Snowflake.SnowConvert.SparkCommon.Logging.FileId;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Tasks.CollectData;
using Snowflake.SnowConvert.SparkSnow.ConversionTool.Transformers;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    public class CollectDataTask : CollectDataTaskBase
    {
        [TaskParam(Required = true)]
        private readonly string assessmentModelPath;

        [TaskParam]
        private readonly SclSymbolTable sclSymbolTable;

        [TaskParam]
        private readonly InventoryStorage<SqlStatementsInventoryItem> sqlStatementsInventoryStorage;

        [TaskParam]
        private readonly InventoryStorage<SqlEmbeddedUsageInventoryItem> sqlEmbeddedUsageInventoryStorage;

        [TaskParam(Required = true)]
        private readonly IDictionary<string, string> sqlRegExExtractionDictionary;

        [TaskParam(Required = true)]
        private readonly SqlExtractionReportStorage sqlExtractionReportStorage;

        [TaskParam(Required = true)]
        private readonly InventoryStorage<PackagesInventoryItem> packagesInventoryStorage;

        [TaskParam(Required = true)]
        private readonly Snowflake.SnowConvert.SparkCommon.Tasks.DbxExportedCode.DbxExportedAliasNamingUtils dbxExportedAliasNaming;

        public CollectDataTask() : base(parallelize: false) { }

        /// <inheritdoc />
        protected override void ExecuteCollectors(AstSource source, ICollectorContext context)
        {
            // Assigns a static dictionary on SclReplacerUtils that every caller shares; each call
            // overwrites it, and it is set before the collector runs so the collector sees this
            // task's dictionary.
            SclReplacerUtils.SqlRegExExtractionDictionary = sqlRegExExtractionDictionary;
            var collectorContext = (PySclCollectorContext)context;
            // The collector is looked up by the name "ScalaSparkUsagesInventory" on each call, and
            // parent tracking is enabled on the context first so it is already active when the
            // collector walks the source.
            collectorContext.EnableParentTracking();
            transformationVisitors.Value
                .GetCollector<PySclCollectorContext>("ScalaSparkUsagesInventory")
                .Execute(source, collectorContext);
        }

        protected override ICollectorContext CreateCollectorContext(AstSource source, ref AstSourceBuilder builder)
        {
            // A null source yields a null file name, but the resolver below still receives the
            // null source. A Databricks notebook's working copy is reported under its source's name (as 069's CollectDataTask does).
            var fileName = source is null ? null : dbxExportedAliasNaming.GetSource(source.Name);
            // A new symbol resolver is created for each source and bound to it, so symbol lookups
            // made through this context resolve against this file.
            var sclSymbolResolver = (ISclSymbolResolver)sclSymbolTable.CreateSymbolResolver();
            sclSymbolResolver.Source = source;
            

            // The context's constructor argument is null and everything it needs is set through
            // the initializer. NotebookCellLocationDecoration reads a four-int tuple decoration
            // from the builder under a fixed numeric key, and ItemInstance holds the very builder
            // this call received by ref. A new SizingStats is created per source.
            return new PySclCollectorContext(null)
            {
                SparkUsagesInventoryStorage = sparkApiUsagesInventoryStorage,
                ImportUsagesInventoryStorage = importUsagesInventoryStorage,
                JoinMetricsStorage = joinMetricsStorage,
                SqlExtractionReportStorage = sqlExtractionReportStorage,
                PackagesInventoryStorage = packagesInventoryStorage,
                ThirdPartyUsagesInventoryStorage = thirdPartyUsagesInventoryStorage,
                IOFilesInventoryStorage = iOFilesInventoryStorage,
                SqlStatementsInventoryStorage = sqlStatementsInventoryStorage,
                SqlEmbeddedUsageInventoryStorage = sqlEmbeddedUsageInventoryStorage,
                NotebookCellsInventoryStorage = notebookCellsInventoryStorage,
                SclSymbolResolver = sclSymbolResolver,
                AssessmentModelPath = assessmentModelPath,
                ProjectId = projectId,
                InputPath = inputPath,
                CurrentFileName = fileName,
                MappingDictionaries = mappingDictionaries,
                ConversionStatusData = conversionStatusData,
                SessionId = sessionId,
                SnowConvertCoreVersion = snowConvertCoreVersion,
                SnowparkScalaVersion = "1.7.0",
                Logger = Logger,
                InputSummary = InputSumarySingleton.GetInstance().inputSummary,
                ItemInstance = builder,
                NotebookCellLocationDecoration = builder.GetDecoration<(int, int, int, int)>(638580215149252970L),
                AuxSizingStat = new SizingStats(),
                ExecutionId = executionId
            };
        }
    }
}
