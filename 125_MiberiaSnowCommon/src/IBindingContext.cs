/*
 * Exposes a read-only string key that names a binding context's scope.
 */
namespace Miberia.Snow.Common;

public interface IBindingContext
{
    string ScopeKey { get; }
}
