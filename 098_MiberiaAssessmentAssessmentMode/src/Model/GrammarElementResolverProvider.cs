using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Collections.Generic;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Provides resolvers for the native AST.
    /// </summary>
    public class GrammarElementResolverProvider : AstDelegateProvider<IGrammarElementResolver, IElementsContext>
    {
        /// <summary>
        /// Constructs the provider.
        /// </summary>
        public GrammarElementResolverProvider(IEnumerable<IGrammarElementResolver> delegates) :
            base(delegates, new NullGrammarElementResolver()) { }
    }
}
