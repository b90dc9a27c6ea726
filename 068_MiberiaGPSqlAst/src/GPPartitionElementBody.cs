/*
 * An abstract base for partition element body nodes. It adds no members of its own and only passes
 * each constructor form on to GPCompound: plain, located with an error flag, raw text, located
 * error, and single atom. GPPartitionElement holds a node of this type as its required body.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.Assessment.AssessmentMode;

namespace Miberia.GP.Sql.Ast
{
    public abstract class GPPartitionElementBody : GPCompound
    {
        public new const string NodeName = @"PartitionElementBody";

        [ExcludeFromCodeCoverage]
        protected GPPartitionElementBody(int __filler)
        : base(0) { }

        [ExcludeFromCodeCoverage]
        protected GPPartitionElementBody(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPPartitionElementBody(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        /// Always passes isError true to the base, so this overload makes an error node at the
        /// given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPPartitionElementBody(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected GPPartitionElementBody(PlainAtom node)
        :
        base(node) { }
    }
}
