/*
 * Declares the symbol table contract: factories for scope loaders and symbol resolvers, plus
 * initialization, loading and storing.
 */
using Snowflake.Common.SymbolTable;

namespace Snowflake.Common.SymbolTable.Interfaces
{
  public interface ISymbolTable
  {

    // Scope methods

    IScopeLoader CreateScopeLoader(bool persistOnLoad = true);
    ISymbolResolver CreateSymbolResolver();

    void Init();
    /// <summary>
    /// The exception handler defaults to null and the token to default, so callers may omit both.
    /// </summary>
    void Load(Zenletia.Common.Tools.ExceptionHandler exceptionHandler = null,
      System.Threading.CancellationToken cancellationToken = default);
    void Store(Zenletia.Common.Tools.ExceptionHandler exceptionHandler = null,
      System.Threading.CancellationToken cancellationToken = default);
  }
}
