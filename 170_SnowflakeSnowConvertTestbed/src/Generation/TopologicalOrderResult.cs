namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The output of <see cref="FkDependencyGraph.GetTopologicalOrder"/>: the parents-first insert order,
/// the edges Kahn's algorithm had to drop to break a <c>FOREIGN KEY</c> cycle, and per-table metadata
/// the generator needs downstream.
/// </summary>
/// <param name="Order">
/// The tables in parents-first insert order. Deterministic: restricted to a chain of
/// <c>FOREIGN KEY</c> edges the output is that chain parents-first; among mutually independent tables
/// the one whose name orders lowest (ordinal, case-insensitive) comes first.
/// </param>
/// <param name="BrokenEdges">
/// The edges Kahn's algorithm dropped to break a <c>FOREIGN KEY</c> cycle. The generator seeds these
/// children with a NULL foreign key so the <c>INSERT</c> list can order itself; empty whenever the
/// schema is acyclic.
/// </param>
/// <param name="LevelByTable">
/// Per-table topological depth: 0 for a table no surviving edge references, otherwise one past the
/// deepest parent. Surfaced on the report for schema analysis.
/// </param>
internal sealed record TopologicalOrderResult(
    IReadOnlyList<string> Order,
    IReadOnlyList<BrokenEdge> BrokenEdges,
    IReadOnlyDictionary<string, int> LevelByTable)
{
    /// <summary>
    /// Every correlation clause (inside-parent-only, <c>BETWEEN row_start_seq AND row_end_seq</c>),
    /// in ingestion order, that the graph built from the scenario dropped because the clause does
    /// not reference every column of the parent's primary key. v1 honours
    /// no version-bracket clauses, treats a child referencing only a subset of the parent's primary key
    /// as an ordinary outside-parent edge, and skips the generator-side bracket the same way.
    /// </summary>
    public IReadOnlyList<SkippedCorrelation> SkippedCorrelations { get; init; } = [];

    /// <summary>
    /// Every row-scoped <c>JOIN</c> (inside-parent-only, bracket shape — see <see cref="JoinKind"/>),
    /// in ingestion order, that the graph built from the scenario dropped because its parent's primary
    /// key is not a single <c>INTEGER</c> column (a type SnowConvert rewrites the joined column to for
    /// a FlashBack query). v1 treats such a JOIN as an ordinary outside-parent edge, and skips the
    /// generator-side bracket the same way.
    /// </summary>
    public IReadOnlyList<SkippedRowScopedJoin> SkippedRowScopedJoins { get; init; } = [];

    /// <summary>
    /// The insert order rebucketed into levels: each level lists its tables ordinally (case-insensitive),
    /// every table of level <c>n</c> depends only on tables of a lower level, and a table of level
    /// <c>n &gt; 0</c> has a parent at level <c>n - 1</c>. The levels come in ascending level order;
    /// an empty <see cref="Order"/> yields no levels.
    /// </summary>
    public IReadOnlyList<IReadOnlyList<string>> Levels
    {
        // LevelByTable must hold every name in Order or the indexer throws. GetTopologicalOrder
        // fills a level for every registered table, so its own result always satisfies this.
        // Example: Order [A, C, B] with levels A=0, B=1, C=1 yields [[A], [B, C]].
        get
        {
            // Rebuilt on every read, so callers that iterate it repeatedly should cache the
            // result.
            return
            [
                .. from node in Order
                   group node by LevelByTable[node]
                   into level
                   orderby level.Key
                   select level.OrderBy(name => name, StringComparer.OrdinalIgnoreCase).ToArray(),
            ];
        }
    }
}
