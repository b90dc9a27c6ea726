/*
 * Builds the readme's manual conversion table. Estimation items from the top-level object
 * calculator are grouped by high-level object into one row each, with a count and an effort. Two
 * fixed rows of 10 hours each follow. The rows are computed once and cached, and GetTotalValues
 * sums their hours into the total row, so it relies on GetTableItems having been called first.
 */
using System.ComponentModel.Composition;
using System.Globalization;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.Readme;

namespace Miberia.Snow.Assessment;

[Export(typeof(IReadmeTableCalculator))]
public class ManualConversionCalculator : BaseReadmeTableCalculator
{
    private readonly IAssessmentTopLevelObjectEstimationCalculator manualEffortCalculator;

    private IEnumerable<ManualConversionItem> tableItems;
    private IEnumerable<ManualConversionItem> tableItemsByDefault;

    [ImportingConstructor]
    public ManualConversionCalculator(IAssessmentTopLevelObjectEstimationCalculator calculator,
        IAssessmentConfigurationProvider configurationProvider) :
        base(configurationProvider)
    {
        manualEffortCalculator = calculator;
        // Fixed rows appended after the calculated ones.
        tableItemsByDefault =
        [
            new ManualConversionItem
            {
                ObjectName = "Unit Testing (Basic)",
                ManualEffortHours = 10
            },
            new ManualConversionItem
            {
                ObjectName = "Deployment",
                ManualEffortHours = 10
            }
        ];
    }

    /// <summary>
    /// Column index of the total cell that GetTotalValues writes.
    /// </summary>
    private const int TotalManualEffortHoursColumn = 2;

    public override int TableIndex => TemplateInformation.ManualConversionTableIndex;
    public override int TotalRows => 1;

    public override IEnumerable<IMarkdownTableItem> GetTableItems(IAssessmentModeModel model)
    {
        if (tableItems != null)
        {
            return tableItems;
        }

        var calculatedManualEffortHours = manualEffortCalculator.CreateTopLevelObjectEstimationItem(model);

        // tableItems holds a deferred query, so each enumeration regroups the estimation items and
        // creates fresh row objects.
        tableItems = calculatedManualEffortHours.GroupBy(item => item.HighLevelObject)
            .Select(CreateTableItem)
            .Concat(tableItemsByDefault);

        return tableItems;
    }

    public override IEnumerable<TotalValueInformation> GetTotalValues(int tableRowsCount)
    {
        var unitCount = CalculateUnitsAndEffortTotals();
        // The total goes in the last row of the table, in column 2.
        var unitCountValue = new TotalValueInformation
        {
            Value = unitCount.ToString(CultureInfo.InvariantCulture),
            Row = tableRowsCount - 1,
            Column = TotalManualEffortHoursColumn
        };

        return [unitCountValue];
    }

    private ManualConversionItem CreateTableItem(IGrouping<string, TopLevelObjectEstimationReportItem> manualConversionItems)
    {
        var item = new ManualConversionItem
        {
            ObjectName = manualConversionItems.Key,
            ObjectCount = manualConversionItems.Count(),
        };

        foreach (var manualConversionItem in manualConversionItems)
        {
            // Parsed with the invariant culture it is written with; SizeEffort must be numeric.
            item.ManualEffortHours += double.Parse(manualConversionItem.SizeEffort, CultureInfo.InvariantCulture);
        }

        // The summed SizeEffort values are divided by 60; e.g. 30 and 90 sum to 120 and give 2
        // hours.
        item.ManualEffortHours /= 60;

        return item;
    }

    private double CalculateUnitsAndEffortTotals()
    {
        if (tableItems == null)
        {
            // Returns 0 when GetTableItems has not run yet.
            return 0;
        }

        var totalManualEffortHours = 0.0;
        foreach (var tableItem in tableItems)
        {
            totalManualEffortHours += tableItem.ManualEffortHours;
        }

        // Rounded to two decimals; e.g. one calculated row of 1.5 plus the two fixed rows gives
        // 21.5.
        return Math.Round(totalManualEffortHours, 2);
    }
}
