// Added: ISfStageSymbol is implemented by SfStageSymbol but the first commit does not hold it. A stage is
// a schema object declared by DDL (CREATE STAGE).
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.SnowFlake.SymbolTable.Interfaces;

public interface ISfStageSymbol : IDdlSymbol
{
}
