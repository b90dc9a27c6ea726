/*
 * Abstract base for the "AnnotatedRhs" node kinds. It adds no members, and its protected
 * constructors only forward to PyCompound.
 */
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST {
    public abstract class PyAnnotatedRhs : PyCompound {
        public const string NodeName = "AnnotatedRhs";
        [ExcludeFromCodeCoverage]
        protected PyAnnotatedRhs(int __filler)
            : base(0) { }
        [ExcludeFromCodeCoverage]
        protected PyAnnotatedRhs(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected PyAnnotatedRhs(Sequence<PlainAtom> text)
            : base(text) { }
        /// <summary>
        /// Always passes true as the error flag. A node built from a location alone is therefore an
        /// error node, unlike the two-argument overload where the caller picks the flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAnnotatedRhs(ref LocationInfo locationInfo)
            :base(ref locationInfo, true) { } 
        [ExcludeFromCodeCoverage]
        protected PyAnnotatedRhs(PlainAtom node) : base(node) { }
    }
}
