/*
 * A MessagePack-serialized record describing one table: its columns, keys, foreign keys, indexes,
 * constraint metadata, source and target names, ETL read/write flags and optional file or document
 * layouts. It also answers questions about that data. Identifier comparisons are case-insensitive,
 * and some helpers first strip quoting with IdentifierNormalizer.StripPart while others compare
 * raw names. ExtractUnsolvedConstraints walks the foreign keys and then the columns, and yields
 * constraint requests. Each request carries an evidence path such as "foreign_keys[2]" or
 * "columns[4].check" that points back into those lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using Snowflake.SnowConvert.Testbed.Emit;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// Members are keyed by integer position, so changing a Key number changes the serialized layout,
/// and data written under the old numbering no longer maps to the same members.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record TestbedTableState : ITestbedObjectState
{
    [Key(0)]
    public string Object { get; init; } = string.Empty;

    [Key(1)]
    public string ObjectType { get; init; } = "TABLE";

    [Key(2)]
    public string Backend { get; init; } = string.Empty;

    [Key(3)]
    public int Seed { get; init; }

    [Key(4)]
    public int RowCount { get; init; }

    [Key(5)]
    public IReadOnlyList<string> PrimaryKey { get; init; } = [];

    [Key(6)]
    public IReadOnlyList<ColumnState> Columns { get; init; } = [];

    [Key(7)]
    public IReadOnlyList<ForeignKeyState> ForeignKeys { get; init; } = [];

    [Key(8)]
    public IReadOnlyList<string> Diagnostics { get; init; } = [];

    [Key(9)]
    public IReadOnlyList<ForeignKeyGroupState> ForeignKeyGroups { get; init; } = [];

    [Key(10)]
    public IReadOnlyList<CheckConstraintState> TableChecks { get; init; } = [];

    [Key(11)]
    public IReadOnlyList<TemporalAlignmentState> TemporalAlignments { get; init; } = [];

    [Key(12)]
    public IReadOnlyList<AntiJoinState> AntiJoins { get; init; } = [];

    /// <summary>
    /// CodeUnitId, ArtifactsPath and the other string and list members without an initializer stay
    /// null when not set, unlike the lists above, which default to empty.
    /// </summary>
    [Key(13)]
    public string CodeUnitId { get; init; }

    [Key(14)]
    public string ArtifactsPath { get; init; }

    // A MERGE key column and the one matched source column the target key round-trips through in the same MERGE ON list.
    [Key(15)]
    public IReadOnlyList<MergeKeyCorrelationState> MergeKeyCorrelations { get; init; } = [];

    // Restrictive parameter filters that pin a column to a declared value.
    [Key(16)]
    public IReadOnlyList<ParameterPinState> ParameterPins { get; init; } = [];

    // Plain CREATE INDEX declarations over one table.
    [Key(17)]
    public IReadOnlyList<IndexState> Indexes { get; init; } = [];

    // Combined composite-key byte usage for the whole table.
    [Key(18)]
    public IndexKeyByteBudgetState Budget { get; init; }

    // -- The source database/schema/name and the ETL target database/schema/name. ----
    [Key(19)]
    public string SourceDatabase { get; init; }

    [Key(20)]
    public string SourceSchema { get; init; }

    [Key(21)]
    public string SourceName { get; init; }

    [Key(22)]
    public string TargetDatabase { get; init; }

    [Key(23)]
    public string TargetSchema { get; init; }

    [Key(24)]
    public string TargetName { get; init; }

    [Key(25)]
    public bool WrittenByEtl { get; init; }

    [Key(26)]
    public bool ReadByEtl { get; init; }

    // True when the ETL writes this table and does not read it, and no HTTP answer calls are declared.
    [IgnoreMember]
    internal bool IsEtlLoadTarget => WrittenByEtl && !ReadByEtl && HttpAnswerCalls is null;

    /// <summary>
    /// Marked IgnoreMember, so it is not serialized, and a deserialized copy does not carry the
    /// computed columns set here.
    /// </summary>
    [IgnoreMember]
    internal IReadOnlyList<ColumnState> ComputedColumns { get; init; } = [];

    [Key(27)]
    public IReadOnlyList<AntiJoinProbeBindingState> ProbeAntiJoins { get; init; }

    [Key(28)]
    public IReadOnlyList<string> EtlOwnerArtifactsPaths { get; init; }

    /// <summary>
    /// Normalizes one declared owning-artifact path: backslashes to "/" and trailing "/" stripped.
    /// </summary>
    internal static string NormalizeOwnerArtifactsPath(string path)
    {
        // For example "out\\data\\//" becomes "out/data/". The loop then strips every trailing
        // slash, giving "out/data". A path made only of slashes ends up empty.
        path = path.Replace('\\', '/');
        while (path.EndsWith('/'))
        {
            path = path[..^1];
        }

        return path;
    }

    [Key(29)]
    public FlatFileLayoutState? FlatFile { get; init; }

    [Key(30)]
    public IReadOnlyList<FilteredUniqueState> FilteredUniques { get; init; }

    [Key(31)]
    public RowByteBudgetState? RowBudget { get; init; }

    [Key(32)]
    public ExcelFileLayoutState? ExcelFile { get; init; }

    [Key(33)]
    public JsonDocumentState? JsonDocument { get; init; }

    [Key(34)]
    public IReadOnlyList<string> HttpAnswerCalls { get; init; }

    [Key(35)]
    public IReadOnlyList<RowScopedJoinState> RowScopedJoins { get; init; }

    /// <summary>
    /// Pairs child and parent key columns by position and ignores any extra columns in the longer
    /// list. With child [A,B] and parent [X,Y], it tests A→X, then B→Y. One pair backed by a
    /// single-column foreign key or by a group is enough to return true. Empty lists return false.
    /// </summary>
    internal bool HasForeignKeyEdgeOnKeys(string parentTable, IReadOnlyList<string> childKeyColumns, IReadOnlyList<string> parentKeyColumns)
    {
        int pairCount = Math.Min(childKeyColumns.Count, parentKeyColumns.Count);
        for (int i = 0; i < pairCount; i++)
        {
            string childKey = childKeyColumns[i];
            string parentKey = parentKeyColumns[i];
            if (ForeignKeys.Any(fk => string.Equals(fk.Column, childKey, StringComparison.OrdinalIgnoreCase)
                && string.Equals(fk.ParentTable, parentTable, StringComparison.OrdinalIgnoreCase)
                && string.Equals(fk.ReferencedColumn, parentKey, StringComparison.OrdinalIgnoreCase)))
            {
                return true;
            }

            if (ForeignKeyGroups.Any(g => string.Equals(g.ParentTable, parentTable, StringComparison.OrdinalIgnoreCase)
                && HasAlignedGroupPair(g, childKey, parentKey)))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The match must sit at the same position in both group lists. For a group with child [A,B]
    /// and parent [X,Y], the pair (A,X) matches but (A,Y) does not.
    /// </summary>
    private static bool HasAlignedGroupPair(ForeignKeyGroupState group, string childKey, string parentKey)
    {
        int pairCount = Math.Min(group.ChildColumns.Count, group.ParentColumns.Count);
        for (int i = 0; i < pairCount; i++)
        {
            if (string.Equals(group.ChildColumns[i], childKey, StringComparison.OrdinalIgnoreCase)
                && string.Equals(group.ParentColumns[i], parentKey, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Compares raw names without stripping quotes, so a quoted and an unquoted spelling of the
    /// same column do not match here.
    /// </summary>
    internal bool IsForeignKeyChildColumn(string columnName)
    {
        return ForeignKeys.Any(fk => string.Equals(fk.Column, columnName, StringComparison.OrdinalIgnoreCase))
            || ForeignKeyGroups.Any(g => g.ChildColumns.Any(c => string.Equals(c, columnName, StringComparison.OrdinalIgnoreCase)));
    }

    /// <summary>
    /// Strips quoting from both sides before comparing. A column counts as a key if it is in the
    /// primary key, is declared or inferred unique, or is the only column of a unique index. A
    /// composite unique index does not qualify.
    /// </summary>
    internal bool IsKeyColumn(string columnName)
    {
        string name = IdentifierNormalizer.StripPart(columnName);

        bool MatchesName(string other) =>
            string.Equals(IdentifierNormalizer.StripPart(other), name, StringComparison.OrdinalIgnoreCase);

        if (PrimaryKey.Any(MatchesName))
        {
            return true;
        }

        ColumnState? column = FindColumnIgnoringQuotes(name);
        if (column is not null && (column.Unique || column.InferredUnique))
        {
            return true;
        }

        return Indexes.Any(index => index.IsUnique && index.Columns.Count == 1 && MatchesName(index.Columns[0]));
    }

    /// <summary>
    /// True only for a column that a single-column foreign key references from. The column must not
    /// also be a child in a foreign-key group, part of the primary key, or declared or inferred
    /// unique.
    /// </summary>
    internal bool CanPinForeignKeyValue(ColumnState column)
    {
        return ForeignKeys.Any(fk => string.Equals(fk.Column, column.Name, StringComparison.OrdinalIgnoreCase))
            && !ForeignKeyGroups.Any(g => g.ChildColumns.Contains(column.Name, StringComparer.OrdinalIgnoreCase))
            && !PrimaryKey.Contains(column.Name, StringComparer.OrdinalIgnoreCase)
            && !column.Unique
            && !column.InferredUnique;
    }

    /// <summary>
    /// Column order is ignored. The count check stops a superset from passing, but duplicates can
    /// mislead: primary key [A,B] against [A,A] fails because B is missing. An empty list on a
    /// table with no primary key returns true.
    /// </summary>
    internal bool IsWholePrimaryKey(IReadOnlyList<string> columns)
    {
        return columns.Count == PrimaryKey.Count
            && PrimaryKey.All(key => columns.Contains(key, StringComparer.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Broader than IsKeyColumn. Any unique index containing the column counts, including a
    /// composite one, as do identity and foreign-key child columns. Names are compared raw, without
    /// stripping quotes.
    /// </summary>
    internal bool IsKeyForeignKeyOrIdentity(ColumnState column)
    {
        return column.IsIdentity
            || column.Unique
            || column.InferredUnique
            || PrimaryKey.Contains(column.Name, StringComparer.OrdinalIgnoreCase)
            || Indexes.Any(index => index.IsUnique && index.Columns.Contains(column.Name, StringComparer.OrdinalIgnoreCase))
            || IsForeignKeyChildColumn(column.Name);
    }

    /// <summary>
    /// Returns the first case-insensitive match, or -1 when there is none. FindColumn relies on
    /// that -1 to return null.
    /// </summary>
    internal int FindColumnIndex(string columnName)
    {
        for (int i = 0; i < Columns.Count; i++)
        {
            if (StringComparer.OrdinalIgnoreCase.Equals(Columns[i].Name, columnName))
            {
                return i;
            }
        }

        return -1;
    }

    internal ColumnState? FindColumn(string columnName)
    {
        int index = FindColumnIndex(columnName);
        if (index < 0)
        {
            return null;
        }

        return Columns[index];
    }

    /// <summary>
    /// Strips quoting on both the argument and each column name, and returns the first match. The
    /// result is null when no column matches.
    /// </summary>
    internal ColumnState? FindColumnIgnoringQuotes(string columnName)
    {
        string bare = IdentifierNormalizer.StripPart(columnName);
        return Columns.FirstOrDefault(column =>
            StringComparer.OrdinalIgnoreCase.Equals(IdentifierNormalizer.StripPart(column.Name), bare));
    }

    /// <summary>
    /// TryAdd keeps the first index when names collide case-insensitively, which agrees with
    /// FindColumnIndex.
    /// </summary>
    internal Dictionary<string, int> ColumnIndexByName()
    {
        Dictionary<string, int> indexByName = new(Columns.Count, StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < Columns.Count; i++)
        {
            indexByName.TryAdd(Columns[i].Name, i);
        }

        return indexByName;
    }

    /// <summary>
    /// The index is the position in ForeignKeys, so evidence like "foreign_keys[0]" points at the
    /// first declared foreign key.
    /// </summary>
    internal static string ForeignKeyEvidence(int index) => $"foreign_keys[{index}]";

    /// <summary>
    /// A null RowScopedJoins is read as empty. Empty parent names and self-references to this table
    /// are dropped. Duplicates are not removed.
    /// </summary>
    public IEnumerable<string> RowScopedJoinParentNames()
    {
        return (RowScopedJoins ?? [])
            .Select(join => join.ParentTable)
            .Where(parent => parent.Length > 0 && !string.Equals(parent, Object, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Yields single-column foreign-key parents first, then group parents. It skips empty names and
    /// self-references, and may repeat a parent that several keys reference.
    /// </summary>
    public IEnumerable<string> ForeignKeyParentNames()
    {
        foreach (ForeignKeyState foreignKey in ForeignKeys)
        {
            if (foreignKey.ParentTable.Length > 0 && !string.Equals(foreignKey.ParentTable, Object, StringComparison.OrdinalIgnoreCase))
            {
                yield return foreignKey.ParentTable;
            }
        }

        foreach (ForeignKeyGroupState group in ForeignKeyGroups)
        {
            if (group.ParentTable.Length > 0 && !string.Equals(group.ParentTable, Object, StringComparison.OrdinalIgnoreCase))
            {
                yield return group.ParentTable;
            }
        }
    }

    /// <summary>
    /// Every foreign key yields a "fk" request first. Then each column, in order, can yield a
    /// "check", an "enum_domain" and a "computed_column" request.
    /// </summary>
    public IEnumerable<UnsolvedConstraint> ExtractUnsolvedConstraints()
    {
        for (int i = 0; i < ForeignKeys.Count; i++)
        {
            ForeignKeyState foreignKey = ForeignKeys[i];
            // A null or empty parent table falls back to the fixed text instead of producing a
            // leading ".".
            string target = foreignKey.ParentTable is { Length: > 0 }
                ? foreignKey.ParentTable + "." + foreignKey.ReferencedColumn
                : "an undeclared parent";
            yield return new UnsolvedConstraint(Object, Object, foreignKey.Column, "fk", "references " + target, [ForeignKeyEvidence(i)]);
        }

        for (int i = 0; i < Columns.Count; i++)
        {
            ColumnState column = Columns[i];
            if (column.Check is not null)
            {
                // Uses the raw CHECK text when it is non-empty, and otherwise a generic sentence
                // naming the column.
                string description = column.Check.Raw is { Length: > 0 } raw
                    ? raw
                    : column.Name + " has a CHECK constraint";
                yield return new UnsolvedConstraint(Object, Object, column.Name, "check", description, [$"columns[{i}].check"]);
            }

            bool isPrimaryKey = PrimaryKey.Contains(column.Name, StringComparer.OrdinalIgnoreCase);
            bool isForeignKeyChild = IsForeignKeyChildColumn(column.Name);
            // An enum_domain request is raised only for a string column outside the primary key
            // and foreign-key children. The column must also have no CHECK, no or an empty Enum,
            // and no closed literal domain.
            bool hasNoDeclaredDomain = column.Check is null && (column.Enum is null || column.Enum.Count == 0);
            if (!isPrimaryKey && !isForeignKeyChild && hasNoDeclaredDomain && column.ClosedLiteralDomain is null && column.IsString)
            {
                yield return new UnsolvedConstraint(Object, Object, column.Name, "enum_domain", column.Type + ", no declared domain", [$"columns[{i}]"]);
            }

            UnsolvedConstraint? computedBound = ComputedColumnBoundRequest(column, i);
            if (computedBound is not null)
            {
                yield return computedBound;
            }
        }
    }

    /// <summary>
    /// Returns null unless the column is computed, calls a function and lists at least one input.
    /// Null flags count as false, because they are compared to true.
    /// </summary>
    private UnsolvedConstraint? ComputedColumnBoundRequest(ColumnState column, int index)
    {
        if (column.IsComputed != true
            || column.ComputedCallsFunction != true
            || column.ComputedInputs is not { Count: > 0 } computedInputs)
        {
            return null;
        }

        // Inputs are matched by stripped name. The computed column itself is excluded even if it
        // names itself.
        HashSet<string> named = new(computedInputs.Select(IdentifierNormalizer.StripPart), StringComparer.OrdinalIgnoreCase);
        IReadOnlyList<ColumnState> inputs =
            [.. Columns.Where(c => !ReferenceEquals(c, column) && named.Contains(IdentifierNormalizer.StripPart(c.Name)))];
        // A request is raised only when some resolved input lacks both a range and a check. With
        // inputs A (has a range) and B (unbounded), a request is raised, and it lists both A and
        // B.
        if (inputs.Count == 0 || inputs.All(input => input.Range is not null || input.Check is not null))
        {
            return null;
        }

        string description = $"computed as {column.ComputedExpression}; bound {string.Join(", ", inputs.Select(input => input.Name))} "
            + "to the values the expression accepts, or the database cannot compute it on insert";
        IReadOnlyList<ConstraintColumn> constrainedColumns = [.. inputs.Select(input => new ConstraintColumn(Object, input.Name))];
        // The two null arguments are positional slots left empty. The constrained columns are
        // passed last so the request names every input column of this table.
        return new UnsolvedConstraint(
            Object,
            Object,
            column.Name,
            "computed_column",
            description,
            [$"columns[{index}].computed_inputs"],
            null,
            null,
            constrainedColumns);
    }
}
