using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.Utils;
using ComparisonOperation = Miberia.AnsiSql.AST.SqlComparisonOperation;
using InPredicateExpr = Miberia.AnsiSql.AST.SqlInPredicate;
using static Miberia.Snow.TSqlToSnow.SystemTables.TSqlSystemCatalogNameCaseFold;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Keeps keyconstraint_object.name binary comparative after CaseSensitivityAnalyzer.
/// </summary>
public static class KeyConstraintNameCaseFold
{
    const string NameColumn = "name";

    /// <summary>
    /// Reports whether operand is an unqualified keyconstraint_object.name column.
    /// </summary>
    public static bool IsNameColumn(SqlExpr operand, IAnsiSymbolResolver resolver, ISystemCatalogMapper mapper)
    {
        // The simple column name must be name before symbol resolution is attempted; a column that
        // does not resolve to a DDL symbol's child is rejected.
        if (!TSqlSystemTablesUtilities.IdentifierComparer.Equals(TSqlSystemObjectKindPredicate.GetSimpleColumnName(operand), NameColumn)
            || !operand.TryGetName(NameFormat.RemoveAll, out var name)
            || resolver.GetSymbol<IColumnSymbol>(name) is not { Parent: { } parent }
            || parent is not IDdlSymbol DdlSymbol)
        {
            return false;
        }
        // All three checks are required: a built-in catalog object, specifically the
        // key-constraints object, and a mapping for its name column.
        return mapper.IsBuiltinViewOrTable(DdlSymbol)
            && TSqlSystemTablesUtilities.IsKeyConstraintsObject(DdlSymbol)
            && mapper.TryToMapColumn(DdlSymbol, NameColumn, out _, out _);
    }

    /// <summary>
    /// Accepts a string-literal LIKE pattern that holds no bracket characters.
    /// </summary>
    public static bool IsFoldablePattern(SqlExpr pattern)
        => TSqlSystemObjectKindPredicate.TryReadStringLiteral(pattern, out var literal)
            && !literal.Contains('[');

    /// <summary>
    /// Accepts no ESCAPE clause or a one-character non-letter escape literal.
    /// </summary>
    public static bool IsFoldableEscape(Option<SqlEscapeSpecifier> escape)
        => !escape.HasValue || TSqlObjectNameStaticName.TryGetQuotedLiteral(escape.Value.CharacterValueExpression, out var value)
            && value.Length == 1 && !char.IsLetter(value[0]);

    /// <summary>
    /// Finds a direct parenthesized subquery that appears as the operand of a literal comparison.
    /// parents[0] is the direct subquery select.
    /// Returns the node that should be rebuilt, which may include a direct parenthesized wrapper.
    /// </summary>
    public static bool TryGetLiteralComparison(
        SqlSelectBody body,
        ArrayList<Compound>.Array parents,
        [NotNullWhen(true)] out SqlExpr? predicate)
    {
        predicate = null;
        // The holder must itself be an expression and compare the subquery operand against a
        // string literal; an IN predicate or comparison elsewhere in the tree is not accepted.
        if (!TryGetSubqueryHolder(body, parents, out var holder, out var operand)
            || holder is not SqlExpr expression
            || !IsLiteralComparisonWith(expression, operand))
        {
            return false;
        }
        predicate = expression;
        return true;
    }

    /// <summary>
    /// Finds the compound holding a direct parenthesized subquery whose unchanged SELECT reached body.
    /// Multiple direct parentheses are valid; another wrapper kind is not traversed.
    /// </summary>
    public static bool TryGetSubqueryHolder(
        SqlSelectBody body,
        ArrayList<Compound>.Array parents,
        [NotNullWhen(true)] out Compound? holder,
        [NotNullWhen(true)] out SqlExpr? operand)
    {
        holder = null;
        operand = null;
        // parents must hold at least the subquery's SELECT, the SqlSubQuery and one enclosing
        // node, so a count below 3 leaves nothing to act as the holder.
        if (parents.Count < 3 || parents[0] is not SqlSelect { SelectBody: var selectBody }
            || !ReferenceEquals(selectBody, body) || parents[1] is not SqlSubQuery subquery
            || !ReferenceEquals(subquery.QueryExpression, parents[0]))
            return false;
        SqlExpr expression = subquery;
        // Walks outward from index 2; each single-element parenthesized wrapper whose only child
        // is the current node replaces it, so ((subquery)) reduces to the outermost wrapper.
        for (var parent = 2; parent < parents.Count; parent++)
        {
            if (parents[parent] is SqlParenthesizedExpr { Expr.Count: 1 } wrapper
                && ReferenceEquals(wrapper.Expr.First(), expression))
            {
                expression = wrapper;
                continue;
            }
            // The first ancestor that is not such a wrapper is the holder, and the outermost
            // wrapper (or the bare subquery) is reported as its operand.
            holder = parents[parent];
            operand = expression;
            return true;
        }
        // Reached only when every ancestor is a wrapper, so no holder exists.
        return false;
    }

    /// <summary>
    /// Applies UPPER to a case-folded keyconstraint name used as a column projection.
    /// </summary>
    public static SqlExpr FoldComparedProjection(SqlExpr mapped, TSqlToSnowContext ctx)
        => (ctx.OriginalNode as ICompound)?.IsKeyConstraintNameProjection(ctx.ItemInstance) == true
            ? Miberia.Snow.Common.Utils.CaseSensitivityUtils.ApplyUpper(mapped)
            : mapped;

    /// <summary>
    /// Reports whether candidate is a comparison against a literal with the specified operand node.
    /// </summary>
    static bool IsLiteralComparisonWith(ICompound candidate, SqlExpr operand)
        => candidate is InPredicateExpr inPredicate
            ? ReferenceEquals(inPredicate.InPredicateValue, operand) && IsStringLiteral(inPredicate.RowValuePredicand)
            : candidate is ComparisonOperation comparison
                && ((ReferenceEquals(comparison.Right, operand) && IsStringLiteral(comparison.Left))
                    || (ReferenceEquals(comparison.Left, operand) && IsStringLiteral(comparison.Right)));
}
