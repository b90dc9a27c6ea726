/*
 * Replaces the base T-SQL type solver's handling of two cases and passes everything else to it.
 * Nested results are typed through the overridden GetTypeSafe, so a hex literal among CASE results
 * is also typed as an integer.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// T-SQL type solver that types hexadecimal integer literals as integers. When the first
/// CASE result is a NULL literal, the type is inferred from the non-NULL results, which
/// must all agree; otherwise the base solver is used.
/// </summary>
public sealed class TSqlDivisionOperandTypeSolver : TSqlTypeSolver
{
    public override SqlSymbolType? GetTypeSafe(
        SqlExpr expr,
        LazySymbolSolverRecursionContext recursionContext,
        Func<ISymbolKey, ISymbol?>? getSymbol = null,
        bool forceOriginalType = false)
        => expr is SqlLiteralExpr literal && TSqlHexIntegerLiteral.IsHexLiteral(literal)
            ? SqlPredefinedTypes.Integer
            : base.GetTypeSafe(expr, recursionContext, getSymbol, forceOriginalType);

    protected override SqlSymbolType? GetCaseExprType(
        SqlCaseExpr expr,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext,
        bool forceOriginalType)
    {
        // The NULL-first rule applies only when there is at least one option and the first result
        // is a NULL literal. For example, CASE WHEN c THEN NULL ELSE 1 END takes the type of 1.
        if (expr.CaseOption.Any() && GetCaseResult(expr.CaseOption.First) is { } firstResult
            && IsNullLiteralArgument(firstResult))
        {
            SqlSymbolType? inferredType = null;
            foreach (var option in expr.CaseOption)
            {
                var result = GetCaseResult(option);
                // An option that is neither WHEN nor ELSE gives no result, and the whole CASE is
                // left untyped.
                if (result is null)
                {
                    return null;
                }

                if (IsNullLiteralArgument(result))
                {
                    continue;
                }

                var optionType = GetTypeSafe(result, recursionContext, getSymbol, forceOriginalType);
                // Any result whose type is unknown, or that differs from an earlier type, makes
                // the CASE type unknown.
                if (optionType is null || (inferredType is not null && inferredType.Value != optionType.Value))
                {
                    return null;
                }

                inferredType ??= optionType;
            }

            // Stays null when every result is a NULL literal.
            return inferredType;
        }

        return base.GetCaseExprType(expr, getSymbol, recursionContext, forceOriginalType);
    }

    private static SqlExpr? GetCaseResult(SqlCaseOption option) =>
        option switch
        {
            SqlCaseWhen { Expr: var result } => result,
            SqlCaseElse { Expr: var result } => result,
            _ => null,
        };
}
