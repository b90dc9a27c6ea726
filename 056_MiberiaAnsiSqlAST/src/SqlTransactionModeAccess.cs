/*
 * Abstract intermediate base shared by the read-only and read-write access modes, so code can
 * accept either one as a single type. It adds no members and only forwards its constructors to
 * SqlTransactionMode.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlTransactionModeAccess : SqlTransactionMode
    {
        public new const string NodeName = "TransactionModeAccess";

        [ExcludeFromCodeCoverage]
        protected SqlTransactionModeAccess(int __filler)
        : base(0)
        {
        }

        /// <summary>
        /// The caller chooses isError, while the location-only overload below always passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTransactionModeAccess(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTransactionModeAccess(Sequence<PlainAtom> text): base(text) { }
        [ExcludeFromCodeCoverage]
        protected SqlTransactionModeAccess(ref LocationInfo locationInfo): base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SqlTransactionModeAccess(PlainAtom node): base(node) { }
    }
}
