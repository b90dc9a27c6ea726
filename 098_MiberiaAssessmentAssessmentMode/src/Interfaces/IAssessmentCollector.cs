/*
 * Contract for gathering assessment data from a compound root and for building an elements context
 * from an assessment context. It also records parse errors as compounds, which takes both an
 * assessment context and an elements context.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Categorizers;
using Miberia.Assessment.AssessmentMode.Decorations;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Assessment.AssessmentMode.Interfaces;

public interface IAssessmentCollector
{
	void CollectAssessmentData(ICompound root, IAssessmentContext context);

	void RegisterParsingErrorCompound(ParseError parseError, IAssessmentContext context, IElementsContext elementsContext);

	IElementsContext CreateElementsContext(IAssessmentContext assessmentContext); 
}
