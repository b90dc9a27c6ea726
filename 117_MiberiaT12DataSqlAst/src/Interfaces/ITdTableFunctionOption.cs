// Added: the first commit uses this interface (TdLocalOrderBy and the other table-function options implement it; TdTableFunction holds a list of them) but does not hold it; written from its callers.
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>An option after the call of a TABLE(...) function (LOCAL ORDER BY, HASH BY ...).</summary>
public interface ITdTableFunctionOption : ISqlCompound
{
}
