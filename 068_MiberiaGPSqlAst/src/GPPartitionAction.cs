/*
 * Abstract base for partition-action nodes such as GPExchangePartition; it adds only its node name
 * and forwards each construction form to GPCompound.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;


namespace Miberia.GP.Sql.Ast
{
    public abstract class GPPartitionAction : GPCompound
    {
        public new const string NodeName = "PartitionAction";

        /// <summary>
        /// The filler argument only distinguishes this signature; the base is always called with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPPartitionAction(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPPartitionAction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPPartitionAction(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// The location-only form always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPPartitionAction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPPartitionAction(PlainAtom node) : base(node)
        {
        }
    }
}
