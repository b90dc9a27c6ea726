using Miberia.Common.SymbolTable;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// Symbol interface for Common Table Expressions (CTE).
/// </summary>
public interface ICommonTableExpressionSymbol : IDataOriginObject, ITableReferenceSymbol, ILocalScopeSymbol
{
  /// <summary>
  /// The kind of query that defines this CTE.
  /// </summary>
  WithQueryKind? QueryKind { get; }

  /// <summary>
  /// The name of the CTE.
  /// </summary>
  string CteName { get; }

}
