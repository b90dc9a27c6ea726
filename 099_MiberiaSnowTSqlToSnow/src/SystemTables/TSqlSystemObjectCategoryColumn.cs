using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using static Miberia.Snow.Common.CommonUtils;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Rewrites sysobjects' category column as the literal 0 over rerouted selections, and tidies AND
/// chains whose operands have been marked for removal.
/// </summary>
public static class TSqlSystemObjectCategoryColumn
{
    public const string SysObjectsCatalogKey = "SYS.SYSOBJECTS";

    private static SqlEmit Sql => SqlEmit.Instance;

    public const string CategoryColumn = "category";

    private const string Zero = "0";

    // -------------------------------------------------------------------
    // Name handling
    // -------------------------------------------------------------------

    // Delimited and word names are plain-text spellings of the same column, so the decision keys off the stripped
    // form — `SELECT [category]` and `CONVERT(INT, [category])` read it as well as `SELECT category`.
    public static bool IsCategoryColumn(string? columnName)
        => TSqlIdentifierName.Undelimit(columnName ?? string.Empty).Equals(CategoryColumn, StringComparison.OrdinalIgnoreCase);

    // -------------------------------------------------------------------
    // Predicates
    // -------------------------------------------------------------------

    /// <summary>
    /// A comparison column against zero over the category flag — `category = 0`.
    /// Returns the column, whatever form it was written in.
    /// </summary>
    public static bool TryReadZeroTest(SqlExpr predicate, out SqlExpr column)
    {
        column = null!;
        if (predicate is not SqlEql equality)
        {
            return false;
        }
        // Comparison is symmetric (`0 = category` is as common as the reverse), so attempt is made in each order.
        if (IsZeroLiteral(equality.Right) && IsCategoryReference(equality.Left))
        {
            column = equality.Left;
            return true;
        }
        if (IsZeroLiteral(equality.Left) && IsCategoryReference(equality.Right))
        {
            column = equality.Right;
            return true;
        }
        return false;
    }

    /// <summary>
    /// The mandatory conjuncts of a predicate: every atom of its <c>AND</c> chains, from left to right. A row
    /// satisfies the predicate only if it satisfies each of these.
    /// </summary>
    public static IReadOnlyList<SqlExpr> MandatoryConjuncts(SqlExpr? condition)
    {
        var conjuncts = new List<SqlExpr>();
        if (condition is null)
        {
            // A null condition gives an empty list, not a single null atom.
            return conjuncts;
        }
        var pending = new Stack<SqlExpr>();
        pending.Push(condition);
        while (pending.Count > 0)
        {
            var node = pending.Pop();
            if (node is SqlAnd chained)
            {
                // Right is pushed before left so the left is popped first, keeping the conjuncts
                // in source order; a explicit stack avoids recursion on long chains.
                pending.Push(chained.Right);
                pending.Push(chained.Left);
            }
            else
            {
                conjuncts.Add(node);
            }
        }
        return conjuncts;
    }

    /// <summary>
    /// Marks each <c>AND</c> whose operands are both marked for removal, inner chains first, so the emptied chain
    /// is removed as well.
    /// </summary>
    public static void MarkEmptiedConjunctions(SqlExpr? condition, IDecorable instance)
    {
        if (condition is not SqlAnd chained)
        {
            return;
        }
        // Each AND is visited twice: first to queue its inner ANDs, then, after they have been
        // marked, to test its own operands. Without that order an outer AND would be tested before
        // its inner chain was emptied.
        var pending = new Stack<(SqlAnd Node, bool AtomsDone)>();
        pending.Push((chained, false));
        while (pending.Count > 0)
        {
            var (node, atomsDone) = pending.Pop();
            if (!atomsDone)
            {
                pending.Push((node, true));
                if (node.Right is SqlAnd rightChain)
                {
                    pending.Push((rightChain, false));
                }
                if (node.Left is SqlAnd leftChain)
                {
                    pending.Push((leftChain, false));
                }
                continue;
            }
            if (Decorations.GetShouldNodeBeRemoved(node.Left, instance)
                && Decorations.GetShouldNodeBeRemoved(node.Right, instance))
            {
                Decorations.SetShouldBeRemoved(node, instance);
            }
        }
    }

    /// <summary>
    /// Projects `category` as the literal <c>0</c> over a rerouted `SYS.SYSOBJECTS` selection that does not come
    /// from `SYS.VIEWS`.
    /// </summary>
    public static bool TryBuildProjection(string columnName, string? qualifier, TSqlToSnowContext ctx, out SqlExpr projection)
    {
        projection = null!;
        if (!IsCategoryColumn(columnName))
        {
            return false;
        }

        // The projected item itself, or an alias around it.
        var parents = ctx.GetParents();
        var directItem = parents.FirstOrDefault() is SqlSelectBody;
        // Only a column in its select list, directly or under an alias, is rewritten; other
        // positions such as WHERE keep the reference.
        var aliasedItem = parents.FirstOrDefault() is SqlExprAlias && parents.Count > 1 && parents[1] is SqlSelectBody;
        if (!directItem && !aliasedItem)
        {
            return false;
        }

        var selectBody = parents.FirstOfType<SqlSelectBody>(ctx);
        if (selectBody is null
            || !TSqlDecorations.GetSystemCatalogRerouteOrigin(selectBody, ctx.ItemInstance)
                .Equals(SysObjectsCatalogKey, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var sourceCatalog = Decorations.GetSourceSystemBuiltinObjectKey(selectBody, ctx.ItemInstance);
        if (!TSqlSystemObjectKindColumns.IsKindReroute(sourceCatalog)
            || sourceCatalog.Equals("SYS.VIEWS", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // A qualified reference must name the reroute's source alias.
        if (qualifier is not null && !IsRerouteSourceQualifier(qualifier, selectBody, ctx))
        {
            return false;
        }

        SqlExpr constant = Sql.LiteralExpr(Sql.Literal(Zero, LiteralKind.Integer));
        if (directItem)
        {
            // A bare item gets AS category, so the result column keeps its name; an aliased item
            // already has a name.
            constant = Sql.ExprAlias(constant, Sql.AsClause(Sql.SimpleName(TSqlIdentifierName.Undelimit(columnName)), true));
        }
        projection = constant;
        // Records on the select body that the zero projection includes published rows, for use
        // elsewhere by the conversion.
        TSqlDecorations.SetCategoryZeroIncludesPublished(selectBody, ctx.ItemInstance);
        return true;
    }

    private static bool IsRerouteSourceQualifier(string qualifier, SqlSelectBody selectBody, TSqlToSnowContext ctx)
    {
        var alias = TSqlDecorations.GetSystemCatalogRerouteSourceAlias(selectBody, ctx.ItemInstance);
        // A reroute with no recorded alias rejects every qualified reference.
        return !string.IsNullOrEmpty(alias)
               && TSqlIdentifierName.Undelimit(qualifier).Equals(alias, StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsCategoryReference(SqlExpr expr)
        => IsCategoryColumn(TSqlSystemObjectKindPredicate.GetSimpleColumnName(expr));

    private static bool IsZeroLiteral(SqlExpr expr)
        => expr is SqlLiteralExpr { Literal.Kind: LiteralKind.Number or LiteralKind.Integer or LiteralKind.Int } literal
           && long.TryParse(literal.Literal.Text, System.Globalization.NumberStyles.None,
               System.Globalization.CultureInfo.InvariantCulture, out var value)
           && value == 0;
}
