using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Resolver for categories.
    /// </summary>
    public abstract class CategoryResolver<TCompound> : BaseCategoryResolver<TCompound> where TCompound : class, ICompound
    {
        /// <summary>
        /// See <see cref="BaseCategoryResolver{TCompound}.Resolve(ICompound, IElementsContext)"/>
        /// </summary>
        public sealed override string Resolve(ICompound node, IElementsContext context)
        {
            // A node that is not a TCompound gets the handled type's name instead of an exception.
            if (node is not TCompound spc) return DefaultCategory;

            return ResolveCategory(spc, context);
        }
    }

    /// <summary>
    /// Resolver for unknown elements.
    /// </summary>
    [Export("DELEGATES-ELEMENTS-CONTRACT", typeof(ICategoryResolver))]
    public class DefaultCategoryResolver : CategoryResolver<ICompound>
    {
        /// <summary>
        /// See <see cref="BaseCategoryResolver{TCompound}.ResolveCategory(TCompound, IElementsContext)"/>
        /// </summary>
        public override string ResolveCategory(ICompound node, IElementsContext context)
        {
            // Registered for ICompound, so any node type reaching this resolver is categorized as
            // "UNKNOWN".
            return "UNKNOWN";
        }
    }

}
