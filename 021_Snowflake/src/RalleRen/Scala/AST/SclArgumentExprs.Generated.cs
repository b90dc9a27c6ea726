/*
 * Declares the abstract base for argument-expression nodes in the Scala syntax tree. It adds no
 * children of its own, and each constructor only hands its location, error flag, atom text or
 * single atom to SclCompound.
 */
using Zenletia.Common.AST;

using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
    public abstract class SclArgumentExprs : SclCompound
    {
        public const string NodeName = "ArgumentExprs";
        
        /// <summary>
        /// Returns an empty array, so a subclass that does not override this method reports no
        /// argument names.
        /// </summary>
        public virtual string[] GetArgumentsNames()
        {
            return new string[0];
        }
        
        [ExcludeFromCodeCoverage]
        protected SclArgumentExprs(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclArgumentExprs(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclArgumentExprs(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclArgumentExprs(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SclArgumentExprs(PlainAtom node) : base(node)
        {
        }
    }
}
