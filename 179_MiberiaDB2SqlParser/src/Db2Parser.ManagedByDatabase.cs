/*
 * Builds the MANAGED BY DATABASE node from its three keyword tokens, the list of database
 * containers and the size attributes. The container list is wrapped into a sequence with
 * Sequence.Create.
 */
using Zenletia.Common.AST;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Db2Keyword = Miberia.DB2.Sql.Ast.Keyword;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser
    {
        protected virtual Db2ManagedByDatabase CreateManagedByDatabase(Token @managed, Token by, Token database,
            System.Collections.Generic.IList<Db2DatabaseContainer> containers, Db2SizeAttributes attributes)
        {
            return new Db2ManagedByDatabase(ToAtom(@managed, Ast.Keyword.MANAGED), ToAtom(by, Keyword.By),
                ToAtom(database, Keyword.Database), Sequence.Create(containers), attributes);
        }
    }
}
