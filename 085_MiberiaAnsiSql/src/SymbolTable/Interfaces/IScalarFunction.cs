using System.Collections.Immutable;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Common.Utils;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// A symbol for a user-defined function.
/// <para>Only keeps the signature and return value.</para>
/// </summary>
public interface IScalarFunction : IFunctionSymbol, ISqlTypeSymbol
{
  /// <summary>
  /// True when the function is marked as deterministic.
  /// </summary>
  bool IsDeterministic { get; }
}
