using System.Collections.Generic;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// A symbol with overload signatures.
/// </summary>
/// <remarks>
/// Shared by procedures and function.
/// </remarks>
public interface ISignatureSymbol : ISqlSymbol
{
  /// <summary>
  /// List of the parameters' names in the order they are defined.
  /// </summary>
  ImmutableList<string> ParametersNameList { get; }

  /// <summary>
  /// Returns the parameters as a list in the order they were declared.
  /// Uses the provided key factory to obtain parameter symbol keys.
  /// </summary>
  List<IParameterSymbol> GetParameters(SqlSymbolKeyFactory keyFactory);
}
