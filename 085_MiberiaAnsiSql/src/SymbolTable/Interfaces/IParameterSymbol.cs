using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.Common.SymbolTable;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// Symbol for arguments passed to functions and procedures.
/// </summary>
public interface IParameterSymbol : ISqlTypeSymbol, ILocalScopeSymbol
{
  /// <summary>
  /// The way a parameter can be used.
  /// For example, is the parameter modified inside a procedure?
  /// Is it only possible to assign a value to a variable?
  /// </summary>
  ParameterModeKind Mode { get; }

  /// <summary>
  /// The node representing an expression to calculate the parameter default value.
  /// </summary>
  SqlExpr DefaultValue { get; }
}
