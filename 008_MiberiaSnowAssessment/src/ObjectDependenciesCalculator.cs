/*
 * Builds the ObjectDependencies report rows from three sources, in a fixed order: UDF usages from
 * the UDF inventory, dependency edges that the dependency graph has persisted in the assessment
 * database, and generated-view dependencies. The constructor binds the graph to the database edge
 * store. EnumerateRows flushes pending edges before querying them back, so edges recorded earlier
 * in the run are present in the table it reads. All rows are produced lazily as the report writer
 * iterates.
 */
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Storage;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Object Dependencies Calculator.
/// </summary>
[Export(typeof(IAssessmentDynamicCalculator))]
public class ObjectDependenciesCalculator : AssessmentDynamicCalculator
{
    private readonly IUdfsInventory udfsInventory;
    private readonly IDependencyGraph dependenciesGraph;
    private readonly IGeneratedViewsInventory generatedViewsInventory;
    private readonly IAssessmentDb db;

    /// <summary>
    /// Initializes a new instance of the <see cref="ObjectDependenciesCalculator"/> class.
    /// </summary>
    [ImportingConstructor]
    public ObjectDependenciesCalculator(
        IDependencyGraph dependenciesGraph,
        IUdfsInventory udfsInventory,
        IGeneratedViewsInventory generatedViewsInventory,
        IAssessmentDb db)
    {
        this.udfsInventory = udfsInventory;
        this.dependenciesGraph = dependenciesGraph;
        this.generatedViewsInventory = generatedViewsInventory;
        this.db = db;
        // Binds the graph's edges to the same database that ReadEdges later queries.
        this.dependenciesGraph.UseEdgeStore(db);
    }

    /// <inheritdoc/>
    public override ReportKind Kind => ReportKind.ObjectDependencies;

    /// <inheritdoc/>
    protected override bool DisableFieldGeneration => true;

    /// <inheritdoc />
    public override IEnumerable<IReportField> EnumerateRows(IAssessmentModeModel model)
    {
        // The flush must come before ReadEdges runs, otherwise pending edges would be missing from
        // the query; the in-memory graph is released before any row is yielded.
        dependenciesGraph.FlushEdges();
        dependenciesGraph.ReleaseInMemoryGraph();

        // Each usage group maps to the code units that need it, and each pair becomes a
        // non-missing dependency; for example, group FOO with unit X gives caller X, referenced
        // "PUBLIC.FOO()" and is_missing "False".
        var inventory = udfsInventory.GetUdfsRequiredBy(model);
        foreach (var udfUsageGroup in inventory.Keys)
        {
            foreach (var codeUnit in inventory[udfUsageGroup])
            {
                yield return new ObjectDependency
                {
                    Caller_Id = codeUnit.CodeUnitId,
                    Referenced_Id = $"PUBLIC.{udfUsageGroup}()",
                    IsMissing = false.ToString()
                };
            }
        }

        // The read connection stays open while the caller iterates and closes when enumeration
        // finishes or is disposed.
        foreach (var edge in ReadEdges())
            yield return edge;

        foreach (var generatedView in generatedViewsInventory.GeneratedViewDependencies)
            yield return generatedView;
    }

    private IEnumerable<ObjectDependency> ReadEdges()
    {
        using var conn = db.OpenRead();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = """
            SELECT caller_id, referenced_id, is_missing
            FROM dependency_edges
            ORDER BY id
            """;
        using var reader = cmd.ExecuteReader();
        while (reader.Read())
        {
            var callerId = reader.GetString(0);
            // Callers whose id parses as an integer are skipped, so "42" is dropped and "dbo.proc"
            // is kept.
            if (int.TryParse(callerId, out _))
                continue;

            // Any non-zero stored value counts as missing, and bool.ToString writes it as "True"
            // or "False".
            var isMissing = reader.GetInt32(2) != 0;
            yield return new ObjectDependency
            {
                Caller_Id = callerId,
                Referenced_Id = reader.GetString(1),
                IsMissing = isMissing.ToString(),
            };
        }
    }
}
