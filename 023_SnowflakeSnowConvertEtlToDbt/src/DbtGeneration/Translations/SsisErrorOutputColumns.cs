/*
 * Aliases expressions to the fixed select-item names ErrorCode and ErrorColumn, and supplies a
 * typed null for ErrorColumn.
 */
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

internal static class SsisErrorOutputColumns
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Every ErrorCode item is tagged through the context with the DataconversionDefaultLiteralUsed
    /// issue.
    /// </summary>
    public static SqlExpr ErrorCode(SqlExpr value, IEtlIrToDbtContext ctx)
    {
        return ctx.AddIssueToElement(
            Sql.ExprAlias(value, Sql.AsClause(Sql.SimpleName("ErrorCode"))),
            SnowConvert.Constants.Issues.DataconversionDefaultLiteralUsed
        );
    }

    public static SqlExpr ErrorColumn(SqlExpr value)
    {
        return Sql.ExprAlias(value, Sql.AsClause(Sql.SimpleName("ErrorColumn")));
    }

    /// <summary>
    /// Casts NULL to the Snowflake number type so the ErrorColumn keeps a numeric type rather than
    /// an untyped null.
    /// </summary>
    public static SqlExpr NullErrorColumn()
    {
        return ErrorColumn(
            Sql.ExplicitCast(
                Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)),
                SfEmit.Instance.NumberType()
            )
        );
    }
}
