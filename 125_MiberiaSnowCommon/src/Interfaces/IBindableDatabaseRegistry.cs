/*
 * Registry of bindable database names with source and target registration, token lookups by
 * candidate name and the resulting bindings; matching uses the exposed comparer.
 */
using Miberia.Snow.Common.BindableDatabase;
using System.Collections.Generic;

namespace Miberia.Snow.Common.Interfaces;

public interface IBindableDatabaseRegistry
{
    bool IsEnabled { get; }
    IEqualityComparer<string> NameComparer { get; }
    void Register(string sourceName);
    void RegisterTarget(string targetName);
    bool TryGetToken(string candidate, out string token);
    bool TryGetSourceToken(string candidate, out string token);
    IReadOnlyCollection<DatabaseBinding> GetBindings();
}
