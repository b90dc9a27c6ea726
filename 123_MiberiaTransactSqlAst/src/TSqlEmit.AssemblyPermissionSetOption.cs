/*
 * Builds the permission-set option of an assembly. The public method creates the Permission_Set
 * keyword and the Equal operator, both carrying the caller's comments, and stores the level as the
 * SqlName given, so no particular level name is enforced here.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlEmit : Emit
    {
        [ExcludeFromCodeCoverage]
        public TSqlAssemblyPermissionSetOption AssemblyPermissionSetOption(SqlName level, Comments comments = default(Comments))
        {
            return this.CreateAssemblyPermissionSetOption(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Permission_Set, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), level);
        }
        [ExcludeFromCodeCoverage]
        internal TSqlAssemblyPermissionSetOption CreateAssemblyPermissionSetOption(TSqlKeyword permission_Set, SqlOperator equal, SqlName level)
            => new TSqlAssemblyPermissionSetOption(permission_Set, equal, level);
    }
}
