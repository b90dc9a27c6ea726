/*
 * Pairs a load status with a read-only map from a string key to a (ReferenceType, DatabaseType)
 * tuple. The Omitted and Invalid results carry an empty map, so callers can read Mappings without
 * a null check.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

public sealed record InfPcConnectionMappingsLoadResult(InfPcConnectionMappingsLoadStatus Status, IReadOnlyDictionary<string, (string ReferenceType, string DatabaseType)> Mappings)
{
    /// <summary>
    /// Each of these static properties returns the same instance on every access, built once when
    /// the type initializes.
    /// </summary>
    public static InfPcConnectionMappingsLoadResult Omitted { get; } = new(InfPcConnectionMappingsLoadStatus.Omitted, ReadOnlyDictionary<string, (string ReferenceType, string DatabaseType)>.Empty);
    public static InfPcConnectionMappingsLoadResult Invalid { get; } = new(InfPcConnectionMappingsLoadStatus.Invalid, ReadOnlyDictionary<string, (string ReferenceType, string DatabaseType)>.Empty);
}
