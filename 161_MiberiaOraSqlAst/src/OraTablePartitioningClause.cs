/*
 * Declares an abstract syntax-tree clause type with no children, derived from OraClause. Its five
 * protected constructors forward directly to the base, letting concrete partitioning clauses be
 * created plainly, with location and error flag, as error nodes, or from raw text or a PlainAtom.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    public abstract class OraTablePartitioningClause : OraClause
    {
        public const string NodeName = "TablePartitioningClause";

        #region GeneratedMembers

        #region Constructors
        [ExcludeFromCodeCoverage]
        protected OraTablePartitioningClause(int __filler)
            : base(__filler = 0) // this dummy parameter gets optimized away, and it's needed to distinguish from a wider constructor
        {
        }

        /// <summary>
        /// Passes both the location and the caller's error flag straight through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTablePartitioningClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected OraTablePartitioningClause(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// A location-only construction is always an error node, because isError is fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTablePartitioningClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraTablePartitioningClause(PlainAtom node)
            : base(node)
        { }
        #endregion

        #endregion
    }
}
