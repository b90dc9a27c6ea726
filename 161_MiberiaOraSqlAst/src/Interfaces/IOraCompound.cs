// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

/// <summary>An Oracle SQL node made of child members.</summary>
public interface IOraCompound : IOraAst, ISqlCompound
{
}
