/*
 * Abstract base for closed-pattern nodes such as PyClassPattern; it adds only a node name and
 * constructors that forward to PyCompound.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Python.AST
{
    public abstract class PyClosedPattern : PyCompound
    {
        public const string NodeName = "ClosedPattern";
        /// <summary>
        /// Ignores the filler value and always passes 0 to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyClosedPattern(int __filler)
            : base(0)
        {}
        [ExcludeFromCodeCoverage]
        protected PyClosedPattern(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyClosedPattern(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// Taking only a location always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyClosedPattern(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyClosedPattern(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }
    }
}
