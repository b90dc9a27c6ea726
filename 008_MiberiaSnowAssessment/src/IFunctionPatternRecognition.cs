/*
 * Records assessment data for a node in the current file, with optional occurrencesKey and locKey
 * arguments.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.Assessment;
public interface IFunctionPatternRecognition
{
    void AddAssessmentInformation(ICompound node, AstLocatorToken currentFileLocator, string occurrencesKey = "", string locKey = "");
}
