/*
 * Declares the four child fields of TSqlFromBackupDevice; From and Expr are required, while
 * BackupDeviceOption and Equal may be empty.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlFromBackupDevice : TSqlCompound
    {
        public readonly SqlKeyword From;
        public readonly Option<TSqlBackupDeviceOptionKeyword> BackupDeviceOption;
        public readonly Option<SqlOperator> Equal;
        public readonly SqlExpr Expr;
    }
}
