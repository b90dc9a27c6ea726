/*
 * Recognizes a T-SQL SELECT that joins the system object catalog to the system index catalog to
 * read per-table row counts, and turns it into a plan of projections, rewritten name predicates
 * and ordering over TABLE_NAME and ROW_COUNT. TryPlan checks the statement's shape and reads the
 * two FROM factors into their correlation names. The WHERE conjuncts, the select list and the
 * ORDER BY are then matched against those correlations, each step filling the same plan object.
 * The first step that fails makes TryPlan return null, so a partly filled plan is never returned.
 * Column references match on correlation and column name, ignoring case.
 */
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Extensions = Miberia.Snow.TSqlToSnow.Utils.Extensions;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// The projections, predicates and ordering that redirect a legacy allocated-row-count query.
/// </summary>
public class TSqlSysindexesRowCountRedirectPlan
{
    /// <summary>
    /// One entry per select item, in select-list order. The same order is kept when the plan is
    /// built.
    /// </summary>
    public List<Projection> Projections { get; } = new();

    /// <summary>
    /// Holds only rewritten name filters. The type, id-join and indid conjuncts are required shape,
    /// so they are consumed and not copied.
    /// </summary>
    public List<SqlExpr> Predicates { get; } = new();

    /// <summary>
    /// Order items rewritten to bare target column names, keeping each item's direction.
    /// </summary>
    public List<SqlOrderByValue> OrderByValues { get; } = new();

    /// <summary>
    /// FallbackAlias is the source column name only when the item had neither an alias nor a cast.
    /// For example, a bare o.name gives TargetColumn TABLE_NAME and FallbackAlias name.
    /// </summary>
    public sealed record Projection(
        string Correlation,
        string TargetColumn,
        bool IsCast,
        bool HasAlias,
        string? FallbackAlias);
}

/// <summary>
/// Recognizes the legacy allocated-row-count query over the system object and index catalogs.
/// </summary>
public static class TSqlSysindexesRowCountRedirectPlanner
{
    /// <summary>
    /// Compared, ignoring case, with the resolved symbol's SchemaName + "." + ObjectName.
    /// </summary>
    private const string ObjectCatalog = "SYS.SYSOBJECTS";
    private const string IndexCatalog = "SYS.SYSINDEXES";
    private const string IdColumn = "id";
    private const string TypeColumn = "type";
    private const string NameColumn = "name";
    private const string IndexIdColumn = "indid";
    private const string RowsColumn = "rows";
    private const string UserTableType = "U";
    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Returns null unless every part of the query fits the recognized shape. A plan is produced
    /// only when all three planning steps succeed.
    /// </summary>
    public static TSqlSysindexesRowCountRedirectPlan? TryPlan(
        TSqlSelectBody node,
        ISystemCatalogMapper mapper,
        System.Func<string, IDdlSymbol?> resolveObject)
    {
        // WHERE is required because the user-table, id-join and indid conjuncts must all be
        // present. Any clause other than FROM, WHERE or ORDER BY, such as GROUP BY, rejects the
        // query.
        if (mapper is null
            || node.FromClause is null
            || node.WhereClause is null
            || node.StartOptions.Count > 0
            || !node.SelectBodyClauses.All(clause =>
                clause is SqlFromClause or SqlWhereClause or SqlOrderBy)
            || !TryReadFactors(node.FromClause, mapper, resolveObject, out var objects, out var indexes))
        {
            return null;
        }

        var plan = new TSqlSysindexesRowCountRedirectPlan();
        // The three steps write to separate lists of one plan. Short-circuiting stops at the first
        // mismatch.
        if (!TryPlanWhere(node.WhereClause, objects, indexes, plan)
            || !TryPlanColumns(node, objects, indexes, plan)
            || !TryPlanOrderBy(node.OrderByClause, objects, indexes, plan))
        {
            return null;
        }

        return plan;
    }

    /// <summary>
    /// Needs exactly two factors, one per catalog. A second factor for an already-seen catalog
    /// falls through to the final else and fails.
    /// </summary>
    private static bool TryReadFactors(
        SqlFromClause fromClause,
        ISystemCatalogMapper mapper,
        System.Func<string, IDdlSymbol?> resolveObject,
        out string objects,
        out string indexes)
    {
        objects = indexes = string.Empty;
        if (fromClause.Tables.Count != 2)
        {
            return false;
        }

        foreach (var element in fromClause.Tables)
        {
            if (element is not SqlTableOrQueryFactor factor
                || !TryReadFactor(factor, mapper, resolveObject, out var catalog, out var correlation))
            {
                return false;
            }

            if (catalog.Equals(ObjectCatalog, System.StringComparison.OrdinalIgnoreCase) && objects.Length == 0)
            {
                objects = correlation;
            }
            else if (catalog.Equals(IndexCatalog, System.StringComparison.OrdinalIgnoreCase) && indexes.Length == 0)
            {
                indexes = correlation;
            }
            else
            {
                return false;
            }
        }

        // The aliases must differ so that the column references in o.id = i.id resolve to distinct
        // tables. Aliasing both factors as t is rejected.
        return !objects.Equals(indexes, System.StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Accepts a name of at most two parts with exactly one option, which must be an AS correlation
    /// carrying a value. Unaliased factors therefore fail.
    /// </summary>
    private static bool TryReadFactor(
        SqlTableOrQueryFactor factor,
        ISystemCatalogMapper mapper,
        System.Func<string, IDdlSymbol?> resolveObject,
        out string catalog,
        out string correlation)
    {
        catalog = correlation = string.Empty;
        if (factor.TableOrQuery.Names.Count() > 2
            || factor.Options.Count != 1
            || factor.Options[0] is not SqlAsCorrelationName { CorrelationName.HasValue: true } alias)
        {
            return false;
        }

        var symbol = resolveObject(factor.TableOrQuery.GetName());
        if (symbol is null || !mapper.IsBuiltinViewOrTable(symbol))
        {
            return false;
        }

        // Built from the resolved symbol rather than the written name, so any spelling that
        // resolves to the catalog matches.
        catalog = symbol.SchemaName + "." + symbol.ObjectName;
        correlation = alias.CorrelationName.Value.GetName().StripIdentifierDelimiters();
        return correlation.Length > 0;
    }

    /// <summary>
    /// Every conjunct must be one of four kinds. The three shape conditions must each appear at
    /// least once, while name filters are optional and may repeat. A repeated shape conjunct is
    /// accepted.
    /// </summary>
    private static bool TryPlanWhere(
        SqlWhereClause whereClause,
        string objects,
        string indexes,
        TSqlSysindexesRowCountRedirectPlan plan)
    {
        var hasUserFilter = false;
        var hasIdJoin = false;
        var hasStorageShapeFilter = false;
        foreach (var conjunct in Conjuncts(whereClause.Condition))
        {
            if (IsUserTableFilter(conjunct, objects))
            {
                hasUserFilter = true;
            }
            else if (IsIdJoin(conjunct, objects, indexes))
            {
                hasIdJoin = true;
            }
            else if (IsHeapOrClusteredFilter(conjunct, indexes))
            {
                hasStorageShapeFilter = true;
            }
            else if (TryTranslateNameFilter(conjunct, objects, out var namePredicate))
            {
                plan.Predicates.Add(namePredicate);
            }
            else
            {
                return false;
            }
        }

        return hasUserFilter && hasIdJoin && hasStorageShapeFilter;
    }

    /// <summary>
    /// Only correlation.type on the left with a single-quoted literal on the right. Trailing spaces
    /// are trimmed, so a literal of U followed by spaces matches. The comparison is case-sensitive,
    /// so lowercase u fails, and 'U' = o.type is rejected.
    /// </summary>
    private static bool IsUserTableFilter(SqlExpr conjunct, string objects)
    {
        return conjunct is SqlEql equal
            && IsColumn(equal.Left, objects, TypeColumn)
            && equal.Right.UnwrapParentheses() is SqlLiteralExpr literal
            && IsSingleQuotedLiteral(literal)
            && literal.GetLiteral().TrimEnd(' ').Equals(UserTableType, System.StringComparison.Ordinal);
    }

    /// <summary>
    /// The id columns of the two correlations may appear in either order.
    /// </summary>
    private static bool IsIdJoin(SqlExpr conjunct, string objects, string indexes)
    {
        return conjunct is SqlEql sqlEqual
            && (IsColumn(sqlEqual.Left, objects, IdColumn) && IsColumn(sqlEqual.Right, indexes, IdColumn)
                || IsColumn(sqlEqual.Left, indexes, IdColumn) && IsColumn(sqlEqual.Right, objects, IdColumn));
    }

    /// <summary>
    /// Requires indid IN with exactly two list items whose literal values are 0 and 1, in either
    /// order. IN (0, 0) fails because 1 is missing.
    /// </summary>
    private static bool IsHeapOrClusteredFilter(SqlExpr conjunct, string indexes)
    {
        if (conjunct is not SqlInPredicate inPredicate
            || inPredicate.InPredicateValue is not SqlParenthesizedExpr { Expr: { Count: 2 } }
            || !IsColumn(inPredicate.RowValuePredicand, indexes, IndexIdColumn))
        {
            return false;
        }

        var values = inPredicate.GetLiteralInListDomain();
        return values is { Count: 2 }
            && values.Contains("0")
            && values.Contains("1");
    }

    /// <summary>
    /// Handles name = literal, and name LIKE literal without NOT or ESCAPE. The value is
    /// uppercased, so o.name LIKE ord% becomes TABLE_NAME LIKE ORD%.
    /// </summary>
    private static bool TryTranslateNameFilter(SqlExpr conjunct, string objects, out SqlExpr translated)
    {
        translated = conjunct;
        SqlExpr left;
        SqlExpr right;
        if (conjunct is SqlEql equal)
        {
            left = equal.Left;
            right = equal.Right;
        }
        else if (conjunct is SqlLikeExpression { Not.HasValue: false, EscapeSpecifier.HasValue: false } like)
        {
            left = like.Left;
            right = like.Right;
        }
        else
        {
            return false;
        }

        // The equality or LIKE shape is kept, and only the column and the uppercased literal
        // change.
        if (IsColumn(left, objects, NameColumn)
            && right.UnwrapParentheses() is SqlLiteralExpr literal
            && IsSingleQuotedLiteral(literal)
            && (conjunct is not SqlLikeExpression || IsPortableLikePattern(literal.GetLiteral())))
        {
            var storageColumn = Sql.SingleNameExpr("TABLE_NAME");
            var storageValue = Sql.LiteralExpr(Sql.Literal(literal.GetLiteral().ToUpperInvariant()));
            translated = conjunct is SqlEql
                ? Sql.Eql(storageColumn, storageValue)
                : Sql.LikeExpression(storageColumn, storageValue);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Allows only ASCII letters, digits, $, % and _. Bracket sets, spaces and dashes reject the
    /// pattern. An empty pattern passes, since All over no characters is true.
    /// </summary>
    private static bool IsPortableLikePattern(string pattern)
    {
        return pattern.All(character => char.IsAsciiLetterOrDigit(character) || character is '$' or '%' or '_');
    }

    /// <summary>
    /// Each select item must be the name or rows column, optionally inside a cast or CONVERT and an
    /// alias. Any other item, such as o.id, fails the whole plan, and an empty select list also
    /// fails.
    /// </summary>
    private static bool TryPlanColumns(
        TSqlSelectBody node,
        string objects,
        string indexes,
        TSqlSysindexesRowCountRedirectPlan plan)
    {
        foreach (var column in node.Columns)
        {
            var hasAlias = column is SqlExprAliasBase;
            var expression = column is SqlExprAliasBase aliased ? aliased.Expr : column;
            var isCast = TryReadCastOperand(expression.UnwrapParentheses(), out var operand);
            if (!isCast)
            {
                operand = expression.UnwrapParentheses();
            }

            if (!TryReadEquivalentColumn(operand, objects, indexes, out var correlation, out var sourceColumn,
                out var targetColumn))
            {
                return false;
            }

            var fallbackAlias = hasAlias || isCast ? null : sourceColumn;
            plan.Projections.Add(new TSqlSysindexesRowCountRedirectPlan.Projection(
                correlation, targetColumn, isCast, hasAlias, fallbackAlias));
        }

        return plan.Projections.Count > 0;
    }

    /// <summary>
    /// Unwraps either CAST(x AS type) or a two-argument CONVERT(type, x). The type itself is
    /// dropped from the plan.
    /// </summary>
    private static bool TryReadCastOperand(SqlExpr expr, out SqlExpr operand)
    {
        operand = expr;
        if (expr is SqlCastSpecification cast)
        {
            // When this alternative is absent, the method returns false and operand stays as the
            // cast itself. The caller's column read then fails on it.
            if (!cast.CastOperand.Operand.HasValue1)
            {
                return false;
            }

            operand = cast.CastOperand.Operand.Value1.UnwrapParentheses();
            return true;
        }

        // A CONVERT with a third style argument has three arguments and is not unwrapped, so the
        // item fails.
        if (expr is SqlFunctionExpr conversion
            && TSqlFunctionIdentity.HasDirectAsciiName(conversion, "CONVERT")
            && conversion.ArgumentList?.Arguments is { Count: 2 } conversionArguments
            && conversionArguments[0] is TSqlDataTypeArgument
            && conversionArguments[1] is SqlArgument { Colon.HasValue: false, Expr: not null } delimited)
        {
            operand = delimited.Expr.UnwrapParentheses();
            return true;
        }

        return false;
    }

    /// <summary>
    /// A missing ORDER BY is accepted and leaves OrderByValues empty.
    /// </summary>
    private static bool TryPlanOrderBy(
        SqlOrderBy? orderBy,
        string objects,
        string indexes,
        TSqlSysindexesRowCountRedirectPlan plan)
    {
        if (orderBy is null)
        {
            return true;
        }

        foreach (var value in orderBy.Columns)
        {
            // NULLS FIRST or LAST and any expression other than the name or rows column reject the
            // plan.
            if (value is not SqlOrderDirection { NullsDirec.HasValue: false } direction
                || !TryReadEquivalentColumn(direction.Expr.UnwrapParentheses(), objects, indexes, out _, out _,
                    out var column))
            {
                return false;
            }

            // For example, ORDER BY i.rows DESC becomes ROW_COUNT DESC.
            plan.OrderByValues.Add(Sql.OrderDirection(Sql.SingleNameExpr(column), direction.Direc.Value));
        }

        return true;
    }

    /// <summary>
    /// Only two mappings exist: objects.name to TABLE_NAME and indexes.rows to ROW_COUNT. Every
    /// other column returns false.
    /// </summary>
    private static bool TryReadEquivalentColumn(
        SqlExpr expr,
        string objects,
        string indexes,
        out string correlation,
        out string sourceColumn,
        out string targetColumn)
    {
        targetColumn = string.Empty;
        if (!TryReadColumn(expr, out correlation, out sourceColumn))
        {
            return false;
        }

        if (correlation.Equals(objects, System.StringComparison.OrdinalIgnoreCase)
            && sourceColumn.Equals(NameColumn, System.StringComparison.OrdinalIgnoreCase))
        {
            targetColumn = "TABLE_NAME";
            return true;
        }

        if (correlation.Equals(indexes, System.StringComparison.OrdinalIgnoreCase)
            && sourceColumn.Equals(RowsColumn, System.StringComparison.OrdinalIgnoreCase))
        {
            targetColumn = "ROW_COUNT";
            return true;
        }

        return false;
    }

    /// <summary>
    /// Parentheses are unwrapped first, so (o.id) also matches.
    /// </summary>
    private static bool IsColumn(SqlExpr expr, string correlation, string column)
    {
        return TryReadColumn(expr.UnwrapParentheses(), out var referenceCorrelation, out var referenceColumn)
            && referenceCorrelation.Equals(correlation, System.StringComparison.OrdinalIgnoreCase)
            && referenceColumn.Equals(column, System.StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Only qualified references are read, so a bare name without a correlation is never matched by
    /// any check.
    /// </summary>
    private static bool TryReadColumn(SqlExpr expr, out string correlation, out string column)
    {
        correlation = column = string.Empty;
        if (expr is not SqlQualifiedNameExprBase qualified)
        {
            return false;
        }

        correlation = qualified.GetLeftPart().GetName().StripIdentifierDelimiters();
        column = qualified.GetRightPart().GetName().StripIdentifierDelimiters();
        return true;
    }

    /// <summary>
    /// Flattens nested AND trees with an explicit stack. Right is pushed before left, so conjuncts
    /// come out left to right: a AND (b AND c) yields a, b, c. An OR comes out as one conjunct, and
    /// the WHERE step then rejects it.
    /// </summary>
    private static IEnumerable<SqlExpr> Conjuncts(SqlExpr? condition)
    {
        var pending = new Stack<SqlExpr>();
        pending.Push(condition);
        while (pending.Count > 0)
        {
            var expression = pending.Pop().UnwrapParentheses();
            if (expression is SqlAnd conjunction)
            {
                pending.Push(conjunction.Right);
                pending.Push(conjunction.Left);
            }
            else
            {
                yield return expression;
            }
        }
    }

    /// <summary>
    /// Requires a quote at both ends of the raw text. A prefixed literal such as N'...' starts with
    /// N and is rejected.
    /// </summary>
    private static bool IsSingleQuotedLiteral(SqlLiteralExpr literal)
    {
        var text = literal.Literal.Text;
        return text.Length >= 2 && text[0] == '\'' && text[^1] == '\'';
    }
}
