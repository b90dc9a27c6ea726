// Added: the first commit uses this interface (AssessmentScriptCommandCalculator is exported under it)
// but does not hold it; written from its caller.
namespace Miberia.Snow.Assessment;

/// <summary>The calculator of the script commands (SQL*Plus and similar) an assessment counts.</summary>
public interface IAssessmentScriptCommandCalculator
{
}
