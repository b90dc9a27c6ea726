/*
 * Registry of dbt model absolute paths with a membership check, plus unsupported EWIs added one at
 * a time; both are exposed read-only.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Common.Dbt;

public interface IDbtModelRegistry
{
    IReadOnlyCollection<string> RegisteredPaths { get; }
    IReadOnlyCollection<DbtUnsupportedEwi> UnsupportedEwis { get; }
    void AddUnsupportedEwi(DbtUnsupportedEwi ewi);
    void Register(string absolutePath);
    bool IsRegistered(string absolutePath);
}
