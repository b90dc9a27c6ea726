// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.Pg.Sql.Ast;

/// <summary>The file, program or standard stream COPY reads or writes.</summary>
public interface IPgCopyTargetOrSource : IPgCompound
{
}
