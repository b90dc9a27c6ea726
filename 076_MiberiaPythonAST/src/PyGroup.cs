/*
 * Abstract base for Group nodes in the Python tree. It adds no members, and each constructor only
 * forwards to PyCompound, so every concrete group gets the same normal, error and text-based ways
 * to be built.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
    #region PyGroup

    public abstract class PyGroup : PyCompound
    {
        public const string NodeName = "Group";

        [ExcludeFromCodeCoverage]
        protected PyGroup(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyGroup(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected PyGroup(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error form: the location-only overload always passes isError as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyGroup(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyGroup(PlainAtom node) : base(node) { }
    }

    #endregion
}
