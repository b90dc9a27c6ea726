using Snowflake.SnowConvert.Testbed.State;
namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Builds one namespace-stable per-table <see cref="ClusterTemporalAlignment"/>
/// record per (table, deb column, fin column) alignment — sorted for byte
/// stability. The per-table <see cref="TemporalAlignmentState"/> carries no
/// table identity; it is taken from the owning cluster member.
/// </summary>
internal sealed class TemporalAlignmentCoordinator
  {
  /// <summary>
  /// Lifts per-table <see cref="TemporalAlignmentState"/> into the
  /// namespace-stable cluster shape. Output is sorted by table then column
  /// pair so the render reads the temporal-alignment field straight.
  /// </summary>
  public IReadOnlyList<ClusterTemporalAlignment> Coordinate(
    IReadOnlyList<TestbedTableState> clusterMembers)
    => [.. clusterMembers
      .SelectMany(
        table => table.TemporalAlignments.Select(
          alignment => new ClusterTemporalAlignment
            {
            Table = table.Object,
            ColumnDeb = alignment.ColumnDeb,
            ColumnFin = alignment.ColumnFin,
            MustSpan = alignment.MustSpan,
            }))
      .OrderBy(a => a.Table, StringComparer.OrdinalIgnoreCase)
      .ThenBy(a => a.ColumnDeb, StringComparer.OrdinalIgnoreCase)
      .ThenBy(a => a.ColumnFin, StringComparer.OrdinalIgnoreCase)];
  }
