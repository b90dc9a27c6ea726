/*
 * Builds the MANAGED BY AUTOMATIC STORAGE node. MANAGED, AUTOMATIC and STORAGE come from the DB2
 * keyword set and BY from the ANSI set. The storage group and size attributes arrive already built
 * and are passed on unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Db2Keyword = Miberia.DB2.Sql.Ast.Keyword;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser
    {
        protected virtual Db2ManagedByAutomaticStorage CreateManagedByAutomaticStorage(
            Token @managed, Token by, Token automatic, Token storage, Db2StorageGroup storageGroup,
            Db2SizeAttributes attributes)
        {
            return new Db2ManagedByAutomaticStorage(ToAtom(@managed, Ast.Keyword.MANAGED), ToAtom(by, Keyword.By),
                ToAtom(automatic, Ast.Keyword.AUTOMATIC), ToAtom(storage, Ast.Keyword.STORAGE), storageGroup, attributes);
        }
    }
}
