/*
 * Contract that sets up assessment scopes and parse errors for a compound, then collects data for
 * nodes.
 */
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Assessment.AssessmentMode.Interfaces;

public interface IAssessmentMode
{
	void InitializeAssessmentScopeAndRegisterParsingErrors(ICompound node, IAssessmentContext context);

	void CollectAssessmentData(IAst node, IAssessmentContext context);
}
