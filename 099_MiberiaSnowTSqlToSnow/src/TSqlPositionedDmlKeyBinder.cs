/*
 * Rewrites positioned UPDATE and DELETE statements inside a cursor's WHILE loop into key-based
 * form by recording decorations on the tree rather than editing it. Bind finds statements that use
 * WHERE CURRENT OF for the named cursor. It checks that the cursor query is a plain
 * FROM/WHERE/ORDER BY select over tables. For each statement it binds every primary-key column of
 * the target table to a cursor field: a projected column, a key variable already declared, or a
 * column newly appended to the cursor select. Decorations are read and written back as flat pair
 * lists, so a later call on the same cursor reuses earlier key variables and appended columns.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>Binds key-based DELETE/UPDATE WHERE CURRENT OF joins to cursor row key variables.</summary>
public static class TSqlPositionedDmlKeyBinder
{
    /// <summary>Cursor source whose rows can be chased by key.</summary>
    private sealed record CursorSource(TSqlSelectBody SelectBody, List<SqlTableOrQueryFactor> Factors, bool IsSingleTable, List<string> OrderColumns);

    /// <summary>Target and assignment shape of one UPDATE/DELETE WHERE CURRENT OF statement.</summary>
    private sealed record PositionedStatement(SqlName TargetTable, SqlCurrentOf CurrentOf, List<string> AssignedColumns);

    /// <summary>A bound primary-key column and its cursor output field/value source.</summary>
    private sealed record KeyBinding(string Column, string Field, string ColumnSymbolName, string AppendedQualifier);

    /// <summary>
    /// Joins the target name and key column into the requested variable name: target "t" and key
    /// "Id" give "t_Id".
    /// </summary>
    private const string VariableSeparator = "_";
    private const NameFormat QualifierNameFormat = (NameFormat)1;
    private const NameFormat ColumnNameFormat = (NameFormat)13;
    private const NameFormat CursorNameFormat = (NameFormat)15;
    /// <summary>
    /// All name equality here goes through this comparer, built on the T-SQL symbol key factory,
    /// including the sets and pair-list lookups below.
    /// </summary>
    private static readonly IdentifierNameComparer NameComparer = new(TSqlSymbolKeyFactory.Instance);

    /// <summary>Binds supported body statements and records direct key assignments for cursor-exit flattening.</summary>
    public static void Bind(
        SqlWhile whileNode,
        string cursorName,
        string targetName,
        SqlCursorDeclare cursor,
        TSqlCursorRecordFields fields,
        TSqlCursorKeyNameAllocator names,
        TSqlPreProcessContext ctx)
    {
        var statements = FindPositionedStatements(whileNode, cursorName);
        // Without a symbol resolver no table or primary key can be resolved, so nothing is bound.
        if (statements.Count == 0 || ctx.SymbolResolver == null)
            return;
        var source = ReadCursorSource(cursor, fields);
        if (source == null)
            return;

        // The decorations are flat pair lists: declarations hold (variable, table.column) and
        // appended columns hold (qualifier, column).
        var declarations = TSqlDecorations.GetCursorKeyVariableDeclarations(cursor, ctx.ItemInstance).ToList();
        var appendedColumns = TSqlDecorations.GetCursorKeyAppendedColumns(fields.SelectBody, ctx.ItemInstance).ToList();
        // Columns already appended (odd indices) count as record fields, so a new key column
        // cannot be appended under a name that is already taken.
        var recordNames = new HashSet<string>(fields.Names, NameComparer);
        for (var i = 1; i < appendedColumns.Count; i += 2)
            recordNames.Add(appendedColumns[i]);
        // Holds (cursor field, variable) pairs; each variable is added once even when several
        // statements use it.
        var assignments = new List<string>();

        foreach (var statement in statements)
        {
            var bindings = BindStatement(statement, source, fields, recordNames, declarations, ctx);
            // A statement that cannot bind all its keys gets no key predicate, and the other
            // statements are still bound.
            if (bindings == null)
                continue;

            var predicates = new List<string>();
            foreach (var binding in bindings)
            {
                var variable = FindDeclaredVariable(declarations, binding.ColumnSymbolName);
                if (variable == null)
                {
                    // The new (variable, table.column) pair goes into declarations, so a later
                    // statement on the same table finds this variable instead of allocating
                    // another.
                    variable = names.Allocate(targetName + VariableSeparator + binding.Column);
                    declarations.Add(variable);
                    declarations.Add(binding.ColumnSymbolName);
                }

                // A non-null qualifier means the key is not in the select list and must be
                // appended; an empty qualifier appends it unqualified.
                if (binding.AppendedQualifier != null)
                {
                    appendedColumns.Add(binding.AppendedQualifier);
                    appendedColumns.Add(binding.Column);
                    recordNames.Add(binding.Field);
                }
                if (!ContainsAssignment(assignments, variable))
                {
                    assignments.Add(binding.Field);
                    assignments.Add(variable);
                }
                // Pairs each key column with its variable, such as (Id, t_Id), and attaches the
                // pairs to this statement's CURRENT OF node.
                predicates.Add(binding.Column);
                predicates.Add(variable);
            }
            TSqlDecorations.SetPositionedKeyPredicate(statement.CurrentOf, ctx.ItemInstance, predicates);
        }

        // Every non-null binding list has at least one key, so no assignments means no statement
        // bound, and the stored decorations are left as they were.
        if (assignments.Count == 0)
            return;
        TSqlDecorations.SetCursorKeyVariableDeclarations(cursor, ctx.ItemInstance, declarations);
        TSqlDecorations.SetCursorKeyAppendedColumns(fields.SelectBody, ctx.ItemInstance, appendedColumns);
        TSqlDecorations.SetCursorForLoopKeyAssignments(whileNode, ctx.ItemInstance, assignments);
    }

    private static List<PositionedStatement> FindPositionedStatements(SqlWhile whileNode, string cursorName)
    {
        var statements = new List<PositionedStatement>();
        if (whileNode.Body == null)
            return statements;
        // Nodes under a dynamic SQL block are skipped by identity, because the descendant walk
        // still yields them after it yields the block.
        var skipped = new HashSet<Zenletia.Common.AST.IAst>(ReferenceEqualityComparer.Instance);
        foreach (var node in whileNode.Body.Descendants(false))
        {
            if (skipped.Contains(node))
                continue;
            if (node is SqlDynamicSqlBlockExpr dynamicSql)
            {
                skipped.UnionWith(dynamicSql.Descendants(false));
                continue;
            }

            PositionedStatement statement = node switch
            {
                TSqlUpdateStatement update => ReadUpdate(update),
                TSqlDelete delete => ReadDelete(delete),
                _ => null
            };
            // Only statements whose CURRENT OF names this loop's cursor are kept; other cursors
            // are ignored.
            if (statement != null && NameComparer.Equals(NameManipulationUtils.GetExpressionName(statement.CurrentOf.Expr, CursorNameFormat), cursorName))
                statements.Add(statement);
        }
        return statements;
    }

    private static PositionedStatement ReadUpdate(TSqlUpdateStatement update)
    {
        // Accepts only a single named target, no TOP, and exactly one update option: a WHERE whose
        // whole condition is CURRENT OF.
        if (update.TopClause.HasValue ||
            update.TargetTable.Count != 1 ||
            !(update.TargetTable.First is SqlUpdateTargetName target) ||
            target.NameTarget == null ||
            update.UpdateOptions.Count != 1 ||
            !(update.UpdateOptions.First is SqlUpdateWhereOption option) ||
            option.WhereClause?.Condition is not SqlCurrentOf currentOf)
            return null;

        var assignedColumns = new List<string>();
        // Every SET target must be a plain column; a variable target starting with '@', or any
        // other element kind, rejects the whole statement.
        foreach (var element in update.SetClause.SetClauseList)
        {
            if (element is not TSqlUpdateSetExprElement assignment)
                return null;
            var column = assignment.Name.GetName(ColumnNameFormat);
            if (string.IsNullOrEmpty(column) || column.StartsWith('@'))
                return null;
            assignedColumns.Add(column);
        }
        return new PositionedStatement(target.NameTarget, currentOf, assignedColumns);
    }

    private static PositionedStatement ReadDelete(TSqlDelete delete)
    {
        // Only the bare form DELETE table WHERE CURRENT OF is accepted; it assigns no columns, so
        // the key and order checks in BindStatement never reject it.
        if (delete.TopClause.HasValue ||
            !delete.TableName.HasValue ||
            delete.FromClause.HasValue ||
            delete.Using.HasValue ||
            delete.WithHint.HasValue ||
            delete.OutputClause.HasValue ||
            delete.OptionClause.HasValue ||
            delete.Where.HasValue == false ||
            delete.Where.Value.Condition is not SqlCurrentOf currentOf)
            return null;
        return new PositionedStatement(delete.TableName.Value, currentOf, new List<string>());
    }

    private static CursorSource ReadCursorSource(SqlCursorDeclare cursor, TSqlCursorRecordFields fields)
    {
        // Rejects cursors with explicit options, an updatability clause or projection aliases, and
        // any query that is not the same select-body instance the record fields were built from.
        if (HasCursorOptions(cursor) ||
            cursor.UpdatabilityClause.HasValue ||
            fields.ProjectionAliases != null ||
            cursor.SetQueryOrName.HasValue == false ||
            !cursor.SetQueryOrName.Value.Expr.HasValue1 ||
            cursor.SetQueryOrName.Value.Expr.Value1 is not SqlSelect setSelect ||
            setSelect.SelectBody is not TSqlSelectBody bodySelect ||
            !ReferenceEquals(bodySelect, fields.SelectBody) ||
            bodySelect.StartOptions.Count != 0)
            return null;

        SqlFromClause from = null;
        var orderColumns = new List<string>();
        // Only FROM, WHERE and ORDER BY clauses are allowed, with exactly one FROM; WHERE is
        // accepted without being inspected.
        foreach (var clause in bodySelect.SelectBodyClauses)
        {
            if (clause is SqlFromClause fromClause)
            {
                if (from != null)
                    return null;
                from = fromClause;
            }
            else if (clause is SqlWhereClause)
            {
                continue;
            }
            else if (clause is SqlOrderBy orderBy)
            {
                if (!TryCollectOrderColumns(orderBy, orderColumns))
                    return null;
            }
            else
            {
                return null;
            }
        }
        // A subquery or an outer join anywhere in FROM rejects the source.
        if (from == null ||
            from.Descendants(false).OfType<SqlSelect>().Any() ||
            from.Descendants(false).OfType<SqlJoinTypeOuter>().Any())
            return null;
        // Factors include tables nested in inner joins; isSingleTable holds only when FROM is one
        // plain table, which is what allows an unqualified appended key.
        var factors = from.Descendants(false).OfType<SqlTableOrQueryFactor>().ToList();
        var isSingleTable = from.Tables.Count == 1 && from.Tables.First is SqlTableOrQueryFactor;
        return new(bodySelect, factors, isSingleTable, orderColumns);
    }

    private static bool HasCursorOptions(SqlCursorDeclare cursor)
    {
        if (!cursor.CursorProperties.HasValue)
            return false;
        var properties = cursor.CursorProperties.Value;
        // Any sensitivity, scrollability, option or type-warning setting counts as a cursor
        // option.
        return properties.Sensitivity.HasValue ||
            properties.Scrollability.HasValue ||
            properties.CursorOptions.Count != 0 ||
            (properties as TSqlCursorProperties)?.Type_Warning.HasValue == true;
    }

    private static bool TryCollectOrderColumns(SqlOrderBy orderBy, List<string> orderColumns)
    {
        foreach (var value in orderBy.Columns)
        {
            // Each ORDER BY item must contain a name, so a constant item rejects the order; every
            // name in an item is collected, so "a + b" adds both a and b.
            var names = value.Descendants(false).OfType<SqlExprName>()
                .Where(name => NameManipulationUtils.IsNameExpr(name))
                .Select(name => name.GetName(ColumnNameFormat))
                .ToList();
            if (names.Count == 0)
                return false;
            orderColumns.AddRange(names);
        }
        return true;
    }

    private static List<KeyBinding> BindStatement(
        PositionedStatement statement,
        CursorSource source,
        TSqlCursorRecordFields fields,
        HashSet<string> recordNames,
        List<string> declarations,
        TSqlPreProcessContext ctx)
    {
        var resolver = ctx.SymbolResolver;
        var table = TSqlTopRewriteUtils.ResolveTableSymbol(statement.TargetTable, resolver);
        if (table == null)
            return null;
        // Exactly one FROM factor must resolve to the target table: a self-join makes the target
        // ambiguous, and no match means the cursor does not read that table.
        var matchingFactors = source.Factors
            .Where(factor =>
            {
                var factorTable = TSqlTopRewriteUtils.ResolveTableSymbol(factor.TableOrQuery, resolver);
                return factorTable != null && NameComparer.Equals(factorTable.ObjectName, table.ObjectName);
            })
            .ToList();
        if (matchingFactors.Count != 1)
            return null;
        var factor = matchingFactors[0];

        var keyColumns = ResolvePrimaryKey(table, resolver);
        // An UPDATE that sets a key column or an ORDER BY column is not bound.
        if (keyColumns.Count == 0 || statement.AssignedColumns.Any(column =>
            ContainsName(keyColumns, column) || ContainsName(source.OrderColumns, column)))
            return null;

        // A local copy, so an appended key cannot reuse an existing field name or another key name
        // appended for this statement.
        var usedFieldNames = new HashSet<string>(recordNames, NameComparer);
        var bindings = new List<KeyBinding>();
        foreach (var key in keyColumns)
        {
            // Each key is bound from the first available source: a projected field, then a key
            // variable already declared, then a newly appended column. If a key has none, the
            // statement is rejected.
            var symbolName = table.ObjectName + "." + key;
            if (!TSqlCursorRecordFieldNames.IsRegularIdentifier(key) ||
                resolver.GetSymbol<IColumnSymbol>(symbolName)?.Type == null)
                return null;
            var projectedField = FindProjectedKey(source.SelectBody, fields, factor, table, key);
            if (projectedField != null)
                bindings.Add(new(key, projectedField, symbolName, null));
            else if (FindDeclaredVariable(declarations, symbolName) != null)
                bindings.Add(new(key, key, symbolName, null));
            else if (usedFieldNames.Add(key) &&
                FindAppendedQualifier(source, factor) is { } qualifier)
                bindings.Add(new(key, key, symbolName, qualifier));
            else
                return null;
        }
        return bindings;
    }

    private static IReadOnlyList<string> ResolvePrimaryKey(ITableSymbol table, IAnsiSymbolResolver resolver)
    {
        // A table-level primary key list takes precedence; otherwise flagged columns are taken in
        // table column order.
        var primaryKeys = table.PrimaryKeyColumns;
        if (primaryKeys != null && primaryKeys.Count > 0)
            return primaryKeys.Select(EmittedName).ToList();
        return table.TypeElementNameList
            .Where(column => resolver.GetSymbol<IColumnSymbol>(table.ObjectName + "." + column)?.IsPrimaryKey == true)
            .Select(EmittedName)
            .ToList();
    }

    private static string FindProjectedKey(
        TSqlSelectBody selectBody,
        TSqlCursorRecordFields fields,
        SqlTableOrQueryFactor factor,
        ITableSymbol table,
        string key)
    {
        // Matches against the factor's alias, or its table name when it has no alias.
        var qualifier = factor.GetTableAlias()?.GetName(QualifierNameFormat) ?? factor.TableOrQuery.GetName(QualifierNameFormat);
        for (var i = 0; i < selectBody.Columns.Count; i++)
        {
            // Record field names run parallel to the select columns, so index i names column i.
            var column = selectBody.Columns[i];
            // An output alias can collide with a source name; only projections name key values.
            if (column is ISqlColumnAlias || !NameComparer.Equals(fields.Names[i], key))
                continue;
            // An unqualified name that is not an @variable is accepted whichever factor it comes
            // from; a qualified one is accepted only when its left side matches this factor's
            // qualifier.
            if (column is ISqlSingleNameExpr and not TSqlAtNameExpr ||
                (column is TSqlQualifiedNameExpr qualified && NameComparer.Equals(qualified.Left.GetName(QualifierNameFormat), qualifier)))
                return fields.Names[i];
        }
        return null;
    }

    private static string FindAppendedQualifier(CursorSource source, SqlTableOrQueryFactor factor)
    {
        // Only an alias can qualify an appended column; the table name is never used.
        var qualifier = factor.GetTableAlias()?.GetName(QualifierNameFormat);
        if (!string.IsNullOrEmpty(qualifier) && TSqlCursorRecordFieldNames.IsRegularIdentifier(qualifier))
            return qualifier;
        // Without an alias, a single-table source yields an empty qualifier (append unqualified);
        // a non-regular alias, or no alias with several tables, yields null, so the key cannot be
        // appended.
        return string.IsNullOrEmpty(qualifier) && source.IsSingleTable ? string.Empty : null;
    }

    private static string FindDeclaredVariable(List<string> declarations, string columnSymbolName)
    {
        // Pairs are (variable, table.column); the i + 1 bound ignores a trailing unpaired entry.
        for (var i = 0; i + 1 < declarations.Count; i += 2)
        {
            if (NameComparer.Equals(declarations[i + 1], columnSymbolName))
                return declarations[i];
        }
        return null;
    }

    private static bool ContainsAssignment(List<string> assignments, string variable)
    {
        // Variables sit at the odd indices of the (field, variable) pairs.
        for (var i = 1; i < assignments.Count; i += 2)
        {
            if (NameComparer.Equals(assignments[i], variable))
                return true;
        }
        return false;
    }

    private static bool ContainsName(IEnumerable<string> names, string name)
    {
        return names.Contains(name, NameComparer);
    }

    private static string EmittedName(string name)
    {
        // Strips bracket quoting, so "[Id]" becomes "Id" before it is compared or used as a
        // variable-name part.
        CommonUtils.RemoveBrackets(ref name);
        return name;
    }
}
