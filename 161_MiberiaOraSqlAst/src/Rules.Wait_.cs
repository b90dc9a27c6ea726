using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: Wait_
        #region Core factory methods

        /*
         * Production:
         *      Wait_
         * 
         * Summary:
         *       | "wait" integer
         * 
         * Structure:
         *      OraKeyword                                  "wait"
         *      SqlLiteral                                  integer
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraWait
        /// class.
        /// </summary>
        /// <param name="wait">
        /// The Oracle keyword, WAIT.
        /// </param>
        /// <param name="integer">
        /// The SqlLiteral node.
        /// </param>
        /// <param name="comments">
        /// Optional comments for the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraWait Wait
        (
            SqlLiteral integer,
            Comments comments = null
        )
        {
            // Only WAIT is synthesized. The integer literal is passed through without checking
            // that it really holds an integer.
            return this.CreateWait
            (
                Instance.Keyword(Ast.Keyword.Wait, comments),
                integer
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraWait
        /// class.
        /// </summary>
        /// <param name="wait">
        /// The Oracle keyword, WAIT.
        /// </param>
        /// <param name="integer">
        /// The SqlLiteral node.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraWait CreateWait
        (
            OraKeyword wait,
            SqlLiteral integer
        )
        {
            // The keyword precedes the literal, giving "WAIT n".
            return new OraWait
            (
                wait,
                integer
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: Wait_
    }
}
