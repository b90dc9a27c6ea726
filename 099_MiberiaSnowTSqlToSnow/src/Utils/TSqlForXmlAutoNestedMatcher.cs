/*
 * Recognizes a FOR XML AUTO query whose FROM is a left-deep chain of inner or left joins over
 * plain tables, and turns it into nesting levels, outermost first. TryReadLevels checks, in order,
 * the mode and options, the projection without WHERE, the join chain, and that each select column
 * belongs to one level. It then checks correlations, a single-level ORDER BY, and, for a trailing
 * left join, a column that tells matched rows from padded ones. Qualifiers are matched to element
 * keys under T-SQL identifier rules.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils;

public static class TSqlForXmlAutoNestedMatcher
{
    private const string InnerJoinType = "inner";

    /// <summary>
    /// The nested reading is applied only when the flat matcher sees the FOR clause as belonging to
    /// the statement itself, and each column's level is inferred from its expression.
    /// </summary>
    internal static bool TryReadNestedDocument(
        TSqlForClause node,
        TSqlSelectBody body,
        Miberia.Common.Collections.ArrayList<Compound>.Array parents,
        Func<SqlExpr, SqlType?> typeOf,
        [NotNullWhen(true)] out List<TSqlForXmlAutoNestedLevel>? levels,
        out string rootName,
        string? appliedSchema = null)
    {
        levels = null;
        rootName = string.Empty;
        return TSqlForXmlFlatVariantMatcher.IsOwnStatement(parents)
            && TryReadLevels(node, body, typeOf, null, out levels, out rootName, appliedSchema);
    }

    /// <summary>
    /// When projectedColumnLevels is supplied, each column's level comes from that list instead of
    /// its qualifiers. Any failed check returns false, with levels null and rootName empty.
    /// </summary>
    internal static bool TryReadLevels(TSqlForClause node, TSqlSelectBody body, Func<SqlExpr, SqlType?> typeOf,
        IReadOnlyList<int>? projectedColumnLevels,
        [NotNullWhen(true)] out List<TSqlForXmlAutoNestedLevel>? levels, out string rootName,
        string? appliedSchema = null)
    {
        levels = null;
        rootName = string.Empty;
        if (!TSqlForXmlFlatVariantMatcher.TryGetXmlMode(node, out var mode)
            || !"AUTO".Equals(mode, StringComparison.OrdinalIgnoreCase)
            || !TSqlForXmlFlatVariantMatcher.TryReadNeutralOptions(node, out var resolvedRootName)
            || !TSqlForXmlFlatVariantMatcher.IsWholeRowSetProjection(body)
            || body.WhereClause is not null)
            return false;
        if (!TryReadJoinChain(body.FromClause, out var chain, appliedSchema))
            return false;
        if (!TryAssignProjectedColumns(body, chain, typeOf, projectedColumnLevels))
            return false;
        // These checks run after column assignment, and two of them write OrderBy and
        // PairedWhenNotNull onto the levels.
        if (!IsCorrelationWithinAncestors(chain)
            || !TryRouteOrderBy(body.OrderByClause, chain)
            || !IsPaddedRowToldFromAPairedOne(chain))
            return false;
        levels = chain;
        rootName = resolvedRootName;
        return true;
    }

    /// <summary>
    /// Gives one level index per select column, so levels with 2 and 3 columns give [0, 0, 1, 1,
    /// 1], the form TryReadLevels accepts back.
    /// </summary>
    internal static List<int>? GetProjectedColumnLevels(List<TSqlForXmlAutoNestedLevel> levels)
    {
        var projectedColumnLevels = new List<int>();
        for (var i = 0; i < levels.Count; i++)
            projectedColumnLevels.AddRange(Enumerable.Repeat(i, levels[i].Columns.Count));
        return projectedColumnLevels;
    }

    /// <summary>
    /// Requires exactly one FROM element that reads as at least two levels with distinct element
    /// keys, where every join except the last is inner.
    /// </summary>
    private static bool TryReadJoinChain(SqlFromClause from, [NotNullWhen(true)] out List<TSqlForXmlAutoNestedLevel>? chain,
        string? appliedSchema)
    {
        chain = null;
        if (from?.Tables is not { Count: 1 })
            return false;
        var levels = new List<TSqlForXmlAutoNestedLevel>();
        if (!TryReadJoinedTable(from.Tables[0], levels, appliedSchema))
            return false;
        if (levels.Count < 2 || !HaveDistinctElementKeys(levels) || !IsOuterJoinInnermostOnly(levels))
            return false;
        chain = levels;
        return true;
    }

    /// <summary>
    /// The left side recurses first, so levels come out outermost first, and each right side must
    /// be a plain factor. For example, A JOIN B ON c1 LEFT JOIN C ON c2 yields A, then B with
    /// correlation c1, then C with correlation c2.
    /// </summary>
    private static bool TryReadJoinedTable(SqlFromElement element, List<TSqlForXmlAutoNestedLevel> levels,
        string? appliedSchema)
    {
        switch (element)
        {
            case SqlTableOrQueryFactor factor:
                return TryAddLevel(factor, correlation: null, levels, appliedSchema);
            // Accepts only non-natural joins with no partition clauses, a right operand and an ON
            // condition, whose type is inner or left, with inner assumed when none is declared.
            case SqlJoinedTable { Join: SqlNaturalQualifiedJoin { Natural.HasValue: false,
                PartitionBy.HasValue: false, PartitionBy2.HasValue: false } join
            } joined when join.TableReference2.HasValue && joined.GetJoinCondition() is { } condition
                && NestingJoins.Contains(joined.GetDeclaredJoinType()?.GetJoinTypeName() ?? InnerJoinType)
                && TryReadJoinedTable(joined.TableReference, levels, appliedSchema):
                levels[^1].RequiresChildRows = InnerJoinType.Equals(joined.GetDeclaredJoinType()?.GetJoinTypeName() ?? InnerJoinType,
                    StringComparison.Ordinal);
                return join.TableReference2.Value is SqlTableOrQueryFactor rightFactor
                    && TryAddLevel(rightFactor, condition, levels, appliedSchema);
        }
        return false;
    }

    private static bool TryAddLevel(SqlTableOrQueryFactor factor, SqlExpr? correlation, List<TSqlForXmlAutoNestedLevel> levels,
        string? appliedSchema)
    {
        if (!TSqlForXmlElementNameReader.TryRead(factor, out var elementKey, appliedSchema))
            return false;
        levels.Add(new TSqlForXmlAutoNestedLevel(elementKey, factor) { Correlation = correlation });
        return true;
    }

    /// <summary>
    /// Every level except the last two must require child rows, so only the final join may be a
    /// left join. The last level's flag is never set.
    /// </summary>
    private static bool IsOuterJoinInnermostOnly(List<TSqlForXmlAutoNestedLevel> levels)
    {
        for (var i = 0; i < levels.Count - 2; i++)
        {
            if (!levels[i].RequiresChildRows)
                return false;
        }
        return true;
    }

    /// <summary>
    /// An inner final join passes at once. For a final left join, the condition must be a
    /// conjunction of equalities, each pairing an innermost column with a column of an earlier
    /// level. The first such innermost column becomes PairedWhenNotNull: a matched row satisfies
    /// the equality, so that column is non-null, while a padded row has it null.
    /// </summary>
    private static bool IsPaddedRowToldFromAPairedOne(List<TSqlForXmlAutoNestedLevel> levels)
    {
        var last = levels.Count - 1;
        if (levels[last - 1].RequiresChildRows)
            return true;
        var levelKeys = new List<TSqlQualifiedNameExpr>();
        // The correlation is non-null here because IsCorrelationWithinAncestors already required
        // one for every level after the first.
        if (!TryReadPairingEqualities(levels[last].Correlation!, levels, last, levelKeys) || levelKeys.Count == 0)
            return false;
        levels[last].PairedWhenNotNull = levelKeys[0];
        return true;
    }

    /// <summary>
    /// AND recurses into both sides and an equality is tried in both orientations; any other
    /// operator, such as OR, rejects the whole condition.
    /// </summary>
    private static bool TryReadPairingEqualities(SqlExpr condition, List<TSqlForXmlAutoNestedLevel> levels, int innermost,
        List<TSqlQualifiedNameExpr> paired)
    {
        switch (condition)
        {
            case SqlAnd and:
                return TryReadPairingEqualities(and.Left, levels, innermost, paired)
                    && TryReadPairingEqualities(and.Right, levels, innermost, paired);
            case SqlEql { Left: { } left, Right: { } right }:
                return TryReadPairing(left, right, levels, innermost, paired)
                    || TryReadPairing(right, left, levels, innermost, paired);
        }
        return false;
    }

    /// <summary>
    /// Both sides must be two-part names, the inner one on the innermost level and the outer one on
    /// a strictly earlier level; on success the inner name is recorded.
    /// </summary>
    private static bool TryReadPairing(SqlExpr inner, SqlExpr outer, List<TSqlForXmlAutoNestedLevel> levels, int innermost,
        List<TSqlQualifiedNameExpr> paired)
    {
        if (inner is not TSqlQualifiedNameExpr { } qualifierInner
            || outer is not TSqlQualifiedNameExpr { } qualifierOuter
            || !TryReadQualifier(qualifierInner, out var prefixInner)
            || !TryReadQualifier(qualifierOuter, out var prefixOuter)
            || IndexOfLevel(levels, prefixInner) != innermost)
            return false;
        var index = IndexOfLevel(levels, prefixOuter);
        if (index < 0 || index >= innermost)
            return false;
        paired.Add(qualifierInner);
        return true;
    }

    /// <summary>
    /// Compares every pair with SameIdentifier, because IndexOfLevel would resolve a repeated key
    /// only to its first level.
    /// </summary>
    private static bool HaveDistinctElementKeys(List<TSqlForXmlAutoNestedLevel> levels)
    {
        for (var i = 0; i < levels.Count; i++)
        {
            for (var j = i + 1; j < levels.Count; j++)
            {
                if (SameIdentifier(levels[i].ElementKey, levels[j].ElementKey))
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Columns must be grouped by level in join order, each one on the previous column's level or
    /// one deeper, so levels 0,0,1,2 pass while 0,1,0 or 0,2 fail. At the end, the last column must
    /// be on the innermost level and every level must have a column.
    /// </summary>
    private static bool TryAssignProjectedColumns(TSqlSelectBody body, List<TSqlForXmlAutoNestedLevel> levels,
        Func<SqlExpr, SqlType?> typeOf, IReadOnlyList<int>? projectedColumnLevels)
    {
        if (body.Columns.Count == 0 || (projectedColumnLevels is not null && projectedColumnLevels.Count != body.Columns.Count))
            return false;
        var expectedLevel = 0;
        for (var i = 0; i < body.Columns.Count; i++)
        {
            if (!TSqlForXmlFlatVariantMatcher.TryGetKeyAndValue(body.Columns[i], out var key, out var value)
                || !TSqlForXmlFlatVariantMatcher.IsRenderable(value, typeOf))
                return false;
            if (!TryGetProjectedColumnLevel(value, levels, projectedColumnLevels, i, out var level))
                return false;
            if (level != expectedLevel && level != expectedLevel + 1)
                return false;
            expectedLevel = level;
            if (levels[level].Columns.Count == 0)
                levels[level].FirstColumnIndex = i;
            levels[level].Columns.Add(new KeyValuePair<string, SqlExpr>(key, value));
        }
        return expectedLevel == levels.Count - 1 && levels.TrueForAll(level => level.Columns.Count > 0);
    }

    private static bool TryGetProjectedColumnLevel(SqlExpr value, List<TSqlForXmlAutoNestedLevel> levels,
        IReadOnlyList<int>? projectedColumnLevels, int columnIndex, out int level)
    {
        // With no mapping, the level is inferred from qualifiers; with one, the entry is used
        // after a range check.
        if (projectedColumnLevels is null)
        {
            return TryReadValueLevel(value, levels, out level);
        }
        level = projectedColumnLevels[columnIndex];
        return level >= 0 && level < levels.Count;
    }

    /// <summary>
    /// The value and all its descendant qualified names must be two-part names whose qualifiers
    /// resolve to a single level: o.Qty * o.Price gives o's level, while o.Qty + c.Id fails. A
    /// value with no qualified name, such as a literal, leaves level at -1 and fails.
    /// </summary>
    private static bool TryReadValueLevel(SqlExpr value, List<TSqlForXmlAutoNestedLevel> levels, out int level)
    {
        level = -1;
        var qualifiedNames = new List<TSqlQualifiedNameExpr>();
        if (value is TSqlQualifiedNameExpr root) qualifiedNames.Add(root);
        qualifiedNames.AddRange(value.DescendentCompounds(false).OfType<TSqlQualifiedNameExpr>());
        foreach (var qualifiedName in qualifiedNames)
        {
            if (!TryReadQualifier(qualifiedName, out var prefix))
                return false;
            var index = IndexOfLevel(levels, prefix);
            if (index < 0 || (level >= 0 && index != level))
                return false;
            level = index;
        }
        return level >= 0 && ReadsNoBareName(value, qualifiedNames);
    }

    /// <summary>
    /// Every single-part name in the value must be, by reference, a part of one of its qualified
    /// names or a function's name. Any other single name rejects the value, since its level can't
    /// be told from a qualifier.
    /// </summary>
    private static bool ReadsNoBareName(SqlExpr value, List<TSqlQualifiedNameExpr> qualifiedNames)
    {
        var qualified = new List<ICompound>();
        foreach (var qualifiedName in qualifiedNames)
        {
            qualified.Add(qualifiedName.Left);
            qualified.Add(qualifiedName.Right);
        }
        foreach (var function in value.DescendentCompounds(false).OfType<SqlFunctionExpr>())
            qualified.Add(function.Name);
        foreach (var name in value.DescendentCompounds(false).OfType<TSqlSingleNameExpr>())
        {
            if (!qualified.Exists(known => ReferenceEquals(known, name)))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Each level after the first needs a correlation, and every qualified name in it must resolve
    /// to that level or an earlier one, never a deeper one.
    /// </summary>
    private static bool IsCorrelationWithinAncestors(List<TSqlForXmlAutoNestedLevel> levels)
    {
        for (var depth = 1; depth < levels.Count; depth++)
        {
            var correlation = levels[depth].Correlation;
            if (correlation is null)
                return false;
            foreach (var prefix in Qualifiers(correlation))
            {
                var index = IndexOfLevel(levels, prefix);
                if (index < 0 || index > depth)
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Every ORDER BY item must be a two-part name on the same level, with no explicit direction or
    /// NULLS ordering, and the whole clause is attached to that level. A clause with no items
    /// fails.
    /// </summary>
    private static bool TryRouteOrderBy(SqlOrderBy? orderBy, List<TSqlForXmlAutoNestedLevel> levels)
    {
        if (orderBy is null)
            return true;
        var target = -1;
        foreach (var column in orderBy.Columns)
        {
            if (column is not SqlOrderDirection { Direc: { HasValue: false }, NullsDirec: { HasValue: false } } direction
                || !TryReadQualifier(direction.Expr, out var prefix))
                return false;
            var index = IndexOfLevel(levels, prefix);
            if (index < 0 || (target >= 0 && index != target))
                return false;
            target = index;
        }
        if (target < 0)
            return false;
        levels[target].OrderBy = orderBy;
        return true;
    }

    /// <summary>
    /// Reads the first part of a name with exactly two parts, so o.Id gives o, while Id, dbo.o.Id
    /// or an empty first part fail.
    /// </summary>
    private static bool TryReadQualifier(SqlExpr expr, [NotNullWhen(true)] out string? qualifier)
    {
        qualifier = null;
        if (expr is not TSqlQualifiedNameExpr qualifiedName)
            return false;
        var names = qualifiedName.Names.ToList();
        if (names.Count != 2 || string.IsNullOrEmpty(names[0]))
            return false;
        qualifier = names[0];
        return true;
    }

    private static IEnumerable<string> Qualifiers(SqlExpr expr)
    {
        foreach (var qualifiedName in expr.DescendentCompounds(false).OfType<TSqlQualifiedNameExpr>())
            yield return TryReadQualifier(qualifiedName, out var qualifier) ? qualifier : string.Empty;
    }

    /// <summary>
    /// Returns the index of the first level whose element key matches, or -1.
    /// </summary>
    private static int IndexOfLevel(List<TSqlForXmlAutoNestedLevel> levels, string qualifier)
    {
        for (var i = 0; i < levels.Count; i++)
        {
            if (SameIdentifier(levels[i].ElementKey, qualifier))
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Compares keys from the T-SQL symbol key factory rather than raw strings.
    /// </summary>
    private static bool SameIdentifier(string left, string right) =>
        TSqlSymbolKeyFactory.Instance.CreateKey(left).Equals(TSqlSymbolKeyFactory.Instance.CreateKey(right));

    /// <summary>
    /// Join type names accepted in the chain, compared ordinally.
    /// </summary>
    private static readonly HashSet<string> NestingJoins =
        new(StringComparer.Ordinal) { InnerJoinType, "left" };
}
