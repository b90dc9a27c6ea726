/*
 * Defines how a compound gets its category and grammar element. Resolvers take a node and an
 * elements context and return a string, and the generic bases add an overload for one compound
 * type. Categorizers report whether they work through delegates or attributes. The contract name
 * is a shared string key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Assessment.AssessmentMode.Model;

public static class ElementsContractNames
{
	public const string DelegatesElementsContract = "DELEGATES-ELEMENTS-CONTRACT";
}

public interface ICategoryResolver : IWellKnownDelegate
{
	string Resolve(ICompound node, IElementsContext context);
}

public interface IGrammarElementResolver : IWellKnownDelegate
{
	string Resolve(ICompound node, IElementsContext context);
}

/// <summary>
/// The in modifier lets a resolver for a base compound type stand where one for a derived type is
/// expected.
/// </summary>
public interface IBaseCategoryResolver<in TCompound> : ICategoryResolver
	where TCompound : class, ICompound
{
	string ResolveCategory(TCompound node, IElementsContext context);
}

public interface IBaseGrammarElementResolver<in TCompound> : IGrammarElementResolver
	where TCompound : class, IAst, ICompound
{
	string ResolveGrammarElement(TCompound node, IElementsContext context);
}

public enum ElementsCategorizerTypes
{
	Delegates,
	Attributes
}

public interface ICategoryCategorizer
{
	ElementsCategorizerTypes CategorizerType { get; }
	string GetCategory(ICompound node, IElementsContext context);
}

public interface IGrammarElementCategorizer
{
	ElementsCategorizerTypes CategorizerType { get; }
	string GetGrammarElement(ICompound node, IElementsContext context);
}
