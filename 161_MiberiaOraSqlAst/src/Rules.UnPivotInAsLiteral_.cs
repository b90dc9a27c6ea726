using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: UnPivotInAsLiteral_
        #region Core factory methods

        /*
         * Production:
         *      UnPivotInAsLiteral_
         * 
         * Summary:
         *       | "as" unPivotInLiteralList
         *       | "as" literal
         * 
         * Structure:
         *      SqlKeyword                                  "as"
         *      Choice<OraParenthesizedLiteralList, SqlLiteral> literals
         *          OraParenthesizedLiteralList             unPivotInLiteralList
         *          SqlLiteral                              literal
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraUnPivotInAsLiteral
        /// class.
        /// </summary>
        /// <param name="as">
        /// The ANSI SQL keyword, AS.
        /// </param>
        /// <param name="literals">
        /// Which one of the following nodes will be encapsulated: ParenthesizedLiteralList or Literal.
        /// </param>
        /// <param name="comments">
        /// Optional comments for the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraUnPivotInAsLiteral UnPivotInAsLiteral
        (
            Choice<OraParenthesizedLiteralList, SqlLiteral> literals,
            Comments comments = null
        )
        {
            // AS is always added. literals chooses between a parenthesized literal list and a
            // single literal, and is passed through.
            return this.CreateUnPivotInAsLiteral
            (
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Aas, comments),
                literals
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraUnPivotInAsLiteral
        /// class.
        /// </summary>
        /// <param name="aas">
        /// The ANSI SQL keyword, AS.
        /// </param>
        /// <param name="literals">
        /// Which one of the following nodes will be encapsulated: ParenthesizedLiteralList or Literal.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraUnPivotInAsLiteral CreateUnPivotInAsLiteral
        (
            SqlKeyword aas,
            Choice<OraParenthesizedLiteralList, SqlLiteral> literals
        )
        {
            // The keyword comes first and the literal choice follows.
            return new OraUnPivotInAsLiteral
            (
                aas,
                literals
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: UnPivotInAsLiteral_
    }
}
