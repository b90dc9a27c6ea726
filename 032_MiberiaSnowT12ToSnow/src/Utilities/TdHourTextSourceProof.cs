using System.Text.RegularExpressions;
using System.Globalization;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Utilities;

/// <summary>
/// Proof helpers for declared-hour text sources. They read literal text,
/// collect CASE guards, resolve canonical text column keys, and check that
/// every row is admitted.
/// </summary>
public static class TdHourTextSourceProof
{
    public const string TimePattern = @"[0-9]{2}:[0-9]{2}:[0-9]{2}(?:\.[0-9]{1,6})?";
    private static readonly Regex TimestampText = new(
        @"\A[0-9]{4}-[0-9]{2}-[0-9]{2} [0-9]{2}:[0-9]{2}:[0-9]{2}\z",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// The whole string must match, with a single space and no fraction or zone; for example,
    /// "2024-01-31 23:59:59" matches but "2024-01-31T23:59:59" does not.
    /// </summary>
    public static bool IsCanonicalTimestampText(string text) =>
        TimestampText.IsMatch(text);

    /// <summary>
    /// The expression must be a CAST of a literal with no target attributes,
    /// whose resolved type is text and whose declared length is large enough
    /// to contain every character in the literal. A NULL literal is accepted
    /// without text.
    /// </summary>
    public static bool TryGetLiteralText(
        SqlExpr? expression,
        T12PreProcessContext ctx,
        out string? text)
    {
        text = null;
        SqlLiteralExpr? literal;
        SqlSimpleDataType? target;

        if (expression is SqlCastSpecification
            {
                CastOperand.Operand: { HasValue1: true, Value1: SqlLiteralExpr value1 },
                Target: TdCastTargetType
                {
                    ColumnAttributes.Count: 0,
                    TypeTarget: SqlSimpleDataType type
                }
            })
        {
            literal = value1;
            target = type;
        }
        else
        {
            return false;
        }

        SqlType? type2 = ctx.TypeSolver
            .GetType(expression)?.Value;

        if (type2 is not (SqlType.Char or SqlType.Varchar or SqlType.LongVarchar))
        {
            return false;
        }

        // The NULL check comes after the type check, so a NULL cast to a non-text type still
        // fails.
        if (literal.Literal.Kind == Miberia.AnsiSql.AST.LiteralKind.Null)
        {
            return true;
        }

        if (literal.Literal is not SqlNlString stringLiteral
            || !target.DataTypeSize.HasValue
            || !int.TryParse(
                target.DataTypeSize.Value.TypePrecision?.GetPrecisionValue(),
                NumberStyles.None,
                CultureInfo.InvariantCulture,
                out int precision))
        {
            return false;
        }

        text = LiteralEmitterUtils.RemoveQuotes(stringLiteral.Text);
        // The declared length must hold the whole literal; for example, VARCHAR(19) admits
        // "2024-01-01 00:00:00" (19 characters), but VARCHAR(10) does not.
        return precision >= text.Length;
    }

    /// <summary>
    /// Identity comes from the resolved lazy declaration.
    /// </summary>
    public static string GetColumnKey(SqlSingleNameExpr name, T12PreProcessContext ctx) =>
        GetColumnKey(name, ctx, out _);

    /// <summary>
    /// The resolver is the only acceptor of the declaration key. Only lazy
    /// column symbols yield a key, and the resolved type must be text.
    /// </summary>
    public static bool TryGetTextColumnKey(
        SqlSingleNameExpr name,
        T12PreProcessContext ctx,
        out string? sourceKey)
    {
        ISqlSymbolType? type;
        sourceKey = GetColumnKey(name, ctx, out type);
        // Both a non-empty key and a text type are needed; a resolved non-text column yields false
        // even when the key is set.
        return !string.IsNullOrEmpty(sourceKey)
            && type?.Value is SqlType.Char or SqlType.Varchar or SqlType.LongVarchar;
    }

    private static string GetColumnKey(
        SqlSingleNameExpr name,
        T12PreProcessContext ctx,
        out ISqlSymbolType? type)
    {
        var sourceKey = string.Empty;

        type = ctx.TypeSolver
            .GetType(
                name,
                key =>
                {
                    var symbol = ((Miberia.Common.SymbolTable.Interfaces.ISymbolResolver)ctx.SymbolResolver)?.GetSymbol(
                        key,
                        null);
                    if (symbol is ILazyColumnExpressionSymbol lazy)
                    {
                        // The key is captured as a side effect while the type is solved; it stays
                        // empty when the symbol is not a lazy column.
                        sourceKey = TdDecorations.GetHourTextSourceKey(lazy);
                    }
                    return symbol;
                });

        return sourceKey;
    }

    /// <summary>
    /// CASE WHEN conditions are identified by node identity, so equivalent
    /// conditions are never merged. A guard is true when the call sits in the
    /// WHEN branch and false when it sits in the ELSE branch.
    /// </summary>
    public static Dictionary<SqlExpr, bool> CollectGuards(
        SqlFunctionExpr call,
        T12PreProcessContext ctx)
    {
        var parents = new List<Compound>();
        foreach (var parent in ctx.GetParents())
        {
            // Ancestors appear to be listed innermost first, and the walk stops when it reaches
            // the call itself.
            if (ReferenceEquals(parent, call))
            {
                break;
            }

            // Only CASE parts and unaliased equalities are walked; any other
            // ancestor ends the path that is examined.
            if (parent is SqlCaseExpr or SqlCaseWhen or SqlCaseElse or SqlEql
                { Alias.HasValue: false })
            {
                parents.Add(parent);
                continue;
            }

            break;
        }

        var guards = new Dictionary<SqlExpr, bool>();
        foreach (var parent in parents)
        {
            // Only searched CASE with exactly WHEN or WHEN plus ELSE is read; a simple CASE with
            // an operand is skipped.
            if (parent is not SqlCaseExpr
                {
                    Expr.HasValue: false,
                    CaseOption.Count: 1 or 2
                } caseExpr)
            {
                continue;
            }

            if (caseExpr.CaseOption[0] is not SqlCaseWhen when)
            {
                continue;
            }

            // A second branch must be an ELSE; other branches would admit rows
            // this proof never inspected.
            if (caseExpr.CaseOption.Count == 2
                && caseExpr.CaseOption[1] is not SqlCaseElse)
            {
                continue;
            }

            // The call counts as guarded either directly or through any collected ancestor that is
            // the branch result, such as a nested CASE.
            if (ReferenceEquals(call, when.Expr)
                || parents.Any(parent => ReferenceEquals(parent, when.Expr)))
            {
                // Conditions are keyed by reference, so a condition that appears twice keeps the
                // last value written.
                guards[when.Condition] = true;
            }
            else if (caseExpr.CaseOption.Count == 2
                && caseExpr.CaseOption[1] is SqlCaseElse otherwise
                && (ReferenceEquals(call, otherwise.Expr)
                    || parents.Any(
                        parent => ReferenceEquals(parent, otherwise.Expr))))
            {
                guards[when.Condition] = false;
            }
        }

        return guards;
    }

    public static bool IsAdmitted(
        string? sourceKey,
        List<Dictionary<string, string?>> rows,
        Dictionary<SqlExpr, bool> guards,
        T12PreProcessContext ctx)
    {
        // A missing key or an empty row set is never admitted, so an empty source cannot pass by
        // default.
        if (string.IsNullOrEmpty(sourceKey) || rows.Count == 0)
        {
            return false;
        }

        foreach (var row in rows)
        {
            // A row without the source column fails the whole proof rather than being skipped.
            if (!row.TryGetValue(sourceKey, out string? value))
            {
                return false;
            }

            // NULL values are admitted without any guard check.
            if (value is null || IsCanonicalTimestampText(value))
            {
                continue;
            }

            // A non-canonical value is admitted only when some guard can be evaluated on this row
            // and routes it away from the call; one guard that provably deselects the row is
            // enough.
            if (!guards.Any(guard =>
                TryEvaluateCondition(guard.Key, row, ctx, out bool selected)
                && selected != guard.Value))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Only a plain equality against one owned text column is evaluated here;
    /// anything computed, aliased, or multi-column is ignored conservatively,
    /// so the guarded row must itself parse as a canonical timestamp.
    /// </summary>
    private static bool TryEvaluateCondition(
        SqlExpr condition,
        Dictionary<string, string?> row,
        T12PreProcessContext ctx,
        out bool selected)
    {
        selected = false;
        if (condition is not SqlEql { Alias.HasValue: false } equality)
        {
            return false;
        }

        return TryEvaluateEquality(
                equality.Left,
                equality.Right,
                row,
                ctx,
                out selected)
            || TryEvaluateEquality(
                equality.Right,
                equality.Left,
                row,
                ctx,
                out selected);
    }

    private static bool TryEvaluateEquality(
        SqlExpr left,
        SqlExpr right,
        Dictionary<string, string?> row,
        T12PreProcessContext ctx,
        out bool selected)
    {
        selected = false;

        // An RTRIM wrapper around the column is unwrapped; trailing blanks
        // are trimmed from the row value below.
        SqlExpr unfolded = left;
        if (left is SqlFunctionExpr
            {
                Name: SqlSingleNameExpr { Name.Text: var name },
                ArgumentList.Arguments.Count: 1
            } function
            && name.Equals("RTRIM", StringComparison.OrdinalIgnoreCase))
        {
            // A null argument becomes null here and then fails the column pattern check below.
            unfolded = FunctionArgumentUtils.ToRegularArgument(
                function.ArgumentList.Arguments[0])?.Expr!;
        }

        if (unfolded is not SqlSingleNameExpr column
            || right is not SqlLiteralExpr
            {
                Literal: SqlNlString literal
            }
            || !row.TryGetValue(GetColumnKey(column, ctx), out string? value))
        {
            return false;
        }

        // A NULL row value counts as evaluated but not selected.
        if (value is null)
        {
            return true;
        }

        string expected = LiteralEmitterUtils.RemoveQuotes(literal.Text);
        // Only trailing spaces are trimmed, which matches the RTRIM unwrap above and blank-padded
        // CHAR values.
        var actual = value.TrimEnd(' ');

        // Quotes, backslashes and non-printable or non-ASCII characters could compare differently
        // after conversion, so such values are left unevaluated. A literal with trailing blanks is
        // refused because only the row value is trimmed.
        if (!IsPlainAscii(actual) || !IsPlainAscii(expected) || expected.EndsWith(' '))
        {
            return false;
        }

        if (actual.Equals(expected, StringComparison.Ordinal))
        {
            selected = true;
            return true;
        }

        // Values that differ only in letter case are treated as unknown rather than unequal, so a
        // case-insensitive comparison in the database cannot select a row this proof rejected. For
        // example, "abc" against "ABC" returns false here.
        return !actual.Equals(expected, StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsPlainAscii(string text) =>
        text.All(character =>
            character is >= ' ' and <= '~'
                && character != '\''
                && character != '\\');
}
