/*
 * Gives custom symbol types the UserDefined kind, named after that kind, with no size.
 */
namespace Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.AST;

public abstract class SqlCustomSymbolType : SqlSymbolType
{
    protected SqlCustomSymbolType() : base(SqlType.UserDefined, SqlType.UserDefined.ToString(), null)
    {
    }
}
