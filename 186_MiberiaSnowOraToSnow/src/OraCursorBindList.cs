using System.Collections.Generic;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// The parameters of an Oracle parameterized cursor and the placeholders bound to them.
/// </summary>
public sealed record OraCursorBindList(
    IReadOnlyList<IParameterSymbol> CursorParameters,
    IReadOnlyList<IParameterSymbol> Placeholders);
