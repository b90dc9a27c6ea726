/*
 * Wraps a USING token, an already built container clause and a partition clause into one database
 * container node; the partition clause is passed on as given.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using Miberia.DB2.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser
    {
        protected virtual Db2DatabaseContainer CreateDatabaseContainer(Token @using, Db2ContainerClause containerClause, Db2OnDBPartitionsClause ondbpartition)
        {
            return new Db2DatabaseContainer(ToAtom(@using, Keyword.Using), containerClause, ondbpartition);
        }
    }
}
