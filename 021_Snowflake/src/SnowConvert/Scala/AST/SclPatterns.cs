/*
 * Serves as the abstract base for pattern-list nodes, giving an empty default for GetNames and
 * constructors that forward to SclCompound for normal, text-only and error nodes.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST
{
    public abstract class SclPatterns : SclCompound
    {
        public const string NodeName = "Patterns";

        /// <summary>
        /// Returns an empty array unless a derived node overrides it, as SclPatternsPattern does.
        /// </summary>
        public virtual string[] GetNames()
        {
            return [];
        }

        [ExcludeFromCodeCoverage]
        protected SclPatterns(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPatterns(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPatterns(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPatterns(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPatterns(PlainAtom node)
            : base(node)
        {
        }
    }
}
