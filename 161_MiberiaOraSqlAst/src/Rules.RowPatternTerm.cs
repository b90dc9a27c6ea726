using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: rowPatternTerm
        #region Core factory methods

        /*
         * Production:
         *      rowPatternTerm
         * 
         * Summary:
         *       | name [plus]
         * 
         * Structure:
         *      SqlName                                     name
         *      Option<SqlOperator>                         plus
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraRowPatternTerm
        /// class.
        /// </summary>
        /// <param name="name">
        /// The SqlName node.
        /// </param>
        /// <param name="plus">
        /// Whether or not the Operator, PLUS, should be employed.
        /// </param>
        /// <param name="comments">
        /// Optional comments for the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraRowPatternTerm RowPatternTerm
        (
            SqlName name,
            bool? plus = null,
            Comments comments = null
        )
        {
            // The trailing "+" is an ANSI Operator node, not a punctuator. An explicit plus wins,
            // and only a null falls back to rowPatternTermPlusDefaultValue.
            return this.CreateRowPatternTerm
            (
                name,
                plus.HasValue
                    ? plus.Value
                        ? SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Plus, comments)
                        : Option<SqlOperator>.Empty
                    : this.rowPatternTermPlusDefaultValue
                        ? SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Plus, comments)
                        : Option<SqlOperator>.Empty
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraRowPatternTerm
        /// class.
        /// </summary>
        /// <param name="name">
        /// The SqlName node.
        /// </param>
        /// <param name="plus">
        /// Whether or not the Operator, PLUS, should be employed.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraRowPatternTerm CreateRowPatternTerm
        (
            SqlName name,
            Option<SqlOperator> plus
        )
        {
            // The name is stored before the optional plus operator.
            return new OraRowPatternTerm
            (
                name,
                plus
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: rowPatternTerm
    }
}
