/*
 * Abstract base for trigger event nodes in the SQL syntax tree. It adds no members and only
 * forwards each constructor to SqlCompound, so a subclass can build a valid node, an error node at
 * a location, or an error node that wraps raw text.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlTriggerEvent : SqlCompound
    {
        public const string NodeName = "TriggerEvent";

        [ExcludeFromCodeCoverage]
        protected SqlTriggerEvent(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTriggerEvent(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTriggerEvent(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always builds an error node, because isError is fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTriggerEvent(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTriggerEvent(PlainAtom node)
            : base(node)
        {
        }
    }
}
