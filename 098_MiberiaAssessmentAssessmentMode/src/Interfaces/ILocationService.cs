/*
 * Contract that measures a compound using a locator token: start and end lines, lines of code with
 * comments optional, characters, and the full location.
 */
using Zenletia.Common.AST;

namespace Miberia.Assessment.AssessmentMode.Interfaces;

public interface ILocationService
{
	int GetLinesOfCodeNumber(ICompound node, AstLocatorToken locator, bool countComments = false);

	int GetNodeStartLine(ICompound node, AstLocatorToken locator);

	int GetNumberOfCharacters(ICompound node);

	FullLocation GetLocation(IAst node, ILocationContext context);

	int GetNodeEndLine(ICompound node, AstLocatorToken locator);

	LineCountInfo GetLineCountInfo(ICompound node, AstLocatorToken locator);
}
