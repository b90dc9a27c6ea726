using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Reflection;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Represents an attribute-based categorizer for analyzing and categorizing AST nodes.
    /// </summary>
    [Export(typeof(ICategoryCategorizer))]
    public class AttributeCategoryCategorizer : ICategoryCategorizer
    {
        /// <summary>
        /// Gets the type of the categorizer.
        /// </summary>
        /// <value>
        /// The type of the categorizer.
        /// </value>
        public ElementsCategorizerTypes CategorizerType => ElementsCategorizerTypes.Attributes;

        /// <summary>
        /// Resolves a category for a grammar element represented by an AST node.
        /// </summary>
        /// <param name="node">The AST node for which to resolve the category.</param>
        /// <param name="context">The conversion context.</param>
        /// <remarks>
        /// To resolve the category, it will attempt to consume the <see cref="CategoryAttribute"/>
        /// attached to the node type. If that is not present, it will evaluate if the AST type implements
        /// the <see cref="IDynamicCategory"/> interface and use this evaluation to resolve the category.
        /// </remarks>
        public string GetCategory(ICompound node, IElementsContext context)
        {
            // Error nodes skip the cache, the UseOnlyOnError filter and dynamic resolution, and
            // are categorized only by their attribute.
            if (node.IsError) return GetErrorCategory(node, context);

            // The cache is keyed by runtime type, so every instance of a type shares one cached
            // category.
            var astType = node.GetType();

            // Check for cached category.
            if (CategoryCache.TryGetValue(astType, out string? category)) return category;
            // On a cache miss the attribute is read through reflection. Types whose attribute is
            // not cacheable pay this cost on every call.
            var categoryAttribute = Attribute.GetCustomAttribute(astType, typeof(CategoryAttribute)) as CategoryAttribute;
            // Attributes marked UseOnlyOnError are honoured only through the error path above.
            if (categoryAttribute != null && !categoryAttribute.UseOnlyOnError)
            {
                if (!string.IsNullOrEmpty(categoryAttribute.Category))
                {
                    // Only cacheable attributes are stored. Others are re-read on each call.
                    if (categoryAttribute.IsCacheable)
                    {
                        // Cache the category
                        _ = CategoryCache.TryAdd(astType, categoryAttribute.Category);
                    }

                    return categoryAttribute.Category;
                }
            }

            // The dynamic result depends on the node and the context, so it is never cached.
            if (!node.IsError && astType.GetInterface("IDynamicCategory") != null)
            {
                // Resolve the category dynamically.
                return ((IDynamicCategory)node).GetCategory(context);
            }

            // This is the fallback when neither attribute nor interface applies. A type named Foo
            // yields "<Foo-UNKNOWN>".
            return $"<{astType.Name}-UNKNOWN>";
        }

        /// <summary>
        /// Obtains the error category for the specified AST node by retrieving the category from the <see cref="CategoryAttribute"/>.
        /// </summary>
        /// <param name="node">The AST node for which to obtain the error category.</param>
        /// <param name="context">The conversion context.</param>
        /// <remarks>
        /// Consider the example of a syntax error where the error node has no source text. In such cases,
        /// it is not possible to match error nodes against a specific grammar mapping rule.
        /// </remarks>
        private static string GetErrorCategory(ICompound node, IElementsContext context)
        {
            var categoryAttribute = Attribute.GetCustomAttribute(node.GetType(), typeof(CategoryAttribute)) as CategoryAttribute;
            // Error nodes without a category get a marker that excludes them from the rollup.
            if (categoryAttribute == null || string.IsNullOrEmpty(categoryAttribute.Category))
            {
                // If the category is not defined, ignore this node as part of the rollup.
                return "IGNORE_GRAMMAR_ELEMENT";
            }
            return categoryAttribute.Category;
        }

        /// <summary>
        /// The categorizer may be called concurrently. TryAdd keeps the first value when two
        /// threads add the same type.
        /// </summary>
        private ConcurrentDictionary<Type, string> CategoryCache { get; } = new();
    }
}
