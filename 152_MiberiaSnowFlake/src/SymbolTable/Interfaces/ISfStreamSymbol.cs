// Added: ISfStreamSymbol is implemented by SfStreamSymbol but the first commit does not hold it. A stream
// is a schema object declared by DDL (CREATE STREAM).
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.SnowFlake.SymbolTable.Interfaces;

public interface ISfStreamSymbol : IDdlSymbol
{
}
