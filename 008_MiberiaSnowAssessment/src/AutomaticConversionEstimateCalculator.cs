/*
 * Builds the readme's automatic-conversion estimate table. It groups effort formula items by
 * code-unit type and keeps only groups containing a Stabilization measure. For each group it sums
 * the stabilization and EWI effort and counts, drops rows with no total effort, and appends a
 * fixed testing/validation row. The resulting list is cached in tableItems on the first
 * GetTableItems call and reused for every later model. GetTotalValues sums that cached list into
 * the table's last row, and returns zero totals if it is called before any GetTableItems.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Assessment.Readme;

namespace Miberia.Snow.Assessment
{
    [Export(typeof(IReadmeTableCalculator))]
    public class AutomaticConversionEstimateCalculator : BaseReadmeTableCalculator
    {
        private const string Deployment = "Deployment";
        private const string UnitTesting = "Unit Testing (Basic)";
        private const string TestingValidation = "TESTING/VALIDATION";
        /// <summary>
        /// The totals sit one row before the end of the table, and returning this from TotalRows
        /// also makes HasTotalRows true.
        /// </summary>
        private const int TotalsRowOffset = 1;
        private const int TotalCodeUnitsColumn = 2;
        private const int TotalEffortHoursColumn = 3;
        private readonly IEffortEstimationFormulaCalculator effortCalculator;
        /// <summary>
        /// Null until the first GetTableItems and never reset, so a later model gets the rows built
        /// from the first one.
        /// </summary>
        private IList<AutomaticConversionEstimateTableItem> tableItems;

        [ImportingConstructor]
        public AutomaticConversionEstimateCalculator(IEffortEstimationFormulaCalculator calculator, IAssessmentConfigurationProvider configurationProvider) : base(configurationProvider)
        {
            effortCalculator = calculator;
        }

        public override int TableIndex => TemplateInformation.AutomaticConversionEstimateTableIndex;

        public override int TotalRows => TotalsRowOffset;

        public override IEnumerable<IMarkdownTableItem> GetTableItems(IAssessmentModeModel model)
        {
            if (tableItems != null)
            {
                return tableItems;
            }
            // Groups with no Stabilization item are dropped even if they have EWI effort.
            var values = effortCalculator.GetEffortEstimationFormulaItems(model)
                .GroupBy(effortItem => effortItem.CodeUnitType)
                .Where(grouping => grouping.Any(element => element.MeasureType.Equals("Stabilization")))
                .Select(CreateTableItem)
                .Where(x => x.TotalEffortHours > 0);

            tableItems = values.ToList();
            // The fixed testing row is always last, after the calculated rows.
            tableItems.Add(CreateTestingAndValidationTableItem());
            return tableItems;
        }

        public override IEnumerable<TotalValueInformation> GetTotalValues(int tableRowsCount)
        {
            var (totalUnitCounts, totalEffortHours) = CalculateUnitsAndEffortTotals();

            var unitCountTotalValueInformation = new TotalValueInformation
            {
                Value = totalUnitCounts.ToString(),
                Row = tableRowsCount - TotalsRowOffset,
                Column = TotalCodeUnitsColumn
            };

            var effortHoursTotalValueInformation = new TotalValueInformation
            {
                Value = totalEffortHours.ToString(CultureInfo.InvariantCulture),
                Row = tableRowsCount - TotalsRowOffset,
                Column = TotalEffortHoursColumn
            };

            return [unitCountTotalValueInformation, effortHoursTotalValueInformation];
        }

        private AutomaticConversionEstimateTableItem CreateTableItem(IGrouping<string, EffortEstimationFormulaItem> effortItems)
        {
            var item = new AutomaticConversionEstimateTableItem
            {
                CodeUnitName = effortItems.Key,
            };

            foreach (var effortItem in effortItems)
            {
                // Parses with the invariant culture; text such as "1.5" reads the same under
                // a comma-decimal culture.
                var totalEffortHours = double.Parse(effortItem.TotalEffortHours, CultureInfo.InvariantCulture);
                // Read with int.Parse, so text that is not an integer throws a FormatException.
                var occurrences = int.Parse(effortItem.Occurrences);

                // Every measure type other than Stabilization is counted as EWI effort and
                // occurrences.
                if (effortItem.MeasureType.Equals("Stabilization"))
                {
                    item.StabilizationEffort += totalEffortHours;
                    item.StabilizationCount += occurrences;
                }
                else
                {
                    item.EwisCount += occurrences;
                    item.EwisEffort += totalEffortHours;
                }
            }

            return item;
        }

        private (int TotalUnitCounts, double TotalEffortHours) CalculateUnitsAndEffortTotals()
        {
            if (tableItems == null)
            {
                return (0, 0);
            }
            var totalUnitCounts = 0;
            var totalEffortHours = 0.0;

            foreach (var tableItem in tableItems)
            {
                totalUnitCounts += tableItem.TotalUnitCounts;
                totalEffortHours += tableItem.TotalEffortHours;
            }

            // Only the summed effort is rounded to two decimals; the per-row values keep full
            // precision until this point.
            return (totalUnitCounts, Math.Round(totalEffortHours, 2));
        }

        private AutomaticConversionEstimateTableItem CreateTestingAndValidationTableItem()
        {
            // Fixed row with one stabilization and one EWI occurrence at 10 hours each, labelled
            // Deployment and Unit Testing.
            return new AutomaticConversionEstimateTableItem
            {
                CodeUnitName = TestingValidation,
                StabilizationCount = 1,
                EwisCount = 1,
                StabilizationEffort = 10,
                EwisEffort = 10,
                FirstRowDisplayValue = Deployment,
                SecondRowDisplayValue = UnitTesting,
            };
        }
    }
}
