using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        #region Production: Drop_all_storage_or_reuse_storage_
        #region Core factory methods

        /*
         * Production:
         *      Drop_all_storage_or_reuse_storage_
         * 
         * Summary:
         *       | Drop_all_ "storage"
         *       | Reuse_ "storage"
         * 
         * Structure:
         *      Choice<OraDropAll, OraKeyword>              drop_all_or_reuse_
         *          Drop_all_                               drop_all
         *          OraKeyword                              reuse
         *      OraKeyword                                  "storage"
         * 
         * Remarks:
         *      Standard eKind-based factory methods.
         */

        /// <summary>
        /// Factory method to create a new instance of the OraDropAllOrReuseStorage
        /// class.
        /// </summary>
        /// <param name="dropAllOrReuse">
        /// Which one of the following nodes will be encapsulated: DropAll or Reuse.
        /// </param>
        /// <param name="comments">
        /// Optional comments for the node.
        /// </param>
        [ExcludeFromCodeCoverage]
        public OraDropAllOrReuseStorage DropAllOrReuseStorage
        (
            Choice<OraDropAll, OraKeyword> dropAllOrReuse,
            Comments comments = null
        )
        {
            // Only STORAGE is synthesized. dropAllOrReuse is passed through as given, so the
            // caller decides between DROP ALL and REUSE and must supply a non-null choice.
            return this.CreateDropAllOrReuseStorage
            (
                dropAllOrReuse,
                Instance.Keyword(Ast.Keyword.Storage, comments)
            );
        }

        /// <summary>
        /// Factory method to create a new instance of the OraDropAllOrReuseStorage
        /// class.
        /// </summary>
        /// <param name="dropAllOrReuse">
        /// Which one of the following nodes will be encapsulated: DropAll or Reuse.
        /// </param>
        /// <param name="storage">
        /// The Oracle keyword, STORAGE.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal OraDropAllOrReuseStorage CreateDropAllOrReuseStorage
        (
            Choice<OraDropAll, OraKeyword> dropAllOrReuse,
            OraKeyword storage
        )
        {
            // The choice goes before the STORAGE keyword, matching the grammar order "DROP ALL
            // STORAGE" or "REUSE STORAGE".
            return new OraDropAllOrReuseStorage
            (
                dropAllOrReuse,
                storage
            );
        }
        #endregion // Core factory methods

        #region Argument-free 'eKind' factory methods
        #endregion // Argument-free 'eKind' factory methods
        #endregion // Production: Drop_all_storage_or_reuse_storage_
    }
}
