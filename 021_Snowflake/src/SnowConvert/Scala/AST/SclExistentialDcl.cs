/*
 * Abstract base for the existential declaration nodes (the type and val forms), with no members of
 * its own beyond NodeName. Each constructor forwards its arguments to SclCompound unchanged.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.Scala.AST
{
    public abstract class SclExistentialDcl : SclCompound
    {
        public const string NodeName = "ExistentialDcl";
        [ExcludeFromCodeCoverage]
        protected SclExistentialDcl(int __filler)
            : base(0)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SclExistentialDcl(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SclExistentialDcl(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// This location-only overload always passes isError true, so it produces an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclExistentialDcl(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SclExistentialDcl(PlainAtom node)
            : base(node)
        {
        }
    }
}
