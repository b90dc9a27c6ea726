using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;

/// <summary>
/// Shipped ETL platform manifests. Snowflake Scripting rows expose no native
/// connection surface; every backend platform (SQL Server, Oracle, PostgreSQL,
/// MySQL) shares one generic native-metadata probe service driven by
/// connection_fields.
/// </summary>
public interface IEtlPlatformCatalog
{
    /// <summary>
    /// Every shipped manifest, including display-only rows.
    /// </summary>
    IReadOnlyList<EtlPlatformManifest> All { get; }

    /// <summary>
    /// Only platforms that declare a native connection surface, so Snowflake Scripting rows are
    /// excluded.
    /// </summary>
    IReadOnlyList<EtlPlatformManifest> WithConnection { get; }

    /// <summary>Platforms whose manifests declare a run dispatch (<c>exec.run</c>); excludes display-only rows such as Snowflake Scripting.</summary>
    IReadOnlyList<EtlPlatformManifest> RunPlatforms { get; }

    /// <summary>
    /// When this returns true the manifest is non-null.
    /// </summary>
    bool TryGet(string name, [NotNullWhen(true)] out EtlPlatformManifest? manifest);
}
