/*
 * Abstract base that PyTWSABrace and PyTWSADot derive from. It adds no fields and only forwards
 * each constructor form to PyCompound, so subclasses can create normal, error and text-based
 * nodes; the location-only form always passes isError true.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Python.AST
{
    /// <summary><para>This class is immutable and instances are structurally shared.</para></summary>
    public abstract class PyTargetWithStarAtom : PyCompound
    {
        public const string NodeName = "TargetWithStarAtom";

        /// <summary>
        /// Subclasses call this overload from their unchecked storing constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTargetWithStarAtom(int __filler) : base(0) { }

        [ExcludeFromCodeCoverage]
        protected PyTargetWithStarAtom(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected PyTargetWithStarAtom(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected PyTargetWithStarAtom(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyTargetWithStarAtom(PlainAtom node) : base(node) { }
    }
}
