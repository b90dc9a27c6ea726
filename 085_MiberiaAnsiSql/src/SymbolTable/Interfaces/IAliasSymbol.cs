using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.Threading;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// Symbol for an table alias.
/// </summary>
public interface IAliasSymbol : ITableReferenceSymbol, ILocalScopeSymbol
{
  /// <summary>
  /// The alias name.
  /// </summary>
  string AliasName { get; }

  /// <summary>
  /// The key for the referenced table.
  /// </summary>
  ISymbolKey ReferenceKey { get; }

  /// <summary>
  /// Tries to find the source table/view/cte.
  /// If aliasScope has no references it will search the enclosing scope. 
  /// </summary>
  /// <typeparam name="T">The type of symbol to search for.</typeparam>
  /// <param name="context">Optional context to use for symbol resolution</param>
  /// <param name="exceptionHandler">Optional handler for exceptions during symbol resolution</param>
  /// <param name="cancellationToken">Optional cancellation token to cancel the symbol resolution process</param>
  /// <returns>The symbol of the source table/view/cte as requested, 
  /// if not found it will be a stub, or throw an exception if there are multiple references</returns>
  T? GetReference<T>(SymbolResolutionContext? context = null, ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default)
      where T : class;
}
