/*
 * Abstract base for the target of a cursor CLOSE, whose constructors only forward to SqlCompound
 * so that subclasses such as SqlCloseStatementName can build valid, located or error nodes.
 */
using Zenletia.Common.AST;
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Denotes the reference or value used to close the cursor.
    /// </summary>
    public abstract class SqlCloseStatementValue : SqlCompound
    {
        public const string NodeName = "CloseStatementValue";
        #region Constructors
        /// <summary>
        /// The unused int only tells this overload apart from the others.
        /// </summary>
        protected SqlCloseStatementValue(int __filler)
        : base(0)
        {
        }
        protected SqlCloseStatementValue(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        protected SqlCloseStatementValue(Sequence<PlainAtom> text)
            : base(text) { }
        /// <summary>
        /// A location alone always yields an error node, since true is passed as isError.
        /// </summary>
        protected SqlCloseStatementValue(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        protected SqlCloseStatementValue(PlainAtom node)
            : base(node) { }
        #endregion
    }
}
