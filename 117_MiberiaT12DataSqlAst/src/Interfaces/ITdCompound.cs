// Added: the first commit uses this interface (Teradata node classes implement it) but does not hold it; written from its callers.
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Sql.Ast;

/// <summary>A Teradata compound node.</summary>
public interface ITdCompound : ISqlCompound, IT12DataAst
{
}
