/*
 * Abstract base for PySliceSingle and PySliceMultiple, so code can hold either slice form through
 * one type. It adds no members of its own and forwards each protected constructor to PyCompound.
 */
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST {
    public abstract class PySlices : PyCompound {
        public const string NodeName = "Slices";
        [ExcludeFromCodeCoverage]
        protected PySlices(int __filler)
            : base(0) { }
        [ExcludeFromCodeCoverage]
        protected PySlices(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected PySlices(Sequence<PlainAtom> text)
            : base(text) { }
        /// <summary>
        /// Always forwards true as the error flag, unlike the two-argument overload where the
        /// caller supplies it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySlices(ref LocationInfo locationInfo)
            :base(ref locationInfo, true) { } 
        [ExcludeFromCodeCoverage]
        protected PySlices(PlainAtom node) : base(node) { }
    }
}
