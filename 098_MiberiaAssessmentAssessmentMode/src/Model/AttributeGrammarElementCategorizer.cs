using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Reflection;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Represents an attribute-based grammar element categorizer for analyzing and categorizing AST nodes.
    /// </summary>
    [Export(typeof(IGrammarElementCategorizer))]
    public class AttributeGrammarElementCategorizer : IGrammarElementCategorizer
    {
        /// <summary>
        /// Gets the type of the categorizer.
        /// </summary>
        /// <value>
        /// The type of the categorizer.
        /// </value>
        public ElementsCategorizerTypes CategorizerType => ElementsCategorizerTypes.Attributes;

        /// <summary>
        /// Resolves a grammar element for an AST node.
        /// </summary>
        /// <param name="node">The AST node for which to resolve the grammar element.</param>
        /// <param name="context">The conversion context.</param>
        /// <remarks>
        /// To resolve the grammar element, it will attempt to consume the <see cref="GrammarElementAttribute"/>
        /// attached to the node type. If that is not present, it will evaluate if the AST type implements
        /// the <see cref="IDynamicGrammarElement"/> interface and use this evaluation to resolve the grammar element.
        /// </remarks>
        public string GetGrammarElement(ICompound node, IElementsContext context)
        {
            // Error nodes skip the cache, the UseOnlyOnError filter and dynamic resolution, and
            // are resolved only by their attribute.
            if (node.IsError) return GetErrorGrammarElement(node, context);

            // The cache is keyed by runtime type, so every instance of a type shares one cached
            // grammar element.
            var astType = node.GetType();

            // Check for cached grammar element.
            if (GrammarElementCache.TryGetValue(astType, out string? grammarElement)) return grammarElement;

            // On a cache miss the attribute is read through reflection. Types whose attribute is
            // not cacheable pay this cost on every call.
            var grammarElementAttribute = Attribute.GetCustomAttribute(astType, typeof(GrammarElementAttribute)) as GrammarElementAttribute;
            // Attributes marked UseOnlyOnError are honoured only through the error path above.
            if (grammarElementAttribute != null && !grammarElementAttribute.UseOnlyOnError)
            {
                if (!string.IsNullOrEmpty(grammarElementAttribute.GrammarElement))
                {
                    // Only cacheable attributes are stored. Others are re-read on each call.
                    if (grammarElementAttribute.IsCacheable)
                    {
                        // Cache the grammar element
                        _ = GrammarElementCache.TryAdd(astType, grammarElementAttribute.GrammarElement);
                    }

                    return grammarElementAttribute.GrammarElement;
                }
            }

            // The dynamic result depends on the node and the context, so it is never cached.
            if (astType.GetInterface("IDynamicGrammarElement") != null)
            {
                // Resolve GrammarElement dynamically.
                return ((IDynamicGrammarElement)node).GetGrammarElement(context);
            }

            // Unlike the category fallback, an unresolved grammar element is ignored rather than
            // reported by type name.
            return "IGNORE_GRAMMAR_ELEMENT";
        }

        /// <summary>
        /// Obtains the error grammar element for the specified AST node by retrieving the grammar element from the <see cref="GrammarElementAttribute"/>.
        /// </summary>
        /// <param name="node">The AST node for which to obtain the error grammar element.</param>
        /// <param name="context">The conversion context.</param>
        /// <remarks>
        /// Consider the example of a syntax error where the error node has no source text. In such cases,
        /// it is not possible to match error nodes against a specific grammar mapping rule.
        /// </remarks>
        private static string GetErrorGrammarElement(ICompound node, IElementsContext context)
        {
            var grammarElementAttribute = Attribute.GetCustomAttribute(node.GetType(), typeof(GrammarElementAttribute)) as GrammarElementAttribute;
            // An error node without a grammar element is ignored.
            if (grammarElementAttribute == null || string.IsNullOrEmpty(grammarElementAttribute.GrammarElement))
            {
                // If the grammar element is not defined, ignore this node.
                return "IGNORE_GRAMMAR_ELEMENT";
            }
            return grammarElementAttribute.GrammarElement;
        }

        /// <summary>
        /// Concurrent because calls may overlap. TryAdd keeps the first value when two threads add
        /// the same type.
        /// </summary>
        private ConcurrentDictionary<Type, string> GrammarElementCache { get; } = new();
    }
}
