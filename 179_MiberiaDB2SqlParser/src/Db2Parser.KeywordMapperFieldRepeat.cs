/*
 * Declares the static keyword mapper that the Db2Parser partial class uses to resolve DB2 keyword
 * tokens.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser: SqlParser
    {
        static Db2KeywordMapper mapper = new Db2KeywordMapper();
    }
}
