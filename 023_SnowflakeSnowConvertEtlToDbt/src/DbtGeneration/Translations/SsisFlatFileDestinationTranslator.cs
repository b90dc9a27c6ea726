/*
 * Translates SSIS flat-file destinations. The base TargetTranslator produces the results first.
 * When the destination has a bound land stage, each mart result is copied with a post_hook that
 * calls the copy_into_stage macro, and the shared macro artifact is appended. Otherwise the base
 * results are returned unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class SsisFlatFileDestinationTranslator : TargetTranslator
    {
        /// <summary>
        /// One static macro instance is shared and appended to every result set that receives a
        /// hook.
        /// </summary>
        private static readonly CopyIntoStageMacro MacroInstance = new();

        [ImportingConstructor]
        public SsisFlatFileDestinationTranslator(
            IInfPcSqlValueMigrator sqlValueMigrator,
            IEtlSqlProcessor sqlProcessor,
            [Import(AllowDefault = true)] ILogger? logger = null)
            : base(sqlValueMigrator, sqlProcessor, logger) { }

        public override string TypeNameToApplyTo => typeof(SsisFlatFileDestinationTransformation).FullName!;

        protected override ITranslationResult[] Translate(
            TargetTransformation target,
            IEtlIrToDbtContext ctx)
        {
            // Base translation always runs first; targets that are not flat-file destinations, or
            // have no bound land stage, get its results untouched.
            var results = base.Translate(target, ctx);
            if (target is not SsisFlatFileDestinationTransformation dest || !dest.HasBoundLandStage)
            {
                return results;
            }

            return AttachLandUnload(results, dest);
        }

        /// <summary>
        /// Emits a <c>post_hook</c> calling the <c>copy_into_stage</c> macro. The macro renders the
        /// full COPY INTO SQL itself; the translator only assembles the call site (stage path, format
        /// options, CSV args).
        /// </summary>
        private static ITranslationResult[] AttachLandUnload(
            ITranslationResult[] results,
            SsisFlatFileDestinationTransformation dest)
        {
            // The stage path is built from the package name alone, with every other path input
            // null or false.
            var boundPath = FlatFileStageHelper.BuildSsisBoundLandStagePath(dest.PackageName, null, false, null, null);
            var args = new List<string> { $"'{boundPath}'" };
            // A comma delimiter is left implicit, and other delimiters are passed escaped for
            // Jinja.
            if (dest.FieldDelimiter != ",")
            {
                args.Add($"field_delimiter='{FlatFileStageHelper.EscapeForJinja(dest.FieldDelimiter)}'");
            }
            if (dest.FieldOptionallyEnclosedBy != null)
            {
                args.Add($"field_optionally_enclosed_by='{FlatFileStageHelper.EscapeForJinja(dest.FieldOptionallyEnclosedBy)}'");
            }
            if (dest.RecordDelimiter != null)
            {
                args.Add($"record_delimiter='{FlatFileStageHelper.EscapeForJinja(dest.RecordDelimiter)}'");
            }
            // Header is always passed explicitly; overwrite is only passed when it is false.
            args.Add($"header={(dest.ColumnNamesInFirstDataRow ? "true" : "false")}");
            if (!dest.Overwrite)
            {
                args.Add("overwrite=false");
            }

            // Mart results get the copy_into_stage call site as their post_hook; all other
            // results are returned unchanged.
            var copyIntoStageMacroInvocation =
                $"{{{{ copy_into_stage({string.Join(", ", args)}) }}}}";

            // Capacity leaves room for the macro artifact appended after the loop.
            var withHook = new List<ITranslationResult>(results.Length + 1);
            foreach (var result in results)
            {
                if (result is MartQueryForDbt martWithHook)
                {
                    // The record copies replace any existing PostHook and leave the original
                    // result unchanged.
                    var meta = martWithHook.Metadata with { PostHook = copyIntoStageMacroInvocation };
                    withHook.Add(martWithHook with { Metadata = meta });
                }
                else
                {
                    withHook.Add(result);
                }
            }
            // The macro is appended even when no mart result was found to receive the hook.
            withHook.Add(MacroInstance);
            return withHook.ToArray();
        }
    }
}
