using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Builds natural-key join equalities between two catalog relations: each key
/// column of the left operand is compared with the same key column of the right one.
/// </summary>
public static class CatalogNaturalKey
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private static readonly TSqlEmit TSql = TSqlEmit.Instance;

    /// <summary>
    /// Conjunction of <c>left.key = right.key</c> over the keys, each operand
    /// renamed per its role.
    /// </summary>
    public static SqlExpr Equalities(
        TSqlQualifiedNameExpr left,
        TSqlQualifiedNameExpr right,
        IReadOnlyList<string> keyColumns,
        TSqlToSnowContext ctx)
    {
        // keyColumns must hold at least one entry; an empty list throws here, not returns an empty
        // condition.
        SqlExpr equalities = Equality(left, right, keyColumns[0], ctx);
        for (int i = 1; i < keyColumns.Count; i++)
        {
            // Keys are folded left to right, so three keys give ((k1 AND k2) AND k3).
            equalities = Sql.And(equalities, Equality(left, right, keyColumns[i], ctx));
        }
        return equalities;
    }

    private static SqlExpr Equality(
        TSqlQualifiedNameExpr left,
        TSqlQualifiedNameExpr right,
        string keyColumn,
        TSqlToSnowContext ctx)
        => Sql.Eql(KeyColumn(left, keyColumn, ctx), KeyColumn(right, keyColumn, ctx));

    /// <summary>
    /// The operand's qualifier is kept and only its column part is swapped for the key, so t.x
    /// becomes t.TABLE_NAME for key TABLE_NAME.
    /// </summary>
    private static SqlExpr KeyColumn(
        TSqlQualifiedNameExpr operand,
        string keyColumn,
        TSqlToSnowContext ctx)
        => operand.Copy(
            left: null,
            dot: null,
            right: TSql.SingleNameExpr(Sql.Ident(keyColumn)),
            ctx);
}
