/*
 * Reacts to the start and finish of report generation by updating progress, serializing
 * untraceable ASTs, passing the finished model and summary to every data recipient, and logging an
 * execution summary. MEF constructs the listener and then sets the Events property, which attaches
 * both handlers to the report generation handler. The start handler always marks progress as
 * started and serializes before it checks for light-weight mode. The finish handler feeds the
 * recipients first. Outside light-weight mode it then marks progress as completed, and in every
 * mode it ends by filling the summary message with six inventory values, warning about
 * pre-processing failures and logging license information.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Snow.Assessment
{
    using System;
    using System.ComponentModel.Composition;
    using System.Collections.Generic;
    using Microsoft.Extensions.Logging;
    using Miberia.Common.Utils.Progress;
    using Miberia.Assessment.AssessmentMode.Reporter;
    using Miberia.Snow.Common;
    
    [Export(typeof(IReportGenerationListener))]
    // ReSharper disable once UnusedMember.Global Used by MEF
    public class SnowReportGenerationListener : IReportGenerationListener
    {
        /// <summary>
        /// Slots {0} to {5} are filled in the order in which SummaryKeys yields its values.
        /// Reordering either side mislabels the numbers, and fewer values than slots makes
        /// string.Format throw.
        /// </summary>
        private const string ExecutionSummaryMessage =
            "SnowConvert assessment execution summary\n" +
            " - Files: {0}\n" +
            " - Files Not Generated: {1}\n" +
            " - Total lines of code: {2}\n" +
            " - Automatically converted: {3}%\n" +
            " - Conversion time: {4}\n" +
            " - Conversion speed: {5} lines of code per second\n" +
            "See the report files for more details about the conversion status.";

        private readonly IAssessmentWriterModel model;
        private readonly ILogger? logger;
        private readonly bool isLightWeightVersion;
        private readonly ISingleProgressDescriptor? progressDescriptor;
        private readonly IEnumerable<IDataRecipient> dataRecipients;
        private readonly IConversionRateModeSelector conversionRateModeSelector;
        private readonly IUntraceableAstHandler untraceableAstHandler;
        
        [ImportingConstructor]
        public SnowReportGenerationListener(
            [ImportMany] IEnumerable<IDataRecipient> dataRecipients,
            [Import("Writer", AllowDefault = true)] ISingleProgressDescriptor? progressDescriptor,
            IAssessmentConfigurationProvider configurationProvider,
            IAssessmentWriterModel model,
            IConversionRateModeSelector conversionRateModeSelector,
            IUntraceableAstHandler untraceableAstHandler,
            ILogger? logger,
            [Import("IsLightWeightVersion", AllowDefault = true)]
            bool isLightWeightVersion = false)
        {
            // The provider is checked here but not stored: a null provider or a null Configuration
            // throws ArgumentNullException.
            ArgumentNullException.ThrowIfNull(configurationProvider?.Configuration);

            this.dataRecipients = dataRecipients;
            this.logger = logger;
            this.isLightWeightVersion = isLightWeightVersion;
            this.progressDescriptor = progressDescriptor;
            this.model = model;
            this.conversionRateModeSelector = conversionRateModeSelector;
            this.untraceableAstHandler = untraceableAstHandler;
        }
        
        [Import]
        public IReportGenerationHandler Events
        {
            set
            {
                value.ReportGenerationStart += BeforeReportGeneration;
                value.ReportGenerationFinish += AfterReportGeneration;
            }
        }

        /// <summary>
        /// Yields six keys in the exact order of the message's placeholders. The conversion-rate
        /// key is built from the selector, so with a ConversionRateKey of X the fourth value comes
        /// from "TotalX".
        /// </summary>
        private IEnumerable<IAssessmentKey> SummaryKeys
        {
            get
            {
                yield return new AssessmentKey("TotalFiles", "0");
                yield return new AssessmentKey("TotalFilesNotGenerated", "0");
                yield return new AssessmentKey("TotalLinesOfCode", "0");
                yield return new AssessmentKey("Total" + conversionRateModeSelector.ConversionRateKey, "0");
                yield return new AssessmentKey("ElapsedTime", "0");
                yield return new AssessmentKey("ConversionSpeed", "0");
            }
        }

        private void BeforeReportGeneration(object? sender, EventArgs args)
        {
            progressDescriptor?.UpdateState(ProgressStatus.Started);
            // Serialization happens before the light-weight return, so it runs in both modes.
            this.untraceableAstHandler.Serialize();
            if (isLightWeightVersion) return;
            this.logger?.LogInformation("STARTED Step 8/8: Stats and Reports");
        }

        private void AfterReportGeneration(object? sender, ReportGenerationEventArgs args)
        {
            // Recipients receive the data before progress completes and before the summary is
            // logged, so a recipient that throws stops both.
            foreach (var d in dataRecipients)
            {
                d.SendInformation(args.Model, args.Summary);
            }

            if (!isLightWeightVersion)
            {
                this.progressDescriptor?.UpdateState(ProgressStatus.Completed);
                this.logger?.LogInformation("COMPLETED Step 8/8: Stats and Reports");
            }
            LogConversionSummary(args.Summary);
        }

        private void WarnAboutFilesWithPreprocessingErrors(IAssessmentSummary summary)
        {
            // Nothing is logged unless the model's value parses as an integer above zero. For
            // example, "3" logs a warning about 3 files, while "0" or non-numeric text logs
            // nothing.
            if (int.TryParse(this.model.Get(new AssessmentKey("FilesWithPreprocessingErrors", "0"), summary), out var count)
                && count > 0)
            {
                this.logger?.LogWarning(
                    "{Count} file(s) were converted after a pre-processing step failed on them; their output may be incomplete. See '{FieldKey}' in the Assessment report and 'Error when pre-processing' in the log.",
                    count, "FilesWithPreprocessingErrors");
            }
        }

        private void LogConversionSummary(IAssessmentSummary summary)
        {
            var summaryValues = new List<object>();
            // The callback ignores the key and appends each value in enumeration order, which is
            // what ties each value to its placeholder.
            this.model.EnumerateInventory(summary, this.SummaryKeys, (_, value) => summaryValues.Add(value));
            var executionSummaryMessage = string.Format(ExecutionSummaryMessage, summaryValues.ToArray());
            this.logger?.LogHighlight(executionSummaryMessage);
            WarnAboutFilesWithPreprocessingErrors(summary);
            this.logger?.LogLicenseInformation();
        }
    }
}
