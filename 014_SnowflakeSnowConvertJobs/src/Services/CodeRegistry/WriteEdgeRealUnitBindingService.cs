using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.CodeRegistry;

/// <summary>
/// Decides which write edges of ETL units that point at missing stubs can be rebound onto a
/// real table unit:
///
/// <list type="bullet">
///   <item>A stub whose (platform, schema, name) matches EXACTLY ONE real table unit with a
///   compatible database is rebound onto that unit, and the edge's "missing" flag is
///   dropped.</item>
///   <item>Write edges to a stub that still matches no real table stay <c>isMissing</c>.
///   Write edges are never dropped.</item>
///   <item>Edges to a stub matching MORE than one real table are left as they are.</item>
/// </list>
///
/// Reference (non-write) edges to the stubs are left alone.
/// </summary>
internal sealed class WriteEdgeRealUnitBinder
{
    private readonly CodeUnitSourceIdentity identity = new();

    public WriteEdgeRebindPlan Plan(IReadOnlyList<CodeUnit> units)
    {
        // One pass over the inventory feeds two indexes: every missing stub by id (its
        // identity, for resolving the write edges pointing at it), and every real table unit
        // by (platform, schema, name).
        var stubIdentities = new Dictionary<
            string,
            (SourcePlatform? Platform, string Schema, string Name, string? Database)
        >(StringComparer.Ordinal);
        // A key maps to a list because several real tables can share platform, schema and name and
        // differ only by database; ambiguity is settled later.
        var realTables = new Dictionary<
            (SourcePlatform? Platform, string Schema, string Name),
            List<(string Id, string Database)>
        >();

        foreach (var unit in units)
        {
            // Units without an id can be neither a stub target nor an update key, so they are
            // skipped in both passes.
            if (string.IsNullOrEmpty(unit.Id))
            {
                continue;
            }

            // IsMissing is nullable; only an explicit true marks a stub, so null counts as not
            // missing.
            if (unit.IsMissing == true)
            {
                // A stub whose identity cannot be derived is left out of the index, so its write
                // edges stay missing.
                if (identity.TryIdentity(
                        unit, out var stubPlatform, out var stubSchema, out var stubName, out var stubDatabase))
                {
                    stubIdentities[unit.Id] = (stubPlatform, stubSchema, stubName, stubDatabase);
                }
            }
            else if (IsRealTable(unit)
                     && identity.TryIdentity(
                         unit, out var realPlatform, out var realSchema, out var realName, out var realDatabase))
            {
                if (!realTables.TryGetValue((realPlatform, realSchema, realName), out var bucket))
                {
                    bucket = [];
                    realTables[(realPlatform, realSchema, realName)] = bucket;
                }

                bucket.Add((unit.Id, realDatabase));
            }
        }

        // Rebind write edges to stubs that now uniquely resolve, per referencing unit, grouping
        // the updates for one batched write.
        var updates = new List<(string Id, IDictionary<string, object?> Values)>();
        var edgeCount = 0;
        foreach (var unit in units)
        {
            if (unit.Kind != CodeUnitKind.ETL || string.IsNullOrEmpty(unit.Id))
            {
                continue;
            }

            // Only fields that actually changed go into the update, so an ETL unit whose edges all
            // stay put produces no entry.
            var values = new Dictionary<string, object?>();
            var rebound = 0;
            foreach (var parts in unit.Parts ?? [])
            {
                rebound += Rebind(parts.Dependencies, stubIdentities, realTables);
            }

            if (rebound > 0)
            {
                // The whole parts list is written back because Rebind mutated the dependencies
                // inside it in place.
                values["parts"] = unit.Parts;
            }

            var unitRebound = Rebind(unit.Dependencies, stubIdentities, realTables);
            if (unitRebound > 0)
            {
                values["dependencies.dependsOn"] = unit.Dependencies?.DependsOn;
            }

            if (values.Count > 0)
            {
                updates.Add((unit.Id, values));
                // Counts resolved edges, including ones later merged into an existing edge, so it
                // can exceed the number of edges that remain.
                edgeCount += rebound + unitRebound;
            }
        }

        return new WriteEdgeRebindPlan(updates, edgeCount);
    }

    /// <summary>
    /// Resolves the rebindable write edges of a dependencies record IN PLACE and returns
    /// the number of edges resolved.
    /// </summary>
    private int Rebind(
        Dependencies? dependencies,
        IReadOnlyDictionary<string, (SourcePlatform? Platform, string Schema, string Name, string? Database)> stubs,
        IReadOnlyDictionary<(SourcePlatform? Platform, string Schema, string Name), List<(string Id, string Database)>>
        realTables
    )
    {
        var dependsOn = dependencies?.DependsOn;
        if (dependsOn == null)
        {
            return 0;
        }

        // Edges resolved in this pass are tracked by reference, so the rebuild below can merge
        // duplicates into them.
        var rebound = new HashSet<Dependency>(ReferenceEqualityComparer.Instance);
        foreach (var dependency in dependsOn)
        {
            // Non-write edges and edges to ids that are not indexed stubs are never changed.
            if (string.IsNullOrEmpty(dependency.Id)
                || !Snowflake.SnowConvert.Databases.Abstractions.Models.Reports.RelationTypeClassifier.IsWriteOrStructuralWrite(dependency.RelationTypes)
                || !stubs.TryGetValue(dependency.Id, out var stub))
            {
                continue;
            }

            var realId = UniqueRealTable(stub, realTables);
            if (realId == null)
            {
                continue;
            }

            // Mutates the shared Dependency instance; the caller relies on this to write the
            // updated parts and dependencies.
            dependency.Id = realId;
            dependency.IsMissing = false;
            rebound.Add(dependency);
        }

        if (rebound.Count > 0)
        {
            // The list is rebuilt only when something changed, so untouched records keep their
            // original list instance.
            dependencies!.DependsOn = MergeRebound(dependsOn, rebound);
        }

        return rebound.Count;
    }

    /// <summary>
    /// Rebuilds the edges into a fresh list once at least one edge was resolved. A resolved edge
    /// whose id is already present is removed, and its relation types merge into the edge that
    /// holds that id.
    /// </summary>
    private static List<Dependency> MergeRebound(IEnumerable<Dependency> dependsOn, HashSet<Dependency> rebound)
    {
        var original = dependsOn.ToList();
        var firstPosition = new Dictionary<string, Dependency>(StringComparer.Ordinal);
        foreach (var dependency in original)
        {
            // Only edges that were not rebound seed the index, so a rebound edge merges into a
            // pre-existing edge with the same id wherever it sits in the list.
            if (!rebound.Contains(dependency) && !string.IsNullOrEmpty(dependency.Id))
            {
                firstPosition.TryAdd(dependency.Id, dependency);
            }
        }

        var merged = new List<Dependency>(original.Count);
        foreach (var dependency in original)
        {
            if (!rebound.Contains(dependency) || string.IsNullOrEmpty(dependency.Id))
            {
                merged.Add(dependency);
            }
            else if (firstPosition.TryGetValue(dependency.Id, out var first))
            {
                // Relation types are unioned case-insensitively, so "WRITE" and "write" collapse
                // into one entry and the pre-existing edge keeps its position.
                first.RelationTypes = (first.RelationTypes ?? [])
                    .Union(dependency.RelationTypes ?? [], StringComparer.OrdinalIgnoreCase)
                    .ToList();
            }
            else
            {
                // The first rebound edge for a new id is kept and registered, so later rebound
                // edges with that id merge into it instead of duplicating it.
                firstPosition[dependency.Id] = dependency;
                merged.Add(dependency);
            }
        }

        return merged;
    }

    /// <summary>
    /// Resolves the stub identity to the single real table with a compatible database, or
    /// <c>null</c> when there is none or more than one.
    /// </summary>
    private string? UniqueRealTable(
        (SourcePlatform? Platform, string Schema, string Name, string? Database) stub,
        IReadOnlyDictionary<(SourcePlatform? Platform, string Schema, string Name), List<(string Id, string Database)>>
        realTables
    )
    {
        if (!realTables.TryGetValue((stub.Platform, stub.Schema, stub.Name), out var bucket))
        {
            return null;
        }

        string? resolved = null;
        foreach (var candidate in bucket)
        {
            // A null or differing stub database may still be compatible; the rule lives in
            // DatabasesCompatible, and incompatible candidates do not count toward ambiguity.
            if (!identity.DatabasesCompatible(stub.Database, candidate.Database))
            {
                continue;
            }

            // A second compatible candidate makes the match ambiguous, so the edge is left as it
            // is.
            if (resolved != null)
            {
                return null;
            }

            resolved = candidate.Id;
        }

        return resolved;
    }

    /// <summary>
    /// Only database-object units whose source type is Table qualify; views and other objects never
    /// become targets.
    /// </summary>
    private static bool IsRealTable(CodeUnit unit) =>
        unit.Kind == CodeUnitKind.DatabaseObject && unit.Source?.ObjectType == ObjectType.Table;
}

/// <summary>
/// The code unit updates that rebind write edges onto real table units, plus how many write
/// edges they resolve. An empty plan writes nothing.
/// </summary>
internal readonly record struct WriteEdgeRebindPlan(
    IReadOnlyList<(string Id, IDictionary<string, object?> Values)> Updates,
    int EdgeCount);

/// <summary>
/// Rebinds ETL write edges from missing stubs onto the real table units in the code unit
/// registry; never touches other units.
/// </summary>
public sealed class WriteEdgeRealUnitBindingService : IWriteEdgeRealUnitBindingService
{
    private readonly ILogger<WriteEdgeRealUnitBindingService> logger;
    private readonly ICodeUnitRegistryProvider registryProvider;
    private readonly WriteEdgeRealUnitBinder binder;

    public WriteEdgeRealUnitBindingService(
        ICodeUnitRegistryProvider registryProvider,
        ILogger<WriteEdgeRealUnitBindingService> logger)
    {
        this.registryProvider = registryProvider;
        this.logger = logger;
        binder = new WriteEdgeRealUnitBinder();
    }

    public Result<int> Bind(string projectRoot)
    {
        if (!registryProvider.IsRegistryInitialized(projectRoot))
        {
            // A project without a registry is not an error; it simply has nothing to rebind.
            return Result<int>.Success(0);
        }

        if (!registryProvider.FindAll(projectRoot).TryRead(out var units, out var error))
        {
            return Result<int>.Failure(error);
        }

        return Bind(projectRoot, units);
    }

    /// <inheritdoc />
    public Result<int> Bind(string projectRoot, IReadOnlyList<CodeUnit> units)
    {
        var plan = binder.Plan(units);
        // An empty plan skips the registry write entirely.
        if (plan.Updates.Count == 0)
        {
            return Result<int>.Success(0);
        }

        // Ids came from this same inventory one call earlier, so no checksum is verified.
        if (!registryProvider.UpdateBatch(
                projectRoot,
                plan.Updates,
                new WriteOptions { ChecksumMode = ChecksumMode.None }).TryRead(out var batch, out var error))
        {
            return Result<int>.Failure(error);
        }

        // A partial batch failure fails the whole call even though other updates may already be
        // saved; every failure is logged, and the first is reported as a sample.
        if (batch.Failed.Count > 0)
        {
            foreach (var failure in batch.Failed)
            {
                logger.LogError(
                    "Write-edge binding could not update code unit {CodeUnitId} in {ProjectRoot}: {Reason}",
                    failure.Id,
                    projectRoot,
                    failure.Error?.Message);
            }

            var sample = batch.Failed[0];
            return Result<int>.Failure(
                "CRG1013",
                ("ProjectRoot", projectRoot),
                ("FailedCount", batch.Failed.Count),
                ("CodeUnitId", sample.Id ?? string.Empty),
                ("Reason", sample.Error?.Message ?? string.Empty));
        }

        logger.LogInformation(
            "Rebound {Count} ETL write edge(s) from missing stubs onto the real table unit in {ProjectRoot}",
            plan.EdgeCount,
            projectRoot);

        // Returns resolved edges, not updated units; for example two units with three edges each
        // give 6.
        return Result<int>.Success(plan.EdgeCount);
    }
}
