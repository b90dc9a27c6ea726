/*
 * Works out the case sensitivity of an expression or of a comparison's two sides, checks whether
 * an expression is a string, and applies a case specification.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Enums;

namespace Miberia.Snow.Common.Interfaces.CaseSensitivity;

public interface ICaseSensitivityHelper
{
    CaseSensitivityEnum GetExprCaseSensitivity(SqlExpr expr, ToSnowContext ctx);
    CaseSensitivityEnum GetComparisonCaseSensitivity(SqlExpr left, SqlExpr right, ToSnowContext ctx);
    SqlExpr ApplyCaseSensitivityToExpr(SqlExpr expr, CaseSensitivityEnum caseSpecification);
    bool IsExprStringType(SqlExpr expr, ToSnowContext ctx);
}
