/*
 * Decides how a name wrapped in square brackets is written out. When the unwrapped name still
 * needs quoting (the alphanumeric check fails, it is a reserved word, or it starts with a digit),
 * the brackets are kept or swapped for SquareBracketReplacement; otherwise they are dropped.
 * Subclasses supply the reserved-word test and may override the replacement.
 */
using System;
using System.Text.RegularExpressions;
using Regex = System.Text.RegularExpressions.Regex;
using Miberia.Transact.SymbolTable.Extensions;
using static Miberia.AnsiSql.SymbolTable.Extensions.Extensions;

namespace Miberia.Transact.SymbolTable;

/**
* <summary>
* Specialized implementation of an SqlNameTransformer for TSQL platform.
* This class should contain all methods or variables that are overwrite, hide or created
* only for this platform.
* </summary>
*/
public abstract class TSqlNameTransformer
{
    /// <summary>
    /// Matches a leading '[' or the last ']' in the string, so Replace rewrites only the outer
    /// pair.
    /// </summary>
    private const string Pattern = "^([[])|\\](?!.*\\])";
    private const string StartsWithNumberPattern = "^\\d";

    protected internal string GetName(string name)
    {
        if (name.IsInsideSquareBrackets(out var insideBrackets))
        {
            if (IsInsideEnclosedSquaredBrackets(name, out var rawName))
            {
                rawName = TrimTrailingBlanks(rawName);
                var applicableName = '[' + rawName + ']';
                // With no replacement, "[my col]" yields "my col". With a replacement of '"',
                // embedded quotes are doubled first and the outer pair becomes quotes.
                if (IsApplicable(insideBrackets))
                {
                    if (!HasReplacement)
                        return rawName;

                    return Replace(EscapeReplacement(applicableName), SquareBracketReplacement);
                }
            }

            insideBrackets = TrimTrailingBlanks(insideBrackets);
            insideBrackets = insideBrackets.Trim('"');
            if (IsApplicable(insideBrackets))
            {
                if (!HasReplacement)
                    return name;

                return Replace(name, SquareBracketReplacement);
            }

            // Names that need no quoting lose their brackets, so "[abc]" yields "abc".
            return Replace(name, string.Empty);
        }

        return name;
    }

    /// <summary>
    /// Null or whitespace-only names pass through unchanged; only spaces, not tabs, are trimmed.
    /// </summary>
    private static string TrimTrailingBlanks(string name)
        => string.IsNullOrWhiteSpace(name)
            ? name
            : name.TrimEnd(' ');

    private bool IsInsideEnclosedSquaredBrackets(string name, out string rawName)
    {
        var fromIndex = name.IndexOf("[", StringComparison.Ordinal) + "[".Length;
        var toIndex = name.LastIndexOf("]", StringComparison.Ordinal);

        // rawName drops a single outer pair, unlike IsInsideSquareBrackets, which drops all nested
        // pairs; "[[a]]" gives "[a]" here.
        rawName = name.Substring(fromIndex, toIndex - fromIndex);

        return fromIndex <= 1 && toIndex == name.Length - 1;
    }

    private string EscapeReplacement(string name)
    {
        return name.Replace(
            SquareBracketReplacement,
            SquareBracketReplacement + SquareBracketReplacement,
            StringComparison.Ordinal);
    }

    private string Replace(string name, string replacement)
    {
        return Regex.Replace(name, Pattern, replacement);
    }

    protected virtual string SquareBracketReplacement => string.Empty;
    private bool HasReplacement => !string.IsNullOrEmpty(SquareBracketReplacement);
    protected abstract bool IsReservedWord(string word);

    private bool IsApplicable(string name)
    {
        return !name.ContainsOnlyAlphaNumericCharacters() || IsReservedWord(name) || StartsWithNumber(name);
    }

    private bool StartsWithNumber(string name)
    {
        return Regex.IsMatch(name, StartsWithNumberPattern);
    }
}
