/*
 * Builds the node for RENAME, then the old name, an AS/TO connector node, and the new name.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    //Partial AST grammar
    
    //AlterOptionsRename: AnsiSQL.AltDropConstraintItem:
    //    RENAME Name! AS?! TO? Name! => repl;

    public partial class TdEmit : Emit
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAlterOptionsRename AlterOptionsRename(SqlName oldName, TdRenameAsTo renameAsTo, SqlName newName, Comments comments = default)
        {
            // Only the RENAME keyword is made here. oldName, renameAsTo and newName have no
            // defaults and are passed through unchanged, so the caller builds the connector node
            // itself.
            return CreateAlterOptionsRename(
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rename,comments),
                oldName,
                renameAsTo,
                newName
            );
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAlterOptionsRename CreateAlterOptionsRename(SqlKeyword rename, SqlName oldName, TdRenameAsTo renameAsTo, SqlName newName)
        {
            return new TdAlterOptionsRename(rename,oldName,renameAsTo,newName);
        }
    }
}
