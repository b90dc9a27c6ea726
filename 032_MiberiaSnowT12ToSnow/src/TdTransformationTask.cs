/*
 * Main Teradata conversion task, exported as a "Teradata" ISnowConvertTask and driving replacers
 * under the "T12->SqlSnow" contract. For non-script files, Transform defers to SourceTransformer,
 * which gets a T12ToSnowReplacerContext from CreateContext seeded with the injected option flags.
 * Script files go through ExecuteScriptTransformer instead. That path initializes the replacer
 * context and then picks, by BteqTargetLanguage, a Snowflake scripting transformer or a Python
 * one, each with its own context wrapping the replacer context. Both script paths then check for
 * missing dependencies, report and print EWIs, collect assessment data and set builder.Root to the
 * converted tree.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.SnowFlake.Script.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Common.Traversals;
using Miberia.Snow.Common.Traversals.PrintEwis;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Script.Parser;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using Newtonsoft.Json.Linq;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("Teradata", typeof(ISnowConvertTask))]
    public class TdTransformationTask : SourceTransformer<T12ToSnowReplacerContext>
    {
        private readonly MissingDependenciesHelper missingDependenciesHelper;
        /// <summary>
        /// Null when no CastTransformationObject is exported; it is copied as is into every
        /// replacer context.
        /// </summary>
        private readonly CastTransformationObject castTransformationObject;
        /// <summary>
        /// These four flags come from named MEF exports. AllowDefault leaves each one false when
        /// nothing is exported, and CreateContext copies all of them into each replacer context.
        /// </summary>
        private readonly bool replaceDeleteAllToTruncate;
        private readonly bool splitPeriodDataType;
        private readonly bool disableTopologicalLevelReorder;
        private readonly bool displaceDatabaseAsSchema;

        /// <summary>
        /// Matches the export name of replacers such as TdAbortReplacer and the name
        /// T12ToSnowOrchestrator looks up.
        /// </summary>
        protected override string Contract => "T12->SqlSnow";
        private static SfsEmit Sfs => SfsEmit.Instance;

        /// <summary>
        /// Only the symbol table and the reorderer are imported under "Teradata"; in this program
        /// the reorderer exported that way is TdViewReorderer.
        /// </summary>
        [ImportingConstructor]
        public TdTransformationTask(
            TransformationVisitors transformationVisitors,
            [Import("Teradata")] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider,
            [Import("Teradata")] ISourceCodeReorderer sourceCodeReorderer,
            MissingDependenciesHelper missingDependenciesHelper,
            [Import(AllowDefault = true)] CastTransformationObject castTransformationObject = null,
            [Import("ReplaceDeleteAllToTruncate", AllowDefault = true)] bool replaceDeleteAllToTruncate = false,
            [Import("SplitPeriodDataType", AllowDefault = true)] bool splitPeriodDataType = false,
            [Import("DisableTopologicalLevelReorder", AllowDefault = true)] bool disableTopologicalLevelReorder = false,
            [Import("DisplaceDatabaseAsSchema", AllowDefault = true)] bool displaceDatabaseAsSchema = false
            ) :
            base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider, sourceCodeReorderer) 
        {
            this.missingDependenciesHelper = missingDependenciesHelper;
            this.castTransformationObject = castTransformationObject;
            this.replaceDeleteAllToTruncate = replaceDeleteAllToTruncate;
            this.splitPeriodDataType = splitPeriodDataType;
            this.disableTopologicalLevelReorder = disableTopologicalLevelReorder;
            this.displaceDatabaseAsSchema = displaceDatabaseAsSchema;
        }

        /// <summary>
        /// This is a property import, so it is set after construction. It defaults to SnowScript;
        /// only Python switches scripts to the Python path.
        /// </summary>
        [Import("BteqTargetLanguage", AllowDefault = true)]
        public TargetLanguages BteqTargetLanguage { get; set; } = TargetLanguages.SnowScript;

        /// <summary>
        /// The file definition's extension decides the route. A BTEQ file goes down the script
        /// path, while a non-script SQL file goes to the base together with its offsets and cell
        /// id.
        /// </summary>
        protected override bool Transform(AstSource source, ref AstSourceBuilder builder,
            out IEwiProcessorContext ewiProcessorContext, int lineOffset = 0, int columnOffset = 0, int cellId = 0)
        {
            var language = Configuration.FileDefinition.GetFileExtension(source);

            if (!language.IsScript())
            {
                // The offsets and cell id are forwarded to the base call.
                return base.Transform(source, ref builder, out ewiProcessorContext, lineOffset, columnOffset, cellId);
            }

            return ExecuteScriptTransformer(source, language, ref builder, out ewiProcessorContext);            
        }

        /// <summary>
        /// Script failures get their own message naming the file. Logger may be null, and then
        /// nothing is logged on this branch.
        /// </summary>
        protected override void LogError(Exception e, IAstSource source)
        {
            if (Configuration.FileDefinition.GetFileExtension(source).IsScript())
            {
                Logger?.LogErrorAndDebug(e,
                    "ERROR EXECUTING A CONVERSION RULE FOR A SPECIFIC SCRIPT NODE IN THE FILE {0}. ERROR MESSAGE: {1}",
                    source.GetItemName(), e.Message);
            }
            else
            {
                base.LogError(e, source);
            }
        }

        protected override IAnsiSymbolResolver CreateSymbolResolverForSource(AstSource source)
        {
            // Invoke the base implementation to retrieve the initialized symbol resolver
            var symbolResolver = base.CreateSymbolResolverForSource(source);

            // Enable cross-database resolution on this resolver as required
            // by the extension method EnableCrossDatabaseColumnResolution
            symbolResolver.EnableCrossDatabaseColumnResolution();

            // Return the modified symbol resolver
            return symbolResolver;
        }

        /// <summary>
        /// Built once per source. When MigrationDataService is null, UsePeriodDatatype falls back
        /// to true. TransformedNodesType starts as a new empty dictionary, so node types recorded
        /// for one file do not carry into another.
        /// </summary>
        protected override T12ToSnowReplacerContext
            CreateContext(IAstSource source, ref AstSourceBuilder builder)
        {
            var language = Configuration.FileDefinition.GetFileExtension(source);

            return new T12ToSnowReplacerContext(
                        EwiCalculator,
                        LocationService)
            {
                ParentFileName = source.GetItemName(),
                CastTransformationObject = castTransformationObject,
                TransformedNodesType = new Dictionary<IAst, SqlType>(),
                ReplaceDeleteAllToTruncate = replaceDeleteAllToTruncate,
                PeriodDataTypeShouldBeSplitted = splitPeriodDataType,
                UsePeriodDatatype = MigrationDataService?.UsePeriodDatatype ?? true,
                DisableTopologicalLevelReorder = disableTopologicalLevelReorder,
                DisplaceDatabaseAsSchema = displaceDatabaseAsSchema,
                CurrentFileLanguage = language
            };
        }

        private bool ExecuteScriptTransformer(AstSource source, FileExtensions language, ref AstSourceBuilder builder, out IEwiProcessorContext ewiProcessorContext)
        {
            // The replacer context comes from the base's InitializeContext; IsScript is then set
            // on it so later rules can tell script input apart.
            var ctx = base.InitializeContext(source, ref builder);
            ctx.IsScript = true;
            // The replacer context gets the script's item here, for both targets (its replacers set it only when
            // they run): the script unit's code-unit registration reads it, and without it the whole script is marked Failed.
            ctx.CurrentItem ??= new ContextItem(builder.Origin, builder);

            // Script files (BTEQ, MLOAD ...) follow BteqTargetLanguage; the Snowflake scripting path
            // flags the kinds other than BTEQ as not supported (IsSupportedScriptToSnow).
            ctx.IsScriptsTargetPython = BteqTargetLanguage == TargetLanguages.Python;
            // For example, BteqTargetLanguage set to Python makes IsScriptsTargetPython true and
            // runs the Python transformer; any other value, including the SnowScript default, runs
            // the Snowflake scripting one.
            return ctx.IsScriptsTargetPython
                ? ExecuteScriptToPyTransformer(source, ref builder, language, ctx, out ewiProcessorContext)
                : ExecuteScriptToSnowTransformer(source, ref builder, language, ctx, out ewiProcessorContext);
        }

        private bool ExecuteScriptToSnowTransformer(
            IAstSource source,
            ref AstSourceBuilder builder,
            FileExtensions language,
            T12ToSnowReplacerContext ctx,
            out IEwiProcessorContext ewiProcessorContext)
        {
            // The scripting context wraps the replacer context and shares its file type and code
            // unit hierarchy.
            var scriptsTransformerContext = CreateScriptToSnowTransformerContext(source, builder, language, ctx);
            
            // This is a top-down, pre-order transformer under "Script->Snow". It writes statements
            // into the sequence builder given to Init, so Init must come before Execute.
            var scriptTransformer = TransformationVisitors.GetTopDownTransformer<T12ScriptsToSnowTransformerContext>("Script->Snow", Traversal.PreOrder);

            // Create the stat sequence builder
            var seqTarget = new SequenceBuilder<IScriptStat>();
            scriptsTransformerContext.Init(seqTarget);
            scriptTransformer.Execute(builder, scriptsTransformerContext);

            // The collected statements become a new unit that replaces the parsed script as the
            // root; the dependency check then compares source.Root with that new root.
            var scriptStatSequence = seqTarget.Build();
            builder.Root = TdsEmit.Instance.Unit(scriptStatSequence);

            missingDependenciesHelper.CheckForMissingDependencies(source.Root, builder.Root, scriptsTransformerContext);

            // The cast to Compound throws if the EWI pass returns a node that is not a Compound.
            builder.Root = (Compound)ReportPrintEwisTransformer(builder, ctx, scriptsTransformerContext, builder.Root);

            ewiProcessorContext = scriptsTransformerContext;
            // Success means a converted root exists after reporting.
            return builder.Root is not null;
        }

        private bool ExecuteScriptToPyTransformer(
            IAstSource source, 
            ref AstSourceBuilder builder, 
            FileExtensions language,
            T12ToSnowReplacerContext ctx,
            out IEwiProcessorContext ewiProcessorContext)
        {
            var pyCtx = CreateScriptToPythonTransformerContext(source, builder, language, ctx);
            
            // The Python output goes into a Target, whose builder yields the PyProgram once the
            // traversal is done.
            var scriptTransformer = TransformationVisitors.GetTopDownTransformer<T12ToPythonContext>("Script->Python", Traversal.PreOrder);
            var target = new Target<Miberia.Python.AST.PyProgram>();
            pyCtx.Init(target);
            scriptTransformer.Execute(builder, pyCtx);
            IAst python = target.Builder.Build();
            
            // builder.Root still holds the parsed script here, because it is replaced only after
            // reporting. The ICompound cast throws if the built Python node is not one.
            missingDependenciesHelper.CheckForMissingDependencies(builder.Root, (ICompound)python, pyCtx);

            python = ReportPrintEwisTransformer(builder, ctx, pyCtx, python);

            // The as-cast gives null when the Python tree is not a Compound, which makes the
            // method return false.
            builder.Root = python as Compound;

            ewiProcessorContext = pyCtx;
            return builder.Root is not null;
        }

        private T12ScriptsToSnowTransformerContext CreateScriptToSnowTransformerContext(IAstSource source, AstSourceBuilder builder, FileExtensions language, T12ToSnowReplacerContext ctx)
        {
            // Each script file gets a new AssessmentState; the file name comes from the source
            // item, and the file type and code unit hierarchy come from the replacer context.
            return new T12ScriptsToSnowTransformerContext(EwiCalculator, null, ctx)
            {
                ItemInstance = builder,
                ParentFileName = source.GetItemName(),
                CurrentFileLanguage = language,
                CurrentFileLocator = source.GetLocatorToken(),
                AssessmentState = new AssessmentState(),
                CurrentFileType = ctx.CurrentFileType,
                CodeUnitInformationHierarchy = ctx.CodeUnitInformationHierarchy
            };
        }

        private T12ToPythonContext CreateScriptToPythonTransformerContext(IAstSource source, AstSourceBuilder builder, FileExtensions language, T12ToSnowReplacerContext ctx)
        {
            // Unlike the scripting path, both FileName and ParentFileName take builder.Name. The
            // replacer context and its OverrideInstanceAsFailed value are handed to the Python
            // context.
            return new T12ToPythonContext(
                EwiCalculator, ParsingErrorMessageCustomizer, LocationService, null)
            {
                T12ToSnowReplacerContext = ctx,
                CurrentFileLocator = source.GetLocatorToken(),
                FileName = builder.Name,
                ParentFileName = builder.Name,
                ItemInstance = builder,
                InputDirectory = InputPath,
                CurrentFileLanguage = language,
                CodeModelWriter = CodeModelWriter,
                OverrideInstanceAsFailed = ctx.OverrideInstanceAsFailed,
                PeriodDataTypeShouldBeSplitted = splitPeriodDataType,
                CurrentFileType = ctx.CurrentFileType,
                CodeUnitInformationHierarchy = ctx.CodeUnitInformationHierarchy
            };
        }

        /// <summary>
        /// Order matters: the assessment scope and parsing errors are registered on the original
        /// parsed root before EWIs are reported on the converted tree, and assessment data is
        /// collected afterward. When AssessmentMode is null, only the report runs.
        /// </summary>
        private IAst ReportPrintEwisTransformer(AstSourceBuilder builder, T12ToSnowReplacerContext ctx, Miberia.Snow.Assessment.Teradata.IAssessmentContext assessmentContext,
            IAst rootConverted)
        {
            AssessmentMode?.InitializeAssessmentScopeAndRegisterParsingErrors(builder.Origin.Root, assessmentContext);
            var printEwisTraverser = new EwisReporterPrinter(assessmentContext, ctx.TransformationVisitors, false);
            // The report may replace rootConverted through ref, so callers must use the returned
            // value rather than their own argument.
            printEwisTraverser.ReportPrintEwis(ref rootConverted);
            AssessmentMode?.CollectAssessmentData(builder.Origin.Root, assessmentContext);
            return rootConverted;
        }
    }
}
