using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
    /// <summary>
    /// Python node (Abstract Class):
    /// <code>
    /// AtomElem:
    /// </code>
    /// </summary>
    public abstract class PyAtomElem : PyCompound
    {

        /// <summary>
        /// Abstract base for atom nodes; it holds no members of its own, so every constructor only
        /// forwards location, error text or the plain atom to PyCompound.
        /// </summary>
        public new const string NodeName = "AtomElem";
        /// <summary>
        /// Constructor used by child-class NullLocation, PyEmit and Builder.Build() method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAtomElem(int __filler)
            : base(0)
        {
        }

        /// <summary>
        /// Constructor that takes the location information of the context and
        /// a bool flag to indicate if we are creating a missing node, an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAtomElem(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        // Constructor used to recover the compound node from an error sequence.
        [ExcludeFromCodeCoverage]
        protected PyAtomElem(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        // Constructor used to create the null node.
        [ExcludeFromCodeCoverage]
        protected PyAtomElem(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps an existing PlainAtom; derived nodes such as PyAtomEllipsis reuse it, and it sets
        /// no members, so the concrete type's fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAtomElem(PlainAtom node) : base(node)
        {
        }


    }

}
