using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: CalcMeasClause
        #region Core factory methods

        /*
         * Production:
         *      CalcMeasClause
         * 
         * Summary:
         *       | measName "as" "(" expr ")"
         * 
         * Structure:
         *      SqlName                                     measName
         *      SqlKeyword                                  "as"
         *      SqlPunctuator                               "("
         *      SqlExpr                                     expr
         *      SqlPunctuator                               ")"
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraCalcMeasClause
        /// class.
        /// </summary>
        /// <param name="measName">
        /// The SqlName node.
        /// </param>
        /// <param name="as">
        /// The ANSI SQL keyword, AS.
        /// </param>
        /// <param name="lpar">
        /// The ANSI SQL punctuator, Left Paren {"("}.
        /// </param>
        /// <param name="expr">
        /// The SqlExpr node.
        /// </param>
        /// <param name="rpar">
        /// The ANSI SQL punctuator, Right Paren {")"}.
        /// </param>
        /// <param name="comments">
        /// Optional comments for the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraCalcMeasClause CalcMeasClause
        (
            SqlName measName,
            SqlExpr expr,
            Comments comments = null
        )
        {
            // AS and both parentheses are always synthesized around the caller's expression. This
            // method calls CreateCalcMeasClause, which must exist elsewhere in this partial class.
            return this.CreateCalcMeasClause
            (
                measName,
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Aas, comments),
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                expr,
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: CalcMeasClause
    }
}
