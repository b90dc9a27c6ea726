// Added: IRSScopeLoader is used by RSScopeLoader, RSSymbolLoaderContext and IRSSymbolTableLoader but the first
// commit does not hold it. The Redshift scope loader's contract: the PostgreSQL one (RSScopeLoader is a
// PgScopeLoader; the context's setter stores it as an IPgScopeLoader), with nothing added.
using Miberia.Pg.SymbolTable.Interfaces;

namespace Miberia.RS.SymbolTable.Interfaces;

public interface IRSScopeLoader : IPgScopeLoader
{
}
