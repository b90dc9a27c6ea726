/*
 * Classifies resolved SQL symbol types as numeric, date or scalar.
 */
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow;

public interface IOraSymbolTypeHelper
{
    bool IsNumericType(ISqlSymbolType type);
    bool IsDateType(ISqlSymbolType type);
    bool IsScalarType(ISqlSymbolType type);
}
