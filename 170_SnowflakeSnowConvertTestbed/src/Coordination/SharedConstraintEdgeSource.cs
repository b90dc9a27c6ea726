using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testbed.State;
namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Edge source built from each source's going-forward constraint access
/// (JOIN / WHERE-predicate / EXISTS-IN-subquery references collected during a
/// procedure walk). Two closed-stream constraint edges become one undirected
/// cluster edge per referenced base table — a common predicate over both inputs
/// argues for shared temporal anchoring.
/// <para>
/// The edge source sees only identity joins: constrained-table references come
/// out of <see cref="PredicateWalker"/>'s disjunction flatten which discards
/// alias/date-function/literal context. Hidden
/// identity-join references (a join target not syntactically present at the
/// point of the read) can miss an edge and land in separate clusters here —
/// over-imputing relative to the harness. Shadowed writes in the consumer
/// stream and multi-target INSERT columns don't change the edge-building rules
/// itself (a shadowed write isn't a source; each multi-target subquery already
/// yields its own constraint reference per resource).
/// </para>
/// <para>
/// Typed against <see cref="ITestbedConstraintSource"/>: the closed stream is a
/// profile-time concept, but a harness walk records the same generic-DML
/// constraint access without it. Joins link the source to both tables;
/// predicate references link the source to each constrained table; semi/anti-join
/// references link the source to its constrained table — each emitted as one
/// undirected edge, deduped downstream by <see cref="EdgeSourceRunner"/>.
/// </para>
/// <para>
/// Drops NULL-or-empty constrained-table names with a clustering warning
/// (defense against <see cref="PredicateWalker"/>'s ColumnReference flatten:
/// a future walker revision adding column-name-as-edge-source would
/// silently produce <c>[null → X]</c> edges, which is base-case-equivalent
/// to a no-op but pollutes the edge list). Logs the count once per Extract
/// call; silent when zero drops.
/// </para>
/// </summary>
internal sealed class SharedConstraintEdgeSource : IEdgeSource
  {
  private readonly IScaiLogger? _logger;

  public SharedConstraintEdgeSource(IScaiLogger? logger = null)
    {
    _logger = logger;
    }

  /// <summary>
  /// Emits one (source, table) pair per non-empty, non-self reference, with no deduplication here;
  /// a join whose left and right name the same table yields that pair twice.
  /// </summary>
  public IReadOnlyList<(string, string)> Extract(CouplingInputs inputs)
    {
    var edges = new List<(string, string)>();
    // Counts drops per reference kind so a single warning can break them down; ordinal keys keep
    // "join" and "predicate" distinct as literals.
    var droppedByKind = new Dictionary<string, int>(StringComparer.Ordinal);

    foreach (var source in inputs.ConstraintSources)
      {
      foreach (var j in source.Joins)
        {
        // Both sides of a join are linked to the source, so a join of A and B read by S yields S-A
        // and S-B but no direct A-B edge.
        AddConstraint(edges, source.Object, j.LeftTable, "join", droppedByKind);
        AddConstraint(edges, source.Object, j.RightTable, "join", droppedByKind);
        }

      foreach (var pr in source.Predicates)
        {
        AddConstraint(edges, source.Object, pr.Table, "predicate", droppedByKind);
        }

      // EXISTS/IN/NOT EXISTS/NOT IN references are exactly the semi/anti-join
      // sites the generator imputes per-side (matching rows vs. non-matching
      // rows), so they must argue for shared temporal anchoring like any other
      // constraint join.
      foreach (var sa in source.SemiAntiJoins)
        {
        AddConstraint(edges, source.Object, sa.Table, "semiAntiJoin", droppedByKind);
        }
      }

    // Runs after every source is walked so the warning fires once per call, not once per drop.
    WarnOnDroppedEdges(droppedByKind);
    return edges;
    }

  /// <summary>
  /// Adds a constrained-table edge to <paramref name="edges"/> when
  /// <paramref name="table"/> is non-null/empty; counts the drop under
  /// <paramref name="kind"/> otherwise. The walker never produces (null, X)
  /// edges today; defense in depth for a future PredicateWalker revision.
  /// </summary>
  private static void AddConstraint(
    List<(string Src, string Dst)> edges,
    string source,
    string? table,
    string kind,
    Dictionary<string, int> droppedByKind)
    {
    // An empty name counts as a drop just like null; nothing is added for it.
    if (string.IsNullOrEmpty(table))
      {
      droppedByKind[kind] = droppedByKind.GetValueOrDefault(kind) + 1;
      return;
      }

    // The comparison ignores case, so a source that constrains itself (for example "Orders"
    // against "ORDERS") adds no self-loop edge and counts no drop.
    if (!string.Equals(table, source, StringComparison.OrdinalIgnoreCase))
      {
      // The table name is kept as written, not normalized, so case differences between sources
      // survive into the edge list.
      edges.Add((source, table));
      }
    }

  private void WarnOnDroppedEdges(IReadOnlyDictionary<string, int> droppedByKind)
    {
    // With no logger, drops are still skipped but go unreported.
    if (_logger is null || droppedByKind.Count == 0)
      {
      return;
      }

    var total = droppedByKind.Values.Sum();
    // Sorting by kind keeps the summary stable across runs, for example "join=2, predicate=1".
    var summary = string.Join(
      ", ",
      droppedByKind.OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => $"{kv.Key}={kv.Value}"));
    _logger.Warn(
      $"Testbed coupling: skipped {total} constraint edge(s) whose constrained-table name was null or empty; " +
      "those base tables aren't coupled to their source and their generated rows may miss the source's filter.",
      new Dictionary<string, object?>
        {
        ["droppedEdgeCount"] = total,
        ["droppedByKind"] = summary,
        });
    }
  }
