/*
 * Declares query builders that work from a FORALL context or a column list, plus a table index
 * generator query.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.SymbolTable;

namespace Miberia.Snow.OraToSnow
{
    public interface IForAllSelectBuilder
    {
        ISqlQuery Build(OraForAllToSnowContext ctx);

        ISqlQuery Build(OraToSnowContext ctx, Sequence<SqlExpr, SqlComma> columns);

        ISqlQuery GetTableIndexGenerator(OraToSnowContext ctx);
    }
}
