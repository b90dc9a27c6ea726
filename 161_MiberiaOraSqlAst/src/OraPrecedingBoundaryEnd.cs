/*
 * Abstract base for the end part of a preceding window-frame boundary. OraPrecedingBoundary stores
 * one in its BoundaryEnd slot and serializes it as a whole node. It declares no members besides
 * NodeName, only constructors forwarding to OraCompound, so the concrete end kinds derive from it.
 */
#pragma warning disable 1591
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
    public abstract class OraPrecedingBoundaryEnd : OraCompound
    {
        
        public const string NodeName = "PrecedingBoundaryEnd";

        /// <summary>
        /// Forwards base(0) for nodes built without a location, matching the filler-int pattern of
        /// the concrete nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPrecedingBoundaryEnd(int __filler) : base(0)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPrecedingBoundaryEnd(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPrecedingBoundaryEnd(Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node with only a location; it passes isError true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPrecedingBoundaryEnd(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPrecedingBoundaryEnd(PlainAtom node) : base(node)
        {
        }
#pragma warning restore 1591
    }
}
