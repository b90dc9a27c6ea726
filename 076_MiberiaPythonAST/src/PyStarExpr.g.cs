// PyStarExpr.cs
// <Generated>
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Collections = System.Collections;
using Immutable = System.Collections.Immutable;
using Zenletia.Common.AST;
namespace Miberia.Python.AST
{
    /// <summary>Interface-abstract node for PyStarExpr.</summary>
    public abstract class PyStarExpr : PyCompound
    {
        /// <summary>
        /// Abstract base with no children of its own; the concrete starred forms are its
        /// subclasses.
        /// </summary>
        public const string NodeName = "StarExpr";
        /// <summary>Child List tool constructor.  Assumes the tool has already calculated the correct filler</summary>
        [ExcludeFromCodeCoverage]
        protected PyStarExpr(
                int __filler
            ) : base(0)
        {
        }

        /// <summary>Error constructor: Provide a minimal dignostics diagnostics  inside the error node, even null. This should not be used to supress diagnostics.</summary>
        [ExcludeFromCodeCoverage]
        protected PyStarExpr(ref LocationInfo locationInfo, bool isError
            ) : base(ref locationInfo, isError)
        {
        }

        /// <summary>Text-sequence constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected PyStarExpr(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>Serializer constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected PyStarExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>Shifting constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected PyStarExpr(PlainAtom node) : base(node)
        {
        }

    }
}
// </Generated>
