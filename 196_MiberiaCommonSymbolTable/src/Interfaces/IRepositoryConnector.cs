/*
 * Declares an obsolete contract for getting and storing scopes through a repository; callers
 * should use the target's Repository property instead.
 */
using Zenletia.Common.Store;

namespace Miberia.Common.SymbolTable.Interfaces
{
    [System.Obsolete("Use Repository property in target object directly")]
    public interface IRepositoryConnector
    {
        [System.Obsolete]
        IScope GetScope(ref ScopeRef itemRef);
        [System.Obsolete]
        void StoreScope(IScope scope);
        Repository Repository { get; }
    }
}
