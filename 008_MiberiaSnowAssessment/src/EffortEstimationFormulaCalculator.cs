/*
 * Builds effort estimation rows by merging two sources into one dictionary: each known top-level
 * code unit adds a "Stabilization" entry keyed by its type and size, and each aggregated issue
 * adds an "EWI" entry keyed by code unit and severity. Entries sharing a key are folded together
 * through the item's Update. The merged items are cached until Clear runs. EnumerateRows orders
 * them, sums their minute and hour strings and ends with a rounded TOTAL row.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Globalization;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.AssessmentMode.Model;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment;

[Export(typeof(IAssessmentDynamicCalculator))]
[Export(typeof(IEffortEstimationFormulaCalculator))]
public class EffortEstimationFormulaCalculator : AssessmentDynamicCalculator, IEffortEstimationFormulaCalculator
{
    private readonly IPercentageCalculator percentageCalculator;
    private readonly IIssueAggregateEstimationCalculator aggregateEstimationCalculator;
    private readonly IAssessmentConfigurationProvider assessmentConfigurationProvider;
    private readonly IEwiInformationService ewiInformationService;
    private IEnumerable<EffortEstimationFormulaItem>? efforts;

    [ImportingConstructor]
    public EffortEstimationFormulaCalculator(
        IPercentageCalculator percentageCalculator,
        IIssueAggregateEstimationCalculator aggregateEstimationCalculator,
        IAssessmentConfigurationProvider assessmentConfigurationProvider,
        IEwiInformationService ewiInformationService)
    {
        this.percentageCalculator = percentageCalculator;
        this.aggregateEstimationCalculator = aggregateEstimationCalculator;
        this.assessmentConfigurationProvider = assessmentConfigurationProvider;
        this.ewiInformationService = ewiInformationService;

        // A null cache means the items are not built yet, and the first call to
        // GetEffortEstimationFormulaItems builds them.
        efforts = null;
    }

    public override ReportKind Kind => ReportKind.EffortEstimationFormula;

    protected override bool DisableFieldGeneration => true;

    private IObjectDefinition ObjectDefinition => assessmentConfigurationProvider.Configuration.ObjectDefinition;

    public override IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model)
    {
        double totalEffortHours = 0;
        double totalEffortMinutes = 0;
        // Descending order on MeasureType puts "Stabilization" rows before "EWI" rows. Within each
        // code unit type, stabilization rows sort by size priority and EWI rows by complexity.
        foreach (var effortItem in GetEffortEstimationFormulaItems(model)
            .OrderByDescending(effort => effort.MeasureType)
            .ThenBy(effort => effort.CodeUnitType)
            .ThenBy(effort => effort.MeasureType.Equals("Stabilization")
                ? this.ObjectDefinition.GetSizePriority(effort.MeasureValue)
                : ewiInformationService.GetComplexity(effort.MeasureValue)))
        {
            // The strings are written and parsed with the invariant culture.
            totalEffortMinutes += double.Parse(effortItem.TotalEffort, CultureInfo.InvariantCulture);
            // Sums grow only as rows are enumerated, so the TOTAL row is correct only after every
            // item row has been yielded.
            totalEffortHours += double.Parse(effortItem.TotalEffortHours, CultureInfo.InvariantCulture);
            yield return effortItem;
        }

        // The TOTAL row leaves the measure fields unset. For example, items of 30 and 12.5 minutes
        // give TotalEffort from Round(42.5).
        yield return new EffortEstimationFormulaItem
        {
            CodeUnitType = "TOTAL",
            TotalEffort = percentageCalculator.Round(totalEffortMinutes).ToString(CultureInfo.InvariantCulture),
            TotalEffortHours = percentageCalculator.Round(totalEffortHours).ToString(CultureInfo.InvariantCulture),
        };
    }

    public override void Clear()
    {
        // Dropping the cache makes the next request rebuild the items from the model and the issue
        // aggregates.
        efforts = null;
    }

    public IEnumerable<EffortEstimationFormulaItem> GetEffortEstimationFormulaItems(IAssessmentModeModel model)
    {
        // The cache does not check the model argument, so a different model gets the earlier
        // result until Clear is called.
        if (efforts is not null)
        {
            return efforts;
        }

        var effortItems = new ConcurrentDictionary<ReportItemKey, EffortEstimationFormulaItem>();
        SummarizeEffortEstimationFormulaItems(ref effortItems, model);
        SummarizeEffortEstimationFormulaItems(ref effortItems);
        // Select is lazy, so Update(percentageCalculator) runs again on the same items each time
        // the cached sequence is enumerated.
        return efforts ??= effortItems.Values.Select(item => item.Update(percentageCalculator));
    }

    private void SummarizeEffortEstimationFormulaItems(ref ConcurrentDictionary<ReportItemKey, EffortEstimationFormulaItem> effortItems)
    {
        foreach (var ewiInfo in aggregateEstimationCalculator.Issues)
        {
            // Issues with the same code unit and severity share one row, and each later one goes
            // to the existing item's Update with its minutes, hours and occurrences.
            var key = new ReportItemKey(ewiInfo.CodeUnit, ewiInfo.Severity);
            var ewiEffortItem = new EffortEstimationFormulaItem(ewiInfo.Occurrences, 0, 0, ewiInfo.TotalManualEffortMinutes, ewiInfo.TotalManualEffortHours)
            {
                CodeUnitType = ewiInfo.CodeUnit,
                MeasureType = "EWI",
                MeasureValue = ewiInfo.Severity,
            };
            effortItems.AddOrUpdate(key, ewiEffortItem, (_, value) => value.Update(
                ewiInfo.TotalManualEffortMinutes,
                ewiInfo.TotalManualEffortHours,
                ewiInfo.Occurrences));
        }
    }

    private void SummarizeEffortEstimationFormulaItems(ref ConcurrentDictionary<ReportItemKey, EffortEstimationFormulaItem> effortItems, IAssessmentModeModel model)
    {
        foreach (var codeUnit in model.GetKnownTopLevelCodeUnits())
        {
            string size = codeUnit.GetSize();
            string codeUnitType = codeUnit.GetCodeUnitType();
            int totalLines = codeUnit.NodeConversionSummary.TotalLineCount;
            double effort = codeUnit.GetObjectEffort();
            var key = new ReportItemKey(codeUnitType, size);
            // A first unit of a given type and size starts the row with a count of "1" and "0"
            // hours. Later matching units pass their successful LoC, line count and effort to
            // Update.
            var codeUnitEffortItem = new EffortEstimationFormulaItem("1", codeUnit.SuccessLoC, totalLines, effort.ToString(CultureInfo.InvariantCulture), "0")
            {
                CodeUnitType = codeUnitType,
                MeasureType = "Stabilization",
                MeasureValue = size,
                Effort = codeUnit.GetObjectSizeEffort(),
            };
            effortItems.AddOrUpdate(key, codeUnitEffortItem, (_, value) => value.Update(codeUnit.SuccessLoC, totalLines, effort));
        }
    }
}
