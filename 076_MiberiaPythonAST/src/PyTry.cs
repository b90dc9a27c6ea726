/*
 * Serves as the abstract base for try statement nodes and adds only the NodeName constant. Its
 * constructors forward to PyCompoundStat for plain nodes, located nodes with an explicit error
 * flag, raw text, PlainAtom wrapping, and located nodes that are always marked as errors.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using AST = Zenletia.Common.AST;

namespace Miberia.Python.AST {
    /// <summary>
    /// This is an abstract class that can't be instantiated.
    /// </summary>
    public abstract class PyTry : PyCompoundStat {
        public const string NodeName = "Try";
        [ExcludeFromCodeCoverage]
        protected PyTry(int __filler)
            : base(default(int)) {  }

        [ExcludeFromCodeCoverage]
        protected PyTry(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected PyTry(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected PyTry(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected PyTry(PlainAtom node)
            : base(node) { }
    }
}
