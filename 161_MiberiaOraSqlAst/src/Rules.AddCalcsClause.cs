using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: AddCalcsClause
        #region Core factory methods

        /*
         * Production:
         *      AddCalcsClause
         * 
         * Summary:
         *       | "add" "measures" "(" calcMeasClause {"," calcMeasClause} ")"
         * 
         * Structure:
         *      SqlKeyword                                  "add"
         *      OraKeyword                                  "measures"
         *      SqlPunctuator                               "("
         *      Sequence<OraCalcMeasClause, SqlComma>       calcMeasClause
         *      SqlPunctuator                               ")"
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraAddCalcsClause
        /// class.
        /// </summary>
        /// <param name="add">
        /// The ANSI SQL keyword, ADD.
        /// </param>
        /// <param name="measures">
        /// The Oracle keyword, MEASURES.
        /// </param>
        /// <param name="lpar">
        /// The ANSI SQL punctuator, Left Paren {"("}.
        /// </param>
        /// <param name="calcMeasClause">
        /// The Sequence of OraCalcMeasClause nodes.
        /// </param>
        /// <param name="rpar">
        /// The ANSI SQL punctuator, Right Paren {")"}.
        /// </param>
        /// <param name="comments">
        /// Optional comments for the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraAddCalcsClause AddCalcsClause
        (
            Sequence<OraCalcMeasClause, SqlComma> calcMeasClause = null,
            Comments comments = null
        )
        {
            // A null list becomes an empty sequence, so the clause can be built as "ADD MEASURES (
            // )" with nothing between the parentheses, even though the grammar expects at least
            // one item.
            return this.CreateAddCalcsClause
            (
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Add, comments),
                Instance.Keyword(Ast.Keyword.Measures, comments),
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                calcMeasClause ?? Sequence<OraCalcMeasClause, SqlComma>.Empty,
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraAddCalcsClause
        /// class.
        /// </summary>
        /// <param name="add">
        /// The ANSI SQL keyword, ADD.
        /// </param>
        /// <param name="measures">
        /// The Oracle keyword, MEASURES.
        /// </param>
        /// <param name="lpar">
        /// The ANSI SQL punctuator, Left Paren {"("}.
        /// </param>
        /// <param name="calcMeasClause">
        /// The Sequence of OraCalcMeasClause nodes.
        /// </param>
        /// <param name="rpar">
        /// The ANSI SQL punctuator, Right Paren {")"}.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraAddCalcsClause CreateAddCalcsClause
        (
            SqlKeyword add,
            OraKeyword measures,
            SqlPunctuator lpar,
            Sequence<OraCalcMeasClause, SqlComma> calcMeasClause,
            SqlPunctuator rpar
        )
        {
            // lpar and rpar are both SqlPunctuator. The parameter order is what keeps "(" before
            // the list and ")" after it.
            return new OraAddCalcsClause
            (
                add,
                measures,
                lpar,
                calcMeasClause,
                rpar
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: AddCalcsClause
    }
}
