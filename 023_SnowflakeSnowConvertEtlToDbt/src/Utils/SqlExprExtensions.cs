using Miberia.AnsiSql.AST;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// SQL expression builder helpers.
/// </summary>
public static class SqlExprExtensions
{
    /// <summary>
    /// Combines two optional SQL expressions with AND. Returns the non-null
    /// operand when only one is present, or null when both are absent.
    /// </summary>
    public static SqlExpr? AndIfPresent(this SqlExpr? left, SqlExpr? right)
    {
        if (left is null)
        {
            return right;
        }

        if (right is null)
        {
            return left;
        }

        // Operand order is kept: left comes first, then right.
        return Instance.And(left, right);
    }
}
