/*
 * Abstract base for trigger action-time nodes such as the before and instead-of forms, marked as a
 * trigger clause through ISqlTriggerClause. It holds no children of its own, and its constructors
 * only forward to SqlCompound. The location-only constructor always builds an error node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Action time (before, instead of).
    /// </summary>
    public abstract class SqlActionTime : SqlCompound, ISqlTriggerClause
    {
        /// <summary>
        /// The int argument only selects this overload; the base receives 0 and nothing is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlActionTime(int __filler) : base(0) {}

        [ExcludeFromCodeCoverage]
        protected SqlActionTime(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected SqlActionTime(Sequence<PlainAtom> text) : base(text) {}

        [ExcludeFromCodeCoverage]
        protected SqlActionTime(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected SqlActionTime(PlainAtom node) : base(node) {}

        /// <summary>
        /// ActionTime based on node name
        /// </summary>
        public const string NodeName = "ActionTime";
    }
}
