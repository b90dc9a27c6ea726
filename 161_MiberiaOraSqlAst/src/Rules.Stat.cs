using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: stat
        #region Core factory methods

        /*
         * Production:
         *      stat
         * 
         * Summary:
         *       | ISqlStatement [Punctuator]
         * 
         * Structure:
         *      ISqlStatement                               stat
         *      Option<SqlPunctuator>                       semicolon
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraStat
        /// class.
        /// </summary>
        /// <param name="stat">
        /// .
        /// </param>
        /// <param name="semicolon">
        /// Whether or not the Punctuator, PUNCTUATOR, should be employed.
        /// </param>
        /// <param name="comments">
        /// Optional comments for the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraStat Stat
        (
            ISqlStatement stat,
            bool? semicolon = null,
            Comments comments = null
        )
        {
            // An explicit semicolon argument wins. Only a null falls back to
            // statSemicolonDefaultValue, so Stat(x) may or may not end in ";" depending on that
            // field. The stat argument is passed through unchecked.
            return this.CreateStat
            (
                stat,
                semicolon.HasValue
                    ? semicolon.Value
                        ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Semicolon, comments)
                        : Option<SqlPunctuator>.Empty
                    : this.statSemicolonDefaultValue
                        ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Semicolon, comments)
                        : Option<SqlPunctuator>.Empty
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraStat
        /// class.
        /// </summary>
        /// <param name="stat">
        /// .
        /// </param>
        /// <param name="semicolon">
        /// Whether or not the Punctuator, PUNCTUATOR, should be employed.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraStat CreateStat
        (
            ISqlStatement stat,
            Option<SqlPunctuator> semicolon
        )
        {
            // This builds the node from an already-resolved option. An empty option here means no
            // semicolon, and no default is applied at this level.
            return new OraStat
            (
                stat,
                semicolon
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: stat
    }
}
