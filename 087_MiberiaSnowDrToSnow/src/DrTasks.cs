/*
 * Druid task classes exported for discovery under the "Druid" name, each built with the Druid
 * symbol table. The two semantic analyzers only forward their dependencies. The assessment
 * preprocessor builds a context from the source's locator. The transformation task routes on file
 * extension: other files use the inherited pipeline with the "Dr->Snow" replacers, and ".json"
 * files run the native-query transformers. That native path wraps the rebuilt statements in a CAL
 * unit, then runs assessment and EWI reporting over it.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Cal.Loader;
using Miberia.Cal.Script.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Common.Traversals.PrintEwis;
using Miberia.SnowFlake.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.DrToSnow
{
    /// <summary>
    /// Druid -> Snowflake semantic analysis.
    /// </summary>
    [Export("Druid", typeof(ISnowConvertTask))]
    public class DrFullSemanticAnalysisTask : FullSemanticAnalyzer<CalSymbolLoaderContext>
    {
        /// <summary>
        /// This only forwards dependencies to the base analyzer.
        /// </summary>
        [ImportingConstructor]
        public DrFullSemanticAnalysisTask(
            TransformationVisitors transformationVisitors,
            [Import("Druid")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }
    }

    /// <summary>
    /// Partial counterpart of the full analyzer above, wired with the same Druid symbol table.
    /// </summary>
    [Export("Druid", typeof(ISnowConvertTask))]
    public class DrPartialSemanticAnalysisTask : PartialSemanticAnalyzer<CalSymbolLoaderContext>
    {
        [ImportingConstructor]
        public DrPartialSemanticAnalysisTask(
            TransformationVisitors transformationVisitors,
            [Import("Druid")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }
    }

    [Export("Druid", typeof(ISnowConvertTask))]
    public class DrPreConversionAssessmentTask : SourceAssessmentPreprocessor<PreConversionAssessmentContext>
    {
        [ImportingConstructor]
        public DrPreConversionAssessmentTask(
            TransformationVisitors transformationVisitors,
            [Import("Druid")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
        }

        /// <summary>
        /// The offsets are ignored. The symbol resolver is cast to the ANSI interface, which throws
        /// if the table returns another kind.
        /// </summary>
        protected override PreConversionAssessmentContext CreateContext(Zenletia.Common.AST.AstSource source, ref Zenletia.Common.AST.AstSourceBuilder builder, int lineOffset = 0, int cellId = 0)
        {
            return new PreConversionAssessmentContext(builder, (IAnsiSymbolResolver)base.SymbolTable.CreateSymbolResolver(), null)
            {
                CurrentFileLocator = source.GetLocatorToken()
            };
        }
    }

    /// <summary>
    /// Druid -> Snowflake transformation. Non-native sources use the inherited CAL/SQL pipeline;
    /// .json sources use a dedicated AST pipeline for native-query documents.
    /// </summary>
    [Export("Druid", typeof(ISnowConvertTask))]
    public class DrTransformationTask : SourceTransformer<DrToSnowContext>
    {
        private const string NativeQueryExtension = ".json";
        /// <summary>
        /// This value comes from an optional import and stays false when none is provided. It is
        /// read only on the native-query path, where it is copied into the replacer context.
        /// </summary>
        private readonly bool timeEpochMillis;

        [ImportingConstructor]
        public DrTransformationTask(
            TransformationVisitors transformationVisitors,
            [Import("Druid")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider,
            [Import("DruidTimeEpochMillis", AllowDefault = true)] bool timeEpochMillis = false)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
            this.timeEpochMillis = timeEpochMillis;
        }

        /// <summary>
        /// This selects replacers exported under "Dr-&gt;Snow", such as the SET-statement
        /// replacers.
        /// </summary>
        protected override string Contract => "Dr->Snow";

        protected override DrToSnowContext CreateContext(Zenletia.Common.AST.IAstSource source, ref Zenletia.Common.AST.AstSourceBuilder builder)
        {
            return new DrToSnowContext(
                this.EwiCalculator,
                this.LocationService,
                null);
        }

        protected override bool Transform(
            Zenletia.Common.AST.AstSource source,
            ref Zenletia.Common.AST.AstSourceBuilder builder,
            out IEwiProcessorContext ewiProcessorContext,
            int lineOffset = 0,
            int columnOffset = 0,
            int cellId = 0)
        {
            // The extension check is case-insensitive, so "q.JSON" takes the native path and
            // "q.sql" takes the base pipeline. Line, column and cell offsets reach only the base
            // pipeline.
            if (!string.Equals(System.IO.Path.GetExtension(source.GetItemName()), NativeQueryExtension, StringComparison.OrdinalIgnoreCase))
            {
                return base.Transform(source, ref builder, out ewiProcessorContext, lineOffset, columnOffset, cellId);
            }

            return ExecuteNativeQueryTransformer(source, ref builder, out ewiProcessorContext);
        }

        private bool ExecuteNativeQueryTransformer(
            Zenletia.Common.AST.AstSource source,
            ref Zenletia.Common.AST.AstSourceBuilder builder,
            out IEwiProcessorContext ewiProcessorContext)
        {
            // The native path always starts with zero offsets.
            var nativeContext = this.InitializeContext(source, ref builder, 0, 0, 0);
            nativeContext.RenamingDataObject = this.RenamingData;

            // The native context is copied into the replacer context, so both share EWI,
            // assessment, code-unit and symbol state. ReplacerContext must be set here, because
            // the unit transformer's EnterNode returns early when it is null.
            var replacerContext = new DrNativeQueryToSqlContext(
                this.EwiCalculator,
                this.LocationService,
                nativeContext.ExceptionHandler)
            {
                ReplacerContext = nativeContext,
                RenamingDataObject = this.RenamingData,
                TimeEpochMillis = this.timeEpochMillis,
                TransformationVisitors = this.TransformationVisitors,
                AssessmentState = nativeContext.AssessmentState,
                AssessmentSetup = nativeContext.AssessmentSetup,
                Logger = nativeContext.Logger,
                CustomDatabaseName = nativeContext.CustomDatabaseName,
                CustomSchemaName = nativeContext.CustomSchemaName,
                ItemInstance = nativeContext.ItemInstance,
                SymbolResolver = nativeContext.SymbolResolver,
                UdfManager = nativeContext.UdfManager,
                CodeUnitInformationHierarchy = nativeContext.CodeUnitInformationHierarchy,
                CurrentFileLocator = nativeContext.CurrentFileLocator,
                CodeModelWriter = nativeContext.CodeModelWriter,
                TopLevelsInformation = nativeContext.TopLevelsInformation,
                UserDefinedFunctionTargetTransformation = nativeContext.UserDefinedFunctionTargetTransformation
            };

            // Only transformers exported under the native-query contract run here, in a top-down
            // in-order walk.
            var visitor = this.TransformationVisitors.GetTopDownTransformer<DrNativeQueryToSqlContext>("DrNativeQuery->Snow", Traversal.InOrder);
            var nativeRoot = new SequenceBuilder<IScriptStat>();
            // Init must happen before Execute so the unit transformer has a sequence to write
            // translated statements into.
            replacerContext.Init(nativeRoot);
            visitor.Execute(builder, replacerContext);

            // The new unit replaces builder.Root. Parsing errors are still registered against
            // builder.Origin.Root.
            builder.Root = CalsEmit.Instance.Unit(nativeRoot.Build());
            // Both assessment calls are skipped when no assessment mode is configured.
            this.AssessmentMode?.InitializeAssessmentScopeAndRegisterParsingErrors(builder.Origin.Root, replacerContext);
            new EwisReporterPrinter(replacerContext, this.TransformationVisitors, false).ReportPrintEwis(ref builder);
            this.AssessmentMode?.CollectAssessmentData(builder.Root, replacerContext);
            ewiProcessorContext = replacerContext;
            // Success is reported as long as a root was produced. EWIs alone do not make this
            // false.
            return builder.Root is not null;
        }
    }
}
