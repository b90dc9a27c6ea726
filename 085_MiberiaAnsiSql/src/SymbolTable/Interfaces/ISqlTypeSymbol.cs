/*
 * Typed-symbol contract whose serialized type name, precision and scale come from Type. Each is
 * null when Type, its Size or the matching precision or scale flag is missing.
 */
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

public interface ISqlTypeSymbol : ISqlSymbol, ISerializableSymbolWithType
{
    SqlSymbolType Type { get; }

    string ISerializableSymbolWithType.SqlTypeName => Type?.Name;
    long? ISerializableSymbolWithType.SqlTypePrecision
    {
        get
        {
            var size = Type?.Size;
            return size != null && size.HasPrecision ? size.Precision : null;
        }
    }

    long? ISerializableSymbolWithType.SqlTypeScale
    {
        get
        {
            var size = Type?.Size;
            return size != null && size.HasScale ? size.Scale : null;
        }
    }
}
