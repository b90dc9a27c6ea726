// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.Pg.Sql.Ast;

/// <summary>A CSV option of COPY.</summary>
public interface IPgCopyCsvOption : IPgCompound
{
}
