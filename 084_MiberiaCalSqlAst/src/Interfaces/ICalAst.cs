// Added: the first commit uses this interface (CalJsonValueFunction implements it) but does not hold it;
// written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Cal.Sql.Ast;

/// <summary>The root of every Cal syntax node.</summary>
public interface ICalAst : ISql
{
}
