using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.SymbolTable;

/// <summary>The size of a symbol's data type (SqlSymbolType.Size): precision (or length) and scale, each possibly undefined.</summary>
public interface ISqlSymbolTypeSize : ITypeSize
{
}
