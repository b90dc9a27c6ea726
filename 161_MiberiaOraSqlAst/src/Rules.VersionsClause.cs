using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: versionsClause
        #region Core factory methods

        /*
         * Production:
         *      versionsClause
         * 
         * Summary:
         *       | "versions" "between" scnOrTimestampKeyword MINVALUE "and" MAXVALUE
         *       | "versions" "between" scnOrTimestampKeyword expr "and" expr
         * 
         * Structure:
         *      OraKeyword                                  "versions"
         *      SqlKeyword                                  "between"
         *      OraScnOrTimestampKeyword                    scnOrTimestampKeyword
         *      Choice<SqlMinMaxValueKeyword, SqlExpr>      startValue
         *          SqlMinMaxValueKeyword                   "minvalue"
         *          SqlExpr                                 expr
         *      SqlKeyword                                  "and"
         *      Choice<SqlMinMaxValueKeyword, SqlExpr>      endValue
         *          SqlMinMaxValueKeyword                   "maxvalue"
         *          SqlExpr                                 expr
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraVersionsClause
        /// class.
        /// </summary>
        /// <param name="versions">
        /// The Oracle keyword, VERSIONS.
        /// </param>
        /// <param name="between">
        /// The ANSI SQL keyword, BETWEEN.
        /// </param>
        /// <param name="keyword">
        /// Which one of the following nodes will be encapsulated: SCN or Timestamp.
        /// </param>
        /// <param name="startValue">
        /// Which one of the following nodes will be encapsulated: MinMaxValueKeyword or Expr.
        /// </param>
        /// <param name="and">
        /// The ANSI SQL keyword, AND.
        /// </param>
        /// <param name="endValue">
        /// Which one of the following nodes will be encapsulated: MinMaxValueKeyword or Expr.
        /// </param>
        /// <param name="comments">
        /// Optional comments for the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraVersionsClause VersionsClause
        (
            OraScnOrTimestampKeyword keyword,
            Choice<SqlMinMaxValueKeyword, SqlExpr> startValue,
            Choice<SqlMinMaxValueKeyword, SqlExpr> endValue,
            Comments comments = null
        )
        {
            // VERSIONS is an Oracle keyword, while BETWEEN and AND are ANSI ones, all sharing the
            // same comments. startValue and endValue are each either a MINVALUE/MAXVALUE keyword
            // or an expression. This factory does not check that start uses MINVALUE or that end
            // uses MAXVALUE.
            return this.CreateVersionsClause
            (
                Instance.Keyword(Ast.Keyword.Versions, comments),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Between, comments),
                keyword,
                startValue,
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.And, comments),
                endValue
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraVersionsClause
        /// class.
        /// </summary>
        /// <param name="versions">
        /// The Oracle keyword, VERSIONS.
        /// </param>
        /// <param name="between">
        /// The ANSI SQL keyword, BETWEEN.
        /// </param>
        /// <param name="keyword">
        /// Which one of the following nodes will be encapsulated: SCN or Timestamp.
        /// </param>
        /// <param name="startValue">
        /// Which one of the following nodes will be encapsulated: MinMaxValueKeyword or Expr.
        /// </param>
        /// <param name="and">
        /// The ANSI SQL keyword, AND.
        /// </param>
        /// <param name="endValue">
        /// Which one of the following nodes will be encapsulated: MinMaxValueKeyword or Expr.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraVersionsClause CreateVersionsClause
        (
            OraKeyword versions,
            SqlKeyword between,
            OraScnOrTimestampKeyword keyword,
            Choice<SqlMinMaxValueKeyword, SqlExpr> startValue,
            SqlKeyword and,
            Choice<SqlMinMaxValueKeyword, SqlExpr> endValue
        )
        {
            // startValue and endValue have the same type. Swapping them compiles but reverses the
            // range, so the order must stay start, AND, end.
            return new OraVersionsClause
            (
                versions,
                between,
                keyword,
                startValue,
                and,
                endValue
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: versionsClause
    }
}
