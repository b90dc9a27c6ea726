using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: usageQueue
        #region Core factory methods

        /*
         * Production:
         *      usageQueue
         * 
         * Summary:
         *       | "usage" ["queue"] name
         * 
         * Structure:
         *      SqlKeyword                                  "usage"
         *      Option<SqlKeyword>                          queue
         *      Option<SqlName>                             usageName
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraUsageQueue
        /// class.
        /// </summary>
        /// <param name="queue">
        /// Whether or not the ANSI SQL keyword, QUEUE, should be employed.
        /// </param>
        /// <param name="usageName">
        /// .
        /// </param>
        /// <param name="comments">
        /// Optional comments for the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraUsageQueue UsageQueue
        (
            bool? queue = null,
            SqlName usageName = null,
            Comments comments = null
        )
        {
            // USAGE is always present. QUEUE follows the usual rule of explicit value first,
            // otherwise usageQueueQueueDefaultValue. A null usageName becomes an empty option even
            // though the grammar summary shows the name as required.
            return this.CreateUsageQueue
            (
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Usage, comments),
                queue.HasValue
                    ? queue.Value
                        ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Queue, comments)
                        : Option<SqlKeyword>.Empty
                    : this.usageQueueQueueDefaultValue
                        ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Queue, comments)
                        : Option<SqlKeyword>.Empty,
                Option.New(usageName)
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraUsageQueue
        /// class.
        /// </summary>
        /// <param name="queue">
        /// Whether or not the ANSI SQL keyword, QUEUE, should be employed.
        /// </param>
        /// <param name="usageName">
        /// .
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraUsageQueue CreateUsageQueue
        (
            SqlKeyword usage,
            Option<SqlKeyword> queue,
            Option<SqlName> usageName
        )
        {
            // usage and queue are both SqlKeyword, and their order here fixes USAGE before QUEUE.
            return new OraUsageQueue
            (
                usage,
                queue,
                usageName
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: usageQueue
    }
}
