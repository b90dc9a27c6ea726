/*
 * Works out which tables a scoped testbed generation covers and checks that generating them fits
 * with tables that already have CSVs (the frozen tables). Requests are first resolved to canonical
 * table objects. The scope is then widened through clusters, foreign-key and row-scoped join
 * ancestors, temporal window parents and correlated groups. Validation runs these checks:
 * correlated-group coupling, temporal windows, derived keys and foreign-key coverage from frozen
 * rows; CoverFrozenBranches can append rows to frozen tables. Table-name sets compare
 * case-insensitively. Every coverage failure is TBD0027 and carries MissingParentCsvPhrase where a
 * parent lacks rows, which WithStrayCsvHint matches on to add rename hints.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

public sealed partial class TestbedGenerator
{
    /// <summary>
    /// Yields at most one warning, and only when enumerated. It warns only when no dialect is set
    /// and at least one column of a selected table has a zone-class semantic type.
    /// </summary>
    private static IEnumerable<string> TimeZoneDialectWarnings(
        IReadOnlyList<TestbedTableState> selectedTables,
        SourceDialect? dialect
    )
    {
        var hasZoneColumns = selectedTables.Any(table => table.Columns.Any(column =>
            TimeZoneNameCatalog.IsZoneClass(column.SemanticType)));

        if (!dialect.HasValue && hasZoneColumns)
        {
            yield return "No source dialect is set, so time-zone columns default to IANA names, which "
                + "SQL Server and Azure Synapse reject in AT TIME ZONE; set the project's source "
                + "dialect before generating.";
        }
    }

    /// <summary>
    /// A null request list means an unscoped run and succeeds with a null set. An empty list is a
    /// TBD0017 failure instead. Each request is resolved, and the first failure returns its error
    /// unchanged. The set stores canonical object names, so two spellings of the same table
    /// collapse into one entry.
    /// </summary>
    private static Result<HashSet<string>?> ResolveTableScope(
        TestbedState state,
        IReadOnlyCollection<string>? objectRequests
    )
    {
        if (objectRequests is null)
        {
            return Result<HashSet<string>?>.Success(null);
        }

        if (objectRequests.Count == 0)
        {
            return Result<HashSet<string>?>.Failure(
                "TBD0017",
                "Scoped testbed generate received no table objects."
            );
        }

        var tableNames = new HashSet<string>(
            StringComparer.OrdinalIgnoreCase
        );

        foreach (var request in objectRequests)
        {
            var requestedTable = ResolveRequestedTable(state, request);
            if (!requestedTable.Ok)
            {
                return Result<HashSet<string>?>.Failure(
                    requestedTable.Error!
                );
            }

            var clusters = state.Clusters;
            var canonicalTable = requestedTable.Data!;

            // Every table is expected to belong to a cluster.
            var containingCluster =
                clusters.FirstOrDefault(
                    candidate => candidate.Members.Contains(
                        canonicalTable.Object,
                        StringComparer.OrdinalIgnoreCase
                    )
                );
            // A resolved table outside every cluster fails with TBD0005 here, whereas
            // ClusterTableNames simply skips such a table.
            if (containingCluster is null)
            {
                return Result<HashSet<string>?>.Failure(
                    "TBD0005",
                    $"Compiled testbed state has no cluster containing table "
                    + $"'{canonicalTable.Object}'."
                );
            }

            tableNames.Add(canonicalTable.Object);
        }

        return Result<HashSet<string>?>.Success(tableNames);
    }

    /// <summary>
    /// Every cluster that contains a requested table, unioned with the requested
    /// tables themselves and their referential ancestors.
    /// </summary>
    private static HashSet<string> FreezeCandidateNames(
        TestbedState state,
        IReadOnlySet<string> requestedTables
    )
    {
        // The cluster expansion already includes the requested tables themselves, which the
        // ancestor set below does not add.
        var names = ClusterTableNames(state, requestedTables);

        // Referential-ancestor closure over FK parent and row-scoped join parent names.
        names.UnionWith(
            ForeignKeyAncestorNames(state, requestedTables)
        );

        return names;
    }

    /// <summary>
    /// The requested tables together with the tables they read: referential ancestors,
    /// temporal window parents and the other members of their correlated groups.
    /// </summary>
    private static HashSet<string> TablesTheScopeReads(
        TestbedState state,
        IReadOnlySet<string> requestedTables
    )
    {
        // The requested tables are seeded first because ForeignKeyAncestorNames returns only the
        // parents it reaches, not its starting names.
        var names = new HashSet<string>(requestedTables, StringComparer.OrdinalIgnoreCase);
        names.UnionWith(ForeignKeyAncestorNames(state, requestedTables));

        // The parent of a temporal window whose child is requested.
        names.UnionWith(state.TemporalWindowBindings
            .Where(binding => requestedTables.Contains(binding.ChildTable))
            .Select(binding => binding.ParentTable));

        // Every member of a correlated group that holds a requested table.
        names.UnionWith(state.CorrelatedGroups
            .Where(group => group.Tables.Any(member => requestedTables.Contains(member.Table)))
            .SelectMany(group => group.Tables.Select(member => member.Table)));

        return names;
    }

    /// <summary>
    /// Breadth-first walk over foreign-key and row-scoped join parents. Example: requested
    /// {ORDERS}, where ORDERS has parent CUSTOMERS and CUSTOMERS has parent REGION, gives
    /// {CUSTOMERS, REGION}. A starting table appears in the result only if another table reaches it
    /// as a parent.
    /// </summary>
    private static HashSet<string> ForeignKeyAncestorNames(
        TestbedState state,
        IReadOnlySet<string> requestedTables
    )
    {
        // Index of TABLE-type objects only. If two objects share a name up to case, the first one
        // wins.
        var tables = state.Tables
            .Where(table => string.Equals(table.ObjectType, "TABLE", StringComparison.OrdinalIgnoreCase))
            .GroupBy(table => table.Object, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(
                group => group.Key,
                group => group.First(),
                StringComparer.OrdinalIgnoreCase);
        var expanded = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var queue = new Queue<string>(requestedTables);
        while (queue.TryDequeue(out var objectName))
        {
            // Names that are not TABLE objects in the state, such as views or unknown names, are
            // skipped without error.
            if (!tables.TryGetValue(objectName, out var table))
            {
                continue;
            }

            foreach (var parent in FkParents(table)
                .Concat(table.RowScopedJoinParentNames())
            )
            {
                // Add returning false stops already-seen parents from being queued again, so
                // cycles end. Parents that are not known tables are dropped.
                if (tables.ContainsKey(parent) && expanded.Add(parent))
                {
                    queue.Enqueue(parent);
                }
            }
        }

        return expanded;
    }

    private static HashSet<string> ClusterTableNames(
        TestbedState state,
        IReadOnlySet<string> requestedTables
    )
    {
        // Known tables filter cluster members so that non-table members never enter the selection.
        var knownTables = new HashSet<string>(
            state.Tables
                .Where(table => string.Equals(
                    table.ObjectType,
                    "TABLE",
                    StringComparison.OrdinalIgnoreCase))
                .Select(table => table.Object),
            StringComparer.OrdinalIgnoreCase);
        var selected = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var requested in requestedTables)
        {
            // A requested name is kept even when no cluster holds it or it is not a known table.
            selected.Add(requested);

            // Only the first cluster containing the table is expanded.
            var containingCluster = state.Clusters.FirstOrDefault(candidate =>
                candidate.Members.Contains(requested, StringComparer.OrdinalIgnoreCase));

            if (containingCluster is null)
            {
                continue;
            }

            foreach (var member in containingCluster.Members.Where(knownTables.Contains))
            {
                selected.Add(member);
            }
        }

        return selected;
    }

    /// <summary>
    /// Tries an exact lookup first, which must be a TABLE object. If that fails, it compares the
    /// normalized request against each table's normalized object name. One match succeeds. Several
    /// matches fail with TBD0005 and list the candidates. No match fails with TBD0017.
    /// </summary>
    private static Result<TestbedTableState> ResolveRequestedTable(
        TestbedState state,
        string request
    )
    {
        if (
            state.FindObject(request) is TestbedTableState directMatch &&
            string.Equals(directMatch.ObjectType, "TABLE", StringComparison.OrdinalIgnoreCase)
        )
        {
            return Result<TestbedTableState>.Success(directMatch);
        }

        var normalizedRequest = IdentifierNormalizer.StripQualifiedName(request);
        var matches = state.Tables
            .Where(table =>
                string.Equals(table.ObjectType, "TABLE", StringComparison.OrdinalIgnoreCase) &&
                string.Equals(
                    IdentifierNormalizer.StripQualifiedName(table.Object),
                    normalizedRequest,
                    StringComparison.OrdinalIgnoreCase
                )
            )
            .ToList();

        return matches.Count switch
        {
            1 => Result<TestbedTableState>.Success(matches[0]),
            > 1 => Result<TestbedTableState>.Failure(
                "TBD0005",
                $"Table request '{request}' is ambiguous after identifier normalization: "
                + string.Join(", ", matches.Select(table => $"'{table.Object}'"))
            ),
            _ => Result<TestbedTableState>.Failure(
                "TBD0017",
                $"No table in the testbed state matched '{request}' by fully-qualified object name or code_unit_id."
            ),
        };
    }

    /// <summary>
    /// The coupling check runs only for incremental runs with something to generate, and its
    /// failure is returned before frozen coverage is checked. Frozen coverage is checked in every
    /// case that gets past it.
    /// </summary>
    private static Result ValidateIncrementalScope(
        TestbedState state,
        IReadOnlySet<string> tablesToGenerate,
        IReadOnlyList<FrozenTableData> frozenTables,
        int seed,
        bool incremental
    )
    {
        if (incremental && tablesToGenerate.Count > 0)
        {
            var couplingCheck = ValidateUngeneratedCoupling(
                state,
                tablesToGenerate,
                frozenTables,
                seed
            );
            if (!couplingCheck.Ok)
            {
                return couplingCheck;
            }
        }

        return ValidateFrozenCoverage(state, frozenTables, tablesToGenerate);
    }

    /// <summary>
    /// Appends rows to every frozen table with uncovered branches, then re-derives the
    /// coverage verdict. A frozen table with no branch gap passes through untouched.
    /// A branch that could not be placed is passed to the verdict as unplaced and
    /// reported as a warning.
    /// </summary>
    private static Result<FrozenBranchOutcome> CoverFrozenBranches(
        TestbedState state,
        IReadOnlyList<FrozenTableData> frozenTables,
        GenerationManifest? previousManifest,
        int seed,
        LikeSyntax likeSyntax
    )
    {
        // The gate runs twice. The first pass has no unplaced map and finds the branch gaps. The
        // second runs after rows are appended, with the branch ids that could not be placed.
        var coverageGate = new FrozenBranchCoverageGate();
        var initial = coverageGate.Check(
            state,
            frozenTables,
            previousManifest,
            seed,
            likeSyntax,
            null
        );

        // With nothing uncovered, the input tables and the first verdict's credits pass through,
        // with no outranked tables and no warnings.
        if (initial.Uncovered.Count == 0)
        {
            return Result<FrozenBranchOutcome>.Success(
                new FrozenBranchOutcome(frozenTables, [], initial.Credits, [])
            );
        }

        var index = new BranchPredicateIndex(state);
        var outrankedTables = new List<string>();
        var unplacedWarnings = new List<string>();
        var placementsLeftUnplaced = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
        // The output keeps the order of frozenTables, swapping in appended versions where rows
        // were added.
        var coveredTables = new List<FrozenTableData>(frozenTables.Count);

        foreach (var frozenTable in frozenTables)
        {
            if (!initial.Uncovered.TryGetValue(
                frozenTable.Table.Object,
                out var remaining
            ))
            {
                coveredTables.Add(frozenTable);
                continue;
            }

            // The original, unappended frozen list is passed as context for every table.
            var placement = FrozenTableAppender.Append(
                frozenTable,
                remaining,
                index,
                likeSyntax,
                frozenTables
            );

            coveredTables.Add(placement.Table);
            unplacedWarnings.AddRange(placement.Unplaced.Select(branch => branch.Warning()));
            // A table that was attempted gets an entry even when every branch was placed, as an
            // empty set. Branch ids compare case-sensitively.
            placementsLeftUnplaced[frozenTable.Table.Object] = new HashSet<string>(
                placement.Unplaced.Select(branch => branch.BranchId),
                StringComparer.Ordinal
            );

            // A table counts as outranked only when appending actually grew its row count.
            if (placement.Table.RowCount > frozenTable.RowCount)
            {
                outrankedTables.Add(frozenTable.Table.Object);
            }
        }

        var verdict = coverageGate.Check(
            state,
            coveredTables,
            previousManifest,
            seed,
            likeSyntax,
            placementsLeftUnplaced
        );

        // Always succeeds; the credits come from the second gate check, not the first.
        return Result<FrozenBranchOutcome>.Success(new FrozenBranchOutcome(
            coveredTables,
            outrankedTables,
            verdict.Credits,
            unplacedWarnings
        ));
    }

    /// <summary>
    /// Checks, in order: correlated-group coupling gaps, then temporal window parents, then
    /// foreign-key and row-scoped join parents. The first problem found is returned. A parent has
    /// rows when it is either generated now or frozen. Parents that are not TABLE objects in the
    /// state are ignored.
    /// </summary>
    private static Result ValidateUngeneratedCoupling(
        TestbedState state,
        IReadOnlySet<string> tablesToGenerate,
        IReadOnlyList<FrozenTableData> frozenTables,
        int seed
    )
    {
        var frozenNames = new HashSet<string>(
            frozenTables.Select(frozen => frozen.Table.Object),
            StringComparer.OrdinalIgnoreCase
        );
        var tablesInState = new HashSet<string>(
            state.Tables
                .Where(table => string.Equals(table.ObjectType, "TABLE", StringComparison.OrdinalIgnoreCase))
                .Select(table => table.Object),
            StringComparer.OrdinalIgnoreCase
        );

        var couplingGap = CorrelatedGroupSplitter.FindCouplingGap(
            state,
            tablesToGenerate,
            frozenNames,
            seed
        );
        if (couplingGap is not null)
        {
            return CoverageFailure(couplingGap);
        }

        var window = state.TemporalWindowBindings
            .FirstOrDefault(binding =>
                tablesToGenerate.Contains(binding.ChildTable) &&
                tablesInState.Contains(binding.ParentTable) &&
                !HasRows(binding.ParentTable));

        if (window is not null)
        {
            return CoverageFailure(
                $"Temporal window '{window.BindingId}' needs parent '{window.ParentTable}', "
                + $"{MissingParentCsvPhrase}; generate that table first."
            );
        }

        foreach (var table in state.Tables.Where(table => tablesToGenerate.Contains(table.Object)))
        {
            foreach (var parent in FkParents(table)
                .Concat(table.RowScopedJoinParentNames())
            )
            {
                if (tablesInState.Contains(parent) && !HasRows(parent))
                {
                    return CoverageFailure(
                        $"Table '{table.Object}' references '{parent}', {MissingParentCsvPhrase}; "
                        + $"generate '{parent}' first."
                    );
                }
            }
        }

        return Result.Success();

        // Local helper shared by the window and parent checks; it captures both name sets.
        bool HasRows(string name) =>
            tablesToGenerate.Contains(name) || frozenNames.Contains(name);
    }

    /// <summary>
    /// Parent names are normalized, deduplicated case-insensitively and sorted, so the list does
    /// not depend on the order in which foreign keys are declared.
    /// </summary>
    private static IReadOnlyList<string> FkParentManifestNames(TestbedTableState child) =>
    [
        .. FkParents(child)
            .Select(IdentifierNormalizer.StripQualifiedName)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderBy(name => name, StringComparer.OrdinalIgnoreCase)
    ];

    /// <summary>
    /// The foreign-key parent names of a child table.
    /// </summary>
    private static IEnumerable<string> FkParents(TestbedTableState child) =>
        child.ForeignKeyParentNames();

    private static Result ValidateFrozenCoverage(
        TestbedState state,
        IReadOnlyList<FrozenTableData> frozenTables,
        IReadOnlySet<string> tablesToGenerate
    )
    {
        // With no frozen tables or nothing to generate, there is nothing to reconcile.
        if (frozenTables.Count == 0 || tablesToGenerate.Count == 0)
        {
            return Result.Success();
        }

        var frozenNames = new HashSet<string>(
            frozenTables.Select(frozen => frozen.Table.Object),
            StringComparer.OrdinalIgnoreCase
        );

        // A temporal window whose parent is frozen but whose child is generated now fails
        // outright, even if the parent's CSV exists.
        var window = state.TemporalWindowBindings
            .FirstOrDefault(binding =>
                frozenNames.Contains(binding.ParentTable) &&
                tablesToGenerate.Contains(binding.ChildTable));

        if (window is not null)
        {
            return CoverageFailure(
                $"Temporal window '{window.BindingId}' needs indexes from immutable parent "
                + $"'{window.ParentTable}'; frozen-window hydration is not available."
            );
        }

        // A derived key whose table already has a CSV cannot hold keys computed
        // from a source table that is generated now.
        var derivedKey = (state.DerivedKeys ?? Array.Empty<DerivedKeyState>())
            .FirstOrDefault(key =>
                frozenNames.Contains(key.Table) &&
                tablesToGenerate.Contains(key.SourceTable));

        if (derivedKey is not null)
        {
            return CoverageFailure(
                $"Derived ETL key {derivedKey.Table}.{derivedKey.Column} holds the keys computed "
                + $"from '{derivedKey.SourceTable}', but '{derivedKey.Table}' already has a CSV; "
                + $"generating '{derivedKey.SourceTable}' now would compute keys it does not hold. "
                + $"Delete that CSV to generate both together."
            );
        }

        // The foreign-key plan is built and planned over the whole state first; the frozen rows
        // are then folded in, and only after that is a gap sought among the tables being
        // generated.
        var pool = new FkPool(null);
        var plan = BuildForeignKeyPlan(state, pool);
        plan.Plan();

        // Fold the frozen tables' rows in as parent contributions before looking for a gap.
        foreach (var frozen in frozenTables)
        {
            plan.AddFrozenParentContributions(frozen);
        }

        var frozenParentGap = plan.FrozenCoverageGapFor(tablesToGenerate, frozenNames);
        return frozenParentGap is null ? Result.Success() : CoverageFailure(frozenParentGap);
    }

    /// <summary>
    /// Adds a rename hint to a <c>TBD0027</c> missing-parent failure for each stray CSV
    /// whose table the error names. Any other error passes through unchanged.
    /// </summary>
    internal static Result<GenerateSummary> WithStrayCsvHint(
        Error error,
        IReadOnlyList<StrayTableCsv> strayCsvs
    )
    {
        // Only TBD0027 failures can get hints; any other error is rewrapped as-is.
        if (!string.Equals(error.Code, "TBD0027", StringComparison.Ordinal))
        {
            return Result<GenerateSummary>.Failure(error);
        }

        // A stray CSV earns a hint when its quoted table name appears anywhere in the message and
        // the missing-parent phrase is present. Example: "Table 'A' references 'B', …" together
        // with a stray CSV for B appends a rename hint for B.
        var rescueHints = strayCsvs
            .Where(stray => error.Message.Contains($"'{stray.TableObject}'", StringComparison.Ordinal)
                && error.Message.Contains(MissingParentCsvPhrase, StringComparison.Ordinal))
            .Select(stray => $"A CSV for '{stray.TableObject}' is in its testbed folder under another name: "
                + $"'{stray.RelativePath}'; rename it to '{stray.ExpectedFileName}'.")
            .ToArray();

        return rescueHints.Length == 0
            ? Result<GenerateSummary>.Failure(error)
            : Result<GenerateSummary>.Failure(
                error.Code,
                $"{error.Message} {string.Join(" ", rescueHints)}"
            );
    }

    /// <summary>
    /// Every coverage failure shares this code and suffix, which is what WithStrayCsvHint keys on.
    /// </summary>
    private static Result CoverageFailure(string detail) =>
        Result.Failure(
            "TBD0027",
            $"{detail} Existing CSVs were not rewritten."
        );
}
