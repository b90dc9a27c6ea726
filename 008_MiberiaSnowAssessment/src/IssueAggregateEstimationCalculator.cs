/*
 * Builds the issues-aggregate report from every EWI the processor holds. EWIs are grouped into one
 * row per description and code unit type, while a second tally counts occurrences per description
 * across all code unit types. Each row is then updated with those totals. The rows are cached
 * until Clear and sorted on each EnumerateRows call.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Globalization;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment;

/// <summary>
/// This calculator creates rows with items generated from full code units classified as Assessment
/// and errors generated from sql code units and from unprocessed code units like ddl statements located in the EwiProcessor
/// it's used to Export issues report.
/// </summary>
[Export(typeof(IAssessmentDynamicCalculator))]
[Export(typeof(IIssueAggregateEstimationCalculator))]
public class IssueAggregateEstimationCalculator : AssessmentDynamicCalculator, IIssueAggregateEstimationCalculator
{
    private readonly IEwiProcessor ewiProcessor;
    private readonly IEwiInformationService ewiInformation;

    /// <summary>
    /// Cached rows; the Select that applies the totals is deferred, so it runs again on each
    /// enumeration of Issues.
    /// </summary>
    private IEnumerable<AggregateIssueItem> issues;

    [ImportingConstructor]
    public IssueAggregateEstimationCalculator(
        IEwiProcessor ewiProcessor,
        IEwiInformationService ewiInformation)
    {
        this.ewiProcessor = ewiProcessor;
        this.ewiInformation = ewiInformation;
        issues = null;
    }

    public override ReportKind Kind => ReportKind.IssuesAggregate;
    /// <summary>
    /// GetIssuesAggregation runs eagerly, so totalOccurrences is complete before any row is updated
    /// with it.
    /// </summary>
    public IEnumerable<AggregateIssueItem> Issues =>
        issues ??= GetIssuesAggregation(out var totalOccurrences)
            .Select(issue => issue.Update(totalOccurrences));

    protected override bool DisableFieldGeneration => true;

    public override IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model)
    {
        // Ordered by severity complexity, code, occurrences descending (Occurrences must parse as
        // an integer), code unit, description, then mass manual fix priority.
        return Issues
            .OrderBy(issue => ewiInformation.GetComplexity(issue.Severity))
            .ThenBy(issue => issue.Code)
            .ThenByDescending(issue => int.Parse(issue.Occurrences))
            .ThenBy(issue => issue.CodeUnit)
            .ThenBy(issue => issue.Description)
            .ThenBy(issue => ewiInformation.GetMassManualFixPriority(issue.Kind));
    }

    public override void Clear()
    {
        issues = null;
    }

    private IEnumerable<AggregateIssueItem> GetIssuesAggregation(out ConcurrentDictionary<string, int> totalOccurrences)
    {
        var issues = new ConcurrentDictionary<ReportItemKey, AggregateIssueItem>();
        totalOccurrences = new ConcurrentDictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        foreach (var ewi in ewiProcessor.Issues)
        {
            // EWIs with the same description and code unit type share a row, and a repeat calls
            // Update on the existing row; e.g. one description under two code unit types gives two
            // rows but a total of 2.
            issues.AddOrUpdate(new ReportItemKey(ewi.Description, ewi.CodeUnitType),
                new AggregateIssueItem(
                    ewi.Kind, 1, double.Parse(ewi.ManualEffort, CultureInfo.InvariantCulture), ewi.HasMassManualFix)
                {
                    Code = ewi.Code,
                    CodeUnit = ewi.CodeUnitType,
                    Description = ewi.Description,
                    Severity = ewi.Severity,
                    MassManualFix = ewi.MassManualFix,
                    Name = ewi.Name,
                    ManualEffort = ewi.ManualEffort,
                },
                (_, value) => value.Update());

            totalOccurrences.AddOrUpdate(ewi.Description,
                1,
                (_, value) => value + 1);
        }

        return issues.Values;
    }
}
