/*
 * Serves as the abstract base for every concrete import-targets node, adding only a node name and
 * constructors that forward unchanged to PyCompound.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    public abstract class PyImportFromTargets : PyCompound
    {
        public const string NodeName = "ImportFromTargets";
        protected PyImportFromTargets(int __filler)
            : base(0)
        {
        }

        /// <summary>
        /// The flag is passed through as given; the single-argument location overload below always
        /// passes true, marking an error node.
        /// </summary>
        protected PyImportFromTargets(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected PyImportFromTargets(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        protected PyImportFromTargets(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected PyImportFromTargets(PlainAtom node)
            : base(node)
        {
        }
    }
}
