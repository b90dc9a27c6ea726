// Added: the first commit uses this interface (HvCompound implements it) but does not hold it;
// written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast;

/// <summary>A Hive node made of child members.</summary>
public interface IHvCompound : ISqlCompound, IHvAst
{
}
