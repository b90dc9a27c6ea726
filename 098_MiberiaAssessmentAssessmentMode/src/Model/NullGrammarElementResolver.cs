using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Null implementation for <see cref="IGrammarElementResolver"/>.
    /// </summary>
    public class NullGrammarElementResolver : IGrammarElementResolver
    {
        /// <summary>
        /// The type to which the grammar element resolution is limited.
        /// </summary>
        public Type Delegator => throw new NotImplementedException();

        /// <summary>
        /// Implementation not available for this class.
        /// </summary>
        public string Resolve(ICompound node, IElementsContext context)
        {
            // Every member throws. This type is only handed to the provider as its fallback
            // resolver.
            throw new NotImplementedException();
        }
    }
}
