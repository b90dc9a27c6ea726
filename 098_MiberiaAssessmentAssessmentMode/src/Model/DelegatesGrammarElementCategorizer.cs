using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Categorizer for an assessment, based on delegates.
    /// </summary>
    [Export(typeof(IGrammarElementCategorizer))]
    public class DelegatesGrammarElementCategorizer : IGrammarElementCategorizer
    {
        private readonly GrammarElementResolverProvider provider;

        /// <summary>
        /// Constructs the categorizer from the available grammar element resolvers.
        /// </summary>
        /// <param name="delegates">Crossable AST delegates.</param>
        [ImportingConstructor]
        public DelegatesGrammarElementCategorizer([ImportMany("DELEGATES-ELEMENTS-CONTRACT")] IEnumerable<IGrammarElementResolver> delegates)
        {
            // A provider is always created, even with no imported resolvers, so GetGrammarElement
            // never sees a null provider.
            provider = delegates != null ? new GrammarElementResolverProvider(delegates) : new GrammarElementResolverProvider(null);
        }

        /// <summary>
        /// See <see cref="IGrammarElementCategorizer.CategorizerType"/>
        /// </summary>
        public ElementsCategorizerTypes CategorizerType { get => ElementsCategorizerTypes.Delegates; }

        /// <summary>
        /// See <see cref="IGrammarElementCategorizer.GetGrammarElement(ICompound, IElementsContext)"/>
        /// </summary>
        public string GetGrammarElement(ICompound node, IElementsContext context)
        {
            // A null node always yields an empty string.
            if (node == null) return node?.GetType().Name ?? string.Empty;
            // When no delegate is found or the resolver returns null, the result is an empty
            // string.
            return provider.GetDelegate(node.GetType())?.Resolve(node, context) ?? string.Empty;
        }
    }
}
