// Added: the first commit uses this interface (in its node classes, the parser and callers) but does
// not hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast;

/// <summary>A token (keyword, punctuator, operator) of the Sybase dialect.</summary>
public interface ISyAtom : ISyAst
{
}
