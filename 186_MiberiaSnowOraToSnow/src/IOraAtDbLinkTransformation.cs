/*
 * Declares lookups from a database link name to its information and to a new SQL name, both using
 * the conversion context.
 */
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    public interface IOraAtDbLinkTransformation
    {
        DatabaseLinkInformation GetDbLinkInformation(SqlName dbLinkName, OraToSnowContext ctx);
        SqlName GetNewSqlName(OraAtDbLinkName atDbLinkName, OraToSnowContext ctx);
    }
}
