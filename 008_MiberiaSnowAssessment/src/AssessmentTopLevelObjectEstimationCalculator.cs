/*
 * Produces the top-level object estimation rows for unit entries. It uses the base row flow and
 * adds columns for deployment order, code-unit id, size and effort. Its post-conversion step
 * differs from the base in three ways: the status comes straight from the entry's
 * ConversionResult, out-of-scope units still get real percentages, and the rounded object effort
 * is written as ManualEffort. CreateTopLevelObjectEstimationItem returns the same rows typed as
 * estimation report items.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment
{
    [Export(typeof(IAssessmentDynamicCalculator))]
    [Export(typeof(IAssessmentTopLevelObjectEstimationCalculator))]
    [Export("ObjectEstimation", typeof(IAssessmentTopLevelCalculator))]
    public class AssessmentTopLevelObjectEstimationCalculator : AssessmentTopLevelCalculator<TopLevelObjectEstimationReportItem>, IAssessmentTopLevelObjectEstimationCalculator
    {
        [ImportingConstructor]
        public AssessmentTopLevelObjectEstimationCalculator(IPercentageCalculator conversionRateCalculator,
            ILocationService locationService,
            IEwiInformationService ewiInformation,
            IAssessmentConfigurationProvider configurationProvider,
            IObjectNameConfiguration objectNameConfiguration,
            ISqlCodeUnitIssueTrackerFactory codeUnitIssueTrackerFactory,
            IDependencyGraph dependencyGraph,
            IMigrationDataService migrationDataService) : base(conversionRateCalculator, locationService, configurationProvider, objectNameConfiguration, codeUnitIssueTrackerFactory, dependencyGraph, migrationDataService)
        {
        }

        public override ReportKind Kind => ReportKind.TopLevelObjectsEstimation;

        public override IEnumerable<string> Columns
        {
            get
            {
                // Base columns come first and the five extra names follow, so every shared detail
                // is still copied. Of the extras, only ManualEffort is written here; the others
                // show "N/A" unless those details already exist on the entry.
                return base.Columns.Concat(TopLevelObjectCustomColumns);
            }
        }

        private static IEnumerable<string> TopLevelObjectCustomColumns
        {
            get
            {
                yield return nameof(TopLevelObjectEstimationReportItem.DeploymentOrder);
                yield return nameof(TopLevelObjectEstimationReportItem.CodeUnitId);
                yield return nameof(TopLevelObjectEstimationReportItem.Size);
                yield return nameof(TopLevelObjectEstimationReportItem.ManualEffort);
                yield return nameof(TopLevelObjectEstimationReportItem.SizeEffort);
            }
        }

        public override TopLevelCategory Category => TopLevelCategory.Unit;

        protected override void AddPostConversionInformation(IAssessmentModeModel model, Miberia.Assessment.AssessmentMode.Interfaces.IDetailedConversionEntry detailedConversionEntry)
        {
            var charCount = detailedConversionEntry.NodeConversionSummary.TotalCharCount.ToString();
            // Uses the enum's name and ignores both IntrinsicConversionStatus and the out-of-scope
            // rule that the base applies.
            var conversionStatus = detailedConversionEntry.ConversionResult.ToString();
            var charConversionRate = conversionRateCalculator.GetRate(detailedConversionEntry.CharacterConversionRate);
            var locConversionRate = conversionRateCalculator.GetRate(detailedConversionEntry.LoCConversionRate);
            // The effort is rounded by the percentage calculator and written below with the
            // invariant culture.
            var objectEffort = conversionRateCalculator.Round(detailedConversionEntry.GetObjectEffort());

            MutateAdditionalDetails(model, detailedConversionEntry, builder => builder
                .WithCharacterCount(charCount)
                .WithConversionStatus(conversionStatus)
                .WithCharacterConversionPercentage(string.Format(CultureInfo.InvariantCulture, Percentage, charConversionRate))
                .WithLoCConversionPercentage(string.Format(CultureInfo.InvariantCulture, Percentage, locConversionRate))
                .WithManualEffort(objectEffort.ToString(CultureInfo.InvariantCulture)));
        }

        public IEnumerable<TopLevelObjectEstimationReportItem> CreateTopLevelObjectEstimationItem(IAssessmentModeModel model)
        {
            // The base creates every row with new TopLevelObjectEstimationReportItem(), so each
            // cast holds. The sequence is lazy, so rows and their detail updates are produced only
            // as the result is enumerated.
            return EnumerateRows(model).Cast<TopLevelObjectEstimationReportItem>();
        }
    }
}
