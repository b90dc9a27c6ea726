/*
 * Declares the abstract base for the try part of a try expression. It holds no children of its own
 * and only forwards each constructor to SclCompound, leaving children and slots to concrete
 * subclasses.
 */
#pragma warning disable
namespace Snowflake.SnowConvert.Scala.AST
{
    using System.ComponentModel.Composition;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using AST;
    /// <summary>
    ///   Represents a TryClause node.
    /// </summary>
    public abstract class SclTryClause : SclCompound
    {
        public const string NodeName = "TryClause";

        /// <summary>
        /// The unused int only sets this overload apart; it calls base(0) with no location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SclTryClause(int __filler)
            : base(0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SclTryClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SclTryClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag, for error nodes that carry only a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SclTryClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SclTryClause(PlainAtom node)
            : base(node)
        {
        }
    }
}
