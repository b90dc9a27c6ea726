/*
 * Abstract base for Pattern2 syntax-tree nodes. It provides the constructor forms that concrete
 * subclasses chain to: an unchecked one, one with a location and error flag, and error forms built
 * from text, from a location or from a single atom.
 */
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
    using Snowflake.SnowConvert.Scala;


    public abstract class SclPattern2 : SclCompound
    {
        public const string NodeName = "Pattern2";
        /// <summary>
        /// Returns a new empty array unless a subclass overrides it.
        /// </summary>
        public virtual string[] GetNames()
        {
            return new string[] {};
        }

        [ExcludeFromCodeCoverage]
        protected SclPattern2(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPattern2(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPattern2(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPattern2(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPattern2(PlainAtom node) : base(node)
        {
        }
    }
}
