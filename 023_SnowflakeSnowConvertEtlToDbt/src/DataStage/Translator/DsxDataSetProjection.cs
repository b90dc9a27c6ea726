using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator;

/// <summary>
/// Builds the column projections and sort operands used when a data set is read back.
/// </summary>
public static class DsxDataSetProjection
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    public static SqlExpr QualifiedColumn(string aliasName, string columnName)
    {
        var quotedColumnName = QuoteIfNeeded(columnName);
        // An empty or whitespace alias gives an unqualified column; either way the column is
        // aliased to its own quoted name, so the output column keeps that name.
        return string.IsNullOrWhiteSpace(aliasName)
            ? Sql.ExprAlias(Sql.SingleNameExpr(quotedColumnName), Sql.AsClause(Sql.SimpleName(quotedColumnName)))
            : Sql.ExprAlias(
                Sql.QualifiedNameExpr(
                    Sql.SingleNameExpr(QuoteIfNeeded(aliasName)),
                    Sql.SingleNameExpr(quotedColumnName)),
                Sql.AsClause(Sql.SimpleName(quotedColumnName)));
    }

    /// <summary>
    /// The SQL operand a data set's readback orders a sort key by, upper-cased when the key is
    /// caseless.
    /// </summary>
    public static SqlExpr SortOperand(string aliasName, DsxDataSetSortKey key)
    {
        var operand = QualifiedReference(aliasName, key.ColumnName);
        // Caseless keys sort on UPPER of the column, so values that differ only in case sort
        // together; the column is still referenced with the same alias rules as
        // QualifiedReference.
        return key.IsCaseless
            ? Sql.FunctionExpr(
                Sql.SingleNameExpr("UPPER"),
                Sql.ArgumentList(new[] { Sql.Argument(operand) }))
            : operand;
    }

    public static SqlExpr QualifiedReference(string aliasName, string columnName)
    {
        var quotedColumnName = QuoteIfNeeded(columnName);
        // Like QualifiedColumn, but without the AS alias, so the result can be used in ORDER BY or
        // other expressions where an alias is not allowed.
        return string.IsNullOrWhiteSpace(aliasName)
            ? Sql.SingleNameExpr(quotedColumnName)
            : Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(QuoteIfNeeded(aliasName)),
                Sql.SingleNameExpr(quotedColumnName));
    }

    public static string QuoteIfNeeded(string name)
    {
        return DsxSqlIdentifiers.QuoteIfNeeded(name);
    }
}
