using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;

namespace Miberia.Assessment.AssessmentMode.Model
{

    /// <summary>
    /// Base class for category resolvers.
    /// </summary>
    public abstract class BaseCategoryResolver<TCompound> : IBaseCategoryResolver<TCompound> where TCompound : class, ICompound
    {
        /// <summary>
        /// Resolves the category for the specified node.
        /// </summary>
        public abstract string Resolve(ICompound node, IElementsContext context);

        /// <summary>
        /// Resolves the category for the specified node.
        /// </summary>
        public abstract string ResolveCategory(TCompound node, IElementsContext context);

        /// <summary>
        /// The type handled by the resolver.
        /// </summary>
        public Type Delegator { get => typeof(TCompound); }

        /// <summary>
        /// The default category for the handled type.
        /// </summary>
        protected string DefaultCategory => typeof(TCompound).Name;
    }
}
