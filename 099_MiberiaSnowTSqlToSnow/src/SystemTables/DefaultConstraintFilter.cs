using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Filter and natural-key fragments over the catalog views that default
/// constraints are drawn from.
/// </summary>
public static class DefaultConstraintFilter
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private static readonly TSqlEmit TSql = TSqlEmit.Instance;

    /// <summary>
    /// The order of these key columns fixes the order of the AND terms in the join condition.
    /// </summary>
    private static readonly string[] ColumnKeyColumns =
        { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "COLUMN_NAME" };

    private static readonly string[] TableKeyColumns =
        { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME" };

    /// <summary>
    /// Only COLUMN_NAME is compared here, so callers must also limit the match to the same table
    /// through other conditions.
    /// </summary>
    private static readonly string[] ColumnWithinTableKeyColumns =
        { "COLUMN_NAME" };

    /// <summary>
    /// Builds COLUMN_DEFAULT IS NOT NULL, with the column name unqualified.
    /// </summary>
    public static SqlExpr HasDefault()
        => Sql.NullPredicate(TSql.SingleNameExpr(Sql.Ident("COLUMN_DEFAULT")), Sql.NullPredicateIsNotNull(Sql.NotKeyword()));

    /// <summary>
    /// The natural-key equalities for one of the relations default_constraints can
    /// back, or <c>null</c> when none applies.
    /// </summary>
    public static SqlExpr? NaturalKey(
        DefaultConstraintKeyKind kind,
        TSqlQualifiedNameExpr left,
        TSqlQualifiedNameExpr right,
        TSqlToSnowContext ctx)
    {
        // An unknown kind yields null, and the method then returns null instead of throwing.
        var keyColumns = kind switch
        {
            DefaultConstraintKeyKind.DefaultObjectId => ColumnKeyColumns,
            DefaultConstraintKeyKind.ParentObjectId => TableKeyColumns,
            DefaultConstraintKeyKind.ParentColumnId => ColumnWithinTableKeyColumns,
            _ => null,
        };

        return keyColumns is null
            ? null
            : CatalogNaturalKey.Equalities(left, right, keyColumns, ctx);
    }

    /// <summary>TABLE_TYPE = 'BASE TABLE'.</summary>
    public static SqlExpr IsBaseTable()
        => Sql.Eql(
            TSql.SingleNameExpr(Sql.Ident("TABLE_TYPE")),
            Sql.LiteralExpr(Sql.Literal((LiteralValue)"BASE TABLE")));

    /// <summary>
    /// A derived table that selects every column of the target view, filtered by
    /// the given restriction.
    /// </summary>
    public static SqlDerivedTableFactor PrejoinFactor(
        string targetView,
        SqlExpr restriction,
        Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options)
    {
        // The view name is emitted as a simple name with no schema qualifier and no table options.
        SqlFromClause fromClause = Sql.FromClause(
            from: true,
            Zenletia.Common.AST.Sequence.Create<SqlFromElement, SqlComma>(
                Sql.TableOrQueryFactor(Sql.SimpleName(targetView), options: null)));

        SqlSelect target = Sql.Select(Sql.SelectBody(
            startOptions: null,
            Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(Sql.SingleNameExpr("*")),
            Zenletia.Common.AST.Sequence.Create<SqlSelectBodyClause>(
                fromClause,
                Sql.WhereClause(restriction))));

        // The given options, such as an alias, go on the derived table, not on the inner view
        // reference.
        return Sql.DerivedTableFactor(
            Sql.SubQuery(target, lpar: true, rpar: true),
            options);
    }
}
