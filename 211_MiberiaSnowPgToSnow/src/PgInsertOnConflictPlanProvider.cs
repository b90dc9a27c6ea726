/*
 * Builds the ON CONFLICT plan for an insert statement and caches it on the statement for each item
 * instance. Create reads the statement's shape and rejects a target or alias named "excluded". It
 * then resolves the table and finds the inserted columns, taken from the explicit list or from the
 * leading table columns. Next it finds the key columns, from the conflict columns or from a
 * constraint name checked against the registry's unique keys, and maps them to positions. Last it
 * checks which columns the update reads, asks keyTypes whether the values can be kept, and picks
 * helper names that don't collide with the inserted columns.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.PgToSnow;

[Export(typeof(IPgInsertOnConflictPlanProvider))]
public class PgInsertOnConflictPlanProvider : IPgInsertOnConflictPlanProvider
{
    /// <summary>
    /// Base names for the generated rows relation and ordinal column. GetUnusedName adds a suffix
    /// when either one collides with an inserted column.
    /// </summary>
    const string RowsName = "proposed";
    const string OrdinalName = "insert_ordinal";
    readonly IPgUniqueKeyRegistry uniqueKeyRegistry;
    readonly IPgInsertOnConflictKeyTypes keyTypes;

    [ImportingConstructor]
    public PgInsertOnConflictPlanProvider(IPgUniqueKeyRegistry uniqueKeyRegistry, IPgInsertOnConflictKeyTypes keyTypes)
    {
        this.uniqueKeyRegistry = uniqueKeyRegistry; this.keyTypes = keyTypes;
    }
    public PgInsertOnConflictPlan GetPlan(SqlInsertStatement statement, PgToSnowContext context)
    {
        // The cache is keyed by statement and item instance, so repeated calls reuse the same plan
        // instead of rebuilding it.
        if (PgDecorations.TryGetInsertOnConflictPlan(statement, context.ItemInstance, out var plan))
            return plan;

        // Create returns null when the statement doesn't fit, and that result is stored like any
        // other.
        plan = Create(statement, context);
        PgDecorations.SetInsertOnConflictPlan(statement, context.ItemInstance, plan);
        return plan;
    }

    /// <summary>
    /// Uses an ordinal, case-sensitive comparison, so both lists must hold names in the same
    /// resolved form that ResolveColumns produces.
    /// </summary>
    static int IndexOf(IReadOnlyList<string> columns, string column)
    {
        for (var i = 0; i < columns.Count; i++)
            if (string.Equals(columns[i], column, StringComparison.Ordinal)) return i;
        return -1;
    }

    static IReadOnlyList<string>? GetInsertColumns(
        PgInsertOnConflictShape shape,
        ITableSymbol table,
        IAnsiSymbolResolver resolver)
    {
        if (shape.Columns != null)
            return PgUniqueKeyDeclarations.ResolveColumns(
                table,
                shape.Columns.Select(column => column.GetName(NameFormat.Normalized)),
                resolver);

        // With no column list, the rows fill the leading table columns in order. For example,
        // table (id, name, price) with two-value rows gives [id, name]. Returns null when columns
        // were altered, the names are unknown, the arity is unknown or the arity exceeds the
        // column count.
        var names = table.TypeElementNameList;
        if (table.HasAlteredColumns || names is null ||
            shape.RowArity is not int arity || arity > names.Count)
            return null;

        return PgUniqueKeyDeclarations.ResolveColumns(table, names.Take(arity), resolver);
    }

    static bool ReadsOnlyInsertedColumns(
        PgInsertOnConflictUpdateFacts facts, ITableSymbol table,
        IAnsiSymbolResolver resolver, IReadOnlyList<string> insertColumns)
    {
        // Each excluded column that the update reads must resolve and must be one of the inserted
        // columns. A delimited name rejects the plan outright.
        if (facts.HasDelimitedName) return false;
        foreach (var name in facts.ExcludedColumns)
        {
            var column = PgUniqueKeyDeclarations.ResolveColumn(table, name, resolver);
            if (column is null || IndexOf(insertColumns, column) < 0) return false;
        }
        return true;
    }

    /// <summary>
    /// Tries name, then name_2, name_3 and so on, comparing keys. With inserted columns proposed
    /// and proposed_2, the result is proposed_3.
    /// </summary>
    static string GetUnusedName(string name, IReadOnlyList<string> columnNames, IAnsiSymbolResolver resolver)
    {
        var names = columnNames.Select(column => resolver.KeyFactory.CreateKey(column)).ToList();
        var candidate = name;
        var suffix = 2;
        while (names.Any(key => Equals(key, resolver.KeyFactory.CreateKey(candidate))))
            candidate = $"{name}_{suffix++}";
        return candidate;
    }

    PgInsertOnConflictPlan? Create(SqlInsertStatement statement, PgToSnowContext context)
    {
        var resolver = context.SymbolResolver;
        var shape = PgInsertOnConflictShape.Read(statement);
        // Any of these conditions rejects the statement: no shape, a target or alias named
        // "excluded", an unresolved table, no update facts, unresolved insert columns, or an
        // explicit column list whose count differs from the resolved count.
        if (shape is null ||
            PgInsertOnConflictPlan.IsExcludedName(shape.Target.GetName(NameFormat.SimpleQualified), resolver.KeyFactory) ||
            shape.Alias is { } alias &&
            PgInsertOnConflictPlan.IsExcludedName(alias.CorrelationName.Value.GetName(NameFormat.SimpleQualified), resolver.KeyFactory) ||
            resolver.GetSymbol<ITableSymbol>(shape.Target, false) is not { } table ||
            PgDecorations.GetInsertOnConflictUpdateFacts(shape.Body, context.ItemInstance) is not { } facts ||
            GetInsertColumns(shape, table, resolver) is not { } insertColumns ||
            shape.Columns != null && shape.Columns.Count != insertColumns.Count)
            return null;

        var keyColumns = GetKeyColumns(shape, table, resolver);
        if (keyColumns is null)
            return null;

        var positions = new List<int>();
        // Every key column must be among the inserted columns. For example, insert [id, name,
        // price] with key [id] gives positions [0].
        foreach (var column in keyColumns)
        {
            var position = IndexOf(insertColumns, column);
            if (position < 0)
                return null;

            positions.Add(position);
        }

        // A key with no columns can't identify a conflicting row, so it is rejected.
        if (positions.Count == 0) return null;

        if (!ReadsOnlyInsertedColumns(facts, table, resolver, insertColumns) ||
            !keyTypes.KeepValues(shape, table, resolver, context.TypeSolver,
                                 insertColumns, positions))
        {
            return null;
        }

        return new PgInsertOnConflictPlan(insertColumns, positions,
                                          GetUnusedName(RowsName, insertColumns, resolver),
                                          GetUnusedName(OrdinalName, insertColumns, resolver),
                                          facts.ReadsSubquery);
    }

    IReadOnlyList<string>? GetKeyColumns(
        PgInsertOnConflictShape shape, ITableSymbol table, IAnsiSymbolResolver resolver)
    {
        var keys = uniqueKeyRegistry.GetKeys(resolver, table);
        // Explicit conflict columns must resolve and must match some registered unique key.
        if (shape.ConflictColumns != null)
        {
            var columns = PgUniqueKeyDeclarations.ResolveColumns(
                table,
                shape.ConflictColumns.Select(column => column.GetName(NameFormat.Normalized)),
                resolver);

            return columns != null && keys.Any(key => key.HasColumns(columns)) ? columns : null;
        }

        // A bare ON CONFLICT, with neither columns nor a constraint name, gives no key.
        if (shape.ConstraintName is not { } constraint)
            return null;

        var name = resolver.KeyFactory.CreateKey(constraint.GetName(NameFormat.Normalized));
        // Keys with the given constraint name are reduced by their sorted column set, so (a, b)
        // and (b, a) count as one variant. Exactly one variant must remain, and its first column
        // order is returned.
        var variants = keys.Where(key => Equals(key.ConstraintName, name))
                           .Select(key => key.Columns)
                           .DistinctBy(columns => string.Join(",", columns.Order(StringComparer.Ordinal)))
                           .ToList();
        return variants.Count == 1 ? variants[0] : null;
    }
}
