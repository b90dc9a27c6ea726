using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Coverage.Abstractions;

namespace Snowflake.SnowConvert.Testing.Coverage.Services;

/// <summary>
/// The inventory's own view of the per-project code-unit registry.
/// </summary>
internal sealed class CodeUnitCatalog(Registry registry) : ICodeUnitCatalog, IDisposable
{
    /// <summary>
    /// Only these fields are requested from the registry, so other CodeUnit fields may be left
    /// unset.
    /// </summary>
    internal static readonly string[] Fields = ["id", "source", "files", "kind", "inScope"];

    public IReadOnlyList<CodeUnit> FindAll() =>
        registry.FindAll(new FindOptions { Fields = Fields });

    /// <summary>
    /// Disposing the catalog disposes the registry passed in, so the catalog owns it.
    /// </summary>
    public void Dispose() => registry.Dispose();
}

/// <summary>Opens the code-unit registry of a project root.</summary>
internal sealed class CodeUnitCatalogFactory : ICodeUnitCatalogFactory
{
    public ICodeUnitCatalog Open(string projectRoot) =>
        new CodeUnitCatalog(Registry.Open(projectRoot));
}
