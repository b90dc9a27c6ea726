/*
 * Translates a Java-dialect regular expression into Snowflake syntax in one left-to-right pass,
 * copying accepted tokens into a builder and returning null at the first construct it rejects. The
 * main loop dispatches on each character, and helpers parse bracket classes, quantifiers and
 * counted bounds, each returning the next index or -1. For each open group a stack keeps the
 * largest repetition product and the dot count, so nested counted repetition is capped at
 * MaxRepetition and the estimated number of dot matchers at MaxDotRepetitions. Each '.' is widened
 * to a class matching what Java's default dot matches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Miberia.Druid.Script.Parser;

/// <summary>
/// Rewrites a Druid REGEXP pattern from the Java regex dialect into an equivalent
/// Snowflake pattern, or returns null when the pattern uses constructs that cannot be
/// translated safely or would expand too far.
/// </summary>
public static class DruidRegexRewriter
{
    /// <summary>Matches what Java's '.' matches by default.</summary>
    private const string JavaDot = @"[^\n\r\x{85}\x{2028}\x{2029}]";
    /// <summary>
    /// Escapes accepted only outside a bracket class; inside one IsSharedEscape rejects them.
    /// </summary>
    private const string SharedClassEscapes = @"dDwW";
    /// <summary>
    /// Characters that may follow a backslash both inside and outside classes; any other escape
    /// makes the pattern untranslatable.
    /// </summary>
    private const string Metacharacters = @"\.[]{}()*+?^$|-";
    /// <summary>
    /// Upper bound for a single {n,m} number and for the product of nested counted repetitions:
    /// (a{20}){50} gives 1000 and passes, while (a{20}){51} fails.
    /// </summary>
    private const int MaxRepetition = 1000;
    /// <summary>
    /// Upper bound on the total dot count, where each '.' is multiplied by the quantifiers applied
    /// to it.
    /// </summary>
    private const int MaxDotRepetitions = 15_000;

    /// <summary>
    /// Returns the rewritten pattern, or null for null, empty or rejected input. expanded is the
    /// largest repetition product in the current group. operandProduct and operandDots describe the
    /// last operand (atom or closed group) before any quantifier. sequenceDots sums the committed
    /// dots in the current group, and atomPending means the last operand's dots are not yet in
    /// sequenceDots.
    /// </summary>
    public static string? ToSnowflakeOrNull(string? pattern)
    {
        if (string.IsNullOrEmpty(pattern))
            return null;
        var sanitized = new StringBuilder(pattern.Length);
        var previous = Token.Start;
        var groups = new Stack<int>();
        var sequenceStack = new Stack<int>();
        var expanded = 1;
        var operandProduct = 1;
        var operandDots = 0;
        var sequenceDots = 0;
        var atomPending = false;
        // Consumes the pending operand for a quantifier, returning its dots times the factor; one
        // '.' followed by {12} returns 12.
        int TakePending(int factor)
        {
            atomPending = false;
            var consumed = operandDots * factor;
            operandDots = 0;
            return consumed;
        }
        // Commits the previous operand's dots, rejects if the running total already exceeds the
        // cap, then starts a new operand with product 1 carrying the given dot count.
        bool NoteAtom(int dots)
        {
            if (atomPending)
            {
                sequenceDots += operandDots;
                atomPending = false;
            }
            if (sequenceDots > MaxDotRepetitions)
                return false;
            operandProduct = 1;
            operandDots = dots;
            atomPending = true;
            return true;
        }

        var position = 0;
        while (position < pattern.Length)
        {
            var current = pattern[position];
            switch (current)
            {
                case '\\':
                    // Outside classes only metacharacters and \d \D \w \W are copied unchanged; a
                    // trailing backslash or any other escape rejects.
                    if (position + 1 >= pattern.Length || !IsSharedEscape(pattern[position + 1], false)
                        || !NoteAtom(0))
                        return null;
                    sanitized.Append(current).Append(pattern[position + 1]);
                    position += 2;
                    previous = Token.Atom;
                    break;
                case '.':
                    if (!NoteAtom(1))
                        return null;
                    sanitized.Append(JavaDot);
                    position++;
                    previous = Token.Atom;
                    break;
                case '[':
                    if (!NoteAtom(0))
                        return null;
                    // AppendClass returns -1 on failure, which the check after the switch turns
                    // into null.
                    position = AppendClass(pattern, position, sanitized);
                    previous = Token.Atom;
                    break;
                case '(':
                    // Any (? construct, such as a non-capturing group or lookaround, is rejected.
                    if (position + 1 < pattern.Length && pattern[position + 1] == '?')
                        return null;
                    if (!NoteAtom(0))
                        return null;
                    // The group only becomes an operand at its ')', so nothing is left pending
                    // when its body starts.
                    atomPending = false;
                    sanitized.Append(current);
                    position++;
                    // Saves the outer group's dot total and repetition product, then starts fresh
                    // counts for the group body.
                    sequenceStack.Push(sequenceDots);
                    groups.Push(expanded);
                    sequenceDots = 0;
                    expanded = 1;
                    previous = Token.GroupOpen;
                    break;
                case ')':
                    // Rejects an unmatched ')', an empty group '()' and a group ending in '|'.
                    if (groups.Count == 0
                        || previous is Token.GroupOpen or Token.Alternation)
                        return null;
                    if (atomPending)
                    {
                        sequenceDots += operandDots;
                        atomPending = false;
                    }
                    if (sequenceDots > MaxDotRepetitions)
                        return null;
                    sanitized.Append(current);
                    position++;
                    // The closed group becomes the pending operand, and its dots and largest inner
                    // product feed a following quantifier. (.{100}) followed by {10} gives product
                    // 1000 and 1000 dots, while {11} exceeds MaxRepetition. The outer product
                    // keeps the larger of its own value and the group's.
                    operandDots = sequenceDots;
                    operandProduct = expanded;
                    expanded = Math.Max(groups.Pop(), operandProduct);
                    sequenceDots = sequenceStack.Pop();
                    atomPending = true;
                    previous = Token.Atom;
                    break;
                case '|':
                    // An alternative may not be empty, so '|' at the start, after '(' or after
                    // another '|' rejects; the dots of all alternatives add to the same total.
                    if (previous is Token.Start or Token.GroupOpen or Token.Alternation)
                        return null;
                    if (atomPending)
                    {
                        sequenceDots += operandDots;
                        atomPending = false;
                    }
                    if (sequenceDots > MaxDotRepetitions)
                        return null;
                    sanitized.Append(current);
                    position++;
                    previous = Token.Alternation;
                    break;
                case '*' or '+' or '?' or '{':
                    // A quantifier must follow an atom or group, so stacked quantifiers such as
                    // a** and a quantifier after '^' reject.
                    if (previous != Token.Atom)
                        return null;
                    // *, + and ? give factor 1, so a.* counts one dot; {n,m} gives its upper
                    // bound.
                    position = AppendQuantifier(pattern, position, sanitized, out var quantifierFactor);
                    var quantifierDots = position < 0
                        ? 0
                        : TakePending(quantifierFactor);
                    if (position < 0
                        || operandProduct * quantifierFactor > MaxRepetition
                        || sequenceDots + quantifierDots > MaxDotRepetitions)
                        return null;
                    sequenceDots += quantifierDots;
                    expanded = Math.Max(expanded, operandProduct * quantifierFactor);
                    previous = Token.Quantifier;
                    break;
                // '^' is not an operand: it commits pending dots, and as Anchor it cannot take a
                // quantifier.
                case '^':
                    if (atomPending)
                    {
                        sequenceDots += operandDots;
                        atomPending = false;
                        if (sequenceDots > MaxDotRepetitions)
                            return null;
                    }
                    sanitized.Append(current);
                    position++;
                    previous = Token.Anchor;
                    break;
                // '$' and a stray ']' or '}' are not translated.
                case '$' or ']' or '}':
                    return null;
                default:
                    // Any other character is a literal and is copied as is.
                    if (!NoteAtom(0))
                        return null;
                    sanitized.Append(current);
                    position++;
                    previous = Token.Atom;
                    break;
            }
            // Helpers signal failure with -1.
            if (position < 0)
                return null;
        }
        // At the end the last operand is committed, and unclosed groups, a trailing '|' or too
        // many dots reject.
        if (atomPending)
            sequenceDots += operandDots;
        if (groups.Count > 0 || previous == Token.Alternation || sequenceDots > MaxDotRepetitions)
            return null;
        return sanitized.ToString();
    }

    private static bool IsSharedEscape(char escaped, bool insideClass)
    {
        if (Metacharacters.Contains(escaped))
            return true;
        return !insideClass && SharedClassEscapes.Contains(escaped);
    }

    /// <summary>
    /// Copies the bracket class opened at start and returns the index after its ']', or -1. The
    /// class is built in a separate builder, so a rejected class leaves result untouched.
    /// </summary>
    private static int AppendClass(string pattern, int start, StringBuilder result)
    {
        var position = start + 1;
        var bodyBuilder = new StringBuilder("[");
        if (position < pattern.Length && pattern[position] == '^')
        {
            bodyBuilder.Append('^');
            position++;
        }
        var items = 0;
        while (position < pattern.Length && pattern[position] != ']')
        {
            var current = pattern[position];
            // Nested classes and the && intersection are Java-only and reject.
            if (current == '[' || (current == '&' && position + 1 < pattern.Length
                && pattern[position + 1] == '&'))
                return -1;
            // Inside a class only metacharacters may be escaped; a backslash and the escaped
            // character together count as one item.
            if (current == '\\')
            {
                if (position + 1 >= pattern.Length
                    || !IsSharedEscape(pattern[position + 1], true))
                    return -1;
                bodyBuilder.Append(current);
                position++;
            }
            bodyBuilder.Append(pattern[position]);
            position++;
            items++;
        }
        // Unterminated classes and empty ones such as [] or [^] reject.
        if (position >= pattern.Length || items == 0)
            return -1;
        result.Append(bodyBuilder).Append(']');
        return position + 1;
    }

    /// <summary>
    /// Copies the quantifier at start, including an optional lazy '?', and returns the index after
    /// it or -1; factor stays 1 for *, + and ?.
    /// </summary>
    private static int AppendQuantifier(string pattern, int start, StringBuilder result,
        out int factor)
    {
        var position = start + 1;
        factor = 1;
        if (pattern[start] == '{')
        {
            position = BoundEnd(pattern, position, out factor);
            if (position < 0)
                return -1;
        }
        // Possessive quantifiers such as a*+ reject.
        if (position < pattern.Length && pattern[position] == '+')
            return -1;
        if (position < pattern.Length && pattern[position] == '?')
            position++;
        result.Append(pattern, start, position - start);
        return position;
    }

    /// <summary>
    /// Parses n, "n," or "n,m" after '{' and requires a closing '}'. factor is the upper bound when
    /// present and otherwise the lower bound, at least 1: {2,5} gives 5, {3,} gives 3 and {0} gives
    /// 1.
    /// </summary>
    private static int BoundEnd(string pattern, int start, out int factor)
    {
        var position = start;
        var lower = ReadNumber(pattern, ref position);
        // factor is assigned before the failure check because an out parameter must be set on
        // every return.
        factor = Math.Max(lower, 1);
        if (lower < 0)
            return -1;
        if (position < pattern.Length && pattern[position] == ',')
        {
            position++;
            if (position < pattern.Length && pattern[position] != '}')
            {
                var upper = ReadNumber(pattern, ref position);
                // Covers both a reversed range and an unreadable upper number, since -1 is below
                // any valid lower bound.
                if (upper < lower)
                    return -1;
                factor = Math.Max(upper, 1);
            }
        }
        if (position >= pattern.Length || pattern[position] != '}')
            return -1;
        return position + 1;
    }

    /// <summary>
    /// Reads one to four ASCII digits at index and advances past them. Returns the value, or -1
    /// when there are no digits, more than four, or a value above MaxRepetition. The four-digit
    /// limit keeps int.Parse in range: 9999 parses, then is rejected.
    /// </summary>
    private static int ReadNumber(string pattern, ref int index)
    {
        var begin = index;
        while (index < pattern.Length && char.IsAsciiDigit(pattern[index]))
            index++;
        var digits = index - begin;
        if (digits == 0 || digits > 4)
            return -1;
        var value = int.Parse(pattern.AsSpan(begin, digits), CultureInfo.InvariantCulture);
        if (value > MaxRepetition)
            return -1;
        return value;
    }

    /// <summary>
    /// Kind of the last token, used to reject quantifiers, ')' and '|' where there is nothing for
    /// them to apply to.
    /// </summary>
    private enum Token
    {
        Start,
        Atom,
        GroupOpen,
        Alternation,
        Quantifier,
        Anchor
    }
}
