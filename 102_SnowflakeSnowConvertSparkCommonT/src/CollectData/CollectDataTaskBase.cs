/*
 * Collects assessment data file by file and writes the resulting inventories and checkpoint files.
 * Before any item runs, BeforeExecuteAsync reads ExecutionFlowInventory.csv to map each invoked
 * symbol to the module entry points that reach it, opens the data frames inventory writer, and
 * loads the module-to-file map. UpdateItem then passes each selected non-SQL source to the
 * subclass's context and collectors and records its sizing. Afterwards, AfterExecuteAsync writes
 * the file inventory and disposes the writer. It then reads DataFramesInventory.csv back to build
 * the checkpoint files, so that file is closed by its writer before it is read.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using static Miberia.Common.Tasks.EFCustomTask;
using Miberia.Hv.Script.Ast;
using Miberia.Snow.SnowConvert.API;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Assessment.CheckpointFiles;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.CsvInventories;
using Snowflake.SnowConvert.SparkCommon.Assessment.CsvManager;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.DataFramesInventory;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.ExecutionFlowInventory;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Contracts.OriginFilePath;
using Snowflake.SnowConvert.SparkCommon.Contracts.Settings.Checkpoints;
using Snowflake.SnowConvert.SparkCommon.Logging;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnow.ConversionTool.Transformers;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Python.AST;
using FileAst = Zenletia.Common.AST.AstSource;
using CallerType = System.String;
using EntryPoint = System.String;
using InvokedKey = System.String;
using Snowflake.SnowConvert.Python.SymbolTable;

namespace Snowflake.SnowConvert.SparkCommon.Tasks.CollectData
{
    /// <summary>
    /// Base for the collect-data step: subclasses supply CreateCollectorContext and
    /// ExecuteCollectors, and this class calls them per file and owns the setup and teardown around
    /// the item pass.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class CollectDataTaskBase : ItemsTaskBase
    {
        [TaskParam(Required = true)]
        protected readonly string sessionId;

        [TaskParam(Required = true)]
        protected readonly string executionId;

        [TaskParam(Required = true)]
        protected readonly string snowConvertCoreVersion;

        [TaskParam(Required = true)]
        protected readonly TaskParameters taskParams;

        [TaskParam(Required = true)]
        protected readonly string inputPath;

        [TaskParam(Required = true)]
        protected string outputPath;

        [TaskParam(Required = true)]
        protected readonly Lazy<TransformationVisitors> transformationVisitors;

        [TaskParam(Required = true)]
        protected readonly IMappingDictionaries mappingDictionaries;

        [TaskParam(Required = true)]
        protected readonly ConversionStatusData conversionStatusData;

        [TaskParam(Required = true)]
        protected readonly ConversionStatusLibraryData conversionStatusLibraryData;

        [TaskParam(Required = true)]
        protected readonly ConversionStatusDbxElementsData ConversionStatusDbxElementsData;

        [TaskParam(Required = true)]
        protected readonly InventoryStorage<ApiUsagesInventoryItem> sparkApiUsagesInventoryStorage;

        [TaskParam(Required = true)]
        protected readonly InventoryStorage<ThirdPartyUsagesInventoryItem> thirdPartyUsagesInventoryStorage;

        [TaskParam(Required = true)]
        protected readonly InventoryStorage<DbxElementsInventoryItem> dbxElementsInventoryStorage;

        [TaskParam(Required = true)]
        protected readonly InventoryStorage<ImportUsagesInventoryItem> importUsagesInventoryStorage;

        [TaskParam(Required = true)]
        protected readonly InventoryStorage<JoinInventoryItem> joinMetricsStorage;

        [TaskParam(Required = true)]
        protected readonly InventoryStorage<IOFilesInventoryItem> iOFilesInventoryStorage;

        [TaskParam(Required = true)]
        protected readonly InventoryStorage<NotebookCellsInventoryItem> notebookCellsInventoryStorage;

        [TaskParam(Required = true)]
        private readonly InventoryStorage<NotebookSizeInventoryItem> notebookSizeInventoryStorage;

        [TaskParam(Required = true)]
        private readonly InventoryStorage<FileInventoryItem> filesInventoryStorage;

        /// <summary>
        /// Only items whose Name is in this collection reach the collectors; every other item
        /// passes through UpdateItem with its builder unchanged.
        /// </summary>
        [TaskParam(Required = true)]
        private readonly ICollection<string> filesToProcess;

        /// <summary>
        /// Maps a source path to its origin path; GetOriginFilePath uses it to fill the origin
        /// column of each file inventory row.
        /// </summary>
        [TaskParam(Required = true)]
        protected IOriginFilePathHelper dbcOriginFilePathHelper;

        [TaskParam(Required = true)]
        protected SnowConvertLight snowConvert;

        /// <summary>
        /// Called once per processed file, right after CreateCollectorContext, with the context
        /// that method returned.
        /// </summary>
        protected abstract void ExecuteCollectors(FileAst source, ICollectorContext context);

        /// <summary>
        /// The builder is passed by reference, so the subclass works on the same builder that
        /// UpdateItem returns.
        /// </summary>
        protected abstract ICollectorContext CreateCollectorContext(AstSource source, ref AstSourceBuilder builder);

        public IPyCollectorInventoriesWriter PyCollectorInventoriesWriter { get; set; }
        /// <summary>
        /// Filled by AnalyzeExecutionFlow; after it runs, every Invoked value from the execution
        /// flow CSV has an entry holding normalized module names.
        /// </summary>
        public IDictionary<string, ISet<EntryPoint>> scopeEntryPoints { get; set; }
        /// <summary>
        /// Deduplicated execution flow rows keyed by Invoked; GetEntryPoints looks a caller up here
        /// to keep walking upward.
        /// </summary>
        IDictionary<InvokedKey, List<ExecutionFlowInventoryRow>> groupedPerInvoked { get; set; }
        /// <summary>
        /// Starts empty and is replaced in BeforeExecuteAsync with the map built from inputPath.
        /// </summary>
        protected IDictionary<string, string> ModuleSymbolFullNameToFilePathDictionary = new Dictionary<string, string>();

        protected CollectDataTaskBase(bool parallelize) : base("Collect data", parallelize) { }

        /// <summary>
        /// Written through PyCollectorInventoriesWriter during the item pass and read back by
        /// GenerateCheckpointFiles.
        /// </summary>
        protected string DataFramesInventoryFilePath => Path.Combine(taskParams.ReportsPath, "DataFramesInventory.csv");
        /// <summary>
        /// This class only reads this file, in AnalyzeExecutionFlow; it never writes it.
        /// </summary>
        protected string ExecutionFlowInventoryFilePath => Path.Combine(taskParams.ReportsPath, "ExecutionFlowInventory.csv");
        protected string CheckpointsInventoryFilePath => Path.Combine(taskParams.ReportsPath, "CheckpointsInventory.csv");

        public override RepositoryItemBuilder UpdateItem(IAstSource item, ref AstSourceBuilder builder)
        {
            // HvsSource items skip collection entirely and get back the builder as given.
            if (item is HvsSource)
            {
                return builder;
            }

            // Every other item is expected to be an AstSource; anything else makes this cast throw
            // InvalidCastException.
            var pySource = (FileAst)item;

            var filePathExtension = Path.GetExtension(item.Name);

            // The extension comparison is ordinal and case-sensitive, so only a lowercase .sql
            // extension is excluded here; a name absent from filesToProcess is skipped whatever
            // its extension.
            if (filesToProcess.Contains(item.Name) &&
                filePathExtension != ".sql")
            {
                var context = CreateCollectorContext(pySource, ref builder);
                ExecuteCollectors(pySource, context);
                // Sizing is recorded only for files that went through the collectors.
                UpdateSizingStats(context);
            }

            return builder;
        }

        protected override Task<bool> BeforeExecuteAsync()
        {
            // Entry points are computed before any item is processed, so scopeEntryPoints is
            // complete during the item pass. The writer opened next stays open until
            // AfterExecuteAsync disposes it.
            AnalyzeExecutionFlow();
            InitializeCsvInventories();
            ModuleSymbolFullNameToFilePathDictionary = CollectFilesHelper.GetModuleSymbolFullNameToFilePathDictionary(inputPath, Logger);
            return base.BeforeExecuteAsync();
        }

        void AnalyzeExecutionFlow()
        {
            // Rebuilt on each call, so no results from an earlier run carry over.
            scopeEntryPoints = new Dictionary<InvokedKey, ISet<EntryPoint>>();
            using var csvManager = new CsvManagerReader<ExecutionFlowInventoryRow>(ExecutionFlowInventoryFilePath, Logger);

            // Group rows based on caller and invoked
            var groupedRows = csvManager
                .ReadRows()
                .GroupBy(row => new { row.Caller, row.CallerType, row.Invoked, row.InvokedType })
                .Select(row => row.FirstOrDefault())
                .GroupBy(row => row.Invoked);

            // The Invoked grouping makes keys unique, so ToDictionary gets no duplicate key.
            groupedPerInvoked = groupedRows.ToDictionary(
                g => g.Key,
                g => g.ToList());

            // After that, we are identifying entry points
            foreach (var kvp in groupedPerInvoked)
            {
                // The root is marked visited up front, so a cycle back to it adds nothing.
                // Example: rows (Caller main, Module, Invoked f) and (Caller f, Function, Invoked
                // g). For g, the walk adds f, finds f's rows and adds main; main is a Module, so g
                // maps to {normalized main}.
                var visited = new HashSet<string> { kvp.Key };

                GetEntryPoints(kvp.Key, kvp.Value, visited);
            }
        }

        ISet<EntryPoint> GetEntryPoints(InvokedKey invokedKey, List<ExecutionFlowInventoryRow> callerRowList, ISet<string> visited)
        {
            // Results are memoized per invoked key, so a key reached again from another walk
            // returns its earlier set; only sets from a walk started at that key are stored.
            if (scopeEntryPoints.TryGetValue(invokedKey, out var callerEntryPoints))
            {
                return callerEntryPoints;
            }

            // Only the root call sees a visited set of size one. Deeper calls run with callers
            // already marked, so their sets can omit paths through those callers and would be
            // wrong to cache.
            var isWalkRoot = visited.Count == 1;

            var entryPoints = new HashSet<EntryPoint>();
            foreach (var callerRow in callerRowList)
            {
                // Add returns false for a caller already seen in this walk, which stops cycles and
                // avoids walking the same caller twice.
                if (visited.Add(callerRow.Caller))
                {
                    entryPoints.UnionWith(GetEntryPoints(callerRow, visited));
                }
            }

            if (isWalkRoot)
            {
                scopeEntryPoints[invokedKey] = entryPoints;
            }

            return entryPoints;
        }

        ISet<EntryPoint> GetEntryPoints(ExecutionFlowInventoryRow callerRow, ISet<string> visited)
        {
            // A Module caller ends the walk, because its normalized full name is itself an entry
            // point.
            if (callerRow.CallerType == nameof(PySymbolKind.Module))
            {
                var callerModuleFullName = SparkFullNameUtils.GetNormalizedFullName(callerRow.Caller);
                return new HashSet<string> { callerModuleFullName };
            }

            var key = callerRow.Caller;
            // A non-module caller that nothing in the CSV invokes has no callers to follow, so it
            // contributes no entry points.
            if (!groupedPerInvoked.TryGetValue(key, out var callerRowList))
            {
                return new HashSet<EntryPoint>();
            }
            return GetEntryPoints(callerRow.Caller, callerRowList, visited);
        }

        protected override Task AfterExecuteAsync()
        {
            // Order matters here: the writer for DataFramesInventory.csv is disposed before
            // GenerateCheckpointFiles opens that file for reading.
            PrintLog(1, $"[SMA] START ending the '{TaskName}' base task");
            PrintLog(2, "[SMA] START generating InputFilesInventory.csv file");
            CollectFiles();
            PrintLog(2, "[SMA] FINISH generating InputFilesInventory.csv file");
            PrintLog(2, "[SMA] START disposing CSV inventories");
            DisposeCsvInventories();
            PrintLog(2, "[SMA] FINISH disposing CSV inventories");
            PrintLog(2, "[SMA] START generating checkpoint files");
            GenerateCheckpointFiles();
            PrintLog(2, "[SMA] FINISH generating checkpoint files");
            PrintLog(1, $"[SMA] FINISH ending the '{TaskName}' base task");

            return base.AfterExecuteAsync();
        }

        private static NotebookSizeInventoryItem CreateNotebookSizeInventoryItem(ICollectorContext context)
        {
            string fileName = PathsHelper.TrimStartPath(context.CurrentFileName, context.InputPath);
            // The input-relative path fills both name arguments, and the line counts come from the
            // context's aux sizing stat for the current file.
            return new NotebookSizeInventoryItem(fileName, context.ProjectId, fileName, 1, context.SessionId, string.Empty, context.ExecutionId)
            {
                PythonLOC = context.AuxSizingStat.PythonLOCCount,
                ScalaLOC = context.AuxSizingStat.ScalaLOCCount,
                SqlLOC = context.AuxSizingStat.SqlLOCCount
            };
        }

        private void UpdateSizingStats(ICollectorContext context)
        {
            // Stats go to the shared summary first and then into a notebook size row. The aux stat
            // is reset only after both have read it, so the next file starts from its own counts.
            InputSumarySingleton.GetInstance()
                .inputSummary.UpdateSizingStat(context.AuxSizingStat, context.CurrentFileName);

            var fileSizing = CreateNotebookSizeInventoryItem(context);
            notebookSizeInventoryStorage.AddItem(fileSizing);

            context.ResetAuxSizingStat();
        }

        void CollectFiles()
        {
            // One file inventory row is added per entry in the shared input summary, with both the
            // file id and the origin id made relative to inputPath.
            var fileInformations = InputSumarySingleton.GetInstance().inputSummary.GetFileInformationList();

            foreach (var fileInformation in fileInformations)
            {
                var originFilePath = GetOriginFilePath(fileInformation.Fullname);

                var fileId = CollectFilesHelper.GetFileId(fileInformation.Fullname, inputPath);

                var fileItem = CollectFilesHelper.GenerateFileInventoryItem(
                    fileInformation,
                    projectId,
                    fileId,
                    sessionId,
                    executionId,
                    originFilePath
                );

                filesInventoryStorage.AddItem(fileItem);
            }
        }

        string GetOriginFilePath(string sourceFilePath)
        {
            // The origin path goes through the same GetFileId as the source path, so both columns
            // share one form relative to inputPath.
            var originFilePath = dbcOriginFilePathHelper.GetOriginFilePath(sourceFilePath);
            return CollectFilesHelper.GetFileId(originFilePath, inputPath);
        }

        void InitializeCsvInventories()
        {
            // Overwrites any value already assigned to the public property, so the writer always
            // points at the current DataFramesInventoryFilePath.
            PyCollectorInventoriesWriter = new PyCollectorInventoriesWriter(DataFramesInventoryFilePath, Logger);
        }

        void DisposeCsvInventories()
        {
            PyCollectorInventoriesWriter.Dispose();
        }

        private void GenerateCheckpointFiles()
        {
            using var csvReader = new CsvManagerReader<DataFramesInventoryRow>(DataFramesInventoryFilePath, Logger);
            // Sorting by joined entry points, then file, cell, full name and assignment number
            // keeps rows of one entry point adjacent and gives the generator the same order for
            // the same input.
            var orderedDataFrames = csvReader.ReadRows()
                .OrderBy(row => string.Join(",", row.EntryPoints))
                .ThenBy(row => row.FileId)
                .ThenBy(row => row.CellId)
                .ThenBy(row => row.FullName)
                .ThenBy(row => row.AssignmentNumber);

            // All managers are registered before the single GenerateFiles call, and the using
            // declaration disposes the generator when the method returns.
            using var checkpointsFilesGenerator = new CheckpointsFilesGenerator(taskParams.SmaSettings.CheckpointsFeature.Writing, Logger);

            // The CheckpointsInventory will be always generated in csv load as SMA requirement
            checkpointsFilesGenerator.AddFileManager<CsvCheckpointsFileManager>(CheckpointsInventoryFilePath);

            // Example: with the checkpoints feature active but a mode other than Command, this is
            // false and only the CSV manager is registered.
            var isCheckpointsJsonGenerationActive = 
                taskParams.SmaSettings.CheckpointsFeature.IsActive && taskParams.ExecutionModeValue == ExecutionMode.Command;

            if (isCheckpointsJsonGenerationActive)
            {
                // The CheckpointsJson file will be always generated in the input because we rely that the manual json exists and be valid for SMA scope
                // Also, the Checkpoint settings file will always be in the input while the rest of SMA generated files will be in the output
                var checkpointsJsonFileName = CheckpointsHelper.GetCheckpointsJsonFileName(taskParams.InputPath);
                var inputCheckpointsJsonFilePath = Path.Combine(taskParams.InputPath, checkpointsJsonFileName);

                var outputCheckpointsJsonFilePath = Path.Combine(taskParams.OutputPath, checkpointsJsonFileName);

                checkpointsFilesGenerator.AddFileManager<JsonCheckpointsFileManagerCollector>(inputCheckpointsJsonFilePath);

                checkpointsFilesGenerator.AddFileManager<JsonCheckpointsFileManagerValidation>(outputCheckpointsJsonFilePath);
            }

            // The sorted rows are enumerated only here, after every manager has been added.
            checkpointsFilesGenerator.GenerateFiles(orderedDataFrames);
        }
    }
}
