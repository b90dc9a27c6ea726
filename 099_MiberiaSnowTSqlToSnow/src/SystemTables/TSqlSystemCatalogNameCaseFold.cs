using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Shared checks and folds for comparisons against a rerouted system catalog <c>name</c> column.
/// </summary>
public static class TSqlSystemCatalogNameCaseFold
{
    /// <summary>
    /// True when <paramref name="operand"/> is a <c>name</c> column bound to a built-in view or
    /// table, inside a claimed catalog or an object_id identity comparand body.
    /// </summary>
    public static bool IsReroutedNameColumn(SqlExpr operand, TSqlToSnowContext ctx, ISystemCatalogMapper? mapper)
    {
        if (mapper == null)
            return false;

        // Folding is limited to claimed catalog statements or object_id identity comparand bodies;
        // a name column elsewhere keeps its original comparison.
        if (string.IsNullOrEmpty(TSqlSystemObjectKindReroute.GetClaimedCatalogKey(ctx))
            && !IsIdentityComparandScope(ctx))
            return false;

        string simpleName = TSqlSystemObjectKindPredicate.GetSimpleColumnName(operand);
        // Column name match is case-insensitive, so Name and NAME qualify too.
        if (!simpleName.Equals("name", StringComparison.OrdinalIgnoreCase))
            return false;

        // Binding through the resolver keeps user tables that happen to have a name column from
        // being folded.
        var symbol = ctx.SymbolResolver.GetSymbol<IColumnSymbol>(GetResolvableName(operand));
        return symbol != null && mapper.IsBuiltinViewOrTable(symbol.Parent);
    }

    /// <summary>
    /// True when <paramref name="operand"/> reads as a string literal.
    /// </summary>
    public static bool IsStringLiteral(SqlExpr operand)
    {
        return TSqlSystemObjectKindPredicate.TryReadStringLiteral(operand, out _);
    }

    /// <summary>
    /// True when <paramref name="valueList"/> is a non-empty parenthesized list of string literals.
    /// </summary>
    public static bool IsLiteralValueList(SqlExpr valueList)
    {
        // An empty list or any non-literal element (a column, a subquery) rejects the whole list,
        // so values are never half-folded.
        return valueList is SqlParenthesizedExpr valueParens
            && valueParens.Expr.Any()
            && valueParens.Expr.All(IsStringLiteral);
    }

    /// <summary>
    /// Folds every element of a value list through <see cref="CaseSensitivityUtils.ApplyUpper"/>.
    /// </summary>
    public static SqlExpr FoldValueList(SqlExpr valueList)
    {
        // Non-parenthesized input passes through unchanged.
        if (valueList is not SqlParenthesizedExpr valueParens)
            return valueList;

        SqlExpr[] folded = valueParens.Expr
            .Select(CaseSensitivityUtils.ApplyUpper)
            .ToArray();
        return SqlEmit.Instance.ParenthesizedExpr(folded);
    }

    /// <summary>
    /// True when the nearest enclosing select body is an object_id identity comparand body.
    /// </summary>
    private static bool IsIdentityComparandScope(TSqlToSnowContext ctx)
    {
        // Only the nearest enclosing select body is checked, so an identity comparand body further
        // out does not count.
        var body = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
        return body != null && TSqlSystemObjectKindIdentityDecorations.IsObjectIdIdentityComparandBody(
            body, ctx.ItemInstance);
    }

    /// <summary>
    /// The name the symbol resolver knows a column by, or empty for other expressions.
    /// </summary>
    private static string GetResolvableName(SqlExpr operand)
    {
        // Any other expression gives an empty name, which the resolver is not expected to bind, so
        // it is not treated as a name column.
        return operand switch
        {
            TSqlQualifiedNameExpr qualified => qualified.GetName(),
            TSqlSingleNameExpr single => single.GetName(),
            _ => string.Empty
        };
    }
}
