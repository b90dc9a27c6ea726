/*
 * Decides where a T-SQL character column read, or a COLLATE clause, must be wrapped in a COLLATE
 * call, and builds that call. The specifier is the mapped collation, lowercased, with "-rtrim"
 * appended. DecorateCollatedGrouping first marks each GROUP BY column whose select items, HAVING
 * and ORDER BY can take a collated read. IsGroupedRead and IsGroupingKeptBare later read those
 * marks through the same decorable instance, so decoration has to happen before reads are
 * converted. CollateComparedRead is the conversion entry point: it checks the read's position and
 * its column, then builds the wrapper. Ancestors from ctx.GetParents() are treated as ordered
 * nearest first.
 */
namespace Miberia.Snow.TSqlToSnow.Utils
{
    using System;
    using System.Collections.Generic;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.SymbolTable.Interfaces;
    using Miberia.Common.Collections;
    using Miberia.Snow.TSqlToSnow.SystemTables;
    using Miberia.Transact.SymbolTable.Extensions;

    public static class TSqlTrailingSpaceCollation
    {
        /// <summary>
        /// Suffix appended to every mapped collation, so both sides of a comparison or grouping
        /// ignore trailing spaces.
        /// </summary>
        private const string TrimTrailingSpacesSpecifier = "-rtrim";

        private static SqlEmit Sql => SqlEmit.Instance;

        /// <summary>
        /// Succeeds only when the name is non-empty and the mapper yields a non-empty collation.
        /// For example, a mapped value "EN-CI" becomes "en-ci-rtrim". On failure the specifier
        /// stays empty.
        /// </summary>
        public static bool TryGetSpecifier(string? collationName, out string specifier)
        {
            specifier = string.Empty;
            if (!string.IsNullOrEmpty(collationName) && TSqlCollationMapper.TryMap(collationName, out var collation, out _) && !string.IsNullOrEmpty(collation))
            {
                specifier = collation!.ToLowerInvariant() + TrimTrailingSpacesSpecifier;
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when the node being converted sits directly under a COLLATE clause that is an
        /// operand of an equality or inequality, or is the argument of a DISTINCT aggregate.
        /// </summary>
        public static bool IsComparedCollateClause(TSqlToSnowContext ctx)
        {
            var parents = ctx.GetParents();
            if (ctx.Parent is not SqlExprCollate collate ||
                ParentOf(collate, parents) is not { } parent ||
                !IsComparedOperand(collate, parent, ParentOf(parent, parents), out SqlExpr? compared))
            {
                return false;
            }

            // A null partner means the DISTINCT-aggregate case, which is accepted without a type
            // check. A comparison partner must be a string literal, a COLLATE expression or a
            // character column.
            return compared is null || IsTextOperand(compared, ctx);
        }

        /// <summary>
        /// Marks each GROUP BY element that names a column, unless some consumer of that column
        /// refuses a collated read. Elements that are not plain names are never marked.
        /// </summary>
        public static void DecorateCollatedGrouping(SqlSelectBody body, IDecorable instance)
        {
            if (body.GroupByClause is not { } groupBy)
            {
                return;
            }

            // Caches the verdict per canonical column key, so repeated grouping on the same column
            // scans the select body only once.
            var refuses = new Dictionary<string, bool>(StringComparer.Ordinal);
            foreach (var element in groupBy.Columns)
            {
                if (GroupingName(element) is not { } name)
                {
                    continue;
                }

                var key = ColumnKey(name);
                if (!refuses.TryGetValue(key, out var ok))
                {
                    ok = !RefusesCollatedGrouping(body, key);
                    refuses[key] = ok;
                }

                if (ok)
                {
                    TSqlDecorations.SetAdmitsCollatedGrouping(element, instance);
                }
            }
        }

        /// <summary>
        /// Yields the read's own specifier. When the partner is itself a COLLATE clause, it also
        /// yields the partner's specifier, so the read can be wrapped twice. keepsName tells the
        /// caller to re-alias the result with the column's own name.
        /// </summary>
        public static bool TryGetColumnReadSpecifier(SqlExpr read, TSqlToSnowContext ctx, out string specifier, out bool keepsName, out string? comparedSpecifier)
        {
            specifier = string.Empty;
            keepsName = false;
            comparedSpecifier = null;

            if (read is not ISqlName name ||
                !IsWrappedPosition(read, name, ctx, out keepsName, out var comparedWith) ||
                !TryGetColumnSpecifier(read, ctx, out specifier))
            {
                specifier = string.Empty;
                return false;
            }

            // A comparison against a non-text partner is only wrapped when the read is also a
            // grouped read.
            if (comparedWith is not null &&
                !IsTextOperand(comparedWith, ctx) &&
                !IsGroupedRead(read, name, ctx, out _))
            {
                specifier = string.Empty;
                return false;
            }

            // Partners that are not COLLATE clauses need nothing more.
            if (comparedWith is not SqlExprCollate partnerCollate)
            {
                return true;
            }

            // A read compared with a COLLATE clause is wrapped only when its grouping admits
            // collation. If the partner's collation does not map, comparedSpecifier stays null.
            if (!IsGroupedRead(read, name, ctx, out _))
            {
                specifier = string.Empty;
                return false;
            }

            if (TryGetSpecifier(partnerCollate.Collate.CollationName.GetName(), out var partnerSpecifier))
            {
                comparedSpecifier = partnerSpecifier;
            }

            return true;
        }

        /// <summary>
        /// Returns the converted node unchanged unless the original node qualifies. Otherwise it
        /// wraps the node with the column specifier and, when present, wraps that again with the
        /// partner's specifier, giving COLLATE(COLLATE(x, s1), s2).
        /// </summary>
        public static SqlExpr CollateComparedRead(SqlExpr converted, TSqlToSnowContext ctx)
        {
            if (ctx.OriginalNode is not SqlExpr read ||
                !TryGetColumnReadSpecifier(read, ctx, out var specifier, out var keepsName, out var comparedSpecifier))
            {
                return converted;
            }

            string? keptName = null;
            // The kept name is taken from the converted node, so the alias matches the emitted
            // column.
            if (keepsName && converted is ISqlName convertedName)
            {
                keptName = convertedName.GetName(NameFormat.EverythingUnescaped);
            }

            SqlExpr collated = Collate(converted, specifier, keptName);
            return comparedSpecifier is null
                ? collated
                : Collate(collated, comparedSpecifier);
        }

        /// <summary>
        /// Emits COLLATE(read, 'specifier') as a function call. When keptName is given, it adds an
        /// explicit AS alias so the select item keeps its output column name.
        /// </summary>
        public static SqlExpr Collate(SqlExpr read, string specifier, string? keptName = null)
        {
            var function = Sql.FunctionExpr(
                Sql.SingleNameExpr("COLLATE"),
                Sql.ArgumentList(new List<SqlArgumentBase>(2)
                {
                    Sql.Argument(read),
                    Sql.Argument(Sql.LiteralExpr(specifier)),
                }));
            if (keptName is null)
            {
                return function;
            }

            return Sql.ExprAlias(function, Sql.AsClause(Sql.SimpleName(keptName), true));
        }

        /// <summary>
        /// Only character or Unicode columns qualify, and only when they belong to a table symbol
        /// whose columns have not been altered. The collation then comes from the column symbol.
        /// </summary>
        private static bool TryGetColumnSpecifier(SqlExpr operand, TSqlToSnowContext ctx, out string specifier)
        {
            specifier = string.Empty;
            if (TSqlUncollatedTextColumn.ResolveOperandColumn(operand, ctx) is { } column &&
                IsCharacterColumn(column) &&
                column.Parent is ITableSymbol { HasAlteredColumns: false })
            {
                return TryGetSpecifier(column.CollationName, out specifier);
            }

            return false;
        }

        private static bool IsCharacterColumn(IColumnSymbol column) =>
            column.Type?.Value is { } type && (type.IsCharacter() || type.IsUnicode());

        /// <summary>
        /// Accepted positions, tried in order: an equality comparison or DISTINCT aggregate
        /// argument; a GROUP BY element not kept bare; a DISTINCT select item; the expression of an
        /// aliased DISTINCT select item; a DISTINCT ORDER BY key; a grouped read.
        /// </summary>
        private static bool IsWrappedPosition(SqlExpr operand, ISqlName name, TSqlToSnowContext ctx, out bool keepsName, out SqlExpr? comparedWith)
        {
            keepsName = false;
            comparedWith = null;
            // A name parent means the operand is part of a larger name rather than a standalone
            // read.
            if (ctx.Parent is not Compound direct || direct is ISqlName)
            {
                return false;
            }

            var parents = ctx.GetParents();
            var parent = ParentOf(direct, parents);
            if (IsComparedOperand(operand, direct, parent, out comparedWith))
            {
                return true;
            }

            if (direct is SqlGroupingExpr grouping &&
                parent is SqlGroupBy groupBy)
            {
                return !IsGroupingKeptBare(grouping, groupBy, ctx);
            }

            // A bare DISTINCT select item needs its name re-aliased after wrapping, so keepsName
            // is set.
            if (direct is SqlSelectBody directBody && IsDistinctSelectItem(directBody, operand))
            {
                keepsName = true;
                return true;
            }

            // Here the existing alias already supplies the output name, so keepsName stays false.
            if (direct is SqlExprAliasBase alias &&
                ReferenceEquals(alias.Expr, operand) &&
                parent is SqlSelectBody aliasBody &&
                IsDistinctSelectItem(aliasBody, alias))
            {
                return true;
            }

            return IsDistinctSortKey(operand, name, direct, ctx) || IsGroupedRead(operand, name, ctx, out keepsName);
        }

        /// <summary>
        /// Returns the element that follows node in the ancestor list, which is its parent. Returns
        /// null when node is absent or is the last element.
        /// </summary>
        private static Compound? ParentOf(Compound node, ArrayList<Compound>.Array parents)
        {
            var found = false;
            foreach (var parent in parents)
            {
                if (found)
                {
                    return parent;
                }

                found = ReferenceEquals(parent, node);
            }

            return null;
        }

        /// <summary>
        /// True only for an ORDER BY item in the nearest select body that uses DISTINCT, where some
        /// select item, unwrapped from its alias, has the same canonical name.
        /// </summary>
        private static bool IsDistinctSortKey(SqlExpr operand, ISqlName name, Compound parent, TSqlToSnowContext ctx)
        {
            if (parent is not SqlOrderDirection sortDirection ||
                !ReferenceEquals(sortDirection.Expr, operand) ||
                ctx.GetParents().FirstOfType<SqlSelectBody>(ctx) is not { } body ||
                body.OrderByClause is not { } orderBy ||
                !ContainsReference(orderBy.Columns, sortDirection) ||
                !ContainsDistinct(body.StartOptions))
            {
                return false;
            }

            var key = ColumnKey(name);
            foreach (var selectItem in body.Columns)
            {
                SqlExpr itemExpr = selectItem is SqlExprAliasBase alias ? alias.Expr : selectItem;
                if (itemExpr is ISqlName selectedName && IsName(selectedName, key))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Equality and inequality qualify unless the grandparent is a SET clause scope or a select
        /// body. The partner is reported through comparedWith. The other case is the argument of a
        /// composite argument, such as COUNT(DISTINCT x), whose pre-arguments contain DISTINCT;
        /// there comparedWith stays null.
        /// </summary>
        private static bool IsComparedOperand(SqlExpr operand, Compound parent, Compound? grandparent, out SqlExpr? comparedWith)
        {
            comparedWith = null;
            if (parent is SqlEql or SqlNotEq or SqlDifferent &&
                parent is ISqlStringComparison comparison &&
                grandparent is not ISqlSetClauseScope &&
                grandparent is not SqlSelectBody)
            {
                var leftPart = comparison.GetLeftPart();
                var rightPart = comparison.GetRightPart();
                if (ReferenceEquals(leftPart, operand))
                {
                    comparedWith = rightPart;
                }
                else if (ReferenceEquals(rightPart, operand))
                {
                    comparedWith = leftPart;
                }

                // Fails when the operand is neither side of the comparison by reference.
                return comparedWith is not null;
            }

            return parent is SqlArgument argument &&
                ReferenceEquals(argument.Expr, operand) &&
                grandparent is SqlCompositeArgument compositeArgument &&
                compositeArgument.Argument.HasValue &&
                ReferenceEquals(compositeArgument.Argument.Value, argument) &&
                ContainsDistinct(compositeArgument.PreArguments);
        }

        private static bool IsTextOperand(SqlExpr operand, TSqlToSnowContext ctx) =>
            TSqlSystemCatalogNameCaseFold.IsStringLiteral(operand) ||
            operand is SqlExprCollate ||
            TSqlUncollatedTextColumn.ResolveOperandColumn(operand, ctx) is { } textColumn && IsCharacterColumn(textColumn);

        private static bool IsDistinctSelectItem(SqlSelectBody body, SqlExpr item) =>
            ContainsDistinct(body.StartOptions) && ContainsReference(body.Columns, item);

        private static bool ContainsDistinct<T>(IEnumerable<T> options)
        {
            foreach (var option in options)
            {
                if (option is SqlSetQuantifierDistinct)
                {
                    return true;
                }
            }

            return false;
        }

        private static bool ContainsReference<T>(IEnumerable<T> items, Compound item)
        {
            foreach (var candidate in items)
            {
                if (ReferenceEquals(candidate, item))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Walks up to the nearest select body, tracking which child of that body the path passed
        /// through. That child must be a select item, the HAVING clause or the ORDER BY clause, and
        /// the body's GROUP BY must have a marked element for the same name.
        /// </summary>
        private static bool IsGroupedRead(SqlExpr read, ISqlName name, TSqlToSnowContext ctx, out bool keepsName)
        {
            keepsName = false;
            Compound child = read;
            foreach (var parent in ctx.GetParents())
            {
                if (parent is not SqlSelectBody body)
                {
                    child = parent;
                    continue;
                }

                var inTarget = ContainsReference(body.Columns, child);
                if (!inTarget && !ReferenceEquals(child, body.HavingClause) && !ReferenceEquals(child, body.OrderByClause))
                {
                    return false;
                }

                if (!AdmitsCollatedGrouping(body, name, ctx.ItemInstance))
                {
                    return false;
                }

                // keepsName holds only when the read is itself a select item, with no enclosing
                // expression.
                keepsName = inTarget && ReferenceEquals(child, read);
                return true;
            }

            return false;
        }

        /// <summary>
        /// A grouping element stays bare when it belongs to the nearest body's GROUP BY and
        /// DecorateCollatedGrouping did not mark it.
        /// </summary>
        private static bool IsGroupingKeptBare(SqlGroupingExpr grouping, SqlGroupBy groupBy, TSqlToSnowContext ctx) =>
            ctx.GetParents().FirstOfType<SqlSelectBody>(ctx) is { } body &&
            ReferenceEquals(body.GroupByClause, groupBy) &&
            !TSqlDecorations.GetAdmitsCollatedGrouping(grouping, ctx.ItemInstance);

        /// <summary>
        /// Consumers are every select item, the HAVING clause as a whole, and each ORDER BY item.
        /// One refusing consumer that reads the column is enough to refuse.
        /// </summary>
        private static bool RefusesCollatedGrouping(SqlSelectBody body, string columnKey)
        {
            var consumers = new List<Compound>(body.Columns.Count);
            foreach (var column in body.Columns)
            {
                consumers.Add(column);
            }

            if (body.HavingClause is { } having)
            {
                consumers.Add(having);
            }

            if (body.OrderByClause is { } orderBy)
            {
                foreach (var sortValue in orderBy.Columns)
                {
                    consumers.Add(sortValue);
                }
            }

            foreach (var consumer in consumers)
            {
                if (ReadsName(consumer, columnKey) && RefusesCollatedRead(consumer, columnKey))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Refuses when a nested select body or LIKE predicate reads the column. It also refuses
        /// when the consumer contains any COLLATE clause, on any expression, other than one on a
        /// string literal compared directly to this column.
        /// </summary>
        private static bool RefusesCollatedRead(Compound item, string columnKey)
        {
            var collates = new List<SqlExprCollate>();
            // Reference equality keeps distinct COLLATE nodes apart even if they compare equal by
            // value.
            var directCollates = new HashSet<SqlExprCollate>(ReferenceEqualityComparer.Instance);
            if (item is SqlExprCollate itemCollate)
            {
                collates.Add(itemCollate);
            }
            foreach (var descendant in item.DescendentCompounds(includeSelf: false))
            {
                if (descendant is SqlSelectBody or ISqlLikePredicate &&
                    ReadsName(descendant, columnKey))
                {
                    return true;
                }

                if (descendant is SqlExprCollate collatedExpr)
                {
                    collates.Add(collatedExpr);
                }
                else if (descendant is SqlEql or SqlNotEq or SqlDifferent &&
                    descendant is ISqlStringComparison comparison)
                {
                    // Checked in both directions, so "col = 'x' COLLATE c" and "'x' COLLATE c =
                    // col" are both exempt.
                    AddDirectLiteralCollate(comparison.GetLeftPart(), comparison.GetRightPart(), columnKey, directCollates);
                    AddDirectLiteralCollate(comparison.GetRightPart(), comparison.GetLeftPart(), columnKey, directCollates);
                }
            }

            foreach (var collate in collates)
            {
                if (!directCollates.Contains(collate))
                {
                    return true;
                }
            }

            return false;
        }

        private static void AddDirectLiteralCollate(SqlExpr read, SqlExpr partner, string columnKey, HashSet<SqlExprCollate> directCollates)
        {
            if (read is ISqlName name &&
                partner is SqlExprCollate partnerCollate &&
                TSqlSystemCatalogNameCaseFold.IsStringLiteral(partnerCollate.Value) &&
                IsName(name, columnKey))
            {
                directCollates.Add(partnerCollate);
            }
        }

        /// <summary>
        /// Matches the item itself or any descendant name with the same canonical key.
        /// </summary>
        private static bool ReadsName(Compound item, string columnKey)
        {
            if (item is ISqlName direct && IsName(direct, columnKey))
            {
                return true;
            }

            foreach (var child in item.DescendentCompounds(includeSelf: false))
            {
                if (child is ISqlName name && IsName(name, columnKey))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsName(ISqlName name, string columnKey) =>
            string.Equals(ColumnKey(name), columnKey, StringComparison.Ordinal);

        /// <summary>
        /// Keys compare the unescaped name after canonicalization, so differently quoted spellings
        /// of one column share a key.
        /// </summary>
        private static string ColumnKey(ISqlName name) =>
            TSqlWindowsCollationColumns.Canonical(name.GetName(NameFormat.EverythingUnescaped));

        private static bool AdmitsCollatedGrouping(SqlSelectBody body, ISqlName name, IDecorable instance)
        {
            if (body.GroupByClause is not { } groupBy)
            {
                return false;
            }

            var key = ColumnKey(name);
            foreach (var element in groupBy.Columns)
            {
                if (GroupingName(element) is { } groupingName &&
                    IsName(groupingName, key) &&
                    TSqlDecorations.GetAdmitsCollatedGrouping(element, instance))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only grouping expressions whose inner expression resolves to a name count. Other
        /// grouping expressions yield null and are skipped by callers.
        /// </summary>
        private static ISqlName? GroupingName(SqlGroupingElement element) =>
            element is SqlGroupingExpr { Expr: { } expr } && expr.GetExpr() is ISqlName name
                ? name
                : null;
    }
}
