using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>The contract of <see cref="TSqlXmlShreddedValueReadTyper"/>, as its callers use it.</summary>
public interface ITSqlXmlShreddedValueReadTyper
{
    SqlSymbolType? TryGetDeclaredType(SqlExpr expr, TSqlSelectBody selectBody);
}
