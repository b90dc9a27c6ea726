/*
 * Each call opens the code unit registry at the given path and wraps it in a new catalog instance.
 */
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Registry;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

internal class CodeUnitCatalogFactory : ICodeUnitCatalogFactory
{
    public ICodeUnitCatalog GetCodeUnitRegistry(string path)
    {
        return new CodeUnitCatalog(CodeUnitRegistry.Registry.Open(path));
    }
}
