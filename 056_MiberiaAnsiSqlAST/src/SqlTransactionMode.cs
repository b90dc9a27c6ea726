/*
 * Abstract base for transaction-mode nodes in the SQL syntax tree. It holds no members of its own,
 * and each constructor only forwards to SqlCompound, giving concrete subclasses the node,
 * location, text and atom constructor forms to chain into.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlTransactionMode : SqlCompound
    {
        public new const string NodeName = "TransactionMode";

        /// <summary>
        /// The int parameter is ignored; 0 is always passed on to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTransactionMode(int __filler)
        : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTransactionMode(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTransactionMode(Sequence<PlainAtom> text): base(text) { }
        [ExcludeFromCodeCoverage]
        protected SqlTransactionMode(ref LocationInfo locationInfo): base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SqlTransactionMode(PlainAtom node): base(node) { }
    }
}
