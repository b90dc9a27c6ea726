using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: Skip_Locked_
        #region Core factory methods

        /*
         * Production:
         *      Skip_Locked_
         * 
         * Summary:
         *       | "skip" "locked"
         * 
         * Structure:
         *      OraKeyword                                  "skip"
         *      OraKeyword                                  "locked"
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraSkipLocked
        /// class.
        /// </summary>
        /// <param name="skip">
        /// The Oracle keyword, SKIP.
        /// </param>
        /// <param name="locked">
        /// The Oracle keyword, LOCKED.
        /// </param>
        /// <param name="comments">
        /// Optional comments for the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraSkipLocked SkipLocked
        (
            Comments comments = null
        )
        {
            // SKIP and LOCKED are always both created with the same comments. Callers cannot build
            // one keyword without the other, so the node always holds the full two-word phrase.
            return this.CreateSkipLocked
            (
                Instance.Keyword(Ast.Keyword.Skip, comments),
                Instance.Keyword(Ast.Keyword.Locked, comments)
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraSkipLocked
        /// class.
        /// </summary>
        /// <param name="skip">
        /// The Oracle keyword, SKIP.
        /// </param>
        /// <param name="locked">
        /// The Oracle keyword, LOCKED.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraSkipLocked CreateSkipLocked
        (
            OraKeyword skip,
            OraKeyword locked
        )
        {
            // The keywords stay in grammar order, skip then locked. Both parameters are
            // OraKeyword, so a swapped call still compiles.
            return new OraSkipLocked
            (
                skip,
                locked
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: Skip_Locked_
    }
}
