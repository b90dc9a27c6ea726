/*
 * Drives the Oracle-to-Snowflake transformation of each source under the "Ora->Snow" contract.
 * CreateContext builds a per-source OraToSnowContext from the conversion service's switches.
 * Execute runs the steps in a fixed order: renaming setup, optional package splitting, translation
 * mapping, the transform itself, dynamic SQL back-propagation, EWI reporting and output
 * serialization. Package files the splitter recognizes get an after-conversion pass and a
 * serialized package modification instead of output serialization. A failure aborts an open
 * mapping and reports the file as not generated, then the exception is rethrown.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Microsoft.Extensions.Logging;
using Miberia.Ora.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.OraToSnow
{
    [Export(Languages.Oracle, typeof(ISnowConvertTask))]
    public class OraTransformationTask : SourceTransformer<OraToSnowContext>
    {
        private readonly OraConversionService conversionService;
        private readonly OraPackageSplitter tracker;
        private bool shouldSplitPackages;

        /// <summary>
        /// SplitPackages and the splitter are both optional imports, so splitting defaults to off
        /// and the splitter may be null. That is why every use of tracker is null-conditional.
        /// </summary>
        [ImportingConstructor]
        public OraTransformationTask(TransformationVisitors transformationVisitors,
            [Import(Languages.Oracle)] ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider,
            OraConversionService conversionService,
            [Import("SplitPackages", AllowDefault = true)] bool shouldSplitPackages = false,
            [Import(AllowDefault = true)] OraPackageSplitter tracker = null)
            : base(transformationVisitors, symbolTable, taskExecutionHandler, configurationProvider)
        {
            this.tracker = tracker;
            this.conversionService = conversionService;
            this.shouldSplitPackages = shouldSplitPackages;
        }

        protected override string Contract => "Ora->Snow";

        protected override OraToSnowContext CreateContext(IAstSource source, ref AstSourceBuilder builder)
        {
            // This writes a flag on the shared OraTypeSolver instance, so the setting reaches
            // beyond this context. It is set again each time a context is created.
            OraTypeSolver.Instance.DisableDateAsTimestamp = conversionService.DisableDateAsTimestamp;
            return new OraToSnowContext(EwiCalculator, LocationService, null)
            {
                CurrentSelect = new Stack<Ora.Sql.Ast.OraSelectBody>(),
                ShouldTransformSynonyms = !conversionService.DisableSynonym,
                ShouldNlssortBeConverted = new Stack<bool>(),
                PackagesAsSchemas = !conversionService.DisablePackagesAsSchemas,
                ContextSource = builder.Origin,
                ProceduralContext = new ProceduralContext()
            };
        }

        protected override bool Execute(AstSource source, ref AstSourceBuilder builder, int lineOffset = 0, int columnOffset = 0, int cellId = 0)
        {
            string itemName = Path.GetFileName(source.GetItemName());
            Logger?.LogInformation("Start transforming file {0}", itemName);
            IEwiProcessorContext trace = null;
            bool mappingStarted = false;

            try
            {
                InitializeRenamingData();
                bool splitExecuted = false;

                if (shouldSplitPackages)
                {
                    splitExecuted = ExecutePackageInputModification(source);
                }

                if (!splitExecuted)
                {
                    mappingStarted = BeginTranslationMapping(source);
                }

                // When the source has no root, Transform is skipped, result is true and trace
                // stays null for the steps below.
                var result = source.Root == null || Transform(source, ref builder, out trace, lineOffset, columnOffset, cellId);
                // The non-short-circuit |= runs every later step whatever the earlier results
                // were. The method returns true if any step returned true.
                result |= RunDynamicSqlBackPropagation(ref builder, trace);

                IAst beforeReportSnapshot = null;

                if (mappingStarted)
                {
                    // The tree is captured before ReportPrintEwis, which takes the builder by ref.
                    // EndTranslationMapping therefore receives the root as it was before EWI
                    // reporting.
                    beforeReportSnapshot = builder.Root;
                }

                result |= ReportPrintEwis(ref builder, trace);

                if (mappingStarted)
                {
                    EndTranslationMapping(source, builder, beforeReportSnapshot);
                }

                // A null splitter counts as not a package file.
                if (shouldSplitPackages && (tracker?.IsPackageFile(source.GetItemName()) ?? false))
                {
                    result |= ExecuteAfterConversion(ref builder);
                    tracker?.SerializePackageModification(source.GetItemName());

                    // don't serialize the packages created from the new package spliting, those will be serialized at the end of the conversion
                    return result;
                }

                if (SerializeTransformedCode && !source.Root.IsEphemeralSqlFragment(source))
                {
                    AstSerializationManager?.SerializeInputAst(source, builder, TransformationVisitors);
                    OutputSerializer?.Serialize(builder.ToSource());
                }

                return result;
            }
            catch
            {
                // Abort runs only when BeginTranslationMapping was started in this call.
                if (mappingStarted)
                {
                    AbortTranslationMapping(source);
                }

                HandleFileNotGenerated(trace, source, ref builder);
                // The bare throw rethrows the original exception with its stack trace after the
                // cleanup above.
                throw;
            }
        }

        private bool ExecuteAfterConversion(ref AstSourceBuilder builder)
        {
            var context = new AfterConversionContext(builder)
            {
                SourceName = builder.Origin.GetItemName(),
            };
            context.EnableParentTracking();
            return TransformationVisitors.GetReplacer<AfterConversionContext>("AfterConversion", Traversal.PreOrder).Execute(builder, context, true);
        }

        /// <summary>
        /// Runs the split on a separate builder made from the source and discards the replacer's
        /// return value. The split counts as executed only if the pass filled in
        /// PackageBodyInformation. A true result makes Execute skip translation mapping.
        /// </summary>
        private bool ExecutePackageInputModification(AstSource source)
        {
            var builder = source.ToBuilder();
            var context = new OraPackageSplitContext(builder)
            {
                SourceName = builder.Origin.GetItemName()
            };
            context.EnableParentTracking();
            _ = TransformationVisitors.GetReplacer<OraPackageSplitContext>("OraPackageInputSplit", Traversal.PreOrder).Execute(builder, context, false);

            return context.PackageBodyInformation != null;
        }
    }
}
