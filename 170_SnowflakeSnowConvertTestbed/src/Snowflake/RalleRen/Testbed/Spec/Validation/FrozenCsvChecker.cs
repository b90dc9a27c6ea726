using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Validation;

/// <summary>
/// Checks generated testbed files that may be out of sync with the spec.
///
/// Extending the spec (constraints, relations) never deletes files that an earlier
/// generation wrote, so those files can describe a history the system could not have
/// produced anymore. Every other condition the validator reports comes from comparing two
/// states; the one condition that reads the spec against files found on disk lives here,
/// because it needs the same two generation passes over file contents.
/// </summary>
internal static class FrozenCsvChecker
{
    // Shares the "unsatisfied" namespaces with UnsatisfiedConstraintCollector: a frozen
    // file is a constraint the spec can no longer be satisfied with.
    private const string IdPrefix = "unsatisfied";

    /// <summary>
    /// The project root: the parent of the workspace directory, which is where the
    /// relative frozen paths in the testbed state resolve from.
    /// </summary>
    internal static string ProjectRootOf(IFileSystem fileSystem, string workspace) =>
        fileSystem.DirectoryInfo.New(workspace).Parent?.FullName ?? workspace;

    /// <summary>
    /// Every accepted issue the frozen CSVs raise against the spec's current tables,
    /// foreign keys and temporal alignments, in the same one-block-per-finding shape the
    /// rest of <see cref="UnsatisfiedConstraintCollector"/> emits.
    /// </summary>
    internal static async Task<IReadOnlyList<UnsatisfiedConstraintIssue>> CheckAsync(
        IFileSystem fileSystem,
        string workspace,
        TestbedState state,
        CancellationToken cancellationToken)
    {
        // The same generated-column exclusion the testbed generator applies, so that every
        // count and every violation named below is on the columns the tool keeps.
        TestbedState generated = new ComputedColumnExclusion().Apply(state).State;

        // Frozen paths are relative to the project root, not the workspace, so both are resolved
        // here before reading; the exclusion-applied state decides which columns each file is read
        // against.
        IReadOnlyList<FrozenTableData> frozen = await FrozenCsvLocator.ReadAllAsync(
            fileSystem,
            ProjectRootOf(fileSystem, workspace),
            generated,
            cancellationToken);
        // With no frozen files there is nothing to compare against, so the foreign-key plan is
        // never built.
        if (frozen.Count == 0)
        {
            return [];
        }

        var issues = new List<UnsatisfiedConstraintIssue>();
        // Key findings come before temporal ones, so the list reads foreign keys first, then
        // alignments in the order the frozen tables were found.
        AppendKeyIssues(issues, generated, frozen);

        foreach (FrozenTableData frozenTable in frozen)
        {
            foreach (TemporalAlignmentState alignment in frozenTable.Table.TemporalAlignments)
            {
                // A null count (unknown column or no cells) and a count with zero reversed rows
                // both raise nothing here; only rows actually out of order do.
                if (TemporalViolations(frozenTable, alignment) is { Reversed: > 0 } violations)
                {
                    issues.Add(new UnsatisfiedConstraintIssue
                    {
                        Id = IssueId.Compose(
                            IdPrefix,
                            "frozen_temporal_alignment_violated",
                            frozenTable.Table.Object,
                            alignment.ColumnDeb,
                            alignment.ColumnFin),
                        Object = frozenTable.Table.Object,
                        Table = frozenTable.Table.Object,
                        Column = alignment.ColumnDeb,
                        Kind = "frozen_temporal_alignment_violated",
                        Detail = violations.Describe(frozenTable.Table.Object, alignment),
                    });
                }
            }
        }

        return issues;
    }

    /// <summary>
    /// The warnings a scoped generate prints about accepted temporal alignments whose
    /// table is frozen on disk: instead of the old "check its frozen file by hand" hint,
    /// the warning already says whether that file satisfies the alignment (and, when it
    /// does, how many rows it carries that a regenerated table would move).
    /// </summary>
    internal static async Task<IReadOnlyList<string>> TemporalAlignmentWarningsAsync(
        IFileSystem fileSystem,
        string workspace,
        TestbedState state,
        IEnumerable<TemporalAlignmentEntry> accepted,
        CancellationToken cancellationToken)
    {
        // Unlike CheckAsync, this reads only the frozen files of tables named by accepted
        // alignments, one at a time.
        string projectRoot = ProjectRootOf(fileSystem, workspace);
        TestbedState generated = new ComputedColumnExclusion().Apply(state).State;
        IReadOnlyDictionary<string, string> fileNames = FrozenCsvLocator.CsvFileNames(generated);

        var warnings = new List<string>();
        foreach (TemporalAlignmentEntry entry in accepted)
        {
            // Entry tables are matched case-insensitively; an entry whose table is not in the
            // spec, has no frozen file, or whose file fails to read produces no warning.
            TestbedTableState? table = generated.Tables.FirstOrDefault(
                t => string.Equals(t.Object, entry.Table, StringComparison.OrdinalIgnoreCase));
            string? path = table is null
                ? null
                : FrozenCsvLocator.FrozenCsvPath(fileSystem, projectRoot, table, fileNames);
            FrozenTableData? frozenTable = path is null
                ? null
                : (await FrozenTableReader.ReadAsync(fileSystem, table!, path, cancellationToken)) is { Ok: true } result
                    ? result.Data
                    : null;
            if (frozenTable is null)
            {
                continue;
            }

            // A bare alignment built from the entry, because accepted entries need not yet appear
            // on the table's own alignment list.
            var alignment = new TemporalAlignmentState { ColumnDeb = entry.ColumnDeb, ColumnFin = entry.ColumnFin, MustSpan = entry.MustSpan };
            // Any non-null count warns: reversed rows get the same text as the checker's issue,
            // otherwise the message confirms the file already satisfies the alignment, e.g. "none
            // of its 40 row(s)".
            if (TemporalViolations(frozenTable, alignment) is { Rows: var totalRows } counts)
            {
                warnings.Add(
                    "temporal_alignment: " + (counts.Reversed > 0
                        ? counts.Describe(table!.Object, alignment)
                        : $"'{table!.Object}' is already frozen on disk, so a scoped generate will not apply {entry.ColumnDeb} -> {entry.ColumnFin} to it, but none of its {totalRows} row(s) has " +
                        $"'{entry.ColumnFin}' before '{entry.ColumnDeb}': its rows already satisfy the alignment."));
            }
        }

        return warnings;
    }

    /// <summary>
    /// Appends the key finding reachable from frozen files: frozen parents whose key
    /// sample cannot cover a bigger run's children.
    /// </summary>
    private static void AppendKeyIssues(
        List<UnsatisfiedConstraintIssue> issues,
        TestbedState state,
        IReadOnlyList<FrozenTableData> frozenTables)
    {
        // Frozen and fresh names are disjoint: a table counts as fresh only when it is a real
        // TABLE with no frozen file, so views never appear as fresh children.
        var frozenNames = new HashSet<string>(frozenTables.Select(frozen => frozen.Table.Object), StringComparer.OrdinalIgnoreCase);
        var freshTableNames = new HashSet<string>(
            state.Tables
                .Where(table => string.Equals(table.ObjectType, "TABLE", StringComparison.OrdinalIgnoreCase))
                .Select(table => table.Object)
                .Where(name => !frozenNames.Contains(name)),
            StringComparer.OrdinalIgnoreCase);

        // Recomputed in memory exactly as a full generate would: which target columns the
        // spec's foreign keys write, per parent table.
        var pool = new FkPool(null);
        // Plan must run before frozen contributions are added, so the gaps compare the spec's
        // planned key demand with what the frozen parents actually hold.
        ForeignKeyPlan plan = TestbedGenerator.BuildForeignKeyPlan(state, pool);
        plan.Plan();
        foreach (FrozenTableData frozen in frozenTables)
        {
            plan.AddFrozenParentContributions(frozen);
        }

        foreach (ForeignKeyPlan.FrozenCoverageGap gap in plan.FrozenCoverageGaps(freshTableNames, frozenNames))
        {
            issues.Add(new UnsatisfiedConstraintIssue
            {
                Id = IssueId.Compose(IdPrefix, "frozen_parent_keys_unusable", gap.Child, string.Join("+", gap.ChildColumns), gap.ParentTable),
                Object = gap.Child,
                Table = gap.ParentTable,
                Column = string.Join("+", gap.ParentColumns),
                Kind = "frozen_parent_keys_unusable",
                Detail = gap.Detail,
            });
        }

    }

    /// <summary>
    /// The rows a temporal alignment would move: <c>Reversed</c> of <c>Rows</c> rows hold
    /// the alignment's right-hand column before its left-hand one. Null when either
    /// timestamp column is unknown or has no cells in the frozen file; rows with an
    /// unparseable date are not counted as reversed.
    /// </summary>
    internal static TemporalViolationCount? TemporalViolations(FrozenTableData frozen, TemporalAlignmentState alignment)
    {
        ColumnState? left = frozen.Table.FindColumn(alignment.ColumnDeb);
        ColumnState? right = frozen.Table.FindColumn(alignment.ColumnFin);
        // Cells are looked up under the spec's column names, so alignment column names resolve
        // through FindColumn first.
        if (left is null || right is null
            || !frozen.RawColumns.TryGetValue(left.Name, out object[]? leftCells)
            || !frozen.RawColumns.TryGetValue(right.Name, out object[]? rightCells))
        {
            return null;
        }

        int reversed = 0;
        // RowCount bounds the loop; both cell arrays are assumed to hold at least that many
        // entries.
        for (int row = 0; row < frozen.RowCount; row++)
        {
            // A row counts only when both cells parse; equal timestamps are not reversed, only a
            // strictly earlier end.
            if (TryParse(leftCells[row], out DateTime before)
                && TryParse(rightCells[row], out DateTime after)
                && after < before)
            {
                reversed++;
            }
        }

        return new TemporalViolationCount(reversed, frozen.RowCount);
    }

    /// <summary>
    /// Non-string cells fail the cast and parse as false. Timestamps without an offset are read as
    /// UTC and all are normalized to UTC, so comparisons are not skewed by the local time zone.
    /// </summary>
    private static bool TryParse(object? cell, out DateTime value) =>
        DateTime.TryParse(
            cell as string,
            CultureInfo.InvariantCulture,
            DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal,
            out value);

    /// <summary>
    /// What a temporal alignment says about a frozen table's rows: how many hold its
    /// right-hand timestamp before its left-hand one, out of how many rows in total.
    /// </summary>
    internal readonly record struct TemporalViolationCount(int Reversed, int Rows)
    {
        internal string Describe(string table, TemporalAlignmentState alignment) =>
            $"'{table}' is already frozen on disk, and {Reversed} of its {Rows} row(s) have '{alignment.ColumnFin}' " +
            $"before '{alignment.ColumnDeb}', breaking its temporal alignment. A scoped generate never rewrites a " +
            "frozen table: delete its CSV and generate it again to apply the alignment.";
    }
}
