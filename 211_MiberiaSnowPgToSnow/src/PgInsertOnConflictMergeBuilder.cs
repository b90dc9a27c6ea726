/*
 * Translates a PostgreSQL-style INSERT ... ON CONFLICT shape into a MERGE syntax tree whose source
 * is always exposed under the correlation name excluded. Build derives the insert column names and
 * the key names, joins target and source on those keys, adds a WHEN MATCHED update clause only
 * when assignments exist, and always adds a WHEN NOT MATCHED insert clause. BuildSource turns
 * VALUES rows or a query into the source table. Without assignments, BuildDeduplicatedSource wraps
 * that source with a ROW_NUMBER-based QUALIFY filter over the keys. Any null along the way makes
 * Build return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Builds the MERGE statement for an INSERT with an ON CONFLICT action.
/// </summary>
public static class PgInsertOnConflictMergeBuilder
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private const string NullText = "NULL";
    /// <summary>
    /// Applied both to column names taken from shape.Columns and to the target reference, so the
    /// key columns and their qualifier are rendered with the same format.
    /// </summary>
    private const NameFormat ColumnNameFormat = (NameFormat)15;

    /// <summary>
    /// Builds the MERGE statement, or null when the statement cannot be represented.
    /// </summary>
    public static SqlMergeStatement? Build(PgInsertOnConflictShape shape, PgInsertOnConflictPlan plan)
    {
        IReadOnlyList<string> columnNames = GetColumnNames(shape, plan);
        // Each key position indexes into the insert column list, so key names are always spelled
        // as the insert columns are.
        List<string> keyNames = plan.KeyPositions.Select(position => columnNames[position]).ToList();

        // With no key positions the condition stays null and no MERGE is produced.
        SqlExpr? searchCondition = BuildSearchCondition(GetTargetReference(shape), keyNames);
        if (searchCondition == null)
        {
            return null;
        }

        List<ISqlMergeMatchOperation> operations = new();
        if (shape.Assignments != null)
        {
            // The WHEN MATCHED clause appears only when the shape has assignments; its AND flag is
            // set exactly when an update condition exists.
            SqlMergeUpdateSpecification update = Sql.MergeUpdateSpecification(
                Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(shape.Assignments.ToList()));

            operations.Add(Sql.MergeWhenMatchedClause(
                update,
                null,
                null,
                and: shape.UpdateCondition != null,
                searchCondition: shape.UpdateCondition));
        }

        // The inserted values read excluded.<column> in the same order as the column list, which
        // works only because both source paths below name the source excluded.
        List<SqlExpr> insertValues = columnNames.Select(name => (SqlExpr)QualifiedColumn("excluded", name)).ToList();
        SqlMergeInsertSpecification insert = Sql.MergeInsertSpecification(
            Sql.MergeInsertValuesBody(
                true,
                Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(insertValues)),
            Sql.InsertColumnList(
                Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(
                    columnNames.Select(name => (SqlExpr)Column(name)).ToList())),
            null,
            null);

        // The insert clause is added in every case, after the optional update clause.
        operations.Add(Sql.MergeWhenMatchedClause(
            insert,
            Sql.NotKeyword(),
            null,
            and: null,
            searchCondition: null));

        // Without assignments only rows that fall through to the insert matter, so the source is
        // filtered by BuildDeduplicatedSource; with assignments the plain source is used and no
        // ordinal column is added.
        SqlTableReference? source = shape.Assignments == null
            ? BuildDeduplicatedSource(shape, plan, columnNames, keyNames)
            : BuildSource(shape, plan, "excluded", columnNames, null);
        if (source == null)
        {
            return null;
        }

        return Sql.MergeStatement(
            Sql.MergeTargetName(shape.Target),
            Sql.MergeUsingTableReference(source),
            searchCondition,
            into: true,
            shape.Alias,
            Zenletia.Common.AST.Sequence.Create<ISqlMergeMatchOperation>(operations));
    }

    private static SqlExpr? BuildSearchCondition(string targetName, IReadOnlyList<string> keyNames)
    {
        SqlExpr? condition = null;
        foreach (string name in keyNames)
        {
            SqlEql predicate = Sql.Eql(QualifiedColumn(targetName, name), QualifiedColumn("excluded", name));
            condition = Combine(condition, predicate, (left, right) => Sql.And(left, right));
        }

        return condition;
    }

    private static IReadOnlyList<string> GetColumnNames(PgInsertOnConflictShape shape, PgInsertOnConflictPlan plan)
    {
        return shape.Columns != null
            ? shape.Columns.Select(column => column.GetName(ColumnNameFormat)).ToList()
            : plan.InsertColumns;
    }

    private static string GetTargetReference(PgInsertOnConflictShape shape)
    {
        return shape.Alias is { } alias ? alias.CorrelationName.Value.GetName(ColumnNameFormat)
            : shape.Target.GetName(ColumnNameFormat);
    }

    // The MERGE source exposes one column per insert column plus, for VALUES rows, an optional ordinal
    // column that records the INSERT row order.
    private static SqlTableReference? BuildSource(
        PgInsertOnConflictShape shape, PgInsertOnConflictPlan plan,
        string sourceName, IReadOnlyList<string> columnNames, string? ordinalName)
    {
        // Copied so that appending the ordinal name does not change the caller's column list.
        List<string> names = columnNames.ToList();
        // The ordinal name is listed only for VALUES rows, matching WithOrdinal, which appends a
        // value only on that path.
        if (ordinalName != null && shape.Rows != null)
        {
            names.Add(ordinalName);
        }

        Zenletia.Common.AST.Sequence<ISqlTableFactorOption> factorOptions = Zenletia.Common.AST.Sequence.Create<ISqlTableFactorOption>(
            Sql.AsCorrelationName(
                true,
                Sql.SimpleName(Sql.Ident(sourceName))),
            Sql.ColumnNameList(
                Zenletia.Common.AST.Sequence.Create<SqlName, SqlComma>(
                    names.Select(name => (SqlName)Sql.SimpleName(Sql.Ident(name))).ToList())));

        if (shape.Rows == null)
        {
            ISqlQuery? sourceQuery = shape.Query;
            // Returns null when the shape has neither rows nor a query, which makes Build return
            // null.
            return sourceQuery == null ? null : Sql.DerivedTableFactor(Sql.SubQuery(sourceQuery), factorOptions);
        }

        List<List<SqlExpr>> rows = shape.Rows
            .Select((row, index) => WithOrdinal(row, index, ordinalName != null)).ToList();

        // An empty row list passes this check, so it yields an empty VALUES list rather than
        // reaching selects[0] below.
        if (rows.All(row => row.All(IsLiteral)))
        {
            List<SqlExpr> values = rows
                .Select(row => (SqlExpr)Sql.ParenthesizedExpr(
                    Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(row))).ToList();
            // When ReadsSubquery is set, the same VALUES list is wrapped as SELECT * FROM VALUES
            // (...) inside a derived table, and the alias and column list go on that derived
            // table.
            if (!plan.ReadsSubquery)
            {
                return Sql.FromValues(
                    Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(values),
                    factorOptions);
            }

            SqlFromValues fromValues = Sql.FromValues(
                Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(values),
                null);
            SqlSelect select = Sql.Select(Sql.SelectBody(
                null,
                Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(
                    Sql.SingleNameExpr("*")),
                Zenletia.Common.AST.Sequence.Create<SqlSelectBodyClause>(Sql.FromClause(true,
                    Zenletia.Common.AST.Sequence.Create<SqlFromElement, SqlComma>(fromValues)))));
            return Sql.DerivedTableFactor(Sql.SubQuery(select), factorOptions);
        }

        // Rows that contain any non-literal become one SELECT each, chained with UNION ALL so
        // duplicate rows are kept; three rows give SELECT r1 UNION ALL SELECT r2 UNION ALL SELECT
        // r3.
        List<SqlSelect> selects = rows
            .Select(row => Sql.Select(Sql.SelectBody(
                null,
                Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(row), null))).ToList();
        ISqlQuery query = selects[0];
        if (selects.Count > 1)
        {
            List<ISqlQuery> operations = selects.Skip(1)
                .Select(select => (ISqlQuery)Sql.SetOperationPart(
                    Sql.Union(Sql.SetQuantifierAll()),
                    select)).ToList();
            query = Sql.SetOperation(selects[0], Zenletia.Common.AST.Sequence.Create<ISqlQuery>(operations));
        }

        return Sql.DerivedTableFactor(Sql.SubQuery(query), factorOptions);
    }

    // Deduplicates the source on the matching key so that the MERGE inserts at most one row per key.
    private static SqlTableReference? BuildDeduplicatedSource(
        PgInsertOnConflictShape shape, PgInsertOnConflictPlan plan,
        IReadOnlyList<string> columnNames, IReadOnlyList<string> keyNames)
    {
        // The plan is expected to carry both OrdinalName and RowsName on this path; the
        // null-forgiving operators do not check it.
        string ordinalName = plan.OrdinalName!;
        SqlTableReference? deduplicated = BuildSource(shape, plan, plan.RowsName!, columnNames, ordinalName);
        if (deduplicated == null)
        {
            return null;
        }

        // Combines one null test per key with OR; keyNames is non-empty here because Build already
        // returned for an empty key list.
        SqlExpr? hasKey = null;
        foreach (string key in keyNames)
        {
            hasKey = Combine(hasKey,
                Sql.NullPredicate(Column(key), Sql.NullPredicateIsNotNull(null)),
                (left, right) => Sql.Or(left, right));
        }

        // The ordering column only exists when the source is derived from VALUES.
        SqlExpr ordering = shape.Rows == null
            ? Sql.LiteralExpr(Sql.Literal(NullText, LiteralKind.Null))
            : Sql.SingleNameExpr(Sql.Ident(ordinalName));

        // Partitions by the key columns and orders by the ordinal, so within one key the row that
        // came first in the INSERT gets number 1; for a query source the order is NULL and the
        // pick within a partition is not fixed.
        SqlEql isFirst = Sql.Eql(
            BuildRowNumber(keyNames, ordering),
            Sql.LiteralExpr(Sql.Literal(1)));
        // Never null, because the right-hand operand is always present.
        SqlExpr qualifyCondition = Combine(hasKey, isFirst, (left, right) => Sql.Or(left, right))!;

        // Projects only the insert columns, dropping the ordinal, so this source exposes the same
        // columns as the undeduplicated one.
        SqlSelect select = Sql.Select(Sql.SelectBody(
            null,
            Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(columnNames.Select(name => (SqlExpr)Column(name)).ToList()),
            Zenletia.Common.AST.Sequence.Create<SqlSelectBodyClause>(
                Sql.FromClause(true,
                    Zenletia.Common.AST.Sequence.Create<SqlFromElement, SqlComma>(deduplicated)), Sql.Qualify(qualifyCondition))));

        // Renamed to excluded with no column list, since the inner select already names its
        // columns.
        return Sql.DerivedTableFactor(Sql.SubQuery(select), Zenletia.Common.AST.Sequence.Create<ISqlTableFactorOption>(
            Sql.AsCorrelationName(
                true,
                Sql.SimpleName(Sql.Ident("excluded")))));
    }

    /// <summary>
    /// Produces ROW_NUMBER() OVER (PARTITION BY key1, key2, ... ORDER BY order).
    /// </summary>
    private static SqlCompositeFunction BuildRowNumber(IReadOnlyList<string> keyNames, SqlExpr order)
    {
        SqlSingleNameExpr name = Sql.SingleNameExpr(Sql.Ident("ROW_NUMBER"));
        SqlArgumentList arguments = Sql.ArgumentList(Zenletia.Common.AST.Sequence.Create<SqlArgumentBase, SqlComma>());
        var window = Sql.WindowPartitionClause(null,
            Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(keyNames.Select(key => (SqlExpr)Column(key)).ToList()),
            null);
        var ordering = Sql.OrderBy(Zenletia.Common.AST.Sequence.Create<SqlOrderByValue, SqlComma>(
            Sql.OrderDirection(order, null, null)));
        return Sql.CompositeFunction(
            name,
            arguments,
            new System.Collections.Generic.List<ISqlPostFunction>
            {
                Sql.OverExpression(Sql.WindowNameOrSpecification(
                    Sql.WindowSpecification(null, window, ordering)))
            });
    }

    /// <summary>
    /// Ordinals are 1-based: rows (a, b) and (c, d) become (a, b, 1) and (c, d, 2).
    /// </summary>
    private static List<SqlExpr> WithOrdinal(IReadOnlyList<SqlExpr> row, int index, bool withOrdinal)
    {
        List<SqlExpr> values = row.ToList();
        if (withOrdinal)
        {
            values.Add(Sql.LiteralExpr(Sql.Literal(index + 1)));
        }

        return values;
    }

    /// <summary>
    /// A NULL expression counts as a literal so that rows mixing constants and NULL can still be
    /// emitted as VALUES.
    /// </summary>
    private static bool IsLiteral(SqlExpr expr)
    {
        return expr is SqlLiteralExpr || ExpressionUtils.IsNullExpression(expr);
    }

    private static SqlSingleNameExpr Column(string name)
    {
        return Sql.SingleNameExpr(Sql.Ident(name));
    }

    private static SqlQualifiedNameExpr QualifiedColumn(string qualifier, string name)
    {
        return Sql.QualifiedNameExpr(Sql.SingleNameExpr(Sql.Ident(qualifier)), Column(name));
    }

    /// <summary>
    /// Folds left: the first operand is returned as is, and later ones nest, so keys id and org
    /// give t.id = excluded.id AND t.org = excluded.org.
    /// </summary>
    private static SqlExpr? Combine(SqlExpr? left, SqlExpr right, Func<SqlExpr, SqlExpr, SqlExpr> combine)
    {
        return left == null ? right : combine(left, right);
    }
}
