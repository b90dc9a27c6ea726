using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: setTransactionStatement
        #region Core factory methods

        /*
         * Production:
         *      setTransactionStatement
         * 
         * Summary:
         *       | "set" transactionMode
         *       | "set" ["use"] "rollback" ["segment"] rollbackSegment
         *       | "set" transaction ["name"] name
         * 
         * Structure:
         *      SqlKeyword                                  "set"
         *      SqlTransactionMode                          transactionMode
         *          xor SqlName                             rollbackSegment
         *          xor SqlKeyword                          transaction
         *      Option<SqlKeyword>                          use
         *      Option<SqlKeyword>                          rollback
         *      Option<OraKeyword>                          segment
         *      Option<SqlName>                             rollbackSegment
         *      Option<SqlKeyword>                          name
         *      Option<SqlLiteral>                          name
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraSetTransactionStatement
        /// class.
        /// </summary>
        /// <param name="set">
        /// The ANSI SQL keyword, SET.
        /// </param>
        /// <param name="transaction">
        /// The ANSI SQL keyword, TRANSACTION.
        /// </param>
        /// <param name="transactionMode">
        /// .
        /// </param>
        /// <param name="use">
        /// Whether or not the ANSI SQL keyword, USE, should be employed.
        /// </param>
        /// <param name="rollback">
        /// Whether or not the ANSI SQL keyword, ROLLBACK, should be employed.
        /// </param>
        /// <param name="segment">
        /// Whether or not the Oracle keyword, SEGMENT, should be employed.
        /// </param>
        /// <param name="rollbackSegmentName">
        /// .
        /// </param>
        /// <param name="name">
        /// Whether or not the ANSI SQL keyword, NAME, should be employed.
        /// </param>
        /// <param name="transactionName">
        /// .
        /// </param>
        /// <param name="comments">
        /// Optional comments for the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraSetTransactionStatement SetTransactionStatement
        (
            SqlTransactionMode transactionMode = null,
            bool? use = null,
            bool? rollback = null,
            bool? segment = null,
            SqlName rollbackSegmentName = null,
            bool? name = null,
            SqlLiteral transactionName = null,
            Comments comments = null
        )
        {
            // The tri-state flags resolve in a fixed order. An explicit true or false always wins,
            // and only a null falls back to the matching setTransactionStatement...DefaultValue
            // field. For example, use: null with the use default set to true still emits USE. The
            // same comments object is attached to every generated keyword.
            return this.CreateSetTransactionStatement
            (
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Set, comments),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Transaction, comments),
                Option.New(transactionMode),
                use.HasValue
                    ? use.Value
                        ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Use, comments)
                        : Option<SqlKeyword>.Empty
                    : this.setTransactionStatementUseDefaultValue
                        ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Use, comments)
                        : Option<SqlKeyword>.Empty,
                rollback.HasValue
                    ? rollback.Value
                        ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Rollback, comments)
                        : Option<SqlKeyword>.Empty
                    : this.setTransactionStatementRollbackDefaultValue
                        ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Rollback, comments)
                        : Option<SqlKeyword>.Empty,
                segment.HasValue
                    ? segment.Value
                        ? Instance.Keyword(Ast.Keyword.Segment, comments)
                        : Option<OraKeyword>.Empty
                    : this.setTransactionStatementSegmentDefaultValue
                        ? Instance.Keyword(Ast.Keyword.Segment, comments)
                        : Option<OraKeyword>.Empty,
                Option.New(rollbackSegmentName),
                name.HasValue
                    ? name.Value
                        ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Name, comments)
                        : Option<SqlKeyword>.Empty
                    : this.setTransactionStatementNameDefaultValue
                        ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Name, comments)
                        : Option<SqlKeyword>.Empty,
                Option.New(transactionName)
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraSetTransactionStatement
        /// class.
        /// </summary>
        /// <param name="set">
        /// The ANSI SQL keyword, SET.
        /// </param>
        /// <param name="transaction">
        /// The ANSI SQL keyword, TRANSACTION.
        /// </param>
        /// <param name="transactionMode">
        /// .
        /// </param>
        /// <param name="use">
        /// Whether or not the ANSI SQL keyword, USE, should be employed.
        /// </param>
        /// <param name="rollback">
        /// Whether or not the ANSI SQL keyword, ROLLBACK, should be employed.
        /// </param>
        /// <param name="segment">
        /// Whether or not the Oracle keyword, SEGMENT, should be employed.
        /// </param>
        /// <param name="rollbackSegmentName">
        /// .
        /// </param>
        /// <param name="name">
        /// Whether or not the ANSI SQL keyword, NAME, should be employed.
        /// </param>
        /// <param name="transactionName">
        /// .
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraSetTransactionStatement CreateSetTransactionStatement
        (
            SqlKeyword set,
            SqlKeyword transaction,
            Option<SqlTransactionMode> transactionMode,
            Option<SqlKeyword> use,
            Option<SqlKeyword> rollback,
            Option<OraKeyword> segment,
            Option<SqlName> rollbackSegmentName,
            Option<SqlKeyword> name,
            Option<SqlLiteral> transactionName
        )
        {
            // The arguments pass through to the constructor in the order of the Structure block
            // above. Reordering the parameters here without reordering them in the node would swap
            // same-typed keyword slots such as use, rollback and name without any compile error.
            return new OraSetTransactionStatement
            (
                set,
                transaction,
                transactionMode,
                use,
                rollback,
                segment,
                rollbackSegmentName,
                name,
                transactionName
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: setTransactionStatement
    }
}
