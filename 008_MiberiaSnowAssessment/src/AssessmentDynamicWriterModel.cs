/*
 * Serves report rows from a set of imported dynamic calculators, one per report kind. The
 * calculators are indexed by their Kind on first use. TryGetFields picks the calculator for the
 * requested kind and filters its rows by type. Clear drops the index and clears every calculator,
 * so the next lookup rebuilds it.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Assessment;

[Export(typeof(IAssessmentDynamicWriterModel))]
public class AssessmentDynamicWriterModel : IAssessmentDynamicWriterModel, IAssessmentComponent
{
    [ImportingConstructor]
    public AssessmentDynamicWriterModel([ImportMany] IEnumerable<IAssessmentDynamicCalculator> calculators)
    {
        this.calculators = calculators;
        inventory = null;
    }

    public bool TryGetFields<T>(
        ReportKind reportKind,
        IAssessmentModeModel model, 
        out IEnumerable<T> fields) where T : class, IReportField
    {
        fields = [];
        if (!Inventory.TryGetValue(reportKind, out var calculator))
        {
            return false;
        }
        fields = calculator.EnumerateRows(model).OfType<T>();
        return true;
    }

    void IAssessmentComponent.Clear()
    {
        inventory = null;
        foreach ( var calculator in calculators )
        {
            calculator.Clear();
        }
    }

    /// <summary>
    /// Built on first read and reused until Clear; ToDictionary throws if two calculators report
    /// the same Kind.
    /// </summary>
    private Dictionary<ReportKind, IAssessmentDynamicCalculator>? Inventory 
        => inventory ??= calculators.ToDictionary(calculator => calculator.Kind, calculator => calculator);
    private readonly IEnumerable<IAssessmentDynamicCalculator>? calculators;
    private Dictionary<ReportKind, IAssessmentDynamicCalculator>? inventory;
}
