/*
 * Groups ingestion sources into Openflow landing containers and assigns grid positions. Sources
 * scoped to a project-level connection manager share one container, and the rest go into one named
 * after their package. The bound prefix path splits these containers further. Containers are
 * ordered so the shared one comes last, then by name and prefix, and each container's sources are
 * sorted by Id.
 */
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Ingestion;

namespace Snowflake.SnowConvert.EtlToDbt.Openflow;

internal static class OpenflowFlowLayout
{
    internal const string RootGroupName = "SnowConvert ETL Landing";
    internal const string SharedGroupName = "Shared";
    private const int Columns = 4;
    private const double ColumnSpacing = 450;
    private const double RowSpacing = 250;

    internal static string ContainerName(IngestionSource source)
    {
        System.ArgumentNullException.ThrowIfNull(source);
        return source.IdentityScope == IngestionIdentityScope.SsisProjectConnectionManager
            ? SharedGroupName
            : source.PackageName;
    }

    internal static string ContainerPrefix(IngestionSource source)
    {
        System.ArgumentNullException.ThrowIfNull(source);
        // Empty segments are dropped, so doubled or trailing slashes don't count toward depth. For
        // example, "a/b/c/" gives three segments, and at depth 2 the prefix is "a/b/".
        var segments = source.BoundPrefix.Split('/', System.StringSplitOptions.RemoveEmptyEntries);
        var depth = ContainerDepth(source.IdentityScope, segments.Length);
        return string.Concat(segments.Take(depth).Select(segment => segment + "/"));
    }

    internal static System.Collections.Generic.IReadOnlyList<OpenflowLandContainer> Containers(
        System.Collections.Generic.IReadOnlyList<IngestionSource> sources)
    {
        System.ArgumentNullException.ThrowIfNull(sources);
        // The key combines name and prefix, so one package with different prefixes yields separate
        // containers.
        return sources.GroupBy(source => (Name: ContainerName(source), Prefix: ContainerPrefix(source)))
            .Select(group => new OpenflowLandContainer(group.Key.Name, group.Key.Prefix,
                group.OrderBy(source => source.Id, System.StringComparer.Ordinal).ToList()))
            .OrderBy(container => string.Equals(container.Name, SharedGroupName, System.StringComparison.Ordinal) ? 1 : 0)
            .ThenBy(container => container.Name, System.StringComparer.Ordinal)
            .ThenBy(container => container.Prefix, System.StringComparer.Ordinal)
            .ToList();
    }

    /// <summary>
    /// Four positions per row: index 5 gives column 1 and row 1, which is (450, 250).
    /// </summary>
    internal static OpenflowPosition Grid(int index)
        => new(index % Columns * ColumnSpacing, index / Columns * RowSpacing);

    /// <summary>
    /// Informatica source definitions with at least four segments keep three. Every other case
    /// keeps at most two, or fewer when the path is shorter.
    /// </summary>
    private static int ContainerDepth(IngestionIdentityScope scope, int available)
        => scope == IngestionIdentityScope.InformaticaSourceDefinition && available >= 4
            ? 3
            : System.Math.Min(2, available);
}

internal sealed record OpenflowLandContainer(
    string Name,
    string Prefix,
    System.Collections.Generic.IReadOnlyList<IngestionSource> Sources);
