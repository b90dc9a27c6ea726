/*
 * Builds the node for an IN DATABASE PARTITION GROUP clause: the four tokens become atoms tagged
 * with the matching ANSI keywords, in source order, and the already parsed group name is attached
 * last.
 */
using Miberia.DB2.Sql.Ast;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser
    {
        protected virtual Db2InDatabasePartitionGroup CreateInDatabasePartitionGroup(
            Token @in, Token database, Token partition,
            Token group, SqlName name
            )
        {
            return new Db2InDatabasePartitionGroup(ToAtom(@in, Keyword.In), ToAtom(database, Keyword.Database),
                ToAtom(partition, Keyword.Partition), ToAtom(group, Keyword.Group), name);
        }
    }
}
