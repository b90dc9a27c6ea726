/*
 * Exposes a CodeUnitRegistry.Registry through ICodeUnitCatalog, forwarding lookups and disposal
 * directly to it. GetById always passes null as the registry's second argument.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Testing.Seed.Registry;

internal sealed class CodeUnitCatalog : Abstractions.ICodeUnitCatalog
{
    private Snowflake.SnowConvert.CodeUnitRegistry.Registry _registry;

    public CodeUnitCatalog(Snowflake.SnowConvert.CodeUnitRegistry.Registry registry)
    {
        _registry = registry;
    }

    public IReadOnlyList<CodeUnit> FindAll(FindOptions? options) => _registry.FindAll(options);

    public CodeUnit? GetById(string id) => _registry.GetById(id, null);

    public void Dispose() => _registry.Dispose();
}
