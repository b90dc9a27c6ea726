using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: ValuesPassword
        #region Core factory methods

        /*
         * Production:
         *      ValuesPassword
         * 
         * Summary:
         *       | "values" expr
         * 
         * Structure:
         *      SqlKeyword                                  "values"
         *      SqlExpr                                     expr
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraValuesPassword
        /// class.
        /// </summary>
        /// <param name="values">
        /// The ANSI SQL keyword, VALUES.
        /// </param>
        /// <param name="value">
        /// The SqlExpr node.
        /// </param>
        /// <param name="comments">
        /// Optional comments for the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraValuesPassword ValuesPassword
        (
            SqlExpr value,
            Comments comments = null
        )
        {
            // Only VALUES is synthesized. The expression is passed through as given, with no null
            // check here.
            return this.CreateValuesPassword
            (
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Values, comments),
                value
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraValuesPassword
        /// class.
        /// </summary>
        /// <param name="values">
        /// The ANSI SQL keyword, VALUES.
        /// </param>
        /// <param name="value">
        /// The SqlExpr node.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraValuesPassword CreateValuesPassword
        (
            SqlKeyword values,
            SqlExpr value
        )
        {
            // The keyword goes first and the expression follows, giving "VALUES expr".
            return new OraValuesPassword
            (
                values,
                value
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: ValuesPassword
    }
}
