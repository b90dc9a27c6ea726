using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: unPivotInClauseItem
        #region Core factory methods

        /*
         * Production:
         *      unPivotInClauseItem
         * 
         * Summary:
         *       | columns [unPivotInAsLiteral]
         * 
         * Structure:
         *      Choice<SqlColumnNameList, SqlName>          columns
         *          SqlColumnNameList                       "("
         *          SqlName                                 columns
         *      Option<OraUnPivotInAsLiteral>               asLiteral
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraUnPivotInClauseItem
        /// class.
        /// </summary>
        /// <param name="columns">
        /// Which one of the following nodes will be encapsulated: ColumnNameList or Name.
        /// </param>
        /// <param name="asLiteral">
        /// The UnPivotInAsLiteral node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraUnPivotInClauseItem UnPivotInClauseItem
        (
            Choice<SqlColumnNameList, SqlName> columns,
            OraUnPivotInAsLiteral asLiteral = null
        )
        {
            // columns is either a parenthesized column list or a single name and is passed
            // through. A null asLiteral becomes an empty option, so the AS part is omitted.
            return this.CreateUnPivotInClauseItem
            (
                columns,
                Option.New(asLiteral)
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraUnPivotInClauseItem
        /// class.
        /// </summary>
        /// <param name="columns">
        /// Which one of the following nodes will be encapsulated: ColumnNameList or Name.
        /// </param>
        /// <param name="asLiteral">
        /// The UnPivotInAsLiteral node.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraUnPivotInClauseItem CreateUnPivotInClauseItem
        (
            Choice<SqlColumnNameList, SqlName> columns,
            Option<OraUnPivotInAsLiteral> asLiteral
        )
        {
            // The columns are stored before the optional AS literal, matching the grammar order.
            return new OraUnPivotInClauseItem
            (
                columns,
                asLiteral
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: unPivotInClauseItem
    }
}
