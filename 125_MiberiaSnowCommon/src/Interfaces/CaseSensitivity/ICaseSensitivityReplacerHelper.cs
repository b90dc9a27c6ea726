/*
 * Rewrites expressions for a case sensitivity value, both comparison operands together as a tuple
 * or one expression alone.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Enums;

namespace Miberia.Snow.Common.Interfaces.CaseSensitivity;

public interface ICaseSensitivityReplacerHelper
{
    (SqlExpr, SqlExpr) ReplaceComparisonOperands(SqlExpr left, SqlExpr right, CaseSensitivityEnum caseSensitivity);
    SqlExpr ReplaceSingleExpr(SqlExpr expr, CaseSensitivityEnum caseSensitivity);
}
