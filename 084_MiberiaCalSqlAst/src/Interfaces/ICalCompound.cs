// Added: the first commit uses this interface (CalCompound implements it) but does not hold it;
// written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Cal.Sql.Ast;

/// <summary>A Cal node made of child members.</summary>
public interface ICalCompound : ISqlCompound, ICalAst
{
}
