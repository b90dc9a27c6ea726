using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.Common.SymbolTable;
using System.Collections.Immutable;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// Symbol for a variable defined in a script block.
/// </summary>
/// <remarks>
/// The expected implementations of this interface are understand as the following:
///
/// */ DECLARE @total_count int = (SELECT COUNT(*) 
///    FROM Sales.SalesOrderDetailEnlarged); /*
///   |           ^            ^ This is the default value     |
///   +-- AtScriptLevel        | ----------------------------- this will be the method Default value
///     LocalVariableSymbol    | DataType
/// </remarks>
public interface ILocalVariableSymbol : ISqlTypeSymbol, ILocalScopeSymbol
{
  /// <summary>
  /// Indicates if the variable is defined at the script level or inside a block.
  /// </summary>
  /// <example>
  /// <![CDATA[
  /// DECLARE @Total int = 0 --> AtScriptLevel == true
  /// GO
  ///
  /// /**
  ///  * Counters that behave as constants within a script instance
  ///  */
  /// const int   MAX_TENDENCIA	= 16 --> AtScriptLevel == false
  /// ]]>
  /// </example>
  public bool AtScriptLevel { get; }

  /// <summary>
  /// The node representing an expression to calculate the variable default value.
  /// </summary>
  /// <remarks>
  /// Example: DECLARE @total_count int = [(SELECT COUNT(*) FROM Sales.SalesOrderDetailEnlarged)]
  /// </remarks>
  SqlExpr DefaultValue { get; }
}
