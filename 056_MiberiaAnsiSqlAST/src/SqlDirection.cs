/*
 * An abstract base for direction nodes that adds no members and only forwards each construction
 * form, normal, error, raw text or single atom, to SqlCompound.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlDirection :
        SqlCompound
    {
        /// <summary>
        /// The int only separates this overload; the base receives 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDirection(int __filler) : base(0) { }
        [ExcludeFromCodeCoverage]
        protected SqlDirection(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        { }
        [ExcludeFromCodeCoverage]
        protected SqlDirection(
            Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <summary>
        /// Location-only form always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDirection(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        [ExcludeFromCodeCoverage]
        protected SqlDirection(
            PlainAtom node)
            : base(node)
        { }

        public const string NodeName = "Direction";
    }
}
