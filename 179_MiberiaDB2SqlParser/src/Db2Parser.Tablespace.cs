/*
 * Builds the CREATE TABLESPACE statement node: CREATE and TABLESPACE become keyword atoms around
 * the parsed mode, the name follows, and the list of body options is turned into a sequence with
 * ToSeq.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser
    {
        protected virtual Db2CreateTablespace CreateCreateTablespace(
            Token create, Db2CreateTablespaceMode mode, Token tablespace, SqlName name,
            System.Collections.Generic.IList<Db2TablespaceBodyOption> tablespaceOption)
        {
            return new Db2CreateTablespace(ToAtom(create, Keyword.Create), mode, ToAtom(tablespace, Keyword.Tablespace), name, tablespaceOption.ToSeq());
        }
    }
}
