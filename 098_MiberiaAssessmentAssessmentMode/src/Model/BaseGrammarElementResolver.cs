using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;

namespace Miberia.Assessment.AssessmentMode.Model
{

    /// <summary>
    /// Base class for grammar element resolvers.
    /// </summary>
    public abstract class BaseGrammarElementResolver<TCompound> : IBaseGrammarElementResolver<TCompound> where TCompound : class, ICompound
    {
        /// <summary>
        /// Resolves the grammar element for the specified node.
        /// </summary>
        public abstract string Resolve(ICompound node, IElementsContext context);

        /// <summary>
        /// Resolves the grammar element for the specified node.
        /// </summary>
        public abstract string ResolveGrammarElement(TCompound node, IElementsContext context);

        /// <summary>
        /// The type handled by the resolver.
        /// </summary>
        public Type Delegator { get => typeof(TCompound); }

        /// <summary>
        /// The default grammar element for the handled type.
        /// </summary>
        protected string DefaultGrammarElement => typeof(TCompound).Name;

    }
}
