using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Categorizer for an assessment, based on delegates.
    /// </summary>
    [Export(typeof(ICategoryCategorizer))]
    public class DelegatesCategoryCategorizer : ICategoryCategorizer
    {
        private readonly CategoryResolverProvider provider;

        /// <summary>
        /// Constructs the categorizer from the available category resolvers.
        /// </summary>
        /// <param name="delegates">Crossable AST delegates.</param>
        [ImportingConstructor]
        public DelegatesCategoryCategorizer([ImportMany("DELEGATES-ELEMENTS-CONTRACT")] IEnumerable<ICategoryResolver> delegates)
        {
            // A provider is always created, even with no imported resolvers, so GetCategory never
            // sees a null provider.
            provider = delegates != null ? new CategoryResolverProvider(delegates) : new CategoryResolverProvider(null);
        }

        /// <summary>
        /// See <see cref="ICategoryCategorizer.CategorizerType"/>
        /// </summary>
        public ElementsCategorizerTypes CategorizerType { get => ElementsCategorizerTypes.Delegates; }

        /// <summary>
        /// See <see cref="ICategoryCategorizer.GetCategory(ICompound, IElementsContext)"/>
        /// </summary>
        public string GetCategory(ICompound node, IElementsContext context)
        {
            // A null node always yields an empty string.
            if (node == null) return node?.GetType().Name ?? string.Empty;
            // When no delegate is found or the resolver returns null, the result is an empty
            // string.
            return provider.GetDelegate(node.GetType())?.Resolve(node, context) ?? string.Empty;
        }
    }
}
