// Added: the first commit uses this interface (in its node classes, the parser and callers) but does
// not hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

/// <summary>An attribute of CREATE VIEW ... WITH (ENCRYPTION, SCHEMABINDING, VIEW_METADATA).</summary>
public interface ITSqlViewAttribute : ISqlCompound
{
}
