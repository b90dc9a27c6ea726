using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Testing.Seed.Abstractions;

/// <summary>
///     Surface CodeUnitService exposes to downstream code.
///     GetById returns null when no unit matches.
/// </summary>
internal interface ICodeUnitCatalog : IDisposable
{
    /// <summary>
    /// A null options value is accepted, so implementations must define what an unfiltered search
    /// returns.
    /// </summary>
    IReadOnlyList<CodeUnit> FindAll(FindOptions? options);
    CodeUnit? GetById(string id);
}
