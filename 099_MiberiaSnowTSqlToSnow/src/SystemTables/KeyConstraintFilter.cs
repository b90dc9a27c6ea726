namespace Miberia.Snow.TSqlToSnow.SystemTables;

using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

/// <summary>
/// Construction of the filter a key-constraint catalog read is restricted to: primary keys and unique constraints.
/// </summary>
public static class KeyConstraintFilter
{
    /// <summary>
    /// Both emitters are single shared instances. The generic one builds the IN predicate and
    /// literals, and the T-SQL one builds the bare column name.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly TSqlEmit TSql = TSqlEmit.Instance;

    /// <summary>
    /// Gets the restriction to the primary-key and unique-constraint rows of a key-constraint catalog view such as
    /// <c>INFORMATION_SCHEMA.TABLE_CONSTRAINTS</c>.
    /// </summary>
    public static SqlExpr IsPrimaryOrUniqueKey()
    => Sql.InPredicate(
        TSql.SingleNameExpr("CONSTRAINT_TYPE"),
        Sql.ParenthesizedExpr(
            new List<SqlExpr>
            {
                Sql.LiteralExpr(Sql.Literal("PRIMARY KEY")),
                Sql.LiteralExpr(Sql.Literal("UNIQUE")),
            }));
}
