/*
 * Pg type solver singleton that types CONVERT calls from their target type spelling and defers
 * every other function call to the base.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Pg.SymbolTable;

namespace Miberia.RS.SymbolTable;

public class RSTypeSolver : PgTypeSolver
{
    private RSTypeSolver() : base(RSTypeAnalyzer.Instance) { }
    private static RSTypeSolver instance = new();
    public new static RSTypeSolver Instance => instance;

    protected override SqlSymbolType? GetFunctionExprType(SqlFunctionExpr expr, Func<ISymbolKey, ISymbol?>? getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
    {
        if (!RSConvertCall.TryReadTypeToken(expr, out var token))
            return base.GetFunctionExprType(expr, getSymbol, recursionContext, forceOriginalType);

        // An unrecognised spelling gives null, which is returned in place of the base result,
        // while string-alike targets go back to the base solver.
        var castType = GetConvertTargetType(token, forceOriginalType);
        return castType is not null && IsStringAlikeType(castType.Value)
            ? base.GetFunctionExprType(expr, getSymbol, recursionContext, forceOriginalType)
            : castType;
    }

    private SqlSymbolType? GetConvertTargetType(RSConvertTypeToken token, bool forceOriginalType)
    {
        if (!RSConvertTypeSpellings.TryResolveAlias(token.Spelling, out var alias))
            return null;

        // The type is built from the alias keyword with no size, so the token's widths do not
        // affect it; datetime, for example, maps to the Timestamp alias.
        var targetType = typeAnalyzer.CreateType(SqlEmit.Instance.SimpleDataType(SqlEmit.Instance.TypeAliasKeyword(alias), dataTypeSize: null!));
        return targetType is null ? null : CommonTypes(targetType, forceOriginalType);
    }
}
