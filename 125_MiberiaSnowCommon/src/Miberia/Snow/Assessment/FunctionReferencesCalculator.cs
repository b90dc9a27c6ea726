/*
 * Supplies the FunctionsInventory report. EnumerateRows ignores the model and returns the
 * references gathered by the injected collector, one row per recorded function reference. It has
 * no filtering or grouping of its own.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// Calculator for the FunctionReferences report.
    /// Returns the collected function references from the Snow AST.
    /// </summary>
    [Export(typeof(IAssessmentDynamicCalculator))]
    public class FunctionReferencesCalculator : AssessmentDynamicCalculator
    {
        private readonly IFunctionsReferencesCollector referencesCollector;

        [ImportingConstructor]
        public FunctionReferencesCalculator(IFunctionsReferencesCollector referencesCollector)
        {
            this.referencesCollector = referencesCollector;
        }

        public override ReportKind Kind => ReportKind.FunctionsInventory;

        public override IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model)
        {
            // This is the collector's live result, so its rows reflect whatever has been added up
            // to the moment of enumeration.
            return referencesCollector.GetFunctionsReferences();
        }
    }
}
