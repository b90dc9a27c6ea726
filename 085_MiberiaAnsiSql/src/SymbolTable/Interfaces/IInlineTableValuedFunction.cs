using System.Collections.Generic;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// An inline table-valued function: a <see cref="ITableValuedFunction"/>
/// defined by a query that exposes its output <see cref="Columns"/>.
/// </summary>
public interface IInlineTableValuedFunction : IDataOriginObject, ITableValuedFunction
{
  /// <summary>
  /// Output columns in declaration order.
  /// </summary>
  IEnumerable<IColumnSymbol> Columns { get; }
}
