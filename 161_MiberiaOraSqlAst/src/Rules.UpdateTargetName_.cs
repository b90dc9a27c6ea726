using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: UpdateTargetName_
        #region Core factory methods

        /*
         * Production:
         *      UpdateTargetName_
         * 
         * Summary:
         *       | nameTarget [partitionOrDblink] [asCorrelationName]
         * 
         * Structure:
         *      SqlName                                     nameTarget
         *      Option<OraArrobaDblinkOrPartition>          partitionOrDblink
         *      Option<SqlAsCorrelationName>                asCorrelationName
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraUpdateTargetName
        /// class.
        /// </summary>
        /// <param name="nameTarget">
        /// The SqlName node.
        /// </param>
        /// <param name="partitionOrDblink">
        /// The Partition or DBLink node.
        /// </param>
        /// <param name="asCorrelationName">
        /// The AsCorrelationName node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraUpdateTargetName UpdateTargetName
        (
            SqlName nameTarget,
            OraArrobaDblinkOrPartition partitionOrDblink = null,
            SqlAsCorrelationName asCorrelationName = null
        )
        {
            // nameTarget is required and passed through. The partition-or-dblink part and the
            // correlation alias become empty options when null, with no defaults substituted.
            return this.CreateUpdateTargetName
            (
                nameTarget,
                Option.New(partitionOrDblink),
                Option.New(asCorrelationName)
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraUpdateTargetName
        /// class.
        /// </summary>
        /// <param name="nameTarget">
        /// The SqlName node.
        /// </param>
        /// <param name="partitionOrDblink">
        /// The Partition or DBLink node.
        /// </param>
        /// <param name="asCorrelationName">
        /// The AsCorrelationName node.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraUpdateTargetName CreateUpdateTargetName
        (
            SqlName nameTarget,
            Option<OraArrobaDblinkOrPartition> partitionOrDblink,
            Option<SqlAsCorrelationName> asCorrelationName
        )
        {
            // The name comes before the partition-or-dblink part, which comes before the alias,
            // matching "name [partition|@dblink] [AS alias]".
            return new OraUpdateTargetName
            (
                nameTarget,
                partitionOrDblink,
                asCorrelationName
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: UpdateTargetName_
    }
}
