using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: SubstitutableAtAllLevels_
        #region Core factory methods

        /*
         * Production:
         *      SubstitutableAtAllLevels_
         * 
         * Summary:
         *       | ["not"] "substitutable" "at" "all" "levels"
         * 
         * Structure:
         *      Option<SqlKeyword>                          not
         *      OraKeyword                                  substitutable
         *      SqlKeyword                                  at
         *      SqlKeyword                                  all
         *      OraKeyword                                  levels
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraSubstitutableAtAllLevels
        /// class.
        /// </summary>
        /// <param name="not">
        /// Whether or not the ANSI SQL keyword, NOT, should be employed.
        /// </param>
        /// <param name="substitutable">
        /// The Oracle keyword, SUBSTITUTABLE.
        /// </param>
        /// <param name="at">
        /// The ANSI SQL keyword, AT.
        /// </param>
        /// <param name="all">
        /// The ANSI SQL keyword, ALL.
        /// </param>
        /// <param name="levels">
        /// The Oracle keyword, LEVELS.
        /// </param>
        /// <param name="comments">
        /// Optional comments for the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraSubstitutableAtAllLevels SubstitutableAtAllLevels
        (
            bool? not = null,
            Comments comments = null
        )
        {
            // NOT is the only optional part. It is resolved as explicit value first, then
            // substitutableAtAllLevelsNotDefaultValue. SUBSTITUTABLE, AT, ALL and LEVELS are
            // always emitted, mixing Oracle and ANSI keyword sources.
            return this.CreateSubstitutableAtAllLevels
            (
                not.HasValue
                    ? not.Value
                        ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Not, comments)
                        : Option<SqlKeyword>.Empty
                    : this.substitutableAtAllLevelsNotDefaultValue
                        ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Not, comments)
                        : Option<SqlKeyword>.Empty,
                Instance.Keyword(Ast.Keyword.Substitutable, comments),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.At, comments),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.All, comments),
                Instance.Keyword(Ast.Keyword.Levels, comments)
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraSubstitutableAtAllLevels
        /// class.
        /// </summary>
        /// <param name="not">
        /// Whether or not the ANSI SQL keyword, NOT, should be employed.
        /// </param>
        /// <param name="substitutable">
        /// The Oracle keyword, SUBSTITUTABLE.
        /// </param>
        /// <param name="at">
        /// The ANSI SQL keyword, AT.
        /// </param>
        /// <param name="all">
        /// The ANSI SQL keyword, ALL.
        /// </param>
        /// <param name="levels">
        /// The Oracle keyword, LEVELS.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraSubstitutableAtAllLevels CreateSubstitutableAtAllLevels
        (
            Option<SqlKeyword> not,
            OraKeyword substitutable,
            SqlKeyword at,
            SqlKeyword all,
            OraKeyword levels
        )
        {
            // Parameter order follows the phrase "not substitutable at all levels". at and all are
            // both SqlKeyword, so swapping them would compile.
            return new OraSubstitutableAtAllLevels
            (
                not,
                substitutable,
                at,
                all,
                levels
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: SubstitutableAtAllLevels_
    }
}
