/*
 * Abstract syntax-tree base for a function type comment, with no members of its own. Its
 * constructors cover a plain node and error nodes built from a location, from text or from a plain
 * atom.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    public abstract class PyFuncTypeComment : PyCompound
    {
        public const string NodeName = "FuncTypeComment";
        [ExcludeFromCodeCoverage]
        protected PyFuncTypeComment(int __filler) : base(0)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyFuncTypeComment(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyFuncTypeComment(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Passes true to the base, so a node built from only a location is an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyFuncTypeComment(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {

        }
        [ExcludeFromCodeCoverage]
        protected PyFuncTypeComment(PlainAtom node) : base(node)
        {
        }
    }
}
