/*
 * Declares hooks through which an object works out its own category or grammar element from an
 * elements context, plus a sentinel grammar-element string.
 */
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Assessment.AssessmentMode.Attributes;

public interface IDynamicCategory
{
	string GetCategory(IElementsContext elementsContext);
}

public interface IDynamicGrammarElement
{
	string GetGrammarElement(IElementsContext elementsContext);
}

public static class ElementsConstants
{
	public const string IGNORE_GRAMMAR_ELEMENT = "IGNORE_GRAMMAR_ELEMENT";
}
