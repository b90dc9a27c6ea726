using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Collections.Generic;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Provides category resolvers for the native AST.
    /// </summary>
    public class CategoryResolverProvider : AstDelegateProvider<ICategoryResolver, IElementsContext>
    {
        /// <summary>
        /// Constructs the provider.
        /// </summary>
        public CategoryResolverProvider(IEnumerable<ICategoryResolver> delegates) :
            base(delegates, new NullCategoryResolver()) { }
    }
}
