using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.Utilities;

/// <summary>
/// Detects a formatted cast whose bare operand names the alias of its own enclosing
/// select item, where that alias resolves to a lazy column expression that is itself
/// a cast, possibly chained, ending in the same bare name.
/// </summary>
public static class TdSelfAliasedCastOperandDetector {
    public static bool OperandResolvesToOwnAlias(SqlCastSpecification cast, T12ToSnowReplacerContext ctx) {
        // Only casts with a format attribute are considered.
        if (CastSpecificationUtils.GetFormatAttribute(cast) == null)
            return false;

        // A parenthesized operand ((ats)) is still a bare name.
        var operandName = BareOperandName(cast);
        if (operandName == null)
            return false;

        var aliasName = EnclosingSelectItemAlias(ctx);
        if (aliasName == null || !IsSameName(aliasName, operandName, ctx))
            return false;

        // The alias must resolve to a lazy column expression, not a real column, for the
        // self-reference to apply.
        if (SymbolUtils.GetSymbol<IColumnSymbol>(ctx, operandName) is not ILazyColumnExpressionSymbol symbol)
            return false;
        if (symbol.NodeReference is not SqlCast innerCast)
            return false;
        var innerOperandName = InnermostBareOperandName(innerCast);
        // The alias's own expression must itself be a cast chain ending in the same bare name, as
        // in CAST(x ...) AS x.
        return innerOperandName != null && IsSameName(innerOperandName, operandName, ctx);
    }

    /// <summary>
    /// The alias of the select item enclosing the current cast, found by walking up the parents
    /// past parentheses, cast operands and casts. Any other parent that is not a column alias
    /// yields null.
    /// </summary>
    private static string EnclosingSelectItemAlias(T12ToSnowReplacerContext ctx) {
        var parents = ((Zenletia.Common.Tools.SearchState)ctx).GetParents();
        // Parents run nearest first, so the first non-wrapping parent decides the result.
        for (var i = 0; i < parents.Count; i++) {
            var node = parents[i];
            // These wrap a select item's own expression without changing what its alias names.
            if (node is SqlParenthesizedExpr or SqlCastOperand or SqlCast)
                continue;
            return node is ISqlColumnAlias aliased ? aliased.GetAliasName() : null;
        }
        return null;
    }

    /// <summary>
    /// Descends the cast's operand while the operand, unwrapped from single parentheses,
    /// is again a cast, returning the bare name at the end of that chain, if any.
    /// </summary>
    private static string InnermostBareOperandName(SqlCast cast) {
        var operand = CastSpecificationUtils.ObtainCastOperandExpr(cast);
        while (operand != null) {
            if (CastSpecificationUtils.UnwrapSingleElementParentheses(operand) is not SqlCast innerCast)
                break;
            operand = CastSpecificationUtils.ObtainCastOperandExpr(innerCast);
        }
        return BareName(operand);
    }

    private static string BareOperandName(SqlCast cast) =>
        BareName(CastSpecificationUtils.ObtainCastOperandExpr(cast));

    /// <summary>
    /// Names are read unformatted; only one level of single-element parentheses is unwrapped.
    /// </summary>
    private static string BareName(SqlExpr expr) => expr switch {
        SqlSingleNameExpr name => name.GetName(NameFormat.None),
        null => null,
        _ when CastSpecificationUtils.UnwrapSingleElementParentheses(expr) is SqlSingleNameExpr inner
            => inner.GetName(NameFormat.None),
        _ => null
    };

    /// <summary>
    /// Compares two names by the symbol keys the resolver's key factory builds for them,
    /// so spellings that differ only in ways the symbol table ignores are the same name.
    /// </summary>
    private static bool IsSameName(string first, string second, T12ToSnowReplacerContext ctx) {
        // Falls back to the default key factory when the context has no resolver.
        var keyFactory = ctx.SymbolResolver?.KeyFactory ?? SqlSymbolKeyFactory.Instance;
        var firstKey = keyFactory.CreateKey(first);
        // A name that yields no key never matches anything, including itself.
        return firstKey is not null && firstKey.Equals(keyFactory.CreateKey(second));
    }
}
