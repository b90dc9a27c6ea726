using System;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.IO;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Tasks;
using Miberia.Common.Utils.Progress;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Idempotent;
using Miberia.Snow.Common;
using Miberia.Snow.Common.AI;
using Miberia.Snow.Common.AgentJob;
using Miberia.Snow.Constants;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Common.Tasks.Transformation.Idempotent;
using Miberia.Snow.Issues;
using Miberia.Common.Contracts;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.Snow.Common.Traversals.DynamicSqlBackPropagation;
using Miberia.Snow.Common.Traversals.PrintEwis;

namespace Miberia.Snow.Common.Tasks
{
    /// <summary> The base class for all transformers. </summary>
    /// <typeparam name="TContext"> The generic type parameter. </typeparam>
    public abstract class SourceTransformer<TContext> : SnowConvertSourceIterator
        where TContext : ToSnowContext
    {
        protected bool IsRenamingDataInitialized;

        /// <summary>
        /// Creates the transformation context for the given source.
        /// </summary>
        /// <param name="source">  The source.</param>
        /// <param name="builder"> [in,out] The builder.</param>
        /// <returns>The context.</returns>
        protected abstract TContext CreateContext(IAstSource source, ref AstSourceBuilder builder);

        /// <summary>
        /// Gets or sets the execution mode.
        /// </summary>
        ///
        /// <value> The execution mode. </value>
        [Import(AllowDefault = true)]
        internal ExecutionMode ExecutionMode { get; set; } = ExecutionMode.Conversion;

        /// <summary> Specialized constructor for use only by derived class. </summary>
        protected SourceTransformer
            (TransformationVisitors transformationVisitors,
            ISqlSymbolTable symbolTable, ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider,
            ISourceCodeReorderer sourceReorderer = null)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
            this.SourceReorderer = sourceReorderer;
        }

        #region General Properties
        /// <summary>
        /// Gets the kind.
        /// </summary>
        /// <value>
        /// The kind.
        /// </value>
        public override TaskKind Kind => TaskKind.Transformation;

        /// <summary>
        /// Gets the SQL symbol key factory.
        /// </summary>
        /// <value>
        /// The SQL symbol key factory.
        /// </value>
        protected virtual SqlSymbolKeyFactory SqlSymbolKeyFactory => SqlSymbolKeyFactory.Instance;

        /// <summary>
        /// Gets the custom schema name.
        /// </summary>
        /// <value>
        /// The custom schema name.
        /// </value>
        internal string CustomSchema => MigrationDataService.CustomSchema;

        /// <summary>
        /// Gets the custom database name.
        /// </summary>
        /// <value>
        /// The custom database name.
        /// </value>
        internal string CustomDatabase => MigrationDataService.CustomDatabase;

        /// <summary>
        /// Gets the use existing name qualification used when there are more than one name part.
        /// </summary>
        /// <value>
        /// Whether to use the existing name parts or replacing them by the zero part.
        /// </value>
        internal bool UseExistingNameQualification => MigrationDataService.UseExistingNameQualification;

        /// <summary>
        /// Gets whether an error comment should be added when a missing dependency is found.
        /// </summary>
        /// <value>
        /// Whether or not to comment if missing dependency found.
        /// </value>
        internal bool CommentIfMissingDependencies => MigrationDataService.CommentIfMissingDependencies;

        /// <summary>
        /// An output file serialization processor.
        /// </summary>
        /// <value>
        /// The output serializer.
        /// </value>
        [Import(AllowDefault = true)]
        protected internal IOutputSerializer OutputSerializer { get; set; }

        /// <summary>
        /// Gets or sets the Source Bindable Emitter.
        /// </summary>
        /// <value>
        /// The Source Bindable Emitter.
        /// </value>
        [Import(AllowDefault = true)]
        protected internal ISourceBindableEmitter SourceBindableEmitter { get; set; }

        /// <summary>
        /// Gets the partition key.
        /// </summary>
        /// <value>
        /// The partition key.
        /// </value>
        internal string PartitionKey => MigrationDataService.PartitionKey;

        /// <summary>
        /// Gets or sets a handle for incrementing the processing file status.
        /// </summary>
        ///
        /// <value>
        /// The processing progress descriptor.
        /// </value>
        [Import("Conversion", AllowDefault = true)] //The Transformation Processing Step.
        internal ISingleProgressDescriptor ProcessingProgressDescriptor { get; set; }

        /// <summary>
        /// Gets the input path.
        /// </summary>
        /// <value>
        /// The input path.
        /// </value>
        protected internal string InputPath => MigrationDataService.InputPath;

        /// <summary>
        /// An instance of the Code Model Writer.
        /// </summary>
        /// <value>
        /// The code model writer.
        /// </value>
        [Import(AllowDefault = true)]
        protected internal ICodeModelWriter CodeModelWriter { get; set; }

        /// <summary>
        /// Gets or sets the instance responsible for calculating the EWIs and propagate its markers.
        /// </summary>
        /// <value>
        /// The ewi calculator.
        /// </value>
        [Import(AllowDefault = true)]
        protected internal IEwiProcessor EwiCalculator { get; set; }

        /// <summary>
        /// Gets or sets the EWI information service.
        /// </summary>
        /// <value>
        /// The ewi information.
        /// </value>
        [Import(AllowDefault = true)]
        protected internal IEwiInformationService EwiInformation { get; set; }

        /// <summary>
        /// An instance to calculate and aggregate all the OBJECT EWIs.
        /// </summary>
        /// <value>
        /// The object ewi calculator.
        /// </value>
        [Import(AllowDefault = true)]
        protected internal IAssessmentFileCalculator FileCalculator { get; set; }

        /// <summary>
        /// An Instance of the Location Service.
        /// </summary>
        /// <value>
        /// The location service.
        /// </value>
        [Import(AllowDefault = true)]
        protected internal ILocationService LocationService { get; set; }

        /// <summary>
        /// Collect the correct setup based on the assessment done in the work flow.
        /// </summary>
        /// <value>
        /// The setup.
        /// </value>
        [Import(AllowDefault = true)]
        protected internal AssessmentSetup Setup { get; set; }

        /// <summary>
        /// An instance unifying all the methods called UDFs.
        /// </summary>
        /// <value>
        /// The udf manager.
        /// </value>
        [Import(AllowDefault = true)]
        protected internal UdfManager UdfManager { get; set; }

        /// <summary>
        /// Maps the source function and its target function.
        /// </summary>
        ///
        /// <value> The user defined function target transformation. </value>
        [Import(AllowDefault = true)]
        protected internal ConcurrentDictionary<string, FunctionTargetTransformation> UserDefinedFunctionTargetTransformation { get; set; }

        /// <summary>
        /// Manages object-to-file relationships for database-object source code.
        /// </summary>
        ///
        /// <value> The database object files manager (null if not initialized). </value>
        [Import(AllowDefault = true)]
        protected internal DatabaseObjectFilesManager DbObjectFilesManager { get; set; }

        /// <summary>
        /// Customizes the ANTLR parsing error for specific syntax.
        /// </summary>
        /// <value>
        /// The custom parsing error message.
        /// </value>
        [Import(AllowDefault = true)]
        protected internal ISqlParsingErrorMessageCustomizer ParsingErrorMessageCustomizer { get; set; }

        /// <summary>
        /// Manages persistence of the Sql input source ast to optimize snow convert execution.
        /// </summary>
        ///
        /// <value> The SQL AST serialization manager. </value>
        [Import(AllowDefault = true)]
        protected internal AstSerializationManager AstSerializationManager { get; set; }

        /// <summary>
        /// Gets a value indicating whether to use expensive string comparisons.
        /// </summary>
        /// <value>
        /// The avoid string tokenization comparisons.
        /// </value>
        protected internal bool AvoidStringTokenizationComparisons
            => MigrationDataService.AvoidStringTokenizationComparisons;
        #endregion

        #region Common Messages Properties

        /// <summary>
        /// Gets the error message
        /// </summary>
        /// <value>
        /// The error message
        /// </value>
        protected override string ErrorMessage => @"ERROR EXECUTING A CONVERSION RULE FOR A SPECIFIC SQL NODE IN THE FILE {0}. ERROR MESSAGE: {1}";

        /// <summary>
        /// Gets the number
        /// </summary>
        /// <value>
        /// The number
        /// </value>
        protected override string Number => @"7";

        /// <summary>
        /// Gets the friendly name
        /// </summary>
        /// <value>
        /// The friendly name
        /// </value>
        protected override string FriendlyName => @"Conversion Execution";

        /// <summary>
        /// Gets a value indicating whether skip if root is null.
        /// </summary>
        /// <value>
        /// true if skip if root is null, false if not.
        /// </value>
        protected override bool SkipIfRootIsNull => false;

        #endregion

        /// <summary>
        /// An instance of the AssessmentMode.
        /// </summary>
        /// <value>
        /// The assessment mode.
        /// </value>
        [Import(AllowDefault = true)]
        protected IAssessmentMode AssessmentMode { get; set; }

        private ISourceCodeReorderer SourceReorderer { get; }

        /// <summary>
        /// Gets whether the current execution should serialize the transformed code
        /// </summary>
        protected bool SerializeTransformedCode => MigrationDataService.SerializeTransformedCode;

        /// <summary>
        /// A custom-built data structure with various properties to help execution.
        /// </summary>
        /// <value>
        /// The migration data service.
        /// </value>
        [Import]
        protected internal IMigrationDataService MigrationDataService { get; set; }

        /// <summary>
        /// Observes the transformation of each file and builds the translation mapping.
        /// </summary>
        /// <value>
        /// The translation mapping pipeline.
        /// </value>
        [Import(AllowDefault = true)]
        private ITranslationMappingPipeline MappingPipeline { get; set; }

        /// <summary>
        /// Finishes the SSIS migration on the output folder at the end of the run. Null when it is
        /// not available for the run.
        /// </summary>
        /// <value>
        /// The SSIS inventory handler.
        /// </value>
        [Import(AllowDefault = true)]
        private ISSISInventoryHandler SSISInventoryHandler { get; set; }

        /// <summary>
        /// Repoints external ETL and BI artifacts at the end of the migration.
        /// </summary>
        /// <value>
        /// The handler, or null when it is not available for the run.
        /// </value>
        [Import(AllowDefault = true)]
        private IEtlAndBiRepointingHandler EtlAndBinRepointingHandler { get; set; }

        [Import(AllowDefault = true)]
        private IPowerBiRepointingOrchestrator PowerBiRepointingHandler { get; set; }

        /// <summary>
        /// Gets the path where the transformed output should be generated.
        /// </summary>
        /// <value>
        /// The output path.
        /// </value>
        private string OutputPath => MigrationDataService.OutputPath;

        /// <summary>
        /// Gets or sets the renaming data.
        /// </summary>
        /// <value>
        /// The renaming data.
        /// </value>
        [Import("RenamingData", AllowDefault = true)]
        protected RenamingDataObject RenamingData { get; set; }

        /// <summary>
        /// Gets the project context path where the serialization token will be stored during execution.
        /// </summary>
        /// <value>
        /// The project context path.
        /// </value>
        private string ProjectContextPath => MigrationDataService.ProjectContextPath;

        [Import(AllowDefault = true)]
        private IAiTransformationTask AiTransformationTask { get; set; }

        [Import(AllowDefault = true)]
        private IAgentJobRegistry AgentJobRegistry { get; set; }

        [Import(AllowDefault = true)]
        private AgentJobLineageEmitter AgentJobLineageEmitter { get; set; }

        /// <summary>
        /// Gets or sets the conversion snapshot loader used to load the previous conversion
        /// snapshot before processing. Null when it is not available for the run; treated as a
        /// no-op in that case.
        /// </summary>
        /// <value>
        /// The conversion snapshot loader.
        /// </value>
        [Import(AllowDefault = true)]
        private IConversionSnapshotLoader ConversionSnapshotLoader { get; set; }

        /// <summary> Executes the before described action. </summary>
        ///
        /// <param name="sender"> Source for the event. </param>
        protected override void BeforeExecute(WorkspaceTask sender)
        {
            ConversionSnapshotLoader?.Load();
            base.BeforeExecute(sender);
        }

        /// <summary>
        /// Executes the after described action: finishes the repointing and SSIS handling,
        /// serializes the output and migration context, and runs the AI transformation pass.
        /// </summary>
        ///
        /// <param name="sender">  Source for the event. </param>
        /// <param name="source">  (Optional) The source file. </param>
        protected override void AfterExecute(WorkspaceTask sender, AstSource source = null)
        {
            if (!SerializeTransformedCode)
            {
                return;
            }

            if (sender != null)
            {
                EtlAndBinRepointingHandler?.CreateBaselineFolderStructure(OutputPath);
                SSISInventoryHandler?.FinishSsisMigration(OutputPath);
                PowerBiRepointingHandler?.RepointPowerBiConnection(OutputPath, SymbolTable, Logger, RenamingData);
                if (!IsEtlProcessingRequired())
                {
                    ProcessingProgressDescriptor?.UpdateState(ProgressStatus.Completed);
                }
            }

            if (ShouldSerializeOutput(source))
            {
                OutputSerializer?.Serialize();
                SerializeMigrationContext();
            }

            AiTransformationTask?.TryTransformWithAi();
            LogAgentJobSummary();

            base.AfterExecute(sender, source);
        }

        //Path to ETL scripts to reprocess
        protected internal string EtlReplatformSourcesPath => MigrationDataService.EtlInputPath;

        /// <summary>
        /// Gets whether this migration object should process any replatform ETL scripts
        /// </summary>
        private bool IsEtlProcessingRequired()
        {
            return !string.IsNullOrEmpty(EtlReplatformSourcesPath);
        }

        /// <summary>
        /// Gets whether a source should be serialized by the current <see cref="AfterExecute"/> phase.
        /// ETL fragments are not serialized here.
        /// </summary>
        private bool ShouldSerializeOutput(AstSource source)
        {
            return source == null || !AssessmentDecorations.IsEtlSqlFragmentSource(source);
        }

        private void LogAgentJobSummary()
        {
            if (AgentJobRegistry == null)
            {
                Logger?.LogInformation("[AgentJob] Registry not available (null import)");
                return;
            }

            var summary = AgentJobRegistry.GetDiagnosticSummary();
            if (summary != null)
            {
                Logger?.LogInformation("{Summary}", summary);
            }
            else
            {
                Logger?.LogInformation("[AgentJob] No Agent Job definitions detected in this migration");
            }
        }

        /// <summary>
        /// Serializes the migration context during the conversion.
        /// </summary>
        private void SerializeMigrationContext()
        {
            if (string.IsNullOrEmpty(ProjectContextPath))
            {
                return;
            }

            if (!Directory.Exists(ProjectContextPath))
            {
                Directory.CreateDirectory(ProjectContextPath);
            }

            string contextFilePath = Path.Combine(ProjectContextPath, "MigrationContext.json");
            SymbolTable.Serialize(contextFilePath);
        }

        /// <summary>
        /// Executes the described action.
        /// </summary>
        ///
        /// <param name="source">     Source for the. </param>
        /// <param name="builder">    [in,out] Object that is being processed. </param>
        /// <param name="lineOffset"> The line offset. </param>
        /// <param name="cellId">     The cell id. </param>
        ///
        /// <returns>
        /// true if it succeeds, false if it fails.
        /// </returns>
        protected override bool Execute(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0, int columnOffset = 0, int cellId = 0)
        {
            var currentSourceName = Path.GetFileName(source.GetItemName());
            Logger?.LogInformation("Start transforming file {0}", currentSourceName);

            SourceBindableEmitter?.Emit(source);

            IEwiProcessorContext context = null;
            bool mappingBegun = false;
            try
            {
                mappingBegun = BeginTranslationMapping(source);
                InitializeRenamingData();
                var transformed = source.Root == null
                    || Transform(source, ref builder, out context, lineOffset, columnOffset, cellId);
                transformed |= RunDynamicSqlBackPropagation(ref builder, context);
                Compound originalRoot = mappingBegun ? builder.Root : null;
                transformed |= ReportPrintEwis(ref builder, context);
                if (mappingBegun)
                {
                    EndTranslationMapping(source, builder, originalRoot);
                }
                if (SerializeTransformedCode && !AssessmentDecorations.IsEphemeralSqlFragment(source.Root, source))
                {
                    if (MigrationDataService.WhereFilteredPaths?.Contains(Path.GetFullPath(source.GetItemName())) ?? true)
                    {
                        AstSerializationManager?.SerializeInputAst(source, builder, TransformationVisitors);
                        OutputSerializer?.Serialize(builder.ToSource());
                    }
                }
                return transformed;
            }
            catch
            {
                if (mappingBegun)
                {
                    AbortTranslationMapping(source);
                }
                HandleFileNotGenerated(context, source, ref builder);
                throw;
            }
        }

        /// <summary>
        /// Begins the translation mapping of a file when the mapping pipeline applies to it.
        /// </summary>
        ///
        /// <param name="source"> Source for the.</param>
        ///
        /// <returns> True if the mapping was begun, false if not. </returns>
        protected bool BeginTranslationMapping(AstSource source)
        {
            if (MappingPipeline?.IsApplicable(Contract, this.Configuration.FileDefinition.GetFileExtension(source)) != true)
            {
                return false;
            }
            MappingPipeline.OnFileBegin(source.GetItemName(), source.Root);
            return true;
        }

        /// <summary>
        /// Ends the translation mapping of a file.
        /// </summary>
        ///
        /// <param name="source">    Source for the.</param>
        /// <param name="builder">   The builder.</param>
        /// <param name="liveRoot">  The transformed root.</param>
        protected void EndTranslationMapping(AstSource source, AstSourceBuilder builder, IAst liveRoot)
        {
            MappingPipeline?.OnFileEnd(source.GetItemName(), InputPath, source.GetLocatorToken(),
                builder, liveRoot, TransformationVisitors);
        }

        /// <summary>
        /// Releases the translation mapping session state of a file that failed.
        /// </summary>
        ///
        /// <param name="source"> Source for the.</param>
        protected void AbortTranslationMapping(AstSource source)
        {
            MappingPipeline?.OnFileError(source.GetItemName());
        }

        /// <summary>
        /// Records a file that could not be generated.
        /// </summary>
        ///
        /// <param name="ctx">     The context.</param>
        /// <param name="source">  Source for the.</param>
        /// <param name="builder"> The builder.</param>
        protected virtual void HandleFileNotGenerated(IEwiProcessorContext ctx, IAstSource source, ref AstSourceBuilder builder)
        {
            FileCalculator?.AddFileNotGenerated(builder.Name);
            EwiCalculator?.ProcessEWI(builder.Root, ctx, IssueName.FileNotGenerated, true, builder.Name);
        }

        /// <summary>
        /// Executes the described operation
        /// </summary>
        /// <param name="source">     Source of the AST.</param>
        /// <param name="builder">    [in,out] Object that owns the AST node. </param>
        /// <param name="lineOffset"> (Optional) the line offset. </param>
        /// <returns>True if the operation was successfully executed, false otherwise.</returns>
        protected virtual bool Transform(AstSource source, ref AstSourceBuilder builder, out IEwiProcessorContext ewiProcessorContext, int lineOffset = 0, int columnOffset = 0, int cellId = 0)
        {
            var context = InitializeContext(source, ref builder, lineOffset, columnOffset, cellId);
            ewiProcessorContext = context;
            return TransformationVisitors.GetReplacer<TContext>(Contract).Execute(builder, context, true);
        }

        /// <summary>
        /// Initializes the context.
        /// </summary>
        /// <param name="sourceItem">   The source item.</param>
        /// <param name="builder">      [in,out] The builder.</param>
        /// <param name="lineOffset">   The line offset.</param>
        /// <returns>The context.</returns>
        protected TContext InitializeContext(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0, int columnOffset = 0, int cellId = 0)
        {
            var context = CreateContext(source, ref builder);
            context.CustomDatabaseName = CustomDatabase;
            context.CustomSchemaName = CustomSchema;
            context.UseExistingNameQualification = UseExistingNameQualification;
            context.CommentIfMissingDependencies = CommentIfMissingDependencies;
            context.PartitionKey = PartitionKey;
            context.TransformationVisitors = TransformationVisitors;
            context.ItemInstance = builder;
            context.ContextSource = builder.Origin;
            context.SymbolResolver = CreateSymbolResolverForSource(source);
            context.UdfManager = UdfManager;
            context.CodeModelWriter = CodeModelWriter;
            context.Logger = Logger;
            context.CurrentFileLocator = source.GetLocatorToken();
            var contextInputPath = InputPath;
            if (AssessmentDecorations.IsEtlSqlFragmentSource(source) && !string.IsNullOrEmpty(EtlReplatformSourcesPath))
            {
                contextInputPath = EtlReplatformSourcesPath;
            }

            context.InputPath = contextInputPath;
            context.CurrentFileName = AssessmentDecorations.GetItemName(builder) ?? source.GetItemName();
            context.SourceLanguage = source.Language;
            context.CurrentFileType = this.Configuration.FileDefinition.GetFileExtensionName(source);
            context.AssessmentSetup = Setup;
            context.ContextSource = builder.Origin;
            context.ShouldMigrateToSnowScript = PLTargetLanguage == TargetLanguages.SnowScript;
            context.DbObjectFilesManager = DbObjectFilesManager;
            context.ParsingErrorMessageCustomizer = ParsingErrorMessageCustomizer;
            context.TransformationVisitors = TransformationVisitors;
            context.EmbeddedCodeStartLine = lineOffset;
            context.CellId = cellId;
            context.EmbeddedCodeStartColumn = columnOffset;
            context.UserDefinedFunctionTargetTransformation = UserDefinedFunctionTargetTransformation;
            context.AvoidStringTokenizationComparisons = AvoidStringTokenizationComparisons;
            return context;
        }

        /// <summary>
        /// Executes the dynamic SQL back-propagation described action.
        /// </summary>
        ///
        /// <param name="astSourceBuilder">   [in,out] Object that is being processed.</param>
        /// <param name="ctx">                The context.</param>
        protected bool RunDynamicSqlBackPropagation(ref AstSourceBuilder astSourceBuilder, IAssessmentContext ctx)
        {
            if (ctx is not ToSnowContext toSnowContext)
            {
                return false;
            }

            var originalRoot = astSourceBuilder.Origin?.Root;
            if (originalRoot == null || !Decorations.WasAnalyzedForDynamicSql(originalRoot, toSnowContext.ItemInstance))
            {
                return false;
            }

            var traversal = new DynamicSqlBackPropagationTraversal(toSnowContext);
            return traversal.Run(ref astSourceBuilder);
        }

        /// <summary>
        /// Executes the report print ewis operation
        /// </summary>
        /// <param name="astSourceBuilder"> [in,out] Object that owns the AST node. </param>
        /// <param name="ctx">              The context.</param>
        /// <returns>True if the operation was successfully executed, false otherwise.</returns>
        protected bool ReportPrintEwis(ref AstSourceBuilder astSourceBuilder, IAssessmentContext ctx)
        {
            if (ctx is not ToSnowContext toSnowContext)
            {
                return false;
            }

            AssessmentMode?.InitializeAssessmentScopeAndRegisterParsingErrors(astSourceBuilder.Origin.Root, ctx);

            EwisReporterPrinter reporter = new EwisReporterPrinter(toSnowContext, false);
            var converted = reporter.ReportPrintEwis(ref astSourceBuilder);
            AssessmentMode?.CollectAssessmentData(astSourceBuilder.Origin.Root, ctx);
            return converted;
        }

        /// <summary>
        /// Initializes a renaming data instance.
        /// </summary>
        protected void InitializeRenamingData()
        {
            if (IsRenamingDataInitialized)
            {
                return;
            }
            RenamingData?.StoreSymbolsMapping(SqlSymbolKeyFactory);
            IsRenamingDataInitialized = true;
        }
    }
}
