/*
 * Abstract base for Scala modifier nodes; it adds no children and only forwards each constructor
 * form (plain, located with an error flag, raw text, located error, wrapped atom) to SclCompound.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
    // Class implementation
    public abstract class SclModifier : SclCompound
    {
        public const string NodeName = "Modifier";

        [ExcludeFromCodeCoverageAttribute]
        protected SclModifier(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverageAttribute]
        protected SclModifier(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverageAttribute]
        protected SclModifier(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// The location-only form always marks the node as an error by passing true.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected SclModifier(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverageAttribute]
        protected SclModifier(PlainAtom node) : base(node)
        {
        }
    }
}
