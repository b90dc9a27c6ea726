using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: MaterializedViewLog_
        #region Core factory methods

        /*
         * Production:
         *      MaterializedViewLog_
         * 
         * Summary:
         *       | keyw "materialized" "view" "log"
         * 
         * Structure:
         *      OraPreservePurgeKeyword                     keyw
         *      SqlKeyword                                  "materialized"
         *      SqlKeyword                                  "view"
         *      SqlKeyword                                  "log"
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraMaterializedViewLog
        /// class.
        /// </summary>
        /// <param name="keyw">
        /// Which one of the following nodes will be encapsulated: Preserve or Purge.
        /// </param>
        /// <param name="materialized">
        /// The ANSI SQL keyword, MATERIALIZED.
        /// </param>
        /// <param name="view">
        /// The ANSI SQL keyword, VIEW.
        /// </param>
        /// <param name="log">
        /// The ANSI SQL keyword, LOG.
        /// </param>
        /// <param name="comments">
        /// Optional comments for the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraMaterializedViewLog MaterializedViewLog
        (
            OraPreservePurgeKeyword keyw,
            Comments comments = null
        )
        {
            // keyw picks PRESERVE or PURGE and comes from the caller. MATERIALIZED, VIEW and LOG
            // are always added after it as ANSI keywords, using the same comments.
            return this.CreateMaterializedViewLog
            (
                keyw,
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Materialized, comments),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.View, comments),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Log, comments)
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraMaterializedViewLog
        /// class.
        /// </summary>
        /// <param name="keyw">
        /// Which one of the following nodes will be encapsulated: Preserve or Purge.
        /// </param>
        /// <param name="materialized">
        /// The ANSI SQL keyword, MATERIALIZED.
        /// </param>
        /// <param name="view">
        /// The ANSI SQL keyword, VIEW.
        /// </param>
        /// <param name="log">
        /// The ANSI SQL keyword, LOG.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraMaterializedViewLog CreateMaterializedViewLog
        (
            OraPreservePurgeKeyword keyw,
            SqlKeyword materialized,
            SqlKeyword view,
            SqlKeyword log
        )
        {
            // materialized, view and log share the SqlKeyword type. Their order here is the only
            // thing that keeps the emitted phrase in the right sequence.
            return new OraMaterializedViewLog
            (
                keyw,
                materialized,
                view,
                log
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: MaterializedViewLog_
    }
}
