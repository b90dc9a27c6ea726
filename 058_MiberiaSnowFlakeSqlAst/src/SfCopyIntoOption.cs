/*
 * Abstract SfCompound subclass that adds only the NodeName constant and five protected
 * constructors, each passing its arguments on to the matching SfCompound constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Sql.Ast
{
    public abstract class SfCopyIntoOption : SfCompound
    {
        public const string NodeName = "CopyIntoOption";

        /// <summary>
        /// The int argument is ignored; the base is always called with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCopyIntoOption(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfCopyIntoOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfCopyIntoOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error by passing true as isError to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCopyIntoOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfCopyIntoOption(PlainAtom node)
            : base(node)
        {
        }
    }
}
