/*
 * Declares scoped tracking of declaration items: CreateScope, a RemoveScope that returns a list,
 * access to the current items, an indexed update, adding to the current or outermost scope, and a
 * lookup by name; the updates and adds return bool.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    public interface ITdProcedureDeclarationItemTracker
    {
        void CreateScope();
        List<SqlDeclarationItemWithSemiColon> RemoveScope();
        List<SqlDeclarationItemWithSemiColon> GetCurrentDeclarations();
        bool UpdateDeclarationItemAtIndex(int index, SqlDeclarationItemWithSemiColon newDeclarationItem);
        bool AddDeclaration(SqlDeclarationItemWithSemiColon declarationItem);
        bool AddDeclarationToOutermostScope(SqlDeclarationItemWithSemiColon declarationItem);
        bool HasDeclarationNamed(string name);
    }
}
