/*
 * Abstract shared base for pattern nodes such as PyPattern; it declares no children and only
 * forwards each constructor form to PyCompound.
 */
namespace Snowflake.SnowConvert.Python.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents a Patterns node
    /// </summary>
    public abstract class PyPatterns : PyCompound
    {
        /// <summary>
        /// The node name
        /// </summary>
        public const string NodeName = "Patterns";
        /// <summary>
        /// PyPattern's unvalidated constructors chain to this filler form; the error forms follow,
        /// and the location-only one passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyPatterns(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyPatterns(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyPatterns(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyPatterns(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyPatterns(PlainAtom node)
            : base(node)
        {
        }
    }
}
