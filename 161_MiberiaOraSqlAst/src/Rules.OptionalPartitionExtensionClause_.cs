using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: optionalPartitionExtensionClause_
        #region Core factory methods

        /*
         * Production:
         *      optionalPartitionExtensionClause_
         * 
         * Summary:
         *       | [partitionExtensionClause_]
         * 
         * Structure:
         *      OraPartitionExtensionClause                 partition
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraOptionalPartitionExtensionClause_
        /// class.
        /// </summary>
        /// <param name="partition">
        /// The PartitionExtensionClause_ node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraOptionalPartitionExtensionClause OptionalPartitionExtensionClause
        (
            OraPartitionExtensionClause partition
        )
        {
            // Unlike the other Optional* factories, no default is substituted here, so a null
            // partition is passed straight through to the node.
            return this.CreateOptionalPartitionExtensionClause
            (
                partition
            );
        }
        
        /// <summary>
        /// Factory method to create a new instance of the OraOptionalPartitionExtensionClause_
        /// class.
        /// </summary>
        /// <param name="partition">
        /// The PartitionExtensionClause_ node.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraOptionalPartitionExtensionClause CreateOptionalPartitionExtensionClause
        (
            OraPartitionExtensionClause partition
        )
        {
            // The partition is passed unwrapped. Whatever the caller gave, including null, is
            // stored as is.
            return new OraOptionalPartitionExtensionClause
            (
                partition
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: optionalPartitionExtensionClause_
    }
}
