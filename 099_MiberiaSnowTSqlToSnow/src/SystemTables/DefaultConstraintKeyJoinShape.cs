/*
 * Finds the catalog join that links a single aliased sys.default_constraints factor to
 * sys.all_columns, sys.tables or sys.columns by key equalities. TryRecognize flattens the FROM
 * tree into factors and join conditions, then resolves each catalog object to exactly one factor
 * through the symbol resolver. It then records each partner's alias and scans every ON condition,
 * followed by the WHERE condition, for qualified column equalities. Qualifiers and column names
 * are compared in one canonical form so that differences in spelling or delimiters do not stop a
 * match. The result lists each matching equality with its key kind.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Recognizes the catalog join shape that relates <c>sys.default_constraints</c> to
/// <c>sys.all_columns</c>, <c>sys.tables</c> or <c>sys.columns</c> through their key
/// columns:
/// <code>
/// d.object_id        = c.default_object_id   (all_columns)
/// d.parent_object_id = t.object_id           (tables)
/// d.parent_object_id = c.object_id           (columns)
/// d.parent_column_id = c.column_id           (columns)
/// </code>
/// Each catalog object is taken from the single <see cref="SqlTableOrQueryFactor"/> in the
/// <c>FROM</c> clause whose name resolves to that object in the <c>sys</c> schema.
/// </summary>
public sealed class DefaultConstraintKeyJoinShape
{
    private const string AllColumnsObjectName = "all_columns";
    private const string ColumnsObjectName = "columns";
    private const string DefaultConstraintsObjectName = "default_constraints";
    private const string TablesObjectName = "tables";
    private const string DefaultObjectIdColumnName = "default_object_id";
    private const string ParentColumnIdColumnName = "parent_column_id";
    private const string ColumnIdColumnName = "column_id";

    /// <summary>
    /// Private, so the only instances are those that TryRecognize builds once at least one key
    /// equality has been found.
    /// </summary>
    private DefaultConstraintKeyJoinShape(
        SqlTableOrQueryFactor defaultConstraintsFactor,
        SqlTableOrQueryFactor keyedTablesFactor,
        IReadOnlyList<(SqlEql KeyEquality, DefaultConstraintKeyKind Kind)> keyEqualities)
    {
        DefaultConstraintsFactor = defaultConstraintsFactor;
        KeyedTablesFactor = keyedTablesFactor;
        KeyEqualities = keyEqualities;
    }

    /// <summary>The <c>sys.default_constraints</c> factor.</summary>
    public SqlTableOrQueryFactor DefaultConstraintsFactor { get; }

    /// <summary>The <c>sys.tables</c> factor, or <c>null</c> when no
    /// <c>parent_object_id</c> key relates the default constraints to it.</summary>
    public SqlTableOrQueryFactor? KeyedTablesFactor { get; }

    /// <summary>The key equalities found, each paired with its <see cref="DefaultConstraintKeyKind"/>.</summary>
    public IReadOnlyList<(SqlEql KeyEquality, DefaultConstraintKeyKind Kind)> KeyEqualities { get; }

    /// <summary>
    /// Recognizes the default constraint key join in the <c>FROM</c> and <c>WHERE</c>
    /// clauses of <paramref name="selectBody"/>.
    /// </summary>
    /// <returns>The shape, or <c>null</c> when the body does not join a single aliased
    /// <c>sys.default_constraints</c> factor on any recognized key, or holds a name that
    /// cannot be attributed.</returns>
    public static DefaultConstraintKeyJoinShape? TryRecognize(
        SqlSelectBody? selectBody,
        IAnsiSymbolResolver? symbolResolver)
    {
        // Each missing link in the chain yields null, and any of these ends recognition before a
        // resolver call.
        var tables = selectBody?.FromClause?.Tables;
        if (tables is null || tables.Count <= 0 || symbolResolver is null)
        {
            return null;
        }

        var factors = new List<SqlTableOrQueryFactor>();
        var conditions = new List<SqlExpr>();
        foreach (var fromElement in tables)
        {
            // Elements that are not table references become null, and CollectJoinTree ignores
            // them.
            CollectJoinTree(fromElement as SqlTableReference, factors, conditions);
        }

        var defaults = SingleFactorOf(factors, DefaultConstraintsObjectName, symbolResolver);
        // Rejects a defaults factor that is itself the first top-level FROM element rather than a
        // factor reached through a join.
        if (defaults is null || ReferenceEquals(tables[0], defaults))
        {
            return null;
        }

        // Keys are matched only by qualifier, so a defaults factor without a usable alias cannot
        // take part in any key.
        var defaultsAlias = GetQualifier(defaults);
        if (defaultsAlias.Length == 0)
        {
            return null;
        }

        // The tables factor is kept in its own variable because it may be returned, while the
        // other partners only add qualifiers.
        var keyedTables = SingleFactorOf(factors, TablesObjectName, symbolResolver);
        var partners = new PartnerAliasSet(
            AllColumns: PartnerQualifier(SingleFactorOf(factors, AllColumnsObjectName, symbolResolver), defaultsAlias),
            Tables: PartnerQualifier(keyedTables, defaultsAlias),
            Columns: PartnerQualifier(SingleFactorOf(factors, ColumnsObjectName, symbolResolver), defaultsAlias));
        // The non-empty FROM check above means selectBody is not null here. WHERE is added after
        // the join conditions, so its keys follow theirs in the result.
        var whereCondition = selectBody!.WhereClause?.Condition;
        if (whereCondition is not null)
        {
            conditions.Add(whereCondition);
        }

        var keyEqualities = new List<(SqlEql KeyEquality, DefaultConstraintKeyKind Kind)>();
        var keyOperandsAdmit = false;
        // Each condition is scanned on its own, and the flags from all scans are OR-ed together.
        // For example, a tables key found only in WHERE still keeps the tables factor.
        foreach (var condition in conditions)
        {
            keyOperandsAdmit |= CollectKeys(condition, defaultsAlias, partners, keyEqualities);
        }

        // Rejects the body when no key matched, or when the legacy shape's name check reports a
        // name it cannot attribute.
        if (keyEqualities.Count == 0 || LegacyCatalogIdJoinShape.HasUnattributableName(selectBody!, true))
        {
            return null;
        }

        // The tables factor is only reported when a parent_object_id key relates it.
        if (!keyOperandsAdmit)
        {
            keyedTables = null;
        }

        return new DefaultConstraintKeyJoinShape(defaults, keyedTables, keyEqualities);
    }

    private static bool CollectKeys(
        SqlExpr condition,
        string defaultsAlias,
        PartnerAliasSet partners,
        List<(SqlEql KeyEquality, DefaultConstraintKeyKind Kind)> keyEqualities)
    {
        // Holds parent_column_id keys until the scan shows whether this same condition also
        // relates parent_object_id to sys.columns.
        var columnKeyEqualities = new List<SqlEql>();
        var objectKeyOnColumns = false;
        var columnIdOnColumns = false;
        foreach (var conjunct in Conjuncts(condition))
        {
            if (conjunct is not SqlEql equality)
            {
                continue;
            }

            if (IsKeyEquality(equality, defaultsAlias, "object_id", partners.AllColumns, DefaultObjectIdColumnName))
            {
                keyEqualities.Add((equality, DefaultConstraintKeyKind.DefaultObjectId));
                continue;
            }

            if (IsKeyEquality(equality, defaultsAlias, "parent_object_id", partners.Tables, "object_id"))
            {
                keyEqualities.Add((equality, DefaultConstraintKeyKind.ParentObjectId));
                // Set only by the tables key, and returned so the caller knows whether to report
                // the tables factor.
                columnIdOnColumns = true;
                continue;
            }

            if (IsKeyEquality(equality, defaultsAlias, "parent_object_id", partners.Columns, "object_id"))
            {
                keyEqualities.Add((equality, DefaultConstraintKeyKind.ParentObjectId));
                objectKeyOnColumns = true;
                continue;
            }

            if (IsKeyEquality(equality, defaultsAlias, ParentColumnIdColumnName, partners.Columns, ColumnIdColumnName))
            {
                columnKeyEqualities.Add(equality);
            }
        }

        // For ON d.parent_object_id = c.object_id AND d.parent_column_id = c.column_id, this
        // yields ParentObjectId and then ParentColumnId. If the column_id key sits in a different
        // condition, it is dropped.
        if (objectKeyOnColumns)
        {
            foreach (var equality in columnKeyEqualities)
            {
                keyEqualities.Add((equality, DefaultConstraintKeyKind.ParentColumnId));
            }
        }

        return columnIdOnColumns;
    }

    /// <summary>The qualifier of the partner factor, or empty when the factor is missing
    /// or its qualifier is the defaults' alias itself.</summary>
    private static string PartnerQualifier(SqlTableOrQueryFactor? factor, string defaultsAlias)
    {
        if (factor is null)
        {
            return string.Empty;
        }

        var alias = GetQualifier(factor);
        // Blanking a partner that shares the defaults alias makes every key with that partner
        // fail, since IsKeyEquality rejects an empty partner alias.
        return alias.Equals(defaultsAlias, StringComparison.Ordinal) ? string.Empty : alias;
    }

    /// <summary>
    /// Flattens a <c>FROM</c> element into its table factors and the conditions of its
    /// joins, descending through parenthesized joined tables.
    /// </summary>
    private static void CollectJoinTree(
        SqlTableReference? reference,
        List<SqlTableOrQueryFactor> factors,
        List<SqlExpr> conditions)
    {
        // Only table factors are collected, and a parenthesized joined table is unwrapped into the
        // same lists. Any other reference adds nothing.
        switch (reference)
        {
            case SqlTableOrQueryFactor tableFactor:
                factors.Add(tableFactor);
                return;
            case SqlParenthesizedJoinedTable parenthesized:
                CollectJoinTree(parenthesized.Element, factors, conditions);
                return;
            case SqlJoinedTable joinedTable:
                CollectJoinTree(joinedTable.TableReference, factors, conditions);
                // The second side of a join is optional, and it is descended only when present.
                if (joinedTable.Join.TableReference2.HasValue)
                {
                    CollectJoinTree(joinedTable.Join.TableReference2.Value, factors, conditions);
                }

                // A join without a condition adds its factors but no condition.
                var condition = joinedTable.GetJoinCondition();
                if (condition is not null)
                {
                    conditions.Add(condition);
                }

                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Returns the factor only when exactly one factor names the object. With none, or with two
    /// factors both naming sys.columns, the result is null.
    /// </summary>
    private static SqlTableOrQueryFactor? SingleFactorOf(
        List<SqlTableOrQueryFactor> factors,
        string catalogObjectName,
        IAnsiSymbolResolver symbolResolver)
    {
        SqlTableOrQueryFactor? match = null;
        foreach (var factor in factors)
        {
            if (!NamesSysCatalogObject(factor, catalogObjectName, symbolResolver))
            {
                continue;
            }

            if (match is not null)
            {
                return null;
            }

            match = factor;
        }

        return match;
    }

    private static bool NamesSysCatalogObject(
        SqlTableOrQueryFactor factor,
        string catalogObjectName,
        IAnsiSymbolResolver symbolResolver)
    {
        // A factor without a name, such as a derived table, yields null or empty here and never
        // matches.
        var identifier = factor.GetName()?.GetName(NameFormat.VisualSourceCode);
        if (string.IsNullOrEmpty(identifier))
        {
            return false;
        }

        // The name must resolve to a DDL symbol whose schema is sys and whose object name matches,
        // both compared with the system tables identifier comparer.
        var symbol = symbolResolver.GetSymbol<IDdlSymbol>(identifier);
        return symbol is not null
            && TSqlSystemTablesUtilities.IdentifierComparer.Equals(symbol.SchemaName, "sys")
            && TSqlSystemTablesUtilities.IdentifierComparer.Equals(symbol.ObjectName, catalogObjectName);
    }

    private static IEnumerable<SqlExpr> Conjuncts(SqlExpr condition)
    {
        // An explicit stack flattens nested ANDs without recursion. Pushing Right before Left pops
        // Left first, so conjuncts come out in written order. OR and other non-AND expressions are
        // yielded whole, and CollectKeys skips them.
        var pending = new Stack<SqlExpr>();
        pending.Push(condition);
        while (pending.Count > 0)
        {
            var current = pending.Pop();
            switch (current)
            {
                case SqlAnd conjunction:
                    pending.Push(conjunction.Right);
                    pending.Push(conjunction.Left);
                    break;
                // Only a parenthesis holding exactly one expression is unwrapped. A parenthesis
                // holding a list is yielded whole.
                case SqlParenthesizedExpr { Expr.Count: 1 } parenthesized:
                    pending.Push(parenthesized.Expr[0]);
                    break;
                default:
                    yield return current;
                    break;
            }
        }
    }

    /// <summary>The canonical key of the factor's alias, or empty when it has none.</summary>
    private static string GetQualifier(SqlTableOrQueryFactor factor)
        => WholeIdentifierKey(factor.GetTableAlias()?.GetName(NameFormat.VisualSourceCode));

    /// <summary>The canonical form of <paramref name="written"/>, or empty when it is
    /// empty or, without delimiters, does not match the written spelling ignoring case.</summary>
    private static string WholeIdentifierKey(string? written)
    {
        // Returning empty whenever the stripped canonical form differs from the stripped spelling,
        // ignoring case, lets callers treat such a name as absent, because empty qualifiers never
        // match.
        var canonical = TSqlSystemTablesUtilities.IdentifierComparer.Canonicalize(written);
        return canonical.Length == 0
            || !CommonUtils.StripIdentifierDelimiters(canonical).Equals(
                CommonUtils.StripIdentifierDelimiters(written ?? string.Empty), StringComparison.OrdinalIgnoreCase)
            ? string.Empty
            : canonical;
    }

    private static bool IsKeyEquality(
        SqlEql equality,
        string defaultsAlias,
        string defaultsColumnName,
        string partnerAlias,
        string partnerColumnName)
    {
        // An empty partner qualifier means that partner is missing, duplicated or shares the
        // defaults alias, so this key kind is not sought.
        if (partnerAlias.Length == 0)
        {
            return false;
        }

        // Either operand order is accepted, so c.default_object_id = d.object_id matches as well
        // as d.object_id = c.default_object_id.
        return (ReferencesColumn(equality.Left, partnerAlias, partnerColumnName) &&
                ReferencesColumn(equality.Right, defaultsAlias, defaultsColumnName))
               || (ReferencesColumn(equality.Left, defaultsAlias, defaultsColumnName) &&
                   ReferencesColumn(equality.Right, partnerAlias, partnerColumnName));
    }

    /// <summary>
    /// Only a two-part qualified name matches, so bare column names and other expressions never
    /// count as key operands. Both sides are in canonical form, so an ordinal comparison suffices.
    /// </summary>
    private static bool ReferencesColumn(SqlExpr operand, string qualifier, string columnName)
        => operand is TSqlQualifiedNameExpr qualified &&
           WholeIdentifierKey(qualified.Left.GetName(NameFormat.VisualSourceCode))
               .Equals(qualifier, StringComparison.Ordinal) &&
           WholeIdentifierKey(qualified.Right.GetName(NameFormat.VisualSourceCode))
               .Equals(
                   TSqlSystemTablesUtilities.IdentifierComparer.Canonicalize(columnName),
                   StringComparison.Ordinal);

    /// <summary>
    /// Holds one qualifier for each partner catalog object. An empty entry disables the keys for
    /// that partner.
    /// </summary>
    private sealed record PartnerAliasSet(string AllColumns, string Tables, string Columns);
}
