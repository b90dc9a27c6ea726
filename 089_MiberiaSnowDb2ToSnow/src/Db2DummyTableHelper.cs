/*
 * Recognizes SELECT bodies that read only the DB2 dummy table, written as SYSDUMMY1 or
 * SYSIBM.SYSDUMMY1 in any letter case, so that replacers can drop the FROM clause or unwrap a
 * scalar subquery. The public checks share IsSoleDummyTable and IsAllColumns and hold no state, so
 * they can be called in any order.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using System;
using System.Linq;

namespace Miberia.Snow.Db2ToSnow;

internal static class Db2DummyTableHelper{
    private const string Db2QualifiedDummyTableName = "SYSIBM.SYSDUMMY1";

    /// <summary>
    /// True only when the FROM clause lists exactly one table, that table is the dummy, and the
    /// body has no INTO clause.
    /// </summary>
    public static bool HasSoleDummyFromClause(SqlSelectBody body){
        return body.FromClause is { } fromClause
            && body.IntoClause == null
            && IsSoleDummyTable(fromClause);
    }

    public static bool IsSelectStar(SqlSelectBody body){
        var columns = body.Columns;
        return columns != null
            && columns.Count == 1
            && IsAllColumns(columns.First);
    }

    /// <summary>
    /// Succeeds only for a plain SELECT with no start options and exactly one column, whose clauses
    /// are either none or a single clause alongside a dummy-table FROM; e.g. (SELECT 1 FROM
    /// SYSIBM.SYSDUMMY1) yields the literal 1, while an extra clause beside the FROM yields false.
    /// </summary>
    public static bool TryGetUnwrappableScalarExpr(SqlSubQuery subquery, out SqlExpr expr){
        expr = null;
        if (subquery.QueryExpression is not SqlSelect selectQuery) {
            return false;
        }

        SqlSelectBody body = selectQuery.SelectBody;
        bool isSimpleSelectBody = body.SelectBodyClauses != null
            && body.StartOptions != null && body.StartOptions.Count == 0
            && body.Columns != null && body.Columns.Count == 1;

        // && binds tighter than ||, so this rejects non-simple bodies, and bodies with clauses
        // unless exactly one clause is present and the FROM names only the dummy.
        if (!isSimpleSelectBody
            || body.SelectBodyClauses.Count != 0 && !(body.SelectBodyClauses.Count == 1 && body.FromClause != null && IsSoleDummyTable(body.FromClause))) {
            return false;
        }

        var firstColumn = body.Columns.First;
        // Aliased and star columns are rejected, so only a bare expression is handed back.
        if (firstColumn == null
            || firstColumn is ISqlColumnAlias
            || IsAllColumns(firstColumn)) {
            return false;
        }

        expr = firstColumn;
        return true;
    }

    private static bool IsSoleDummyTable(SqlFromClause fromClause)
        => fromClause.Tables is { Count: 1 } tables
            && tables.First is ISqlTableReference namedReference
            && namedReference.GetName() is { } tableName
            && IsDb2DummyTableName(tableName);

    private static bool IsDb2DummyTableName(ISqlName name)
    {
        // The simple name is checked first, then the full name must be SYSDUMMY1 or
        // SYSIBM.SYSDUMMY1, so OTHER.SYSDUMMY1 is rejected.
        if (name is null || !string.Equals(name.GetName(NameFormat.Simple), "SYSDUMMY1", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var fullName = name.GetName(NameFormat.FullName);
        return string.Equals(fullName, "SYSDUMMY1", StringComparison.OrdinalIgnoreCase)
            || string.Equals(fullName, Db2QualifiedDummyTableName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Matches only a select-all column that actually carries an asterisk.
    /// </summary>
    private static bool IsAllColumns(SqlExpr column)
        => column is ISqlSelectAllColumns { HasAsterisk: true };
}
