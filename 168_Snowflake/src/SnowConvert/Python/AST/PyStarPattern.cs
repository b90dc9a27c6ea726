using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Common base for starred patterns; it adds no members of its own.
    /// </summary>
    public abstract class PyStarPattern : PyCompound
    {
        public const string NodeName = "StarPattern";

        #region auto-generated
        [ExcludeFromCodeCoverage]
        protected PyStarPattern(int __filler) : base(0)
        {
        }
        #region Null location constructors
        [ExcludeFromCodeCoverage]
        protected PyStarPattern(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates an error node from parsed text. Used by the grammar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarPattern(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates a dummy node to permit incomplete definitions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarPattern(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarPattern(PlainAtom node) : base(node)
        {
        }
        #endregion
        #endregion
    }
}
