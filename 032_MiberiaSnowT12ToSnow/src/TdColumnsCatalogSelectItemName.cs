/*
 * Keeps a mapped catalog column's original spelling as the output column name by adding an alias
 * in the select list. KeepSourceSpelling walks up from the mapped node through parentheses and
 * through casts that add only TITLE or FORMAT attributes. If the node is itself the select item,
 * it gets the alias at once. Otherwise the name is stored as a decoration on the enclosing select
 * item, and ApplyDecoratedAlias later adds the alias when that item is replaced directly under a
 * select body.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

public static class TdColumnsCatalogSelectItemName
{
    private static SqlEmit Sql => SqlEmit.Instance;

    public static SqlExpr KeepSourceSpelling(SqlExpr mapped, string sourceName, ICompound origin, T12ToSnowReplacerContext context)
    {
        if (!TryGetSelectItem(origin, context, out var selectItem))
        {
            return mapped;
        }

        // The name is uppercased, so a source spelled ColumnId yields the alias COLUMNID.
        var name = sourceName.ToUpper();
        // A wrapped node is not aliased itself; the name is recorded on the wrapping select item,
        // so the alias goes around the whole item when it is replaced.
        if (ReferenceEquals(selectItem, origin))
        {
            return AddSourceNameAlias(mapped, name);
        }

        TdDecorations.SetColumnsCatalogSourceSelectItemName(selectItem, context.ItemInstance, name);
        return mapped;
    }

    public static SqlExpr ApplyDecoratedAlias(SqlExpr replacement, ICompound decorated, T12ToSnowReplacerContext context)
    {
        if (context.Parent is not SqlSelectBody)
        {
            return replacement;
        }

        var name = TdDecorations.GetColumnsCatalogSourceSelectItemName(decorated, context.ItemInstance);
        // An empty decoration means no name was recorded, so the replacement is returned
        // unchanged.
        return name.Length == 0 ? replacement : AddSourceNameAlias(replacement, name);
    }

    private static SqlExpr AddSourceNameAlias(SqlExpr expr, string sourceName) =>
        Sql.ExprAlias(expr, Sql.AsClause(Sql.SimpleName(sourceName), true));

    private static bool TryGetSelectItem(ICompound origin, T12ToSnowReplacerContext context, out ICompound selectItem)
    {
        selectItem = origin;
        var current = origin;
        var parents = context.GetParents();
        // Each parent must wrap the current node without changing its name. The first select body
        // found makes the current node the select item, and running out of parents fails.
        for (var i = 0; i < parents.Count; i++)
        {
            var parent = parents[i];
            if (parent is SqlSelectBody)
            {
                selectItem = current;
                return true;
            }

            if (!IsNamePreservingWrapper(parent, current))
            {
                return false;
            }

            current = parent;
        }

        return false;
    }

    /// <summary>
    /// A parenthesized expression counts only if it holds exactly this node. A cast counts only if
    /// it casts this node and all its attributes, including those of a nested by-type argument, are
    /// TITLE or FORMAT; a by-attribute cast with no attributes does not count.
    /// </summary>
    private static bool IsNamePreservingWrapper(ICompound wrapper, ICompound inner) => wrapper switch
    {
        SqlParenthesizedExpr parenthesized => parenthesized.Expr.Count == 1 && ReferenceEquals(parenthesized.Expr.First, inner),
        TdCast cast when ReferenceEquals(cast.Expr, inner) => cast.CastArgument.CastNode switch
        {
            TdCastArgumentByType byType => AttributesLeaveTheSourceName(byType.DataAttributes),
            TdCastArgumentByDataAttribute byAttribute when byAttribute.DataAttributes.Any() => AttributesLeaveTheSourceName(byAttribute.DataAttributes) &&
                (!byAttribute.CastArgumentByType.HasValue || AttributesLeaveTheSourceName(byAttribute.CastArgumentByType.Value.DataAttributes)),
            _ => false,
        },
        _ => false,
    };

    /// <summary>
    /// All is true on an empty sequence, so a by-type cast with no attributes keeps the name.
    /// </summary>
    private static bool AttributesLeaveTheSourceName(Sequence<TdDataTypeAttribute, SqlComma> attributes) =>
        attributes.All(static attribute => attribute is TdTitleDataTypeAttribute or TdFormatDataTypeAttribute);
}
