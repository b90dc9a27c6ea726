/*
 * Narrows a general AST node to the resolver's handled type and hands it to the subclass. The
 * default exported resolver builds a readable grammar element from the node's type name.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;

namespace Miberia.Assessment.AssessmentMode.Model
{
    /// <summary>
    /// Resolver for Grammar Elements.
    /// </summary>
    public abstract class GrammarElementResolver<TCompound> : BaseGrammarElementResolver<TCompound> where TCompound : class, IAst, ICompound
    {
        /// <summary>
        /// See <see cref="BaseGrammarElementResolver{TCompound}.Resolve(ICompound, IElementsContext)"/>
        /// </summary>
        public sealed override string Resolve(ICompound node, IElementsContext context)
        {
            // A null node or a node of another type fails this pattern, so the subclass is never
            // called and the handled type's name is returned instead.
            if (node is not TCompound spc) return DefaultGrammarElement;

            return ResolveGrammarElement(spc, context);
        }
    }

    /// <summary>
    /// Resolver for unknown elements.
    /// </summary>
    [Export("DELEGATES-ELEMENTS-CONTRACT", typeof(IGrammarElementResolver))]
    public class DefaultGrammarElementResolver : GrammarElementResolver<ICompound>
    {
        /// <summary>
        /// See <see cref="BaseGrammarElementResolver{TCompound}.ResolveGrammarElement(TCompound, IElementsContext)"/>
        /// </summary>
        public override string ResolveGrammarElement(ICompound node, IElementsContext context)
        {
            // Only direct calls can pass null here, because Resolve filters null out.
            if (node == null) return string.Empty;
            // The prefix is removed and a space goes before each inner capital. With prefix "Xy",
            // "XyCreateTable" becomes "  Create Table", and the trim gives "Create Table".
            return Regex.Replace(
                node.GetType().Name,
                "^" + node.Services.Prefix + "|(\\B[A-Z])",
                " $1").TrimStart();
        }
    }

}
