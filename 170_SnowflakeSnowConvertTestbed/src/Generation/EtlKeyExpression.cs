using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Recognition and evaluation of database-key expressions over the operator alphabet
/// <c>col, lit, cast/convert(lit,type), fn(named)</c>, and rendering of an evaluable one to its
/// canonical key text.
/// </summary>
internal static class EtlKeyExpression
{
    private const string TrueWord = "TRUE";
    private const string FalseWord = "FALSE";

    /// <summary>True for a column qualified by table or alias with a non-empty column name.</summary>
    public static bool IsQualifiedColumn(string? column) =>
        column is { Length: > 2 } &&
        column.LastIndexOf('.') is var dot and > 0 &&
        dot < column.Length - 1;

    /// <summary>True when the text's leading or trailing character is whitespace.</summary>
    public static bool HasEdgeWhitespace(string value) =>
        value.Length > 0 && (char.IsWhiteSpace(value[0]) || char.IsWhiteSpace(value[value.Length - 1]));

    /// <summary>Distinct values in first-occurrence order, for a pass that cannot append to a key
    /// already read.</summary>
    internal static IReadOnlyList<string> Distinct(IEnumerable<string> values)
        => [.. values.Distinct(StringComparer.Ordinal)];

    /// <summary>
    /// Everything the test needs of a key expression in one walk: its carriers (every qualified
    /// column, in first-occurrence order, distinct), its character literals, the values the key is
    /// decided without, the independent columns, whether any of its carriers is trimmed, and whether
    /// the whole expression stays inside the surface <see cref="TryEvaluate"/> reproduces.
    /// </summary>
    public static EtlKeyExpressionShape Analyze(ExprState expression)
    {
        List<string> qualifiedCarriers = [];
        List<string> characterLiterals = [];
        Guarded guarded = new();
        var supported = CollectResults(expression, qualifiedCarriers, characterLiterals, guarded);
        // The rejected values are read against the carriers of the whole expression, so a forced
        // pair counts only if its column can produce the key somewhere.
        IReadOnlyList<string> decidedWithout = guarded.Values(guarded.Rejected, qualifiedCarriers);
        // A value a condition requires for a carrier can end up in the key, so it joins the
        // character literals.
        characterLiterals.AddRange(guarded.Values(guarded.Required, qualifiedCarriers));
        List<string> independentCarriers = [];
        var whole = CollectColumns(expression, independentCarriers);
        List<string> trimmedCarriers = [];
        CollectTrimmedColumns(expression, trimmedCarriers);
        return new EtlKeyExpressionShape(
            supported,
            Distinct(qualifiedCarriers),
            Distinct(characterLiterals),
            Distinct(decidedWithout.Where(r => !characterLiterals.Contains(r, StringComparer.Ordinal))),
            Distinct(independentCarriers),
            qualifiedCarriers.Any(c => trimmedCarriers.Contains(c, StringComparer.Ordinal)),
            whole);
    }

    /// <summary>
    /// Evaluates <paramref name="expression"/> with <paramref name="columnValue"/> supplying the
    /// column values and renders the result as its canonical key text; false when the expression
    /// leaves the evaluable fragment.
    /// </summary>
    public static bool TryEvaluate(ExprState expression, Func<string, string?> columnValue, out string? result)
    {
        result = null;
        if (!TryEval(expression, columnValue, out var numeric))
            return false;
        result = Render(numeric);
        return true;
    }

    /// <summary>
    /// Collects the qualified columns that can produce this expression's result into
    /// <paramref name="carriers"/> and its character literals into <paramref name="literals"/>,
    /// recording the values conditions force in <paramref name="guarded"/>. An operator without a
    /// branch here collects nothing and marks the key out of fragment.
    /// </summary>
    static bool CollectResults(ExprState node, List<string> carriers, List<string> literals, Guarded guarded)
    {
        switch (node.Op)
        {
            case "lit":
                if (node.Literal is {} word && !IsNullWord(word))
                    literals.Add(word);
                return true;
            case "col":
                // A bare NULL column contributes nothing but keeps the expression supported, while
                // an unqualified column leaves the fragment.
                if (node.Column is not null && IsNullWord(node.Column))
                    return true;
                if (node.Column is { } c && IsQualifiedColumn(c))
                {
                    carriers.Add(c);
                    return true;
                }
                return false;
            case "cast" or "convert":
                return IsCharacterCast(node.Args, out var inner) && CollectResults(inner, carriers, literals, guarded);
            case "fn":
                break;
            default:
                return false;
        }
        var args = node.Args ?? [];
        var fn = node.Fn ?? string.Empty;
        if (IsCastFunction(fn))
            return IsCharacterCast(args, out var inner) && CollectResults(inner, carriers, literals, guarded);
        if (ValuePreserving.Contains(fn))
        {
            // The operand's literals are collected into a list of their own, so a trim can check
            // their edge whitespace before they join the surrounding pass.
            List<string> inner = [];
            if (args.Count != 1 || !CollectResults(args[0], carriers, inner, guarded))
                return false;
            literals.AddRange(inner);
            // A trim keeps its operand's literals only when none has edge whitespace; otherwise
            // the trimmed text would differ from any collected literal.
            return Trims.Contains(fn)
                ? inner.All(literal => !HasEdgeWhitespace(literal))
                : true;
        }
        if (fn.Equals("IIF", StringComparison.OrdinalIgnoreCase))
        {
            if (args.Count < 2)
                return false;
            List<string> taken = [], otherwise = [];
            // The non-short-circuit & ensures both branches are always collected even when the
            // first leaves the fragment.
            var supported = CollectResults(args[1], taken, literals, guarded)
                & (args.Count < 3 || CollectResults(args[2], otherwise, literals, guarded));
            // The condition is decided both ways: when it holds, the taken branch's carriers are
            // required and the else branch's are rejected, and the reverse when it fails.
            guarded.Decide(args[0], true, taken, otherwise);
            guarded.Decide(args[0], false, otherwise, taken);
            carriers.AddRange(taken);
            carriers.AddRange(otherwise);
            return supported;
        }
        if (fn.Equals("DECODE", StringComparison.OrdinalIgnoreCase))
        {
            if (args.Count < 3)
                return false;
            // DECODE(TRUE, …) from the boolean rewrite is the IIF search: each WHEN is a condition,
            // forced on that arm with no other shadowed.
            if (TryBooleanWord(args[0], out var test))
                return CollectArms(args, 1, carriers, literals, guarded, test);
            // Any other subject is compared to each WHEN.
            return CollectSubjectArms(args, carriers, literals, guarded);
        }
        if (fn.Equals("CASE", StringComparison.OrdinalIgnoreCase))
            return args.Count >= 2 && CollectArms(args, 0, carriers, literals, guarded);
        if (fn.Equals("COALESCE", StringComparison.OrdinalIgnoreCase) || fn.Equals("NVL", StringComparison.OrdinalIgnoreCase))
        {
            var supported = args.Count > 0;
            foreach (var arg in args)
                supported &= CollectResults(arg, carriers, literals, guarded);
            return supported;
        }
        return false;
    }

    /// <summary>
    /// Arms of DECODE(TRUE, c1, r1, …) and CASE: each arm's results are collected, and each WHEN
    /// condition is decided at <paramref name="armOutcome"/> against the results taken from it.
    /// </summary>
    static bool CollectArms(IReadOnlyList<ExprState> args, int first, List<string> carriers, List<string> literals, Guarded guarded,
        bool armOutcome = true)
    {
        List<List<string>> results = [];
        var supported = true;
        for (var i = first; i + 1 < args.Count; i += 2)
        {
            List<string> taken = [];
            supported &= CollectResults(args[i + 1], taken, literals, guarded);
            results.Add(taken);
        }
        List<string> otherwise = [];
        // An odd count of arguments after the first leaves a trailing default arm.
        if ((args.Count - first) % 2 == 1)
            supported &= CollectResults(args[args.Count - 1], otherwise, literals, guarded);
        // Every arm's results plus the default count as losing carriers, so a pair forced for one
        // arm is rejected when its column can only win through another arm.
        List<string> losing = [.. results.SelectMany(r => r), .. otherwise];
        // The shared shadow set records each column and value once, uppercase by column, so a
        // later arm cannot re-record a pair an earlier arm already decided.
        HashSet<(string Column, string Value)> shadow = [];
        for (var i = 0; i < results.Count; i++)
            guarded.Decide(args[first + 2 * i], armOutcome, results[i], losing, shadow);
        carriers.AddRange(losing);
        return supported;
    }

    /// <summary>
    /// Arms of a DECODE compared against its subject: each arm's results are collected, and the
    /// subject's column equalling a WHEN literal is recorded against that arm's results.
    /// </summary>
    static bool CollectSubjectArms(IReadOnlyList<ExprState> args, List<string> carriers, List<string> literals, Guarded guarded)
    {
        List<List<string>> results = [];
        var supported = true;
        for (var i = 1; i + 1 < args.Count; i += 2)
        {
            List<string> taken = [];
            supported &= CollectResults(args[i + 1], taken, literals, guarded);
            results.Add(taken);
        }
        List<string> otherwise = [];
        if ((args.Count - 1) % 2 == 1)
            supported &= CollectResults(args[args.Count - 1], otherwise, literals, guarded);
        List<string> carried = [.. results.SelectMany(r => r), .. otherwise];
        HashSet<(string Column, string Value)> shadow = [];
        for (var i = 0; i < results.Count; i++)
            guarded.DecideEquality(args[0], args[1 + 2 * i], results[i], carried, shadow);
        carriers.AddRange(carried);
        return supported;
    }

    static bool IsCastFunction(string? fn)
        => fn is not null && (fn.Equals("CAST", StringComparison.OrdinalIgnoreCase) || fn.Equals("CONVERT", StringComparison.OrdinalIgnoreCase));

    static bool IsCharacterCast(IReadOnlyList<ExprState>? args, [NotNullWhen(true)] out ExprState? operand)
    {
        // The operand is the first non-type argument, and a missing type counts as non-character,
        // so only a cast to a character type is followed.
        operand = args?.FirstOrDefault(a => a.Op != "type");
        var type = args?.FirstOrDefault(a => a.Op == "type")?.TypeName;
        return operand is not null && CharacterType.Matches(type);
    }

    /// <summary>
    /// Collects every qualified column of the expression into <paramref name="columns"/>, and
    /// returns whether every node stays inside the grammar this fragment evaluates.
    /// </summary>
    static bool CollectColumns(ExprState node, List<string> columns)
    {
        var supported = node.Op switch
        {
            "lit" or "type" => true,
            "col" => IsQualifiedColumn(node.Column) || IsConstantWord(node.Column),
            "cast" or "convert" => IsCharacterCast(node.Args, out _),
            "fn" when IsCastFunction(node.Fn) => IsCharacterCast(node.Args, out _),
            "fn" => node.Fn is not null && Evaluable.Contains(node.Fn),
            _ => false,
        };
        // The null-conditional mirrors the switch above: only qualified columns are collected,
        // while constant words stay supported without becoming columns.
        if (node?.Op == "col" && node.Column is {} c && IsQualifiedColumn(c))
            columns.Add(c);
        foreach (var arg in node.Args ?? [])
            supported &= CollectColumns(arg, columns);
        return supported;
    }

    /// <summary>Carriers sitting directly under a trim, which renders without the operand's edge
    /// whitespace.</summary>
    static void CollectTrimmedColumns(ExprState node, List<string> columns)
    {
        // Only the direct operand of a one-argument trim is collected, and its subtree is not
        // searched again for nested trims.
        if (node?.Op == "fn" && node.Fn is { } f && node.Args is [{ } arg] && Trims.Contains(f))
            CollectColumns(arg, columns);
        else
            foreach (var child in node?.Args ?? [])
                CollectTrimmedColumns(child, columns);

    }

    static bool TryEval(ExprState node, Func<string, string?> columnValue, out object? value)
    {
        value = null;
        switch (node.Op)
        {
            case "lit":
                // Any spelling of NULL as a literal evaluates to NULL rather than to the text
                // "NULL".
                value = node.Literal is not null && IsNullWord(node.Literal) ? null : node.Literal;
                return true;
            case "col":
                var word = node.Column ?? string.Empty;
                if (IsNullWord(word))
                    return true;
                // A bare TRUE or FALSE word is a constant, and the column lookup is never asked
                // for it.
                if (TryBooleanWord(node, out var flag))
                    value = flag;
                else
                    value = columnValue(word);
                return true;
            case "cast" or "convert":
                return TryCast(node.Args ?? [], columnValue, out value);
            case "fn":
                return TryFunction(node.Fn ?? string.Empty, node.Args ?? [], columnValue, out value);
            default:
                return false;
        }
    }

    /// <summary>
    /// Evaluates a named function over its evaluated arguments; false for an operator outside the
    /// fragment.
    /// </summary>
    static bool TryFunction(string fn, IReadOnlyList<ExprState> args, Func<string, string?> columnValue, out object? value)
    {
        value = null;
        switch (fn.ToUpperInvariant())
        {
            case "IIF":
            {
                if (args.Count < 2 || !EvalArg(0, out var test))
                    return false;
                if (IsTrue(test))
                    return EvalArg(1, out value);
                if (args.Count >= 3)
                    return EvalArg(2, out value);
                return true;   // no ELSE: NULL.
            }
            case "DECODE":
            {
                if (args.Count < 3 || !EvalArg(0, out var subject))
                    return false;
                // A TRUE or FALSE subject is matched by each WHEN's truth; any other subject by equality.
                if (TryBooleanWord(args[0], out var subjectText))
                    subject = subjectText;
                for (var i = 1; i + 1 < args.Count; i += 2)
                {
                    if (!EvalArg(i, out var when))
                        return false;
                    // A boolean subject matches a WHEN by its truth and never matches a NULL WHEN;
                    // any other subject needs equality, and NULL equals nothing, so a NULL subject
                    // falls through to the default.
                    var match = subject is bool matched ? when is not null && matched == IsTrue(when) : Equal(subject, when) == true;
                    if (match)
                        return EvalArg(i + 1, out value);
                }
                // An odd count after the subject leaves a trailing default; without one, no match
                // yields NULL.
                return (args.Count - 1) % 2 == 1 ? EvalArg(args.Count - 1, out value) : true;
            }
            case "CASE":
            {
                for (var i = 0; i + 1 < args.Count; i += 2)
                {
                    if (!EvalArg(i, out var when))
                        return false;
                    if (IsTrue(when))
                        return EvalArg(i + 1, out value);
                }
                return args.Count % 2 == 1 ? EvalArg(args.Count - 1, out value) : true;   // ELSE, else NULL.
            }
            case "COALESCE":
            case "NVL":
            {
                foreach (var arg in args)
                {
                    if (!TryEval(arg, columnValue, out var item))
                        return false;
                    if (item is not null)
                    {
                        value = item;
                        return true;
                    }
                }
                return true;
            }
            case "ISNULL":
            case "NOTISNULL":
            {
                if (args.Count < 1 || !EvalArg(0, out var operand))
                    return false;
                value = (operand is null) == fn.Equals("ISNULL", StringComparison.OrdinalIgnoreCase);
                return true;
            }
            case "IN":
            case "NOTIN":
            {
                if (args.Count < 2 || !EvalArg(0, out var subject))
                    return false;
                var found = false;
                for (var i = 1; i < args.Count; i++)
                {
                    if (!EvalArg(i, out var item))
                        return false;
                    found |= Equal(subject, item) == true;
                }
                // IN yields 1 or 0 as a double while NOTIN yields a bool; both render as "1" or
                // "0".
                value = fn.Equals("IN", StringComparison.OrdinalIgnoreCase) ? found ? 1d : 0d : !found;
                return true;
            }
            case "LTRIM":
            case "RTRIM":
            case "TRIM":
            {
                if (args.Count < 1 || !EvalArg(0, out var operand))
                    return false;
                string? trimSet = null;
                if (args.Count > 1)
                {
                    if (!EvalArg(1, out var set))
                        return false;
                    trimSet = Render(set);
                }
                var text = Render(operand);
                value = text is null ? null : Trim(fn, text, trimSet);
                return true;
            }
            case "UPPER":
            case "LOWER":
            {
                if (args.Count < 1 || !EvalArg(0, out var operand))
                    return false;
                var text = Render(operand);
                value = text is null ? null : fn.Equals("UPPER", StringComparison.OrdinalIgnoreCase) ? text.ToUpperInvariant() : text.ToLowerInvariant();
                return true;
            }
            case "CAST" or "CONVERT":
                return TryCast(args, columnValue, out value);
            case "TO_CHAR":
            case "TO_DECIMAL":
            {
                if (args.Count != 1 || !EvalArg(0, out var operand))
                    return false;
                if (fn.Equals("TO_CHAR", StringComparison.OrdinalIgnoreCase))
                {
                    // TO_CHAR's default format: the rendered text of the operand.
                    value = Render(operand);
                    return true;
                }
                var number = ToNumber(operand);
                value = number;
                // TO_DECIMAL fails unless the number is whole or NULL, so "2.5" leaves the
                // fragment while "3" and "abc" (NULL) are kept.
                return number is not { } whole || whole == Math.Truncate(whole);
            }
            case "TO_INTEGER":
            case "TO_BIGINT":
            {
                // Rounds halves away from zero; a true second operand truncates instead.
                if (args.Count is 0 or > 2 || !EvalArg(0, out var operand))
                    return false;
                var truncate = false;
                if (args.Count == 2)
                {
                    if (!EvalArg(1, out var format))
                        return false;
                    truncate = IsTrue(format);
                }
                var number = ToNumber(operand);
                // Halves round away from zero, so 2.5 gives 3 and -2.5 gives -3; with truncation
                // 2.9 gives 2.
                value = number is null ? null
                    : truncate ? Math.Truncate(number.Value)
                    : Math.Round(number.Value, MidpointRounding.AwayFromZero);
                return true;
            }
            case "LENGTH":
            {
                if (args.Count < 1 || !EvalArg(0, out var operand))
                    return false;
                var text = Render(operand);
                value = text is null ? null : (double)text.Length;
                return true;
            }
            case "SUBSTR":
                return TrySubstr(args, columnValue, out value);
            case "INSTR":
                return TryInstr(args, columnValue, out value);
            case "CONCAT":
            case "||":
            {
                var text = new StringBuilder();
                foreach (var arg in args)
                {
                    if (!TryEval(arg, columnValue, out var item))
                        return false;
                    text.Append(Render(item));
                }
                value = text.ToString();
                return true;
            }
            case "AND":
            case "OR":
            {
                // Every operand is evaluated; the result folds their truth values.
                var boolean = fn.Equals("AND", StringComparison.OrdinalIgnoreCase);
                var totals = boolean;
                foreach (var arg in args)
                {
                    if (!TryEval(arg, columnValue, out var item))
                        return false;
                    // For OR, a true operand keeps the running total true; for AND, any false
                    // operand clears it. NULL operands count as false, so the result is always a
                    // bool and never NULL.
                    var decided = boolean ? IsTrue(item) : IsTrue(item) || totals;
                    totals = boolean ? totals && decided : decided;
                }
                value = totals;
                return true;
            }
            case "NOT":
            {
                if (args.Count < 1 || !EvalArg(0, out var operand))
                    return false;
                value = !IsTrue(operand);
                return true;
            }
            case "=" or "<>" or "!=" or "^=" or "<" or ">" or "<=" or ">=":
            {
                if (args.Count < 2 || !EvalArg(0, out var left) || !EvalArg(1, out var right))
                    return false;
                var cmp = Compare(left, right);
                // Any comparison with NULL yields NULL; every operator other than the five listed
                // is an inequality.
                value = cmp is null ? null : fn switch
                {
                    "=" => cmp == 0,
                    "<" => cmp < 0,
                    ">" => cmp > 0,
                    "<=" => cmp <= 0,
                    ">=" => cmp >= 0,
                    _ => cmp != 0,
                };
                return true;
            }
            case "+" or "-" or "*" or "/":
            {
                // A unary minus negates one operand; every other unary arithmetic is not a grammar form.
                if (args.Count == 1 && fn == "-")
                {
                    if (!EvalArg(0, out var operand))
                        return false;
                    var negated = ToNumber(operand);
                    value = negated is null ? null : -negated.Value;
                    return true;
                }
                if (args.Count < 2 || !EvalArg(0, out var left) || !EvalArg(1, out var right))
                    return false;
                var l = ToNumber(left);
                var r = ToNumber(right);
                value = l is null || r is null ? null : fn switch
                {
                    "+" => l + r,
                    "-" => l - r,
                    "*" => l * r,
                    _ => r is 0 ? null : (object)(l / r),
                };
                return true;
            }
            // An operator without a branch above is not a grammar form.
            default:
                return false;
        }

        // Evaluates one argument.
        bool EvalArg(int i, out object? v) => TryEval(args[i], columnValue, out v);
    }

    static bool TrySubstr(IReadOnlyList<ExprState> args, Func<string, string?> columnValue, out object? value)
    {
        value = null;
        if (args.Count < 2 || !TryEval(args[0], columnValue, out var text) || !TryEval(args[1], columnValue, out var from))
            return false;
        object? length = null;
        if (args.Count > 2 && !TryEval(args[2], columnValue, out length))
            return false;
        var haystack = Render(text);
        if (haystack is null || ToNumber(from) is not {} fromNumber)
            return true;
        var begin = (int)fromNumber;
        // A 1-based start counts from the left, 0 is taken as the first character, and a negative
        // start counts back from the end: SUBSTR of "ABCDE" from -2 starts at index 3 and yields
        // "DE".
        var start = begin > 0 ? begin - 1 : (begin == 0 ? 0 : haystack.Length + begin);
        // A start outside the text yields empty text rather than NULL, while a NULL text or NULL
        // start yields NULL.
        if (start < 0 || start >= haystack.Length)
        {
            value = string.Empty;
            return true;
        }
        if (args.Count > 2)
        {
            if (ToNumber(length) is not {} lengthNumber)
                return true;
            var take = (int)lengthNumber;
            // A length of zero or less yields empty text; a length past the end is clipped, so
            // "ABCDE" from 4 for 10 yields "DE".
            value = take <= 0 ? string.Empty : haystack.Substring(start, Math.Min(take, haystack.Length - start));
            return true;
        }
        value = haystack[start..];
        return true;
    }

    static bool TryInstr(IReadOnlyList<ExprState> args, Func<string, string?> columnValue, out object? value)
    {
        value = null;
        if (args.Count < 2 || !TryEval(args[0], columnValue, out var text) || !TryEval(args[1], columnValue, out var search))
            return false;
        int begin = 1, occurrence = 1;
        if (args.Count > 2)
        {
            if (!TryEval(args[2], columnValue, out var fromRaw) || ToNumber(fromRaw) is not {} fromNumber)
                return false;
            begin = (int)fromNumber;
        }
        if (args.Count > 3)
        {
            if (!TryEval(args[3], columnValue, out var occurrenceRaw) || ToNumber(occurrenceRaw) is not {} occurrenceNumber)
                return false;
            // An occurrence below 1 is taken as the first occurrence.
            occurrence = Math.Max(1, (int)occurrenceNumber);
        }
        if (begin == 0)
            return false;   // Not a grammar form.
        var haystack = Render(text);
        var needle = Render(search);
        // A NULL text or an empty or NULL needle reports position 0, not NULL.
        if (haystack is null || string.IsNullOrEmpty(needle))
        {
            value = 0d;
            return true;
        }
        if (begin < 0)
        {
            // A negative start searches backward from that offset from the end, counting
            // occurrences right to left: INSTR("ABAB", "B", -1) gives 4.
            value = (double)LastPosition(haystack, needle, haystack.Length + begin, occurrence);
            return true;
        }
        var from = begin - 1;
        var found = 0;
        // The loop increment moves one past each match, so overlapping occurrences are counted: in
        // "AAA", occurrence 2 of "AA" is at position 2.
        for (; from <= haystack.Length; from++)
        {
            from = haystack.IndexOf(needle, from, StringComparison.Ordinal);
            if (from < 0)
                break;
            if (++found == occurrence)
            {
                value = (double)(from + 1);
                return true;
            }
        }
        value = 0d;
        return true;
    }

    static int LastPosition(string haystack, string needle, int from, int occurrence)
    {
        var found = 0;
        // The scan starts no later than the last index where the whole needle still fits, so the
        // ordinal compare never reads past the end.
        for (var i = Math.Min(from, haystack.Length - needle.Length); i >= 0; i--)
        {
            if (string.CompareOrdinal(haystack, i, needle, 0, needle.Length) != 0)
                continue;
            if (++found == occurrence)
                return i + 1;
        }
        return 0;
    }

    static bool TryCast(IReadOnlyList<ExprState> args, Func<string, string?> columnValue, out object? value)
    {
        value = null;
        return IsCharacterCast(args, out var operand) && TryEval(operand, columnValue, out value);
    }

    static string Trim(string fn, string text, string? trimSet)
    {
        var set = trimSet?.ToCharArray();
        return fn.ToUpperInvariant() switch
        {
            "LTRIM" => set is null ? text.TrimStart() : text.TrimStart(set),
            "RTRIM" => set is null ? text.TrimEnd() : text.TrimEnd(set),
            _ => set is null ? text.Trim() : text.Trim(set),
        };
    }

    /// <summary>True for any case of NULL.</summary>
    static bool IsNullWord(string word) => word.Equals("NULL", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Case-insensitively, NULL, TRUE or FALSE as a grammar constant: the boolean rewrite unquotes a
    /// boolean literal subject to a bare word, which names itself and never carries a column.
    /// </summary>
    static bool IsConstantWord(string? word) =>
        word is not null && (IsNullWord(word) ||
                             word.Equals(TrueWord, StringComparison.OrdinalIgnoreCase) ||
                             word.Equals(FalseWord, StringComparison.OrdinalIgnoreCase));

    /// <summary>TRUE and FALSE spelled as a grammar word rather than as a column.</summary>
    static bool TryBooleanWord(ExprState node, out bool value)
    {
        var word = node.Op switch
        {
            "col" => node.Column,
            "lit" => node.Literal,
            _ => null,
        };
        // The result is true only when the word is TRUE, and the method still returns true for
        // FALSE, so callers must check the return before reading the value.
        value = string.Equals(word, TrueWord, StringComparison.OrdinalIgnoreCase);
        return value || string.Equals(word, FalseWord, StringComparison.OrdinalIgnoreCase);
    }

    static bool IsTrue(object? value) => value switch
    {
        bool b => b,
        double d => d != 0,
        string s => ToNumber(s) is { } n ? n != 0 : s.Equals(TrueWord, StringComparison.OrdinalIgnoreCase),
        _ => false,
    };

    static bool? Equal(object? left, object? right)
        => Compare(left, right) is {} c ? c == 0 : null;

    static int? Compare(object? left, object? right)
    {
        if (left is null || right is null)
            return null;   // Compared with NULL holds no truth value.
        // Two operands that both parse as numbers compare numerically, so "10" > "9"; otherwise
        // their rendered text compares ordinally.
        if (ToNumber(left) is {} a && ToNumber(right) is {} b)
            return a.CompareTo(b);
        return string.CompareOrdinal(Render(left), Render(right));
    }

    static double? ToNumber(object? value) => value switch
    {
        double d => d,
        bool b => b ? 1 : 0,
        string s when double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var n) => n,
        _ => null,
    };

    /// <summary>
    /// The text of a result: a character result as itself; numeric results in the invariant
    /// culture, an integral double below 1e15 in integer form and other doubles in their default
    /// form.
    /// </summary>
    static string? Render(object? value) => value switch
    {
        null => null,
        string s => s,
        bool b => b ? "1" : "0",
        double d when d == Math.Truncate(d) && Math.Abs(d) < 1e15 => ((long)d).ToString(CultureInfo.InvariantCulture),
        double d => d.ToString(CultureInfo.InvariantCulture),
        _ => value.ToString(),
    };

    // The trims (see CollectTrimmedColumns), and the functions whose result text equals their
    // operand's.
    static readonly HashSet<string> Trims = new(StringComparer.OrdinalIgnoreCase) { "LTRIM", "RTRIM", "TRIM" };
    static readonly HashSet<string> ValuePreserving = new(Trims, StringComparer.OrdinalIgnoreCase) { "TO_CHAR" };

    /// <summary>
    /// The named operators <see cref="TryFunction"/> reproduces. An operator named outside has no
    /// branch, so an expression carrying one stays out of fragment.
    /// </summary>
    static readonly HashSet<string> Evaluable = new(StringComparer.OrdinalIgnoreCase)
    {
        "IIF", "DECODE", "CASE", "COALESCE", "NVL", "ISNULL", "NOTISNULL", "IN", "NOTIN",
        "LTRIM", "RTRIM", "TRIM", "UPPER", "LOWER", "TO_CHAR", "TO_INTEGER", "TO_BIGINT",
        "TO_DECIMAL", "LENGTH", "SUBSTR", "INSTR", "CONCAT", "||", "AND", "OR", "NOT",
        "=", "!=", "<>", "^=", "<", ">", "<=", ">=", "+", "-", "*", "/",
    };

    /// <summary>
    /// The column-to-literal pairs that conditions force: <c>Required</c> holds those whose column is
    /// among the taken branch's carriers, <c>Rejected</c> those whose column is among the other
    /// branches' carriers.
    /// </summary>
    sealed class Guarded
    {
        public List<(string Column, string Value)> Required { get; } = [];
        public List<(string Column, string Value)> Rejected { get; } = [];

        /// <summary>
        /// The values of the pairs whose column is among <paramref name="carriers"/>.
        /// </summary>
        public IReadOnlyList<string> Values(List<(string Column, string Value)> pairs, List<string> carriers)
        {
            List<string> results = [];
            results.AddRange(pairs.Where(p =>
                carriers.Contains(p.Column, StringComparer.OrdinalIgnoreCase)).Select(p => p.Value));
            return [.. results];
        }

        /// <summary>
        /// Records the column-to-literal pairs the condition forces at <paramref name="outcome"/>
        /// against the taken and the other branches' carriers.
        /// </summary>
        public void Decide(ExprState condition, bool outcome, List<string> taken, List<string> other,
            HashSet<(string, string)>? shadow = null)
        {
            List<(string Column, string Value)> pairs = [];
            Forcing(condition, outcome, pairs);
            foreach (var (column, value) in pairs)
                Record(column, value, taken, other, shadow);
        }

        public void DecideEquality(ExprState subject, ExprState search, List<string> taken, List<string> other,
            HashSet<(string, string)> shadow)
        {
            var column = SubjectColumn(subject);
            if (column is null)
                return;
            if (LiteralValue(search) is {} value)
                Record(column, value, taken, other, shadow);
        }

        void Record(string column, string value, List<string> taken, List<string> other, HashSet<(string, string)>? shadow)
        {
            // The shadow key uppercases the column but not the value, so the same value under
            // differently cased column names counts once.
            if (shadow != null && !shadow.Add((column.ToUpperInvariant(), value)))
                return;
            // A column among the taken carriers is required even if it also appears in other
            // branches.
            if (taken.Contains(column, StringComparer.OrdinalIgnoreCase))
                Required.Add((column, value));
            else if (other.Contains(column, StringComparer.OrdinalIgnoreCase))
                Rejected.Add((column, value));
        }

        /// <summary>
        /// The column-to-literal equalities a condition forces when it holds (<paramref
        /// name="outcome"/> true) or fails: NOT flips the outcome, AND forces its operands when it
        /// fails and OR when it holds, IN and NOTIN force each literal, and an equality against 0 or
        /// 1 forces its condition.
        /// </summary>
        static void Forcing(ExprState node, bool outcome, List<(string, string)> pairs)
        {
            if (node.Op != "fn")
                return;
            var args = node.Args ?? [];
            switch ((node.Fn ?? string.Empty).ToUpperInvariant())
            {
                case "NOT" when args.Count == 1:
                    Forcing(args[0], !outcome, pairs);
                    return;
                // A failing AND forces every operand to fail, and a holding OR forces every
                // operand to hold; the opposite outcomes force nothing.
                case "AND" when !outcome:
                case "OR" when outcome:
                    foreach (var arg in args)
                        Forcing(arg, outcome, pairs);
                    return;
                case "IN" or "NOTIN" when args.Count >= 2:
                {
                    var testsIn = node.Fn!.Equals("IN", StringComparison.OrdinalIgnoreCase);
                    // IN forces its literals only when it holds, and NOTIN only when it fails.
                    if (outcome != testsIn)
                        break;
                    var column = SubjectColumn(args[0]);
                    if (column is null)
                        break;
                    pairs.AddRange(args.Skip(1).Select(LiteralValue).OfType<string>()
                        .Select(value => (column, value)));
                    break;
                }
                case "<>" or "!=" or "^=" or "=" when args.Count == 2:
                {
                    var equal = node.Fn == "=";
                    // A comparison of a condition with 0 or 1 forces that condition: "c = 0"
                    // holding forces c to fail, and "c <> 1" failing forces c to hold.
                    if ((AsTruthTest(args[0], args[1]) ?? AsTruthTest(args[1], args[0])) is { } test)
                    {
                        Forcing(test.Condition, outcome == (equal == test.Truth), pairs);
                        return;
                    }
                    // A plain equality forces its pair only when it holds; an inequality forces
                    // one only when it fails.
                    if (outcome == equal
                        && Equality(args[0], args[1]) is { } equality)
                        pairs.Add(equality);
                    break;
                }
            }
        }

        /// <summary>One operand a character literal, the other the subject's expression.</summary>
        static (string Column, string Value)? Equality(ExprState a, ExprState b)
            => SubjectColumn(a) is {} column && LiteralValue(b) is {} value ? (column, value)
               : SubjectColumn(b) is {} other && LiteralValue(a) is {} rest ? (other, rest) : null;

        /// <summary>
        /// One operand a 0 or 1 literal, the other a condition (the boolean rewrite's 1-and-0
        /// rendering of a boolean condition): the pair forces the condition at the literal's sense.
        /// </summary>
        static (ExprState Condition, bool Truth)? AsTruthTest(ExprState condition, ExprState truth)
            => condition is { Op: "fn" } && LiteralValue(truth) is "0" or "1"
                ? (condition, LiteralValue(truth) == "1")
                : null;

        /// <summary>
        /// The column a WHEN literal is compared to: a qualified column, or one under a trim.
        /// </summary>
        static string? SubjectColumn(ExprState node)
        {
            switch (node)
            {
                case { Op: "col", Column: {} column } when IsQualifiedColumn(column):
                    return column;
                // A subject under a one-argument trim still names its column, so a trimmed
                // comparison is recorded against it.
                case { Op: "fn", Fn: {} fn, Args: [{} operand] } when Trims.Contains(fn):
                    return SubjectColumn(operand);
                default:
                    return null;
            }
        }

        static string? LiteralValue(ExprState node) =>
            node is { Op: "lit", Literal: {} literal } && !IsNullWord(literal) ? literal : null;
    }
}
