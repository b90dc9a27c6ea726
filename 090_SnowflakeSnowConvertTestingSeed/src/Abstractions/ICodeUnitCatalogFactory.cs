using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Testing.Seed.Abstractions;

/// <summary>
///     Opens the SCALa-hosted CodeUnit catalog DB for the project at <paramref name="path"/>.
/// </summary>
internal interface ICodeUnitCatalogFactory
{
    /// <summary>
    /// Returns null when no catalog could be opened for the path, and the caller owns and disposes
    /// the returned catalog.
    /// </summary>
    ICodeUnitCatalog? GetCodeUnitRegistry(string path);
}
