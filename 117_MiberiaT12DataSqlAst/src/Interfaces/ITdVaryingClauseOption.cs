// Added: the first commit uses this interface (the VARYING option nodes implement it; TdVaryingClause holds one) but does not hold it; written from its callers.
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>The option after VARYING in a time-series table definition (VARYING COLUMNS, VARYING USING FUNCTION).</summary>
public interface ITdVaryingClauseOption : ISqlCompound
{
}
