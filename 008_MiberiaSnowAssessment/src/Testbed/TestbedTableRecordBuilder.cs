using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Builds TestbedTable records from table symbols. This is where SQL semantics are translated into testbed facts.
/// </summary>
[Export]
public sealed class TestbedTableRecordBuilder
{
    private readonly TestbedLiteralText literalText = new();
    private readonly TestbedSemanticClassifier classifier;
    private readonly IMigrationDataService migrationDataService;
    private readonly TestbedColumnDefaultClassifier defaultClassifier;

    [ImportingConstructor]
    public TestbedTableRecordBuilder(
        TestbedSemanticClassifier classifier,
        IMigrationDataService migrationDataService,
        TestbedColumnDefaultClassifier defaultClassifier)
    {
        this.classifier = classifier;
        this.migrationDataService = migrationDataService;
        this.defaultClassifier = defaultClassifier;
    }

    /// <summary>
    /// Converts a table symbol into the testbed-facing table shape.
    /// </summary>
    public TestbedTable Build(ITableSymbol tableSymbol, string objectId, ILanguageMappings mappings,
        IAnsiSymbolResolver resolver)
    {
        var columns = tableSymbol.Symbols.OfType<IColumnSymbol>();
        var (partitionDateRange, partitionNumericRange) = BuildPartitionRange(tableSymbol.PartitionBounds);
        // One binder resolves key-constraint-list references to the same column symbols,
        // so the column builder's set-based membership is representation-independent.
        var keyBinder = BuildColumnRefBinder(columns, resolver);

        // CHECK decompositions are rebound now so the column model carries testbed-shape
        // predicates.
        var checkRebinder = new PredicateColumnRebinder(keyBinder);
        var tableChecks = checkRebinder.RebindAll(tableSymbol.TableCheckDecompositions);
        var nonNullKeyColumns = BuildNonNullKeyColumnSet(tableSymbol, keyBinder);
        var primaryKey = BuildPrimaryKey(tableSymbol, columns, resolver).ToList();

        var (indexes, indexedColumns, keyWeighedColumns, indexKeyBudget) = ResolveIndexMetadata(
            tableSymbol, columns, primaryKey, mappings, resolver, keyBinder,
            migrationDataService.SourceLanguage);

        var outOfLineForeignKeys = BuildOutOfLineForeignKeys(tableSymbol, columns, resolver);
        var outOfLineTargets = BuildOutOfLineColumnTargets(outOfLineForeignKeys);

        return new TestbedTable(
            objectId,
            "TABLE",
            columns.Select(column => BuildColumnRecord(
                column,
                mappings,
                tableChecks,
                tableSymbol,
                resolver,
                indexedColumns,
                keyWeighedColumns,
                nonNullKeyColumns,
                outOfLineTargets,
                checkRebinder)),
            tableSymbol.PartitionColumn,
            tableSymbol.PartitionRange,
            partitionDateRange,
            partitionNumericRange,
            tableChecks,
            primaryKey,
            BuildForeignKeys(columns, outOfLineForeignKeys, tableSymbol, resolver),
            indexes,
            indexKeyBudget,
            null,
            null);
    }

    /// <summary>
    /// Resolves key membership and index shapes in one pass over the references the
    /// symbol indexes have already extracted — keyword heuristics, casing, and bracket
    /// matching never reach the testbed.
    /// </summary>
    private static (IEnumerable<TestbedIndex>? Indexes, ISet<string> IndexedColumns,
        ISet<string> KeyWeighedColumns, TestbedIndexKeyBudget? KeyBudget) ResolveIndexMetadata(
            ITableSymbol tableSymbol, IEnumerable<IColumnSymbol> columns,
            IReadOnlyList<string> primaryKey, ILanguageMappings mappings,
            IAnsiSymbolResolver resolver, TestbedColumnRefBinder binder, string sourceLanguage)
    {
        var indexes = BuildIndexes(tableSymbol, resolver, binder);
        var indexedColumns = BuildIndexedColumnSet(indexes);
        // The primary key counts as character-typed when any of its columns classifies as a string
        // or as sysname under the source language.
        var primaryKeyIsCharacter = columns.Any(column => primaryKey.Contains(column.Name, StringComparer.OrdinalIgnoreCase)
            && (TestbedTypeClassifier.Classify(column.Type, mappings).IsString
                || TestbedTypeClassifier.IsSysname(column.Type, sourceLanguage)));
        // With no index key byte budget in the mappings, or with no index and a primary key that
        // is not character-typed, no budget is reported and key weighing falls back to the indexed
        // columns alone.
        if (mappings.IndexKeyByteBudget is not { } budget || (indexes is null && !primaryKeyIsCharacter))
        {
            return (indexes, indexedColumns, indexedColumns, null);
        }

        // Primary key columns are weighed against the budget even when no index names them, so a
        // character primary key still carries a per-character byte width.
        var keyWeighedColumns = new HashSet<string>(indexedColumns, StringComparer.OrdinalIgnoreCase);
        keyWeighedColumns.UnionWith(primaryKey);
        return (indexes, indexedColumns, keyWeighedColumns,
            new TestbedIndexKeyBudget(budget.ClusteredBytes, budget.NonClusteredBytes));
    }

    /// <summary>
    /// Derives the table's deduplicated index definitions from its symbol indexes — the
    /// references the index symbols already extracted — with key references already bound
    /// to semantic keys, so the testbed never re-reads case, brackets, or formatting.
    /// Null when no index is found. A primary-index reference that cannot bind drops that
    /// index: a partial key would misstate the definition.
    /// </summary>
    private static IEnumerable<TestbedIndex>? BuildIndexes(ITableSymbol tableSymbol,
        IAnsiSymbolResolver resolver, TestbedColumnRefBinder binder)
    {
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var result = new List<TestbedIndex>();

        static void Add(string? name, IEnumerable<string> keyColumns, bool isUnique,
            bool isClustered, HashSet<string> seen, List<TestbedIndex> result)
        {
            var columns = keyColumns as IReadOnlyList<string> ?? keyColumns.ToList();
            // An index with no key columns is dropped; this is also how an unbindable primary
            // index, which binds to an empty list, is discarded.
            if (columns.Count == 0)
            {
                return;
            }

            // The dedup key covers name, ordered columns, uniqueness and clustering, so the same
            // index reported by both the table symbol and a resolved index symbol is added once.
            if (!seen.Add(IndexDedupKey(name, columns, isUnique, isClustered)))
            {
                return;
            }

            result.Add(new TestbedIndex(columns, name, isUnique, isClustered));
        }

        foreach (var index in tableSymbol.Indexes ?? [])
        {
            Add(index.Name, index.Columns, index.IsUnique, index.IsClustered, seen, result);
        }

        // Named index symbols that the resolver cannot find are skipped without error.
        foreach (var name in tableSymbol.IndexNames ?? [])
        {
            var symbol = resolver.GetSymbol<SqlCreateIndexSymbol>(name);
            if (symbol is not null)
            {
                Add(symbol.ObjectName, symbol.AffectedColumnNames, symbol.IsUnique, symbol.IsClustered,
                    seen, result);
            }
        }

        // A unique primary index synthesizes no index symbol; the table symbol is its record.
        if (tableSymbol.IsUniquePrimaryIndex && tableSymbol.PrimaryIndexColumns is { Count: > 0 } rawKeys)
        {
            var boundKeys = BindKeyColumns(rawKeys, binder);
            Add(null, boundKeys, isUnique: true, isClustered: false,
                seen, result);
        }

        // Null rather than an empty list tells the testbed that the table has no index at all.
        if (result.Count == 0)
        {
            return null;
        }

        // Sorting by name, then columns, then flags makes the index order independent of symbol
        // iteration order; unnamed indexes sort first because a null name compares as empty.
        result.Sort(CompareIndexes);
        return result;
    }

    private static string IndexDedupKey(string? name, IReadOnlyList<string> columns, bool isUnique, bool isClustered)
    {
        // The separators are control characters so that names and column lists containing commas
        // or dots cannot collide; for example name "ix", columns a and b, unique, not clustered
        // gives ix, a, b, 1, 0 joined by those separators.
        return (name ?? string.Empty) + "\u0002" + string.Join("\u0001", columns) + "\u0002" + (isUnique ? "1" : "0") + "\u0002" + (isClustered ? "1" : "0");
    }

    private static IReadOnlyList<string> BindKeyColumns(
        IReadOnlyList<string> rawRefs, TestbedColumnRefBinder binder)
    {
        var bound = new List<string>(rawRefs.Count);
        foreach (var raw in rawRefs)
        {
            var key = binder.Bind(raw);
            if (key is null)
            {
                // One unbound reference voids the whole list, because a partial key would misstate
                // the index.
                return [];
            }

            bound.Add(key);
        }

        return bound;
    }

    private static int CompareIndexes(TestbedIndex left, TestbedIndex right)
    {
        var byName = string.CompareOrdinal(left.Name ?? string.Empty, right.Name ?? string.Empty);
        if (byName != 0)
        {
            return byName;
        }

        var byColumns = string.CompareOrdinal(string.Join("\u0001", left.Columns), string.Join("\u0001", right.Columns));
        if (byColumns != 0)
        {
            return byColumns;
        }

        var byUnique = left.IsUnique.CompareTo(right.IsUnique);
        return byUnique != 0 ? byUnique : left.IsClustered.CompareTo(right.IsClustered);
    }

    // Columns named by the primary key or the primary index never hold nulls.
    private static ISet<string> BuildNonNullKeyColumnSet(ITableSymbol tableSymbol, TestbedColumnRefBinder binder)
    {
        var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        AddBound(tableSymbol.PrimaryKeyColumns);
        AddBound(tableSymbol.PrimaryIndexColumns);
        return set;

        void AddBound(IReadOnlyList<string>? rawRefs)
        {
            if (rawRefs is null)
            {
                return;
            }

            foreach (var raw in rawRefs)
            {
                // Unlike index binding, a reference that cannot bind here is skipped and the
                // remaining columns still count as non-null.
                var key = binder.Bind(raw);
                if (key is not null)
                {
                    set.Add(key);
                }
            }
        }
    }

    // The keys are already semantic; flags stay case-insensitive only as key-factory hygiene.
    private static ISet<string> BuildIndexedColumnSet(IEnumerable<TestbedIndex>? indexes)
    {
        var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (indexes is not null)
        {
            foreach (var index in indexes)
            {
                foreach (var column in index.Columns)
                {
                    set.Add(column);
                }
            }
        }

        return set;
    }

    // Map table constraints to column metadata the testbed needs for insert-safe synthetic data.
    private static IEnumerable<string> BuildPrimaryKey(
        ITableSymbol tableSymbol,
        IEnumerable<IColumnSymbol> columns,
        IAnsiSymbolResolver resolver)
    {
        // Without a table-level primary key list, the key falls back to columns flagged with an
        // inline key constraint, in declaration order.
        if (tableSymbol.PrimaryKeyColumns is not { Count: > 0 } rawKeyColumns)
        {
            return columns
                .Where(column => column.ConstraintTypes.HasFlag(SqlConstraintType.PrimaryKey))
                .Select(column => column.Name);
        }

        var binder = BuildColumnRefBinder(columns, resolver);
        // A reference that cannot bind keeps its raw text, so the key's length and order always
        // match the declared list.
        return rawKeyColumns.Select(raw => binder.Bind(raw) ?? raw);
    }

    /// <summary>
    /// Builds the reference binder over a table's columns: key-constraint-list and
    /// index references resolve through the same column symbols, whatever their
    /// textual decoration.
    /// </summary>
    private static TestbedColumnRefBinder BuildColumnRefBinder(
        IEnumerable<IColumnSymbol> columns, IAnsiSymbolResolver resolver)
    {
        return new TestbedColumnRefBinder(columns.Select(column => column.Name), resolver.KeyFactory);
    }

    // Ship a partition range to the testbed only in a shape emission can filter on:
    // a date range, or a numeric range whose bounds are plain unsigned digits.
    // A null result means the testbed is told nothing.
    private static (TestbedDateRange? Date, TestbedNumericRange? Numeric) BuildPartitionRange(
        PartitionRangeBounds? bounds)
    {
        // Date bounds are passed through as written; only numeric bounds are checked.
        if (bounds is not null && bounds.Kind == "date")
        {
            return (new TestbedDateRange(bounds.Low, bounds.High), null);
        }

        // Both numeric bounds must parse, otherwise the testbed gets no range at all; an
        // unparsable period alone only drops the period.
        if (bounds is not null && bounds.Kind == "numeric"
            && TryUnsignedLong(bounds.Low, out var lowBound)
            && TryUnsignedLong(bounds.High, out var highBound))
        {
            var period = TryUnsignedLong(bounds.Period, out var periodValue) ? periodValue : (long?)null;
            return (null, new TestbedNumericRange(lowBound, highBound, period));
        }

        return (null, null);
    }

    /// <summary>
    /// Parses a canonical boundary value. False when the value is not a pure digit
    /// string, so the value stays outside the numeric tier instead of being guessed.
    /// </summary>
    private static bool TryUnsignedLong(string? text, out long value)
    {
        // NumberStyles.None rejects signs, whitespace, separators and decimal points, so "-5" or
        // "1,000" fail while "1000" parses; values above long.MaxValue also fail.
        return long.TryParse(text, System.Globalization.NumberStyles.None,
            System.Globalization.CultureInfo.InvariantCulture, out value);
    }

    /// <summary>
    /// Assembles the table's testbed constraint set: column-level declarations plus
    /// the table-symbol-recorded referential constraints, normalized to semantic
    /// column keys and sorted by their first child column so generated tables don't
    /// depend on constraint iteration order; out-of-line constraints not already
    /// declared follow.
    /// </summary>
    private static IEnumerable<TestbedForeignKey>? BuildForeignKeys(
        IEnumerable<IColumnSymbol> columns,
        IReadOnlyList<TestbedForeignKey> outOfLineForeignKeys,
        ITableSymbol childTable,
        IAnsiSymbolResolver resolver)
    {
        // A column-level constraint that is also recorded at table level is declared
        // from the record; skip it so nothing is declared twice.
        var tableForeignKeyIds = new HashSet<string>(
            (childTable.TableForeignKeys ?? System.Array.Empty<SqlTableForeignKeyInfo>())
                .Select(foreignKey => foreignKey.ConstraintId),
            StringComparer.OrdinalIgnoreCase);

        // Position keys come from the column declaration order.
        var columnList = columns.ToList();
        // TryAdd keeps the first position when two column names differ only by case.
        var columnPositions = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        for (var index = 0; index < columnList.Count; index++)
        {
            columnPositions.TryAdd(columnList[index].Name, index);
        }

        int FirstOrdinal(IEnumerable<string> childColumns)
        {
            // A key none of whose child columns is found gets int.MaxValue, so it sorts after
            // every positioned key.
            var ordinal = int.MaxValue;
            foreach (var child in childColumns)
            {
                if (columnPositions.TryGetValue(child, out var position) && position < ordinal)
                {
                    ordinal = position;
                }
            }

            return ordinal;
        }

        // Columns are grouped by constraint id so a multi-column inline constraint becomes one
        // foreign key rather than one per column.
        var columnLevel = columnList
            .Where(c => c.ForeignKeyConstraintId is not null
                && c.ForeignKeyReferencedTable is not null
                && !tableForeignKeyIds.Contains(c.ForeignKeyConstraintId))
            .GroupBy(c => c.ForeignKeyConstraintId)
            .Select(grouping => BuildForeignKey(grouping, childTable, resolver));

        var binder = BuildColumnRefBinder(columnList, resolver);
        var recorded = (childTable.TableForeignKeys ?? System.Array.Empty<SqlTableForeignKeyInfo>())
            .Select(foreignKey => MapRecordedForeignKey(
                foreignKey.ChildColumns, foreignKey.ParentTable, foreignKey.ParentColumns,
                constraintName: null,
                childTable, binder, resolver));

        // OrderBy is stable, so keys sharing a first column keep the column-level-then-recorded
        // order.
        var foreignKeys = columnLevel.Concat(recorded)
            .OrderBy(foreignKey => FirstOrdinal(foreignKey.ChildColumns))
            .ToList();

        if (outOfLineForeignKeys.Count > 0)
        {
            // The seen set is seeded with the declared keys, and Add returning false also drops
            // duplicates among the out-of-line keys themselves.
            var seen = new HashSet<string>(foreignKeys.Select(ForeignKeyDedupKey),
                StringComparer.OrdinalIgnoreCase);
            foreignKeys.AddRange(outOfLineForeignKeys.Where(foreignKey => seen.Add(ForeignKeyDedupKey(foreignKey))));
        }

        // Null rather than an empty list signals that the table has no foreign keys.
        return foreignKeys.Count == 0 ? null : foreignKeys;
    }

    /// <summary>
    /// Converts one column-level constraint instance (all columns sharing a
    /// constraint id) into a parent-shaped foreign key: the parent key is either the
    /// declared "…REFERENCES parent (cols)" list or, for the bare "…REFERENCES parent"
    /// shorthand, the parent's declared primary key.
    /// </summary>
    private static TestbedForeignKey BuildForeignKey(
        IGrouping<string?, IColumnSymbol> constraint, ITableSymbol childTable, IAnsiSymbolResolver resolver)
    {
        // Order by declaration ordinal, never position in the source text: in the
        // table-level FOREIGN KEY form the child list follows the column list, so
        // positional order would scramble composite parent keys into the wrong pairing.
        var ordered = constraint.OrderBy(c => c.ForeignKeyOrdinal).ToList();
        return new TestbedForeignKey(
            ordered.Select(c => c.Name),
            ResolveParentTable(constraint.First().ForeignKeyReferencedTable!, childTable, resolver),
            ordered.All(c => c.ForeignKeyReferencedColumn is not null)
                ? ordered.Select(c => c.ForeignKeyReferencedColumn!)
                : null,
            null);
    }

    /// <summary>
    /// Converts table-level foreign key constraints (the out-of-line form of
    /// FOREIGN KEY...) into testbed foreign keys, with child column references
    /// bound to semantic keys.
    /// </summary>
    private static IReadOnlyList<TestbedForeignKey> BuildOutOfLineForeignKeys(
        ITableSymbol tableSymbol, IEnumerable<IColumnSymbol> columns, IAnsiSymbolResolver resolver)
    {
        if (tableSymbol.OutOfLineForeignKeys is not { Count: > 0 } rawForeignKeys)
        {
            return System.Array.Empty<TestbedForeignKey>();
        }

        var binder = BuildColumnRefBinder(columns, resolver);
        var result = new List<TestbedForeignKey>();
        foreach (var foreignKey in rawForeignKeys)
        {
            result.Add(MapRecordedForeignKey(
                foreignKey.ChildColumns, foreignKey.ParentTable, foreignKey.ParentColumns,
                foreignKey.Name,
                tableSymbol, binder, resolver));
        }

        // Sorting by name, child columns, parent table, then parent columns makes the order
        // independent of how the symbol recorded them.
        result.Sort(CompareForeignKeys);
        return result;
    }

    /// <summary>
    /// Maps a recorded reference relationship — child columns bound to semantic
    /// keys — onto the testbed model. This is the single conversion site for both
    /// table-recorded and out-of-line constraint evidence; a null parent list is the
    /// bare form.
    /// </summary>
    private static TestbedForeignKey MapRecordedForeignKey(
        IEnumerable<string> childColumns, string parentTable, IReadOnlyList<string>? parentColumns,
        string? constraintName,
        ITableSymbol table, TestbedColumnRefBinder binder, IAnsiSymbolResolver resolver)
    {
        return new TestbedForeignKey(
            childColumns.Select(raw => binder.Bind(raw) ?? raw).ToList(),
            ResolveParentTable(parentTable, table, resolver),
            parentColumns?.ToList(),
            constraintName);
    }

    /// <summary>
    /// Child columns backed by an out-of-line referential constraint expose their
    /// parent target — through the constraint's declared parent column list when one
    /// was present — for reference-domain emission.
    /// </summary>
    private static IReadOnlyDictionary<string, (string Table, string? Column)> BuildOutOfLineColumnTargets(
        IReadOnlyList<TestbedForeignKey> outOfLineForeignKeys)
    {
        var targets = new Dictionary<string, (string Table, string? Column)>(StringComparer.OrdinalIgnoreCase);
        foreach (var foreignKey in outOfLineForeignKeys)
        {
            var childColumns = foreignKey.ChildColumns.ToList();
            var parentColumns = foreignKey.ParentColumns?.ToList();
            for (var index = 0; index < childColumns.Count; index++)
            {
                string? parentColumn = null;
                // A parent list shorter than the child list leaves the extra child columns with a
                // table target but no column.
                if (parentColumns is not null && index < parentColumns.Count)
                {
                    parentColumn = parentColumns[index];
                }

                // TryAdd keeps the first target when a child column appears in several out-of-line
                // keys; the list is already sorted, so the choice is deterministic.
                targets.TryAdd(childColumns[index], (foreignKey.ParentTable, parentColumn));
            }
        }

        return targets;
    }

    // The identity of a referential relationship: parent table, ordered child columns
    // and parent columns. An out-of-line key matching one already declared is dropped.
    private static string ForeignKeyDedupKey(TestbedForeignKey foreignKey)
    {
        // The constraint name is left out on purpose, so a named out-of-line key still matches an
        // unnamed declared key with the same columns.
        return foreignKey.ParentTable + "\u0002"
            + string.Join("\u0001", foreignKey.ChildColumns) + "\u0002"
            + (foreignKey.ParentColumns is null ? string.Empty : string.Join("\u0001", foreignKey.ParentColumns));
    }

    private static int CompareForeignKeys(TestbedForeignKey left, TestbedForeignKey right)
    {
        var byName = string.CompareOrdinal(left.ConstraintName ?? string.Empty, right.ConstraintName ?? string.Empty);
        if (byName != 0)
        {
            return byName;
        }

        var byChild = string.CompareOrdinal(
            string.Join("\u0001", left.ChildColumns),
            string.Join("\u0001", right.ChildColumns));
        if (byChild != 0)
        {
            return byChild;
        }

        var byParentTable = string.CompareOrdinal(left.ParentTable, right.ParentTable);
        return byParentTable != 0
            ? byParentTable
            : string.CompareOrdinal(string.Join("\u0001", left.ParentColumns ?? System.Array.Empty<string>()),
                string.Join("\u0001", right.ParentColumns ?? System.Array.Empty<string>()));
    }

    /// <summary>
    /// Resolves a referenced table name as the parent table is normally written:
    /// partial references inherit the child's database and schema qualifiers
    /// positionally, while fully qualified references resolve with their written
    /// qualification. The canonical resolved identity wins over the written spelling.
    /// </summary>
    private static string ResolveParentTable(
        string referencedTable, ITableSymbol childTable, IAnsiSymbolResolver resolver)
    {
        var qualified = QualifyWithChildDefaults(referencedTable, childTable);
        // When the qualified name does not resolve to a table symbol, the qualified spelling is
        // returned as is.
        return resolver.GetSymbol<ITableSymbol>(qualified)?.GetQualifiedName() ?? qualified;
    }

    private static string QualifyWithChildDefaults(string referencedTable, ITableSymbol childTable)
    {
        // Only the child's first two name parts are considered as qualifiers, skipping empty ones.
        var childParts = childTable.Names?.Take(2).Where(part => !string.IsNullOrEmpty(part)).ToList();
        if (childParts is not { Count: > 0 })
        {
            return referencedTable;
        }

        // Each dot in the reference counts as a qualifier already written.
        var referencedParts = referencedTable.Split('.').Length - 1;
        // Example: child parts db and sch with reference "t" borrow two, giving "db.sch.t";
        // reference "s2.t" borrows one, giving "db.s2.t"; "x.y.t" borrows none.
        var borrowed = childParts.Count - referencedParts;
        return borrowed <= 0
            ? referencedTable
            : string.Join('.', childParts.Take(borrowed).Append(referencedTable));
    }

    private TestbedColumn BuildColumnRecord(
        IColumnSymbol column,
        ILanguageMappings mappings,
        IReadOnlyList<PredicateDecomposition>? tableChecks,
        ITableSymbol tableSymbol,
        IAnsiSymbolResolver resolver,
        ISet<string> indexedColumns,
        ISet<string> keyWeighedColumns,
        ISet<string> nonNullKeyColumns,
        IReadOnlyDictionary<string, (string Table, string? Column)> outOfLineTargets,
        PredicateColumnRebinder checkRebinder)
    {
        // A referential constraint reported out-of-line (FOREIGN KEY...) targets
        // the same parent constraint/key that a column-level reference does.
        (string Table, string? Column)? outOfLine = null;
        // An out-of-line target is used only when the column has no column-level reference, so an
        // inline REFERENCES always wins.
        if (column.ForeignKeyReferencedTable is null
            && outOfLineTargets.TryGetValue(column.Name, out var recorded))
        {
            outOfLine = recorded;
        }

        var typeValue = column.Type?.Value;
        bool Has(SqlConstraintType flag) => (column.ConstraintTypes & flag) != 0;
        bool In(HashSet<SqlType> set) => typeValue.HasValue && set.Contains(typeValue.Value);
        var classified = TestbedTypeClassifier.Classify(column.Type, mappings);
        var isSysname = TestbedTypeClassifier.IsSysname(column.Type, migrationDataService.SourceLanguage);
        var semanticName = resolver.KeyFactory.CreateKey(column.Name)?.Key ?? column.Name;
        var isString = isSysname || classified.IsString;
        // Inline enumeration values take precedence over a table CHECK IN domain; the CHECK is
        // consulted only when there are none.
        var values = column.EnumDomainValues is { Count: > 0 } enumValues
            ? enumValues.Select(UnquoteValue)
            : FindTableCheckInDomain(column.Name, tableChecks, resolver.KeyFactory);
        // SQL Server sysname is an nvarchar-backed identifier type; its minimum length
        // is pinned to 128.
        var (minimumLength, maximumLength) = TestbedTypeClassifier.ResolveFacets(column.Type?.Size, column.Type, mappings);
        if (isSysname)
        {
            minimumLength = 128;
        }

        (long Low, long High)? integerRange = null;
        // Both the membership test and the type pattern are needed: In already returns false for
        // an untyped column, and the pattern supplies the non-nullable type for the range lookup.
        if (In(mappings.IntegerTypes) is true && typeValue is { } sqlType)
        {
            // Integer ranges are read with the source language's semantics.
            integerRange = TestbedTypeClassifier.IntegerRange(sqlType, migrationDataService.SourceLanguage);
        }

        // Implicit numeric bounds derived from the type alone.
        var numericRange = TestbedTypeClassifier.ImplicitNumericRange(column.Type, mappings);

        int? indexKeyBytesPerCharacter = null;
        if (keyWeighedColumns.Contains(column.Name) && mappings.IndexKeyByteBudget is not null)
        {
            // A sysname column is weighed as NVarChar, so its per-character byte width follows
            // that type rather than its own.
            indexKeyBytesPerCharacter = mappings.IndexKeyByteWidth(
                isSysname ? SqlType.NVarchar : typeValue,
                column.Type?.Size?.HasPrecision == true ? (int)column.Type.Size!.Precision : null);
        }

        var defaultState = defaultClassifier.Classify(column.DefaultExpressionValue, mappings);
        string? literalDefault = null;
        // A literal default is rendered only when the default is classified as a constant; other
        // defaults carry only their state.
        if (defaultState == "constant")
        {
            literalDefault = literalText.Of(column.DefaultExpressionValue?.GetExpr());
        }

        string? sourceDefaultExpression = null;
        bool? preserveSourceDefault = null;
        if (column is ILazyColumnExpressionSymbol lazyColumn
            && lazyColumn.NodeReference is SqlExpr defaultExpression)
        {
            // The rendered source default is always marked preserved when the column carries a
            // lazy expression node.
            sourceDefaultExpression = RenderExpression(defaultExpression.GetExpr() ?? defaultExpression);
            preserveSourceDefault = true;
        }

        // The copy handed to the semantic classifier has its string flag widened to include
        // sysname; the other flags are unchanged.
        var category = classified with { IsString = isString };

        return new TestbedColumn(
            column.Name,
            column.Type?.ToString(),
            classified.IsInteger,
            classified.IsNumber,
            isString,
            classified.IsDate,
            classified.IsDatetime,
            classified.IsBoolean,
            classified.IsBinary,
            !isSysname && !Has(SqlConstraintType.NotNull) && !Has(SqlConstraintType.PrimaryKey)
                && !nonNullKeyColumns.Contains(column.Name),
            Has(SqlConstraintType.PrimaryKey),
            Has(SqlConstraintType.ForeignKey) || outOfLine is not null,
            Has(SqlConstraintType.Unique),
            Has(SqlConstraintType.Identity),
            column.DefaultExpressionValue is not null,
            column.ColumnFormatValue is not null
                ? UnquoteValue(column.ColumnFormatValue) : null,
            values,
            column.ForeignKeyReferencedTable is not null
                ? ResolveParentTable(column.ForeignKeyReferencedTable, tableSymbol, resolver)
                : outOfLine?.Table,
            column.ForeignKeyReferencedColumn ?? outOfLine?.Column,
            checkRebinder.Rebind(column.CheckDecomposition),
            classifier.Classify(
                semanticName,
                column.Type?.ToString()?.ToLowerInvariant(),
                category,
                values is not null,
                Has(SqlConstraintType.Identity),
                column.ColumnFormatValue is not null),
            minimumLength,
            maximumLength,
            integerRange?.Low,
            integerRange?.High,
            indexedColumns.Contains(column.Name) ? true : null,
            indexKeyBytesPerCharacter,
            Has(SqlConstraintType.Default),
            null,
            null,
            defaultState,
            literalDefault,
            preserveSourceDefault,
            sourceDefaultExpression,
            null,
            numericRange?.Low,
            numericRange?.High,
            null,
            null,
            classified.EmittedIsTime,
            classified.EmittedIsXml,
            null);
    }

    private static string RenderExpression(SqlExpr expression)
    {
        using var writer = new System.IO.StringWriter();
        var options = Zenletia.Common.Tools.PrettyPrinter.PrettyPrinterOptions.Spaced(3, 3);
        expression.Services.PrettyPrinter.Print(expression, writer, options);
        return writer.ToString().Trim();
    }

    /// <summary>
    /// Derives the canonical 'IN (...)' value domain for a column from table-level CHECK
    /// constraints: finds a simple decomposition of the form <c>column_name IN (literals)</c>
    /// matching the target column's semantic name. Preserves declaration order. Returns null
    /// when no such check exists, or when it involves multiple columns (not a simple domain).
    /// </summary>
    private static IEnumerable<string>? FindTableCheckInDomain(
        string columnName, IReadOnlyList<PredicateDecomposition>? tableChecks, SqlSymbolKeyFactory keyFactory)
    {
        if (tableChecks is null)
        {
            return null;
        }

        var comparer = new IdentifierNameComparer(keyFactory);
        foreach (var decomposition in tableChecks)
        {
            // Only a top-level IN atom counts; an IN nested inside AND or OR is not taken as the
            // column's domain.
            if (decomposition.Root is { Kind: "atom", Operator: "IN" } atom
                && atom.Columns is { } columns
                && atom.Values is { } values
                && IsOnlyColumn(columns, columnName, comparer))
            {
                // The first matching CHECK wins, and its values are returned in declaration order.
                return values;
            }
        }

        return null;
    }

    /// <summary>True when <paramref name="columns"/> contains exactly one column, equal to <paramref name="columnName"/>.</summary>
    private static bool IsOnlyColumn(
        IEnumerable<string> columns, string columnName, IdentifierNameComparer comparer)
    {
        using var iterator = columns.GetEnumerator();
        // Exactly one column is required: an empty list fails the first MoveNext and a second
        // column fails the last check.
        return iterator.MoveNext() && comparer.Equals(iterator.Current, columnName) && !iterator.MoveNext();
    }

    /// <summary>Strips outer single quotes from a quoted literal value, if present.</summary>
    private static string UnquoteValue(string value)
    {
        // A lone quote character is left alone because the length must be at least two.
        return value.Length >= 2 && value[0] == '\'' && value[^1] == '\''
            ? value[1..^1]
            : value;
    }
}
