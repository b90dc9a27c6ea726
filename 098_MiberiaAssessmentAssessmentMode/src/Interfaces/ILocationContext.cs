/*
 * Supplies an optional locator token for location lookups.
 */
using Zenletia.Common.AST;

namespace Miberia.Assessment.AssessmentMode.Interfaces;

public interface ILocationContext
{
	AstLocatorToken? LocatorToken { get; }
}
