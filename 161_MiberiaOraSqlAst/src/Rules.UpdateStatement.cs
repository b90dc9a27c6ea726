using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: updateStatement
        #region Core factory methods

        /*
         * Production:
         *      updateStatement
         * 
         * Summary:
         *       | updateStart [UpdateTarget_s] updateSetClause {updateOption} [returningClause] [errorLogging]
         * 
         * Structure:
         *      SqlUpdateStart                              updateStart
         *      Sequence<ISqlUpdateTarget>                  targetTable
         *      SqlUpdateSetClause                          setClause
         *      Sequence<SqlUpdateOption>                   updateOptions
         *      Option<OraReturningClause>                  returningClause
         *      Option<OraErrorLoggingClause>               errorLogging
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraUpdateStatement
        /// class.
        /// </summary>
        /// <param name="updateStart">
        /// The SqlUpdateStart node.
        /// </param>
        /// <param name="targetTable">
        /// The UpdateTarget_s node.
        /// </param>
        /// <param name="setClause">
        /// The SqlUpdateSetClause node.
        /// </param>
        /// <param name="updateOptions">
        /// The Sequence of SqlUpdateOption nodes.
        /// </param>
        /// <param name="returningClause">
        /// The ReturningClause node.
        /// </param>
        /// <param name="errorLogging">
        /// The ErrorLoggingClause node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraUpdateStatement UpdateStatement
        (
            SqlUpdateStart updateStart,
            Sequence<ISqlUpdateTarget> targetTable = null,
            SqlUpdateSetClause setClause = null,
            Sequence<SqlUpdateOption> updateOptions = null,
            OraReturningClause returningClause = null,
            OraErrorLoggingClause errorLogging = null
        )
        {
            // updateStart is the only required part and is passed through unchecked. A null target
            // list or option list becomes an empty sequence, and a null setClause becomes a
            // default UpdateSetClause built by the ANSI emitter. Only returningClause and
            // errorLogging may end up absent.
            return this.CreateUpdateStatement
            (
                updateStart,
                targetTable ?? Sequence<ISqlUpdateTarget>.Empty,
                setClause ?? SqlEmit.Instance.UpdateSetClause(),
                updateOptions ?? Sequence<SqlUpdateOption>.Empty,
                Option.New(returningClause),
                Option.New(errorLogging)
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraUpdateStatement
        /// class.
        /// </summary>
        /// <param name="updateStart">
        /// The SqlUpdateStart node.
        /// </param>
        /// <param name="targetTable">
        /// The UpdateTarget_s node.
        /// </param>
        /// <param name="setClause">
        /// The SqlUpdateSetClause node.
        /// </param>
        /// <param name="updateOptions">
        /// The Sequence of SqlUpdateOption nodes.
        /// </param>
        /// <param name="returningClause">
        /// The ReturningClause node.
        /// </param>
        /// <param name="errorLogging">
        /// The ErrorLoggingClause node.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraUpdateStatement CreateUpdateStatement
        (
            SqlUpdateStart updateStart,
            Sequence<ISqlUpdateTarget> targetTable,
            SqlUpdateSetClause setClause,
            Sequence<SqlUpdateOption> updateOptions,
            Option<OraReturningClause> returningClause,
            Option<OraErrorLoggingClause> errorLogging
        )
        {
            // Fields are stored in statement order: start, targets, SET clause, options,
            // RETURNING, then error logging.
            return new OraUpdateStatement
            (
                updateStart,
                targetTable,
                setClause,
                updateOptions,
                returningClause,
                errorLogging
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: updateStatement
    }
}
