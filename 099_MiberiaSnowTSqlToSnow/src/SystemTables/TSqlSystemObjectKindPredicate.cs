using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Read-only shape test for a SQL Server system-catalog kind predicate: a conjunct
/// over the catalog row's kind that names a value the source dialect alone
/// recognizes. Equality claims and reroutes exactly one value; an <c>IN</c> list
/// is recognized only as a gate for the keep-only-the-predicate retention.
/// </summary>
public static class TSqlSystemObjectKindPredicate
{
    public const string NameColumn = "name";
    public const string TypeColumn = "type";
    public const string LegacyTypeColumn = "xtype";

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Matches either the current or the legacy kind column, ignoring case and identifier
    /// delimiters, so [type], "XTYPE" and xtype all count.
    /// </summary>
    public static bool IsKindColumn(string columnName)
    {
        string upperName = CommonUtils.StripIdentifierDelimiters(columnName ?? string.Empty);
        return upperName.Equals(TypeColumn, System.StringComparison.OrdinalIgnoreCase)
            || upperName.Equals(LegacyTypeColumn, System.StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Yields the bare column name for a single or qualified name (for a.type it is type), and an
    /// empty string for any other expression, which callers treat as "not a column".
    /// </summary>
    public static string GetSimpleColumnName(SqlExpr expr)
    {
        string columnName = expr switch
        {
            TSqlQualifiedNameExpr qualified => qualified.Right.GetName(NameFormat.Information),
            TSqlSingleNameExpr singleName => singleName.GetName(NameFormat.Information),
            _ => string.Empty
        };

        return CommonUtils.StripIdentifierDelimiters(columnName);
    }

    /// <summary>
    /// Reads the kind column and the literal code(s) a kind predicate names. Only
    /// the syntactic forms the routing classifier also accepts succeed — bare,
    /// qualified or delimited column; bare or all-uppercase-folded operand — and
    /// the empty or missing string literal fails, and an <c>IN</c> list succeeds
    /// only when every item is a non-empty literal.
    /// </summary>
    public static bool TryRead(SqlExpr predicate, out SqlExpr? kindColumn, out IReadOnlyList<string> codes, out bool isInList, bool admitsUpperCaseFold = false)
    {
        kindColumn = null;
        codes = ImmutableArray<string>.Empty;
        isInList = false;

        // A NOT IN list never matches here, so only a positive list can name the kept codes.
        switch (predicate)
        {
            case SqlEql equality:
                return TryReadEquality(equality, admitsUpperCaseFold, out kindColumn, out codes);
            case SqlInPredicate inPredicate:
                isInList = true;
                return TryReadInList(inPredicate, admitsUpperCaseFold, out kindColumn, out codes);
            default:
                return false;
        }
    }

    /// <summary>
    /// Unwraps the first argument of a top-level matching uppercase function
    /// (<c>UPPER</c>) as the column it folds, when it is a resolvable column.
    /// </summary>
    public static bool TryGetUpperCaseFoldedColumn(SqlExpr? operand, out SqlExpr? column)
    {
        column = null;

        // Only a single-argument UPPER call unwraps; UPPER over a literal or any other function is
        // refused because the folded operand must itself be a column.
        if (operand is SqlFunctionExpr functionExpr
            && FunctionArgumentUtils.CompareFunctionName(functionExpr, "UPPER", System.StringComparison.OrdinalIgnoreCase)
            && functionExpr.ArgumentList?.Arguments is { Count: 1 } arguments)
        {
            var foldedExpression = FunctionArgumentUtils.GetExpression(arguments[0]);
            if (foldedExpression is not null && GetSimpleColumnName(foldedExpression).Length > 0)
            {
                column = foldedExpression;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True when every <c>name</c> column reference in the condition is a routed
    /// lookup on that column: dropping a conjunct other than it cannot broaden the
    /// name match past what the row-kind mapping declares.
    /// </summary>
    public static bool NameLookupsAreExact(SqlExpr? condition)
    {
        // An absent condition has no name references to broaden.
        if (condition is null)
            return true;

        if (IsExactNameLookup(condition))
            return true;

        // Any boolean operator, OR as well as AND, is walked, so a name lookup under an OR still
        // counts as exact.
        if (condition is SqlBooleanOperation booleanOperation)
            return NameLookupsAreExact(booleanOperation.Left)
                && NameLookupsAreExact(booleanOperation.Right);

        // A leaf that is not an exact lookup passes only when nothing beneath it mentions the name
        // column; name LIKE 'x%' fails.
        return !ReferencesNameColumn(condition);
    }

    /// <summary>
    /// Identifies a predicate node as a conjunct of the condition, so conjunct
    /// removal cannot take the row's only candidate filter.
    /// </summary>
    public static bool IsMandatoryConjunct(SqlExpr? condition, SqlExpr predicate)
    {
        if (condition is null)
            return false;

        // Matching is by reference, so an equal but separately built predicate node is not found.
        if (ReferenceEquals(condition, predicate))
            return true;

        // Only AND chains are walked; a predicate under an OR is not mandatory, since the row can
        // pass without it.
        return condition is SqlAnd andCondition
            && (IsMandatoryConjunct(andCondition.Left, predicate)
                || IsMandatoryConjunct(andCondition.Right, predicate));
    }

    /// <summary>
    /// Rebuilds an exact kind predicate against the routed kind column and its
    /// labels, or <c>null</c> when the row carries no bindable projection.
    /// </summary>
    public static SqlExpr? BuildRetainedKindPredicate(TSqlSystemObjectKindRoute route, IReadOnlyList<string> codes)
    {
        // Routes whose projection has no kind column give nothing to bind a predicate to.
        if (route.KindColumn is null)
            return null;

        // LabelsFor removes duplicate labels, so ('PK','pk') yields a single label and an equality
        // rather than an IN list.
        var retainedLabels = route.LabelsFor(codes);
        var columnExpr = Sql.SingleNameExpr(route.KindColumn);

        if (retainedLabels is [var sole])
            return Sql.Eql(columnExpr, Sql.LiteralExpr(Sql.Literal(sole)));

        var values = retainedLabels
            .Select(label => Sql.LiteralExpr(Sql.Literal(label)))
            .ToArray();
        return Sql.InPredicate(columnExpr, Sql.ParenthesizedExpr(values));
    }

    public static bool TryReadStringLiteral(SqlExpr? expr, out string code)
    {
        code = string.Empty;
        if (!TSqlObjectNameStaticName.TryGetQuotedLiteral(expr, out var codeLiteral))
            return false;

        // Codes are trimmed and uppercased, so ' pk ' reads as PK; the routing lookup also ignores
        // case.
        code = codeLiteral.Trim().ToUpperInvariant();
        return true;
    }

    private static bool TryReadEquality(SqlEql equality, bool admitsUpperCaseFold, out SqlExpr? kindColumn, out IReadOnlyList<string> codes)
    {
        kindColumn = null;
        codes = ImmutableArray<string>.Empty;

        // The literal on the right is tried first, so type = 'U' and 'U' = type both read, with
        // the other side as the column. An empty code does not read.
        if (TryReadStringLiteral(equality.Right, out var rightCode) && rightCode.Length > 0
            && TryReadColumnOperand(equality.Left, admitsUpperCaseFold, out kindColumn))
        {
            codes = [rightCode];
            return true;
        }

        if (TryReadStringLiteral(equality.Left, out var leftCode) && leftCode.Length > 0
            && TryReadColumnOperand(equality.Right, admitsUpperCaseFold, out kindColumn))
        {
            codes = [leftCode];
            return true;
        }

        return false;
    }

    private static bool TryReadInList(SqlInPredicate inPredicate, bool admitsUpperCaseFold, out SqlExpr? kindColumn, out IReadOnlyList<string> codes)
    {
        kindColumn = null;
        codes = ImmutableArray<string>.Empty;

        // A NOT IN list is refused before its values are read.
        if (inPredicate.Not.HasValue || !TryReadColumnOperand(inPredicate.RowValuePredicand, admitsUpperCaseFold, out var columnOperand))
            return false;

        // A list holding an empty code does not read.
        if (!TryReadLiteralList(inPredicate.InPredicateValue, out var literals) || literals.Contains(string.Empty))
            return false;

        kindColumn = columnOperand;
        codes = literals;
        return true;
    }

    private static bool TryReadColumnOperand(SqlExpr operand, bool admitsUpperCaseFold, out SqlExpr? column)
    {
        if (GetSimpleColumnName(operand).Length > 0)
        {
            column = operand;
            return true;
        }

        column = null;
        // The UPPER fold is accepted only when the caller opts in; by default only a plain column
        // reads.
        return admitsUpperCaseFold && TryGetUpperCaseFoldedColumn(operand, out column);
    }

    private static bool TryReadLiteralList(SqlExpr? valueList, out IReadOnlyList<string> literals)
    {
        literals = ImmutableArray<string>.Empty;
        // A value list that is not parenthesized, such as a subquery, is refused.
        if (valueList is not SqlParenthesizedExpr { Expr: var items })
            return false;

        var builder = ImmutableArray.CreateBuilder<string>();
        foreach (var item in items)
        {
            // One non-literal item rejects the whole list, so a partly literal list never yields a
            // partial code set.
            if (!TryReadStringLiteral(item, out var code))
                return false;
            builder.Add(code);
        }

        literals = builder.ToImmutable();
        // An empty list fails, so callers never receive a successful read with zero codes.
        return literals.Count > 0;
    }

    private static bool IsExactNameLookup(SqlExpr predicate)
    {
        switch (predicate)
        {
            case SqlEql equality:
                // && binds tighter than ||, so each side pairs a name column with a literal on the
                // opposite side.
                return IsNameColumn(equality.Left) && TryReadStringLiteral(equality.Right, out _)
                    || IsNameColumn(equality.Right) && TryReadStringLiteral(equality.Left, out _);
            case SqlInPredicate { Not: { HasValue: false }, RowValuePredicand: var operand } inPredicate
                when IsNameColumn(operand) && TryReadLiteralList(inPredicate.InPredicateValue, out _):
                return true;
            default:
                return false;
        }
    }

    private static bool IsNameColumn(SqlExpr? expr)
        => GetSimpleColumnName(expr).Equals(NameColumn, System.StringComparison.OrdinalIgnoreCase);

    private static bool ReferencesNameColumn(SqlExpr? expr)
        => IsNameColumn(expr)
            || expr.Descendants(includeSelf: false).OfType<SqlExpr>().Any(IsNameColumn);
}
