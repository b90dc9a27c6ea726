using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: optionalModifiedExternal
        #region Core factory methods

        /*
         * Production:
         *      optionalModifiedExternal
         * 
         * Summary:
         *       | [modifiedExternal]
         * 
         * Structure:
         *      Option<OraModifiedExternalTable>            modifiedExternal
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraOptionalModifiedExternal
        /// class.
        /// </summary>
        /// <param name="modifiedExternal">
        /// The ModifiedExternalTable node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraOptionalModifiedExternal OptionalModifiedExternal
        (
            OraModifiedExternalTable modifiedExternal = null
        )
        {
            // A null argument is replaced by a default ModifiedExternalTable. Despite the
            // "optional" name, the node always holds an instance.
            return this.CreateOptionalModifiedExternal
            (
                modifiedExternal ?? Instance.ModifiedExternalTable()
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraOptionalModifiedExternal
        /// class.
        /// </summary>
        /// <param name="modifiedExternal">
        /// The ModifiedExternalTable node.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraOptionalModifiedExternal CreateOptionalModifiedExternal
        (
            OraModifiedExternalTable modifiedExternal
        )
        {
            // The value is passed unwrapped, not as an Option.
            return new OraOptionalModifiedExternal
            (
                modifiedExternal
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: optionalModifiedExternal
    }
}
