// Added: the first commit uses this interface (in its node classes, the parser and callers) but does
// not hold it; written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast;

/// <summary>Where a Sybase MESSAGE statement sends its text (CLIENT, LOG, CONSOLE).</summary>
public interface ISyMessageDestinationType : ISyAst, Zenletia.Common.AST.ICompound
{
}
