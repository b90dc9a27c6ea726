using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// Calculator for the FunctionUsage report.
    /// Queries the references list, groups by function, migration status and
    /// category and returns the number of references in each group.
    /// </summary>
    [Export(typeof(IAssessmentDynamicCalculator))]
    public class FunctionUsageCalculator : AssessmentDynamicCalculator
    {
        private readonly IFunctionsReferencesCollector referencesCollector;

        [ImportingConstructor]
        public FunctionUsageCalculator(IFunctionsReferencesCollector referencesCollector)
        {
            this.referencesCollector = referencesCollector;
        }

        public override ReportKind Kind => ReportKind.FunctionsUsage;

        public override IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model)
        {
            // The key is the whole triple, so one function with two statuses yields two rows.
            // Three calls to X, two with status A and one with B, give counts 2 and 1. An empty
            // collector gives no rows. Rows are computed lazily on enumeration.
            var groups = referencesCollector.GetFunctionsReferences()
                .GroupBy(f => (f.Element, f.MigrationStatus, f.Category));

            return groups.Select(f => new FunctionUsageItem
            {
                Function = f.Key.Element,
                MigrationStatus = f.Key.MigrationStatus,
                Category = f.Key.Category,
                Count = f.Count(),
            });
        }
    }
}
