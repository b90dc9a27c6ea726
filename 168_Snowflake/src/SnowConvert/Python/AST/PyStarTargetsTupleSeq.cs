/*
 * Abstract base type for star-target tuple sequence nodes, which PyStarAtomPStar holds as its
 * optional inner child. It adds only the NodeName constant and protected constructors. Each
 * constructor forwards its arguments to PyCompound in the same overload pattern the concrete
 * star-atom nodes use.
 */
using Zenletia.Common.AST;
using AstNode = Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST
{
    public abstract class PyStarTargetsTupleSeq : PyCompound
    {
        public const string NodeName = "StarTargetsTupleSeq";
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarTargetsTupleSeq(int __filler) : base(default(int))
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarTargetsTupleSeq(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarTargetsTupleSeq(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Unlike the overload taking an explicit flag, this one always passes true as isError.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarTargetsTupleSeq(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyStarTargetsTupleSeq(PlainAtom node) : base(node)
        {
        }
    }
}
