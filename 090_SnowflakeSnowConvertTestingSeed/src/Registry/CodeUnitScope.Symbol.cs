// Not in the first commit: the half of CodeUnitScope that makes it a symbol (its constructor and the
// symbol members), written from its callers (CodeUnitRegistryService creates the root scope from a
// key; CreateScope adds a child scope as a symbol) and from BteqScriptTest, the sibling scope symbol.
using Miberia.Common.SymbolTable.Interfaces;

namespace Snowflake.SnowConvert.Testing.Seed.Registry;

/// <summary>
/// A scope of the code-unit registry (the root, a database or a schema) holding code units and
/// nested scopes, found by its key.
/// </summary>
internal partial class CodeUnitScope : IScopeSymbol
{
    public CodeUnitScope(ISymbolKey key)
        : base(key.Key)
    {
        Key = key;
        scopeLock = new Lock();
    }

    public string SymbolTypeName => "scope";
}
