/*
 * Abstract base for star-atom syntax-tree nodes. It adds only the NodeName constant and protected
 * constructors that forward unchanged to PyCompound: the filler, location-with-error-flag,
 * raw-text, location-only and single-atom forms.
 */
using Zenletia.Common.AST;

namespace Miberia.Python.AST
{
    /// <summary>
    /// Declares no children or slots itself.
    /// </summary>
    public abstract class PyStarAtom : PyCompound
    {
        public const string NodeName = "StarAtom";

        /// <summary>
        /// Node type constructor.
        /// </summary>
        /// <param name="__filler">The dummy parameter.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarAtom(int __filler) :
                base(0)
        {
        }

        /// <summary>
        /// Error node constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarAtom(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) :
                base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarAtom(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag, so a node created from a location alone is an error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarAtom(ref Zenletia.Common.AST.LocationInfo locationInfo) :
                base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarAtom(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }
    }
}
