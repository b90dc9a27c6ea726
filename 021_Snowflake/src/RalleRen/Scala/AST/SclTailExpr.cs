/*
 * Abstract base for Scala tail-expression syntax nodes such as `SclTailCallFunction`. It adds no
 * children and only forwards each constructor form to `SclCompound`.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable 108

namespace Snowflake.SnowConvert.Scala.AST
{

    public abstract class SclTailExpr : SclCompound
    {
        public const string NodeName = "TailExpr";

        /// <summary>
        /// Returns an empty name by default; subclasses override this to supply one.
        /// </summary>
        public override string GetName()
        {
            return string.Empty;
        }

        /// <summary>
        /// Unused filler overload, chained to by subclass constructors that take no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTailExpr(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclTailExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclTailExpr(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error by passing true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclTailExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclTailExpr(PlainAtom node)
            : base(node)
        {
        }
    }
}
